/*
 * Lists saved plan names from the service in a fixed-size dialog. Loading stores the plan in
 * SelectedPlan and closes with OK. Deleting removes the plan through the service and reloads the
 * list. RefreshList runs once at construction and again after each delete, so the list matches
 * GetPlans at those points.
 */
using System.Linq;
using System.Windows.Forms;
using WelviVio.Controls;

namespace RMEOutput.ElectricDiagram
{
    /// <summary>
    /// 方案管理:加载或删除已保存的方案
    /// </summary>
    public class ManagePlanForm : HYBaseForm
    {
        private readonly ElectricDiagramService _service;
        private readonly ListBox lstPlans = new ListBox();

        public ElectricSystemDiagramPlanInfo SelectedPlan { get; private set; }

        public ManagePlanForm(ElectricDiagramService service)
        {
            _service = service;
            Text = "管理方案";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 240);
            lstPlans.SetBounds(10, 10, 280, 185);
            Button btnLoad = new Button { Text = "加载", Left = 50, Top = 205, Width = 75 };
            Button btnDelete = new Button { Text = "删除", Left = 130, Top = 205, Width = 75 };
            Button btnCancel = new Button { Text = "取消", Left = 210, Top = 205, Width = 75, DialogResult = DialogResult.Cancel };
            // The load button presets no DialogResult, so when GetPlan yields null the dialog
            // stays open for another choice; only a found plan ends it with OK.
            btnLoad.Click += (s, e) =>
            {
                SelectedPlan = _service.GetPlan(lstPlans.SelectedItem as string);
                if (SelectedPlan == null)
                {
                    HYMessageBox.Show("请选择一个方案!");
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            btnDelete.Click += (s, e) =>
            {
                // The button does nothing when nothing is selected; otherwise the plan is deleted
                // and the list rebuilt.
                if (lstPlans.SelectedItem is string name)
                {
                    _service.DeletePlan(name);
                    RefreshList();
                }
            };
            Controls.AddRange(new Control[] { lstPlans, btnLoad, btnDelete, btnCancel });
            CancelButton = btnCancel;
            RefreshList();
        }

        private void RefreshList()
        {
            lstPlans.Items.Clear();
            // Only PlanName is shown, and load and delete pass that same name back to the service.
            lstPlans.Items.AddRange(_service.GetPlans().Select(i => (object)i.PlanName).ToArray());
            // After each rebuild the first entry is reselected, so the user can load without
            // clicking first.
            if (lstPlans.Items.Count > 0)
            {
                lstPlans.SelectedIndex = 0;
            }
        }
    }
}
