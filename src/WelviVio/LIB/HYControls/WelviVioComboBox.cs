using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace WelviVio.LIB.HYControls
{
    /// <summary>
    /// 记住下拉项的组合框:按控件名把下拉项保存在用户目录的XML中
    /// </summary>
    public class WelviVioComboBox : ComboBox
    {
        /// <summary>
        /// These are separate types from the same-named enums in WelviVio.Controls.
        /// </summary>
        public enum NumberType { Int, Double }

        public enum InputSelection { No, Yes }

        private Func<string, string> _recheckRule;

        /// <summary>
        /// 保存时把输入的文字记为新下拉项
        /// </summary>
        public bool BeRecord { get; set; }

        public NumberType IsInt { get; set; } = NumberType.Double;

        public InputSelection IsNumber { get; set; } = InputSelection.No;

        public bool IsOnlyPositive { get; set; }

        /// <summary>
        /// Recomputed on each access, and Product.UserDataLocation creates the folder when needed.
        /// </summary>
        private static string XmlPath => Path.Combine(Product.UserDataLocation, "ComboBoxItems.xml");

        /// <summary>
        /// 设置输入文字记录前的规整规则
        /// </summary>
        public void SetNewRecheckRules(Func<string, string> rule)
        {
            _recheckRule = rule;
        }

        /// <summary>
        /// 加载之前记录的下拉项
        /// </summary>
        public void LoadXMLSaveItems()
        {
            // Entries are keyed by control Name. With no file or no entry, the current Items stay
            // untouched.
            XElement node = File.Exists(XmlPath) ? XDocument.Load(XmlPath).Root.Elements("Combo").FirstOrDefault(i => (string)i.Attribute("Name") == Name) : null;
            if (node == null)
            {
                return;
            }
            Items.Clear();
            Items.AddRange(node.Elements("Item").Select(i => (object)i.Value).ToArray());
        }

        /// <summary>
        /// 保存下拉项(BeRecord时含当前输入)
        /// </summary>
        public void SaveItemsIntoXML()
        {
            // The rule runs before the empty and duplicate checks, so those checks apply to its
            // result.
            string text = _recheckRule == null ? Text : _recheckRule(Text);
            if (BeRecord && !string.IsNullOrEmpty(text) && !Items.Contains(text))
            {
                // New text goes to the top, and text already in the list keeps its position.
                Items.Insert(0, text);
            }
            XDocument xml = File.Exists(XmlPath) ? XDocument.Load(XmlPath) : new XDocument(new XElement("Root"));
            // Old entries for this Name are removed first, so the file holds at most one entry per
            // name. Items are written even when BeRecord is false.
            xml.Root.Elements("Combo").Where(i => (string)i.Attribute("Name") == Name).Remove();
            xml.Root.Add(new XElement("Combo", new XAttribute("Name", Name), Items.Cast<object>().Select(i => new XElement("Item", i.ToString()))));
            xml.Save(XmlPath);
        }

        /// <summary>
        /// Uses the same keystroke filter as HYTextBox, with IsOnlyPositive in place of
        /// SymbolSelect.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // 数字输入:只接受数字、小数点(Double)和负号(非仅正数)
            if (IsNumber == InputSelection.Yes && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)
                && !(e.KeyChar == '.' && IsInt == NumberType.Double) && !(e.KeyChar == '-' && !IsOnlyPositive))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
