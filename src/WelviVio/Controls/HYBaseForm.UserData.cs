/*
 * Saves the checked state of every named CheckBox and RadioButton on a form, at any nesting depth,
 * to an XML file for that form type, and restores it later. Saving writes "1" or "0" under each
 * control name. Restoring applies only the values that were found.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WelviVio.Controls
{
    public partial class HYBaseForm
    {
        /// <summary>
        /// 控件状态的设置文件
        /// </summary>
        private string UserDataFileName
        {
            // The name comes from the runtime type, so all instances of one derived dialog share a
            // single file.
            get { return this.GetType().Name + "UserData" + Configure.TempFileExtension; }
        }

        /// <summary>
        /// Walks the tree depth-first, yielding a matching control before any of its descendants.
        /// </summary>
        private IEnumerable<ButtonBase> CheckControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is CheckBox || control is RadioButton)
                {
                    yield return (ButtonBase)control;
                }
                foreach (ButtonBase child in CheckControls(control))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// 保存窗口中单选框、复选框的勾选状态
        /// </summary>
        protected void SaveUserDataIntoXML()
        {
            // Unnamed controls are skipped. Two controls with the same non-empty name make
            // ToDictionary throw.
            Dictionary<string, string> values = CheckControls(this).Where(c => !string.IsNullOrEmpty(c.Name))
                .ToDictionary(c => c.Name, c => (c is CheckBox box ? box.Checked : ((RadioButton)c).Checked) ? "1" : "0");
            new XMLUserSetting().WriteUserData(values, UserDataFileName);
        }

        /// <summary>
        /// 把保存的勾选状态设回控件；先设未勾选的，再设勾选的，使单选组停在保存的那一项
        /// </summary>
        protected void GetXMLSaveDataSetIntoCtrl(object data)
        {
            XMLUserSetting setting = new XMLUserSetting();
            // ReadValue returns "" for a missing file or node, so controls with nothing saved are
            // left as they are.
            List<KeyValuePair<ButtonBase, string>> saved = CheckControls(this).Where(c => !string.IsNullOrEmpty(c.Name))
                .Select(c => new KeyValuePair<ButtonBase, string>(c, setting.ReadValue(UserDataFileName, c.Name))).Where(p => p.Value != "").ToList();
            // Sorting by value applies "0" before "1". Checking a RadioButton clears its siblings,
            // so setting the checked one last keeps it from being undone by a later "0".
            foreach (KeyValuePair<ButtonBase, string> pair in saved.OrderBy(p => p.Value))
            {
                if (pair.Key is CheckBox box) box.Checked = pair.Value == "1";
                else ((RadioButton)pair.Key).Checked = pair.Value == "1";
            }
        }
    }
}
