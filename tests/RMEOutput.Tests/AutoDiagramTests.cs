using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using HYElectricCalculation.SectionalAreaCalculation;
using Newtonsoft.Json.Linq;
using RMEOutput.ElectricAutoSystemDiagram;
using Xunit;

namespace RMEOutput.Tests
{
    /// <summary>The auto system diagram: boards read into the tree, then drawn as the command joins it.</summary>
    public class AutoDiagramTests
    {
        // two 3P boards: AL1 (12 kVA) with three 1P circuits and one 3P circuit, AL2 (20 kVA) with a 3P and a 1P circuit;
        // AL3 lies beyond the rectangle the test picks; 400 stands for a placed spare-loop symbol
        const string Model = @"{ ""activeView"": 2, ""elements"": [
  { ""id"": 1, ""class"": ""Level"", ""name"": ""1F"", ""elevation"": 0 },
  { ""id"": 2, ""class"": ""ViewPlan"", ""name"": ""1F"", ""level"": 1 },
  { ""id"": 3, ""class"": ""ViewFamilyType"", ""name"": ""绘图视图"", ""viewFamily"": ""Drafting"" },
  { ""id"": 4, ""class"": ""ViewDrafting"", ""name"": ""系统图一"", ""scale"": 50 },
  { ""id"": 6, ""class"": ""GraphicsStyle"", ""name"": ""MEP虚线"", ""category"": ""OST_Lines"" },
  { ""id"": 10, ""class"": ""Family"", ""name"": ""配电箱-回路"", ""category"": ""OST_ElectricalEquipment"" },
  { ""id"": 11, ""class"": ""FamilySymbol"", ""name"": ""AL1"", ""family"": 10, ""category"": ""OST_ElectricalEquipment"", ""parameters"": { ""RBS_ELEC_PANEL_NUMPHASES_PARAM"": 3 } },
  { ""id"": 12, ""class"": ""FamilySymbol"", ""name"": ""AL2"", ""family"": 10, ""category"": ""OST_ElectricalEquipment"", ""parameters"": { ""RBS_ELEC_PANEL_NUMPHASES_PARAM"": 3 } },
  { ""id"": 100, ""class"": ""FamilyInstance"", ""typeId"": 11, ""category"": ""OST_ElectricalEquipment"", ""point"": [0, 0, 0], ""parameters"": { ""RBS_ELEC_PANEL_TOTALLOAD_PARAM"": 12000.0 } },
  { ""id"": 200, ""class"": ""FamilyInstance"", ""typeId"": 12, ""category"": ""OST_ElectricalEquipment"", ""point"": [30, 0, 0], ""parameters"": { ""RBS_ELEC_PANEL_TOTALLOAD_PARAM"": 20000.0 } },
  { ""id"": 300, ""class"": ""FamilyInstance"", ""category"": ""OST_ElectricalEquipment"", ""family"": ""配电箱-回路"", ""type"": ""AL3"", ""point"": [60, 0, 0] },
  { ""id"": 400, ""class"": ""FamilyInstance"", ""category"": ""OST_DetailComponents"", ""family"": ""备用回路"", ""type"": ""备用"", ""parameters"": { ""回路ID"": """", ""配电断路器"": """" } },
  { ""id"": 3001, ""class"": ""ElectricalSystem"", ""name"": ""1"", ""panel"": 300, ""parameters"": { ""RBS_ELEC_CIRCUIT_NAME"": ""照明"", ""RBS_ELEC_NUMBER_OF_POLES"": 1, ""RBS_ELEC_APPARENT_LOAD"": 1000.0 } },
  { ""id"": 1001, ""class"": ""ElectricalSystem"", ""name"": ""1"", ""panel"": 100, ""parameters"": { ""RBS_ELEC_CIRCUIT_NAME"": ""照明"", ""RBS_ELEC_NUMBER_OF_POLES"": 1, ""RBS_ELEC_APPARENT_LOAD"": 1200.0 } },
  { ""id"": 1002, ""class"": ""ElectricalSystem"", ""name"": ""2"", ""panel"": 100, ""parameters"": { ""RBS_ELEC_CIRCUIT_NAME"": ""插座"", ""RBS_ELEC_NUMBER_OF_POLES"": 1, ""RBS_ELEC_APPARENT_LOAD"": 2000.0 } },
  { ""id"": 1003, ""class"": ""ElectricalSystem"", ""name"": ""3"", ""panel"": 100, ""parameters"": { ""RBS_ELEC_CIRCUIT_NAME"": ""漏电插座"", ""RBS_ELEC_NUMBER_OF_POLES"": 1, ""RBS_ELEC_APPARENT_LOAD"": 3000.0 } },
  { ""id"": 1004, ""class"": ""ElectricalSystem"", ""name"": ""4"", ""panel"": 100, ""parameters"": { ""RBS_ELEC_CIRCUIT_NAME"": ""空调"", ""RBS_ELEC_NUMBER_OF_POLES"": 3, ""RBS_ELEC_APPARENT_LOAD"": 8000.0 } },
  { ""id"": 2001, ""class"": ""ElectricalSystem"", ""name"": ""1"", ""panel"": 200, ""parameters"": { ""RBS_ELEC_CIRCUIT_NAME"": ""动力"", ""RBS_ELEC_NUMBER_OF_POLES"": 3, ""RBS_ELEC_APPARENT_LOAD"": 15000.0 } },
  { ""id"": 2002, ""class"": ""ElectricalSystem"", ""name"": ""2"", ""panel"": 200, ""parameters"": { ""RBS_ELEC_CIRCUIT_NAME"": ""插座"", ""RBS_ELEC_NUMBER_OF_POLES"": 1, ""RBS_ELEC_APPARENT_LOAD"": 2500.0 } } ] }";

        static void Click(Form form, string field) =>
            form.BeginInvoke((MethodInvoker)(() => ((ToolStripItem)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick()));

        static T Field<T>(Form form, string field) => (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [Fact]
        public void BoxSelectedBoardsAreDrawnInTheChosenDraftingView()
        {
            string model = HostRun.Model("auto.json", Model), saved = model + ".out";
            int shown = 0;
            string output = HostRun.Run(model, "RMEOutput.ElectricAutoSystemDiagramCmd", saved, "-5 -5 0\n35 5 0\n10 20 0\n10 20 0\n", form =>
            {
                if (form is AutoSystemCreateForm)
                {
                    Click(form, "tsmBoxSelect");
                    // shown again after the pick, with both boards in the tree, and again after a failed first try
                    form.VisibleChanged += (s, e) => { if (form.Visible && shown++ < 2) form.BeginInvoke((MethodInvoker)(() =>
                    {
                        // the first try fails on a style the settings lack; then AL1 is drawn in the style whose loop
                        // symbols ship with the plug-in; one extra loop from the bottom panel
                        Field<AdvancedDataGridView.TreeGridView>(form, "dgv_Main").Rows[0].Cells[DataCell.DiagramStyleColumn].Value = shown == 1 ? "无" : "金属母线槽出线";
                        Field<System.Windows.Forms.ComboBox>(form, "cobSetcurrent").Text = "16";
                        Field<TextBox>(form, "txt_LoopName").Text = "WL9";
                        Field<ToolStripItem>(form, "tsmCreate").PerformClick();
                    })); };
                }
                else if (form.Text == "提示")
                {
                    form.BeginInvoke((MethodInvoker)form.Close);
                }
                else if (form is FormView)
                {
                    form.BeginInvoke((MethodInvoker)(() => ((Button)form.AcceptButton).PerformClick()));
                }
            });
            Assert.Contains("生成系统图失败!", output);
            Assert.Contains("Result: Succeeded", output);
            var placed = JObject.Parse(File.ReadAllText(saved))["elements"].Where(e => (string)e["class"] == "FamilyInstance" && (long?)e["ownerView"] == 4).ToList();
            var frames = placed.Where(e => (string)e["family"] == "01.配电箱系统图框").ToList();
            Assert.Equal(new[] { "AL1", "AL2" }, frames.Select(e => (string)e["parameters"]["电源开关名称"]));
            // picked point kept at 1:50, boards one column (16000 mm at 1:100) apart
            Assert.Equal(new[] { 10.0, 20.0 }, frames[0]["point"].Take(2).Select(v => (double)v));
            Assert.Equal(10 + 52.493438320209975 / 2, (double)frames[1]["point"][0], 6);
            Assert.Equal(new[] { "C65N-C25/4P", "C65N-C40/4P" }, placed.Where(e => (string)e["family"] == "03.进线断路器").Select(e => (string)e["parameters"]["断路器"]));
            var loops = placed.Where(e => (string)e["type"] == "过路母线").Select(e => e["parameters"]).ToList();
            Assert.Equal(new[] { "照明", "插座", "漏电插座", "空调", "WL9" }, loops.Select(p => (string)p["回路类型"]));
            // the extra loop is AL1's own fifth loop, not AL2's copy of it
            Assert.Equal(new[] { "系统图1", "系统图2", "系统图3", "系统图4", "系统图5" }, loops.Select(p => (string)p["回路ID"]));
            Assert.Equal(new[] { "C65N-C10/1P", "C65N-C16/2P", "C65N-C20/2P+Vigi30mA", "C65N-C16/4P", "C65N-C16/2P" }, loops.Select(p => (string)p["配电断路器"]));
            Assert.Equal("2.5", (string)loops[2]["线缆规格"]);
        }

        [Fact]
        public void BoardCurrentsSettingCurrentsAndBreakers()
        {
            string model = HostRun.Model("rules.json", Model);
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(model);
            var service = new AutoSystemService(doc, 0);
            var boards = service.GetElectricalSystem(new List<FamilyInstance> { (FamilyInstance)doc.GetElement(new ElementId(100)), (FamilyInstance)doc.GetElement(new ElementId(200)) });

            var al1 = boards[0];
            Assert.Equal(12 / (System.Math.Sqrt(3) * 0.38), al1.CalculateCurrent, 6);
            // 1.25 × 18.2 A = 23 A → 25 A; above the largest 3P loop's next rating (16 → 20 A)
            Assert.Equal(25, al1.SettingCurrent);
            Assert.Equal("电缆出线", al1.DiagramStyle);
            Assert.Equal("Vigi300mA", al1.TurtamanName);
            // 1P loops: 照明 → 1P breaker, 漏… → leakage breaker, others → 2P; 3P → 4P
            Assert.Equal(new[] { 10.0, 16, 20, 16 }, al1.Children.Select(l => l.SettingCurrent));
            Assert.Equal(new[] { "C65N-C10/1P", "C65N-C16/2P", "C65N-C20/2P+Vigi30mA", "C65N-C16/4P" }, al1.Children.Select(l => l.BreakerName));

            // AL2: own 40 A equals the rating above its 32 A three-phase loop
            var al2 = boards[1];
            Assert.Equal(40, al2.SettingCurrent);
            al2.Children[0].SettingCurrent = 50;
            service.RefreshCalcCurrent(al2);
            Assert.Equal(63, al2.SettingCurrent);
            service.RefreshSettingCurrent(al2);
            Assert.Equal("C65N-C63/4P", al2.BreakerName);

            // plan 2 gives the other maker's breakers
            service.SwitchBreakerPaln(1);
            service.RefreshSettingCurrent(al1.Children[0]);
            Assert.Equal("S201-C10", al1.Children[0].BreakerName);
        }

        [Fact]
        public void LoopSymbolsFollowEachBoardsStyleAndSpareLoopsGetTheirValues()
        {
            Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(HostRun.Model("spare.json", Model));
            var boards = new AutoSystemService(doc, 0).GetElectricalSystem(new List<FamilyInstance> { (FamilyInstance)doc.GetElement(new ElementId(100)), (FamilyInstance)doc.GetElement(new ElementId(200)) });
            // AL1 with busbar outlets (a type of their own) and its 3P loop as a spare loop; AL2 with cable outlets
            boards[0].DiagramStyle = "金属母线槽出线";
            boards[0].Children[3].LoopType = 1;
            var manager = new SystemDiagramManager();
            var curves = new List<CurveData>(); var legends = new List<LegendData>(); var texts = new List<TextNoteData>();
            manager.GetDrawDatas(boards, XYZ.Zero, ref curves, ref legends, ref texts);
            // AL2's loops take the first type of their own family, not AL1's busbar type
            Assert.Equal(new[] { "", "" }, legends.Where(l => l.ID == "2001" || l.ID == "2002").Select(l => l.SymbolName));
            var spare = (FamilyInstance)doc.GetElement(new ElementId(400));
            using (var t = new Transaction(doc, "spare"))
            {
                t.Start();
                manager.SetSystemDiagramFamilyInstanceParameters(legends.Single(l => l.ID.StartsWith("BakLoop_")), spare);
                t.Commit();
            }
            Assert.Equal("系统图4", spare.LookupParameter("回路ID").AsString());
            Assert.Equal("C65N-C16/4P", spare.LookupParameter("配电断路器").AsString());
        }

        [Fact]
        public void AnOldWorkingPlanFileIsRenewedAndAnImportLeavesItAlone()
        {
            string oldConfig = System.Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "rme-user-" + System.Guid.NewGuid().ToString("N")));
            try
            {
                string Plans(string version, string p1) => "<?xml version=\"1.0\" encoding=\"utf-8\"?><Root" + version + "><Config><BreakerZip Name=\"BreakerMatch\"><Item Index=\"1\" Name=\"Case1\">"
                    + "<Item No=\"1\" Current=\"16\" P1=\"" + p1 + "\" P2Leak=\"\" P2=\"\" P4=\"\" Tutamen=\"\" /></Item></BreakerZip></Config></Root>";
                string working = Path.Combine(WelviVio.LIB.Product.WorkingLocation, "myXmlFile.xml");
                // a working file of an older version is replaced by the shipped one, which is then read
                File.WriteAllText(working, Plans(" Version=\"1\"", "旧"));
                Assert.Equal("C65N-C6/1P", XmlDataHelper.GetBreakerTypeSetInfo()[0][0].str1P);
                // an exported plan file (it has no version) is read as it is; the user's working file stays
                File.WriteAllText(working, Plans(" Version=\"20191010\"", "用户"));
                Assert.Equal("导出", XmlDataHelper.GetBreakerTypeSetInfo(HostRun.Model("export.xml", Plans("", "导出")))[0][0].str1P);
                Assert.Contains("用户", File.ReadAllText(working));
            }
            finally { System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig); }
        }

        [Fact]
        public void BreakerPlanDialogOpensOnASavedIndexOnePastTheLastPlan()
        {
            int plans = XmlDataHelper.GetBreakerTypeSetInfo().Count;
            using (var form = new CircuitBreakerForm(KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(278), plans))
                Assert.Equal(plans - 1, Field<System.Windows.Forms.ComboBox>(form, "comboBox_Case").SelectedIndex);
        }

        [Fact]
        public void CableSizingFollowsSettingCurrentLayModeAndWireCount()
        {
            // in conduit 1.5 mm² carries 19 A, 2.5 mm² 26 A; on tray (CT) 1.5 mm² carries 23 A; two wires carry 15 % more
            Assert.Equal("2.5", CrossSectionServices.GetCrossSectionValue(20, "YJV", "CC", "3"));
            Assert.Equal("1.5", CrossSectionServices.GetCrossSectionValue(20, "YJV", "CT", "3"));
            Assert.Equal("1.5", CrossSectionServices.GetCrossSectionValue(20, "YJV", "CC", "2"));
            Assert.Equal("", CrossSectionServices.GetCrossSectionValue(1000, "YJV", "CC", "3"));
            Assert.Equal("32", CrossSectionServices.GetDiameterValue("YJV", "16", "SC"));
            Assert.Equal("40", CrossSectionServices.GetDiameterValue("YJV", "25", "P"));
        }
    }
}
