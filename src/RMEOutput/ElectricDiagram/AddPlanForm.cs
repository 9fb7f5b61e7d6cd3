/*
 * A small fixed-size dialog that asks for a plan name. OK, or Enter, closes it with OK only when
 * the trimmed name is non-empty and absent from the given list. Otherwise a message appears and
 * the dialog stays open. Cancel, or Escape, closes it with Cancel.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WelviVio.Controls;

namespace RMEOutput.ElectricDiagram
{
    /// <summary>
    /// 新方案名称(非空且不重名)
    /// </summary>
    public class AddPlanForm : HYBaseForm
    {
        private readonly TextBox txtName = new TextBox();

        /// <summary>
        /// Trimmed, so "  A " is checked and returned as "A".
        /// </summary>
        public string PlanName => txtName.Text.Trim();

        public AddPlanForm(List<string> planNames)
        {
            Text = "保存方案";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(280, 80);
            Label label = new Label { Text = "方案名称:", Left = 10, Top = 14, Width = 70 };
            txtName.SetBounds(85, 10, 185, 20);
            Button btnOK = new Button { Text = "确定", Left = 110, Top = 45, Width = 75 };
            Button btnCancel = new Button { Text = "取消", Left = 195, Top = 45, Width = 75, DialogResult = DialogResult.Cancel };
            // The OK button has no DialogResult of its own, so a rejected name leaves the dialog
            // open. The duplicate check is case-sensitive exact matching against the list passed
            // in.
            btnOK.Click += (s, e) =>
            {
                if (PlanName.Length == 0)
                {
                    HYMessageBox.Show("请输入方案名称!");
                }
                else if (planNames.Contains(PlanName))
                {
                    HYMessageBox.Show("方案名称已存在!");
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
            };
            Controls.AddRange(new Control[] { label, txtName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
