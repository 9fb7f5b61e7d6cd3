/*
 * Lists the given levels by name in a checklist. OK and Cancel close the dialog through their
 * preset DialogResult. SelectedViewIndexs returns the checked positions, which are indices into
 * the list passed in because items are added in its order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace WelviVio.Controls
{
    /// <summary>
    /// 选择楼层：勾选列表中的标高
    /// </summary>
    public class SelectFloorForm : HYBaseForm
    {
        private readonly CheckedListBox LstLevels;

        public string strFormCaption
        {
            get { return this.Text; }
            // Setting null or an empty string restores the default caption.
            set { this.Text = string.IsNullOrEmpty(value) ? "选择楼层" : value; }
        }

        public SelectFloorForm(List<Level> levels)
        {
            this.Name = "SelectFloorForm";
            this.Text = "选择楼层";
            this.ClientSize = new Size(240, 300);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            LstLevels = new CheckedListBox { Name = "LstLevels", Location = new Point(12, 12), Size = new Size(216, 240), CheckOnClick = true };
            // Items follow the list order, and duplicate names still get separate items.
            foreach (Level level in levels)
            {
                LstLevels.Items.Add(level.Name);
            }
            // OK closes without any check, so it can close with nothing checked;
            // SelectedViewIndexs then returns an empty sequence.
            Button btnOk = new Button { Name = "BtnOk", Text = "确定", Location = new Point(72, 265), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Name = "BtnCancel", Text = "取消", Location = new Point(153, 265), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] { LstLevels, btnOk, btnCancel });
        }

        /// <summary>
        /// 勾选的标高在列表中的序号
        /// </summary>
        public IEnumerable<int> SelectedViewIndexs()
        {
            // ToList takes a snapshot, so later check changes do not alter the returned sequence.
            return LstLevels.CheckedIndices.Cast<int>().ToList();
        }
    }
}
