/*
 * Tests the material table in two ways. Two tests run the whole command through HostRun: they tick
 * choices in the guide dialog, read the shown grid row by row into a name-to-entries map, and
 * close every other form so the run can end. The filter tests instead open the model directly and
 * call FilterElements on a MaterialTableSetting built by Setting. They check which ducts survive a
 * floor, a drawn zone or a fire area taken from the linked model. The host model names its link by
 * the file name of a second temp file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RMEOutput.MaterialTable;
using Xunit;

namespace RMEOutput.Tests
{
    /// <summary>The material table: counting as the command joins it, and the floor, zone and fire-area filters.</summary>
    public class MaterialTableTests
    {
        // 1F with two supply ducts (10 ft and 20 ft, 500x300), an elbow between them, two terminals, a round
        // and an oval elbow; 2F with one duct; an area plan with one fire area (x 0..15); a link placed 100 ft east holding one duct.
        const string Model = @"{ ""activeView"": 10, ""elements"": [
  { ""id"": 1, ""class"": ""Level"", ""name"": ""1F"", ""elevation"": 0 },
  { ""id"": 2, ""class"": ""Level"", ""name"": ""2F"", ""elevation"": 12 },
  { ""id"": 10, ""class"": ""ViewPlan"", ""name"": ""1F"", ""level"": 1, ""viewRange"": [0, 11] },
  { ""id"": 11, ""class"": ""ViewPlan"", ""name"": ""防火"", ""title"": ""建筑防火分区"", ""viewType"": ""AreaPlan"", ""level"": 1, ""viewRange"": [0, 11] },
  { ""id"": 12, ""class"": ""Area"", ""category"": ""OST_Areas"", ""name"": ""A"", ""ownerView"": 11, ""boundary"": [[[0,-5,0],[15,-5,0],[15,5,0],[0,5,0]]] },
  { ""id"": 20, ""class"": ""MechanicalSystemType"", ""category"": ""OST_DuctSystem"", ""name"": ""送风"" },
  { ""id"": 21, ""class"": ""MEPCurveType"", ""category"": ""OST_DuctCurves"", ""name"": ""镀锌"", ""familyName"": ""矩形风管"" },
  { ""id"": 30, ""class"": ""Duct"", ""category"": ""OST_DuctCurves"", ""typeId"": 21, ""curve"": [[0,0,9],[10,0,9]],
    ""connectors"": [ { ""origin"": [0,0,9], ""shape"": ""Rectangular"", ""width"": 1.64, ""height"": 0.98 }, { ""origin"": [10,0,9], ""shape"": ""Rectangular"", ""width"": 1.64, ""height"": 0.98 } ],
    ""parameters"": { ""RBS_CALCULATED_SIZE"": ""500x300"", ""RBS_DUCT_SYSTEM_TYPE_PARAM"": { ""value"": { ""elementId"": 20 } } } },
  { ""id"": 31, ""class"": ""Duct"", ""category"": ""OST_DuctCurves"", ""typeId"": 21, ""curve"": [[12,2,9],[12,22,9]],
    ""parameters"": { ""RBS_CALCULATED_SIZE"": ""500x300"", ""RBS_DUCT_SYSTEM_TYPE_PARAM"": { ""value"": { ""elementId"": 20 } } } },
  { ""id"": 32, ""class"": ""FamilyInstance"", ""category"": ""OST_DuctFitting"", ""family"": ""矩形弯头"", ""type"": ""标准"", ""point"": [12,0,9], ""partType"": ""Elbow"",
    ""connectors"": [ { ""origin"": [10,0,9], ""shape"": ""Rectangular"", ""width"": 1.64, ""height"": 0.98, ""to"": [30,1] }, { ""origin"": [12,2,9], ""shape"": ""Rectangular"", ""width"": 1.64, ""height"": 0.98 } ],
    ""parameters"": { ""RBS_DUCT_SYSTEM_TYPE_PARAM"": { ""value"": { ""elementId"": 20 } } } },
  { ""id"": 33, ""class"": ""FamilyInstance"", ""category"": ""OST_DuctTerminal"", ""family"": ""散流器"", ""type"": ""300"", ""point"": [3,3,9],
    ""parameters"": { ""RBS_DUCT_SYSTEM_TYPE_PARAM"": { ""value"": { ""elementId"": 20 } } } },
  { ""id"": 34, ""class"": ""FamilyInstance"", ""category"": ""OST_DuctTerminal"", ""family"": ""散流器"", ""type"": ""300"", ""point"": [8,20,9],
    ""parameters"": { ""RBS_DUCT_SYSTEM_TYPE_PARAM"": { ""value"": { ""elementId"": 20 } } } },
  { ""id"": 35, ""class"": ""Duct"", ""category"": ""OST_DuctCurves"", ""typeId"": 21, ""level"": 2, ""curve"": [[0,0,20],[5,0,20]],
    ""parameters"": { ""RBS_DUCT_SYSTEM_TYPE_PARAM"": { ""value"": { ""elementId"": 20 } } } },
  { ""id"": 36, ""class"": ""FamilyInstance"", ""category"": ""OST_DuctFitting"", ""family"": ""圆形弯头"", ""type"": ""标准"", ""point"": [30,0,9], ""partType"": ""Elbow"",
    ""connectors"": [ { ""origin"": [29,0,9], ""shape"": ""Round"", ""radius"": 2 }, { ""origin"": [30,1,9], ""shape"": ""Round"", ""radius"": 2 } ] },
  { ""id"": 37, ""class"": ""FamilyInstance"", ""category"": ""OST_DuctFitting"", ""family"": ""椭圆弯头"", ""type"": ""标准"", ""point"": [40,0,9], ""partType"": ""Elbow"",
    ""connectors"": [ { ""origin"": [39,0,9], ""shape"": ""Oval"", ""width"": 2, ""height"": 1 }, { ""origin"": [40,1,9], ""shape"": ""Oval"", ""width"": 2, ""height"": 1 } ] },
  { ""id"": 40, ""class"": ""RevitLinkInstance"", ""linkFile"": ""LINK"", ""origin"": [100,0,0] } ] }";

        /// <summary>
        /// The linked model repeats the area plan and area at the same coordinates and holds one
        /// duct at x 2..6, which shares id 30 with the host's first duct.
        /// </summary>
        const string Link = @"{ ""elements"": [
  { ""id"": 1, ""class"": ""Level"", ""name"": ""1F"", ""elevation"": 0 },
  { ""id"": 11, ""class"": ""ViewPlan"", ""name"": ""防火"", ""title"": ""建筑防火分区"", ""viewType"": ""AreaPlan"", ""level"": 1, ""viewRange"": [0, 11] },
  { ""id"": 12, ""class"": ""Area"", ""category"": ""OST_Areas"", ""name"": ""L"", ""ownerView"": 11, ""boundary"": [[[0,-5,0],[15,-5,0],[15,5,0],[0,5,0]]] },
  { ""id"": 30, ""class"": ""Duct"", ""category"": ""OST_DuctCurves"", ""curve"": [[2,0,9],[6,0,9]] } ] }";

        /// <summary>
        /// The link is written first so the host model's LINK placeholder can be replaced by its
        /// file name, and both files land side by side in the temp folder.
        /// </summary>
        static string WriteModel()
        {
            string link = HostRun.Model("link.json", Link);
            return HostRun.Model("material.json", Model.Replace("LINK", Path.GetFileName(link)));
        }

        /// <summary>
        /// Controls.Find with true also searches nested controls, and a missing name throws on [0].
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>Runs the command: first discipline, all its categories, whole project; returns name → size, thickness and quantity of the table shown.</summary>
        static Dictionary<string, List<string>> RunWholeProject(bool mergeFitting)
        {
            // Filled by the dialog callback on the command's thread and read only after Run has
            // joined that thread. A name seen twice collects several entries, which the assertions
            // would see as a longer array.
            var table = new Dictionary<string, List<string>>();
            string model = WriteModel();
            HostRun.Run(model, "RMEOutput.MaterialTableCmd", model + ".out", "", form => form.BeginInvoke((MethodInvoker)(() =>
            {
                if (form is MaterialTableGuideForm)
                {
                    Find<RadioButton>(form, "RdoBtnArch").Checked = true;
                    Find<RadioButton>(form, "RdoBtnProject").Checked = true;
                    Find<CheckBox>(form, "ChkBoxLink").Checked = false;
                    Find<CheckBox>(form, "ChkBoxFitting").Checked = mergeFitting;
                    foreach (TreeNode node in Find<TreeView>(form, "CategoryTreeView").Nodes[0].Nodes) node.Checked = true;
                    Find<Button>(form, "BtnOk").PerformClick();
                }
                else if (form.Name == "MateStatisticsTableForm")
                {
                    var grid = Find<DataGridView>(form, "GridTable");
                    // The columns are found by name, so the result does not depend on column
                    // order.
                    int name = grid.Columns["名称"].Index;
                    foreach (DataGridViewRow row in grid.Rows)
                    {
                        // A null cell becomes "" through the string concatenation, so an unnamed
                        // row lands under the empty key that the first test rejects.
                        string key = row.Cells[name].Value + "";
                        if (!table.ContainsKey(key)) table[key] = new List<string>();
                        // Empty cells are dropped before joining, so a row with size 500x300, no
                        // thickness and quantity 4.87 becomes "500x300 4.87".
                        table[key].Add(string.Join(" ", new[] { "规格", "壁厚", "数量" }.Select(c => row.Cells[grid.Columns[c].Index].Value + "").Where(v => v != "")));
                    }
                    // Closing the table lets the command return, and the final else closes any
                    // other form, so the run does not sit until the two-minute timeout.
                    form.Close();
                }
                else form.Close();
            })));
            return table;
        }

        [Fact]
        public void WholeProjectCountsEachKindIntoOneRow()
        {
            // Worked out: the perimeter is 2 × (1.64 + 0.98) = 5.24 ft, times 10 ft gives 52.4
            // ft², which is about 4.87 m².
            var table = RunWholeProject(false);
            // the ducts' surface area in m² (only duct 30 has a profile: 2 × (1.64 + 0.98) ft × 10 ft), no thickness;
            // the two terminals and the elbow; family elements are not counted
            Assert.Equal(new[] { "500x300 4.87" }, table["矩形风管: 镀锌"]);
            // Terminals 33 and 34 share family and type, so they fold into one row with quantity
            // 2.
            Assert.Equal(new[] { "2" }, table["散流器: 300"]);
            Assert.Equal(new[] { "1" }, table["矩形弯头: 标准"]);
            Assert.False(table.ContainsKey(""));
        }

        [Fact]
        public void MergingFittingsCountsOtherRowsOnce()
        {
            var table = RunWholeProject(true);
            Assert.Equal(new[] { "2" }, table["散流器: 300"]);
            // each elbow becomes one area row per connector, grouped into one row named and sized by its profile
            Assert.Single(table.Keys, k => k.EndsWith("矩形弯头: 标准"));
            Assert.False(table.ContainsKey("矩形弯头: 标准"));
            // Sizes are connector dimensions in millimetres: 1.64 ft gives 500 and 0.98 ft gives
            // 298.7, shown as 299. The area is two connectors × 5.24 ft × 0.71 ft = 14.88 ft²,
            // about 1.38 m².
            Assert.Equal(new[] { "宽×高=500,299 1.38" }, table["矩形风管生产费用:矩形弯头: 标准"]);
            // The round elbow's 2 ft radius gives a 4 ft diameter, 1219.2 mm, shown as 1219. For
            // the oval with w 2 and h 1, the perimeter is π(4.5 − √35/2) ≈ 4.844 ft; times 1.42 ft
            // that is ≈ 6.88 ft², about 0.64 m². Its 2 ft and 1 ft diameters show as 610 and 305.
            Assert.Equal(new[] { "直径=1219 1.65" }, table["圆形风管生产费用:圆形弯头: 标准"]);
            // oval perimeter as an ellipse's: π(3(w + h)/2 − √((3w + h)(w + 3h))/2) ft, times 2 × 0.71 ft
            Assert.Equal(new[] { "第一条直径=610,第二条直径=305 0.64" }, table["椭圆风管生产费用:椭圆弯头: 标准"]);
        }

        /// <summary>
        /// The setting counts only duct curves and includes linked models. The opened document
        /// serves as the active UI document, and the second constructor argument is left null.
        /// </summary>
        static MaterialTableSetting Setting(Document doc, StatisticsType type)
        {
            var setting = new MaterialTableSetting(new ExternalCommandData(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) }), null);
            setting.SelectCategory.Add(BuiltInCategory.OST_DuctCurves);
            setting.SelectStatisticsType = type;
            setting.IsStatisticsLinkModel = true;
            return setting;
        }

        /// <summary>
        /// Elements from a link keep their own ids, so the result can hold duplicates, such as 30
        /// from both the host and the link.
        /// </summary>
        static long[] Ids(MaterialTableSetting setting) => setting.SelectElements.Select(e => e.Id.Value).OrderBy(i => i).ToArray();

        [Fact]
        public void FloorAndZoneKeepOnlyTheElementsInside()
        {
            var doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(WriteModel());
            // With the full elevation range every level comes back. levels[1] is the second level
            // in the sorted list, and the expected 35 is the duct placed on level 2.
            var levels = MaterialTableGuideForm.GetSortLevels(doc, double.MinValue, double.MaxValue);

            var floor = Setting(doc, StatisticsType.ByFloor);
            floor.AllLevels = levels;
            floor.SelectLevels.Add(levels[1]);
            floor.FilterElements();
            Assert.Equal(new long[] { 35 }, Ids(floor));

            // a zone around the first duct and the link's duct (link coordinates 2..6, placed at x 100)
            var zone = Setting(doc, StatisticsType.ByArea);
            // The rectangle spans x −1..110 and y −1..1. It holds duct 30 (y 0, x 0..10) and the
            // link's duct at x 102..106 once moved 100 ft east, but not duct 31 at y 2..22.
            var pts = new List<XYZ> { new XYZ(-1, -1, 0), new XYZ(110, -1, 0), new XYZ(110, 1, 0), new XYZ(-1, 1, 0) };
            zone.SelectAreaPoints = pts;
            // (i + 1) % 4 wraps the last corner back to the first, closing the outline with four
            // lines.
            zone.SelectAreaCurves = pts.Select((p, i) => (Curve)Line.CreateBound(p, pts[(i + 1) % 4])).ToList();
            zone.FilterElements();
            Assert.Equal(new long[] { 30, 30 }, Ids(zone));
            // Confirms that the second 30 comes from the linked document.
            Assert.Contains(zone.SelectElements, e => e.Document.IsLinked);
        }

        [Fact]
        public void FireAreaOfTheLinkIsTestedInLinkCoordinates()
        {
            var doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(WriteModel());
            using (var form = new SelectFireAreaForm(doc))
            {
                var tree = Find<TreeView>(form, "treeView1");
                tree.Nodes[1].Nodes[0].Nodes[0].Checked = true;  // the link's area
                var areas = form.GetSelectFireArea();
                var setting = Setting(doc, StatisticsType.ByFireArea);
                // Each selected area's outer boundary becomes a list of curve start points, one
                // polygon per area, and the curves themselves are passed in the same order.
                var pts = areas.Select(a => RMEOutput.MaterialTableCmd.GetRoomOutBoundary((Area)a).Select(c => c.GetEndPoint(0)).ToList()).ToList();
                setting.SelectFireAreaPoints = pts;
                setting.SelectFireAreaCurves = areas.Select(a => RMEOutput.MaterialTableCmd.GetRoomOutBoundary((Area)a)).ToList();
                // Only the linked area plans are given, together with the link transforms the form
                // recorded while the tree was checked.
                setting.SelectFireAreaViewPlans = form.dicAllNodes.Keys.Where(v => v.Document.IsLinked).ToList();
                setting.SelectFireAreaTransforms = form.listSelectTransforms;
                setting.FilterElements();
                // only the link's duct: the host duct 30 lies at the same link-local place but 100 ft west
                Assert.Single(setting.SelectElements);
                Assert.True(setting.SelectElements[0].Document.IsLinked);
            }
        }
    }
}
