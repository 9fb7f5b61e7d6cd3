/*
 * Tests the manual electric system diagram in two ways: through a full command run in HostRun
 * whose dialogs are driven as a user would drive them, and through direct calls to the service,
 * plan store, edit form and drawing tool. The end-to-end test answers each form as it appears and
 * reaches private controls and handlers by reflection. It then reads the saved model back as JSON
 * and counts what landed in the new drafting view. Each test instance points XDG_CONFIG_HOME at
 * its own temporary folder and restores the old value on disposal, so remembered settings do not
 * carry between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using RMEOutput.ElectricDiagram;
using Xunit;

namespace RMEOutput.Tests
{
    /// <summary>The manual electric system diagram: a picked board drawn into a drafting view, and the rules it rests on.</summary>
    public class ManualDiagramTests : IDisposable
    {
        /// <summary>
        /// The shared model has one board (101) with two circuits: WL1 (one pole, 1000, a light)
        /// and WX1 (three poles, 2000, a socket). It also has a 1:50 drafting view 4 and line
        /// styles 6 and 7, which the assertions below refer to by id.
        /// </summary>
        const string Model = @"{ ""activeView"": 2, ""elements"": [
  { ""id"": 1, ""class"": ""Level"", ""name"": ""1F"" },
  { ""id"": 2, ""class"": ""ViewPlan"", ""name"": ""1F"", ""level"": 1 },
  { ""id"": 3, ""class"": ""ViewFamilyType"", ""name"": ""绘图视图"", ""viewFamily"": ""Drafting"" },
  { ""id"": 4, ""class"": ""ViewDrafting"", ""name"": ""系统图1"", ""typeId"": 3, ""scale"": 50 },
  { ""id"": 5, ""class"": ""TextNoteType"", ""name"": ""3.5mm"" },
  { ""id"": 6, ""class"": ""GraphicsStyle"", ""name"": ""细线"", ""category"": ""OST_Lines"" },
  { ""id"": 7, ""class"": ""GraphicsStyle"", ""name"": ""MEP虚线"", ""category"": ""OST_Lines"" },
  { ""id"": 101, ""class"": ""FamilyInstance"", ""category"": ""OST_ElectricalEquipment"", ""family"": ""配电箱"", ""type"": ""PZ30"", ""point"": [0, 0, 0], ""parameters"": { ""配电盘名称"": ""AL1"" } },
  { ""id"": 201, ""class"": ""FamilyInstance"", ""category"": ""OST_LightingFixtures"", ""family"": ""灯"", ""type"": ""40W"", ""point"": [1, 0, 0] },
  { ""id"": 202, ""class"": ""FamilyInstance"", ""category"": ""OST_ElectricalFixtures"", ""family"": ""插座"", ""type"": ""五孔"", ""point"": [2, 0, 0] },
  { ""id"": 301, ""class"": ""ElectricalSystem"", ""panel"": 101, ""elements"": [201], ""parameters"": { ""RBS_ELEC_CIRCUIT_NAME"": ""WL1"", ""RBS_ELEC_NUMBER_OF_POLES"": 1, ""RBS_ELEC_APPARENT_LOAD"": 1000.0 } },
  { ""id"": 302, ""class"": ""ElectricalSystem"", ""panel"": 101, ""elements"": [202], ""parameters"": { ""RBS_ELEC_CIRCUIT_NAME"": ""WX1"", ""RBS_ELEC_NUMBER_OF_POLES"": 3, ""RBS_ELEC_APPARENT_LOAD"": 2000.0 } } ] }";

        /// <summary>
        /// A fresh folder name per instance: xUnit builds a new instance for every test, so each
        /// test starts with no saved plans or remembered items.
        /// </summary>
        readonly string userData = Path.Combine(Path.GetTempPath(), "rme-user-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read in the field initializer, before the constructor overwrites it, so Dispose can
        /// restore the value the process had; if that value is null, setting it back removes the
        /// variable.
        /// </summary>
        readonly string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        // plans, tags and remembered combo items go to a user folder of the test's own
        public ManualDiagramTests() { Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", userData); }
        public void Dispose() { Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig); }

        /// <summary>
        /// Both helpers bind only non-public instance members, so a public or misspelled name makes
        /// GetField or GetMethod return null and the test fails with a NullReferenceException.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        static void Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        [Fact]
        public void PickedBoardIsDrawnIntoANewDraftingView()
        {
            // The model goes to a unique temp file, and the command saves its result to the same
            // path plus ".out", which is read back at the end.
            string model = HostRun.Model("manual.json", Model);
            int shown = 0;
            // Standard input feeds the command's picks in order: first 101, the board's element
            // id, then the line "3 2 0" for the following pick. Work inside the callback is posted
            // with BeginInvoke so it runs after the timer tick that found the form.
            HostRun.Run(model, "RMEOutput.ElectricSystemDiagramCmd", model + ".out", "101\n3 2 0\n", form => form.BeginInvoke((MethodInvoker)(() =>
            {
                // The main dialog is hidden while the board is picked and becomes visible again
                // afterwards. The VisibleChanged handler is attached before OK is clicked so that
                // it sees this return, and the shown counter lets only the first return act.
                if (form is SystemCreateForm main)
                {
                    // shown again after the pick: choose the incoming component, then output
                    main.VisibleChanged += (s, e) => { if (main.Visible && shown++ == 0) main.BeginInvoke((MethodInvoker)(() =>
                    {
                        // Row 0 holds WL1, the lighting loop, and its cell is made current before
                        // the polar combo changes, because the assertions expect that loop to come
                        // out three-phase.
                        var grid = (DataGridView)Field(main, "dataGridView");                // the lighting loop made three-phase
                        grid.CurrentCell = grid.Rows[0].Cells[2];
                        var polar = ((List<WelviVio.LIB.HYControls.WelviVioComboBox>)Field(main, "WelviVioComboBoxList"))[0];
                        polar.Text = LStyleManager.kThreePolar;
                        Call(main, "hycombo_SelectedIndexChanged", polar, EventArgs.Empty);
                        // The picture box click fills the form's bmpform list. Selecting only item
                        // 3 and invoking the list's click handler picks the incoming component,
                        // which the check on legends[0] later verifies.
                        Call(main, "pictureBox_Click", Field(main, "picZKLB"), EventArgs.Empty);
                        var list = (BmpListForm)Field(main, "bmpform");
                        foreach (ListViewItem item in ((ListView)Field(list, "listView")).Items) item.Selected = item.Index == 3;
                        Call(list, "listView_Click", null, EventArgs.Empty);
                        ((Button)Field(main, "btnOutput")).PerformClick();
                    })); };
                    ((Button)Field(main, "btnOk")).PerformClick();                            // pick the board
                }
                else if (form is FormView view)
                {
                    // The view dialog's first combo takes the new view's name, and the lookup
                    // after the run finds the view by exactly this name.
                    view.Controls.OfType<ComboBox>().First().Text = "AL1系统图";
                    view.Controls.OfType<Button>().First(b => b.Text == "确定").PerformClick();
                }
            })));

            // Run returns only after the command's thread has ended, so the ".out" file is
            // complete here.
            var saved = JObject.Parse(File.ReadAllText(model + ".out"));
            var elements = saved["elements"].Cast<JObject>().ToList();
            // Single fails if the name is missing or used twice, and the saved activeView must be
            // this new view.
            var viewId = (long)elements.Single(e => (string)e["name"] == "AL1系统图")["id"];
            Assert.Equal(viewId, (long)saved["activeView"]);
            // Elements without ownerView give null and drop out, leaving only the detail items of
            // the new view.
            var drawn = elements.Where(e => (long?)e["ownerView"] == viewId).ToList();
            var curves = drawn.Where(e => (string)e["class"] == "DetailCurve").ToList();
            Assert.Equal(8, curves.Count);                                         // incoming line, bus, 4 frame lines, 2 loops
            // Line style 7 is the second OST_Lines graphics style in the model, and exactly four
            // curves use it.
            Assert.Equal(4, curves.Count(c => (long?)c["lineStyle"] == 7));         // the frame is dotted
            // Only the two loop lines carry a non-empty comment parameter, and they come in
            // circuit order, WL1 then WX1.
            Assert.Equal(new[] { "WL1", "WX1" }, curves.Select(c => (string)c["parameters"]["注释"]).Where(s => s != "").ToArray());
            var texts = drawn.Where(e => (string)e["class"] == "TextNote").Select(e => (string)e["text"]).ToList();
            Assert.Contains("AL1", texts);
            Assert.Contains("Ijs=4.56A", texts);                                   // 0.8·3kW/(√3·0.38·0.8), three-phase board
            Assert.Single(texts, t => t.StartsWith("WDZ-BYJ"));                    // socket loop; the lighting loop has no cable text
            Assert.Contains("WDZ-BYJ-MCB-CC", texts);
            var legends = drawn.Where(e => (string)e["class"] == "FamilyInstance").ToList();
            Assert.Equal(7, legends.Count);                                        // incoming switch and 3 breakers per loop
            // The first drawn legend must have the type of the component chosen at list index 3.
            Assert.Equal("隔离开关", (string)legends[0]["type"]);
            // WX1 is three-pole in the model, so it has three breakers carrying its circuit
            // number.
            Assert.Equal(3, legends.Count(e => (string)e["parameters"]["回路编号"] == "WX1"));
        }

        /// <summary>
        /// The expected currents follow 0.8·10/(√3·0.38·0.8) = 15.19 A for three-phase and
        /// 0.8·10/(0.22·0.8) = 45.45 A for the default polar. Both sides are rounded to 2 decimals
        /// before comparing.
        /// </summary>
        [Theory]
        [InlineData(LStyleManager.kThreePolar, 10, 0.8, 0.8, 15.19)]
        [InlineData(LStyleManager.kDefaultPolar, 10, 0.8, 0.8, 45.45)]
        public void CalculatedCurrent(string polar, double power, double powerFactor, double needRatio, double current)
        {
            // The service is built with a null document, since this calculation uses only its
            // arguments.
            Assert.Equal(current, new ElectricDiagramService(null).GetCalculateCurrent(polar, power, powerFactor, needRatio), 2);
        }

        /// <summary>
        /// Key presses go to each combo's protected OnKeyPress by reflection, as typing would send
        /// them. Handled staying false means the combo accepts the character: letters, digits, '-',
        /// 'x' and space alike.
        /// </summary>
        [Fact]
        public void BatchEditCombosTakeCableTypesAndTagsAsTyped()
        {
            using (var form = new EditLoopForm())
            {
                // Controls.OfType sees only the form's direct children, so combos nested in panels
                // or group boxes are not checked.
                foreach (var combo in form.Controls.OfType<WelviVio.LIB.HYControls.WelviVioComboBox>())
                {
                    foreach (char c in "YJV-5x10 SC")
                    {
                        var key = new KeyPressEventArgs(c);
                        combo.GetType().GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combo, new object[] { key });
                        Assert.False(key.Handled, combo.Name + " refused " + c);
                    }
                }
            }
        }

        [Fact]
        public void PlansAreSavedAsCopiesAndReplacedByName()
        {
            // SavePlan with -1 appends a new name or replaces an existing plan of that name, while
            // index 0 puts LSystemForm first.
            var service = new ElectricDiagramService(null);
            var box = new ElectricSystemDiagramSwitchBoxInfo { SwitchBoxName = "AL1" };
            service.SavePlan(new ElectricSystemDiagramPlanInfo { PlanName = "A", SwitchBoxInfo = box }, -1);
            box.SwitchBoxName = "AL2";                                             // the dialog keeps editing its box
            service.SavePlan(new ElectricSystemDiagramPlanInfo { PlanName = "B", SwitchBoxInfo = box }, -1);
            service.SavePlan(new ElectricSystemDiagramPlanInfo { PlanName = LStyleManager.LSystemForm, SwitchBoxInfo = box }, 0);
            Assert.Equal(new[] { LStyleManager.LSystemForm, "A", "B" }, service.GetPlans().Select(p => p.PlanName));
            // A still shows AL1 although the same box object was renamed afterwards, so each save
            // stores a copy rather than the caller's object.
            Assert.Equal("AL1", service.GetPlan("A").SwitchBoxInfo.SwitchBoxName);
            // Saving A again with -1 replaces its content but keeps its position, so the order
            // stays LSystemForm, A.
            service.SavePlan(new ElectricSystemDiagramPlanInfo { PlanName = "A", SwitchBoxInfo = box }, -1);
            service.DeletePlan("B");
            Assert.Equal(new[] { LStyleManager.LSystemForm, "A" }, service.GetPlans().Select(p => p.PlanName));
            Assert.Equal("AL2", service.GetPlan("A").SwitchBoxInfo.SwitchBoxName);
            // A lookup by a deleted name returns null rather than throwing.
            Assert.Null(service.GetPlan("B"));
        }

        [Fact]
        public void DiagramInAViewAtAnotherScaleStartsAtThePickedPoint()
        {
            // Opens the shared model as a document directly, with no command run and no dialogs.
            var doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(HostRun.Model("scale.json", Model));
            // Element 4, the 1:50 drafting view, becomes the active view, and the drawn curves are
            // later found with OwnerViewId 4.
            var uiDoc = new UIDocument(doc) { ActiveView = (Autodesk.Revit.DB.View)doc.GetElement(new ElementId(4)) };   // 1:50
            var service = new ElectricDiagramService(doc);
            var box = service.GetElectricalSystemSingle((FamilyInstance)doc.GetElement(new ElementId(101)));
            var curves = new List<CurveData>();
            var legends = new List<LegendData>();
            var texts = new List<TextNoteData>();
            // The three lists are filled through ref from the board's data, starting at the picked
            // point (10, 5, 0).
            service.GetDrawDatas(box, new XYZ(10, 5, 0), ref curves, ref legends, ref texts);
            using (var t = new Transaction(doc, "draw"))
            {
                t.Start();
                // The two service methods are passed as callbacks that set parameters on the
                // placed legends and detail lines; drawing happens inside the open transaction.
                var tool = new DrawSystemDiagram(uiDoc, service.SetSystemDiagramFamilyInstanceParameters, service.SetSystemDiagramDetailLineParameters);
                tool.SetCurveList(curves);
                tool.SetLegendData(legends);
                tool.SetTextNote(texts);
                // Execute must report success before the transaction commits, and 50 equals the
                // view's scale.
                Assert.True(tool.Execute(null, 50, true));
                t.Commit();
            }
            var lines = doc.OfType<DetailCurve>().Where(c => c.OwnerViewId.Value == 4).ToList();
            Assert.Equal(8, lines.Count);
            // the first loop's line starts at the bus, 50 mm on paper right of the picked point: 2.5 m at 1:50
            var loop = lines.Single(c => c.LookupParameter("注释").AsString() == "WL1").GeometryCurve.GetEndPoint(0);
            // Lengths are in feet: 2500 mm / 304.8 = 8.202 ft, so the expected start is x ≈
            // 18.202, y 5, within 1e-6.
            Assert.True(loop.IsAlmostEqualTo(new XYZ(10 + 2500 / 304.8, 5, 0), 1e-6), loop.ToString());
            Assert.Equal(6, doc.OfType<FamilyInstance>().Count(f => f.OwnerViewId.Value == 4));
        }
    }
}
