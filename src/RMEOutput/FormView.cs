/*
 * Asks for a drawing view. The combo box lists existing view names but also accepts typed text,
 * which ViewName returns trimmed. OK needs a non-empty name, "当前视图" closes with Abort and Cancel
 * closes with Cancel, so callers tell the three choices apart by DialogResult alone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelviVio.Controls;

namespace RMEOutput
{
    /// <summary>
    /// 选择绘图视图:选已有的绘图视图或输入新视图名称(确定),在当前视图绘制(中止),取消
    /// </summary>
    public class FormView : HYBaseForm
    {
        private readonly ComboBox cboViewName = new ComboBox();

        public string ViewName => cboViewName.Text.Trim();

        public FormView(List<string> viewNames)
        {
            Text = "选择绘图视图";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(320, 90);
            Label label = new Label { Text = "视图名称:", Left = 10, Top = 14, Width = 70 };
            cboViewName.SetBounds(85, 10, 225, 20);
            cboViewName.Items.AddRange(viewNames.ToArray());
            // With no existing views the box is prefilled with a default name, so OK works at
            // once.
            cboViewName.Text = viewNames.Count > 0 ? viewNames[0] : "电气系统图";
            Button btnOK = new Button { Text = "确定", Left = 70, Top = 50, Width = 75 };
            Button btnCurrent = new Button { Text = "当前视图", Left = 150, Top = 50, Width = 75, DialogResult = DialogResult.Abort };
            Button btnCancel = new Button { Text = "取消", Left = 230, Top = 50, Width = 75, DialogResult = DialogResult.Cancel };
            // OK presets no DialogResult, so an entry that is blank or only whitespace keeps the
            // dialog open; Enter runs the same check because btnOK is the AcceptButton.
            btnOK.Click += (s, e) =>
            {
                if (ViewName.Length == 0)
                {
                    HYMessageBox.Show("请输入视图名称!");
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { label, cboViewName, btnOK, btnCurrent, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
