/*
 * Serves the manual system diagram. Plans and per-component tags are kept as JSON files and
 * re-read on every call. A picked switch box becomes a box record with one loop per circuit it
 * feeds. That record is then laid out as lines, texts and legend placements. GetDrawDatas fills
 * two lookup tables that the two Set...Parameters methods read, so those must run after it on the
 * same instance and before the next layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Newtonsoft.Json;
using RMEOutput.ElectricAutoSystemDiagram;
using WelviVio.LIB;
using WelviVio.Revit.Electric.Common;

namespace RMEOutput.ElectricDiagram
{
    /// <summary>
    /// 手动系统图的数据服务:读取配电箱及其回路,方案与标记的保存,计算电流,系统图的绘图数据。
    /// 绘图数据按1:100排布(图纸毫米换算为英尺),由DrawSystemDiagram按视图比例缩放。
    /// </summary>
    public class ElectricDiagramService
    {
        public const string FamilyFolder = "05_电气\\06_系统图";
        private const string ParamTag = "标记";
        private const string ParamLoopName = "回路编号";
        private const string ParamComment = "注释";
        private const double LoopPitch = 10;     // 回路间距(图纸毫米)
        private const double ColumnPitch = 17;   // 元件间距(图纸毫米)
        private const double BusX = 50;          // 母线位置(图纸毫米)

        private readonly Document _doc;
        /// <summary>
        /// Filled on the first use of Components and then kept for the life of this service, so
        /// later library changes are not seen.
        /// </summary>
        private List<DbFamilyObject> _components;
        /// <summary>
        /// Keyed by legend id, with each value holding the tag and then the loop name.
        /// </summary>
        private readonly Dictionary<string, string[]> _legendValues = new Dictionary<string, string[]>();
        /// <summary>
        /// Keyed by the CurveData objects created during layout. A lookup succeeds only for a curve
        /// equal to one of them under CurveData's own equality.
        /// </summary>
        private readonly Dictionary<CurveData, string> _lineValues = new Dictionary<CurveData, string>();

        public ElectricDiagramService(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Both files live in the per-user data folder and are rewritten whole on every save.
        /// </summary>
        private static string PlanPath => Path.Combine(Product.UserDataLocation, "ElectricDiagramPlans.json");
        private static string TagPath => Path.Combine(Product.UserDataLocation, "ElectricDiagramTags.json");

        /// <summary>
        /// 族库中的系统图元件,最后一项为"无"
        /// </summary>
        private List<DbFamilyObject> Components => _components ?? (_components = new FamilyLibDataAssist(_doc, "箱柜族").LoadFamilyDatas(null));

        #region 方案与标记

        public IEnumerable<ElectricSystemDiagramPlanInfo> GetPlans()
        {
            // Reads and deserializes the whole file on every call, so callers get new objects and
            // edits to them persist only through SavePlan.
            return File.Exists(PlanPath) ? JsonConvert.DeserializeObject<List<ElectricSystemDiagramPlanInfo>>(File.ReadAllText(PlanPath)) : new List<ElectricSystemDiagramPlanInfo>();
        }

        /// <summary>
        /// 按名称取方案(副本),没有时为null
        /// </summary>
        public ElectricSystemDiagramPlanInfo GetPlan(string planName)
        {
            return GetPlans().FirstOrDefault(i => i.PlanName == planName);
        }

        /// <summary>
        /// 保存方案(按内容保存,同名方案被替换):index为位置,-1追加到最后
        /// </summary>
        public void SavePlan(ElectricSystemDiagramPlanInfo plan, int index)
        {
            // Removing any plan of the same name first turns the save into insert-or-replace.
            List<ElectricSystemDiagramPlanInfo> plans = GetPlans().Where(i => i.PlanName != plan.PlanName).ToList();
            // The index applies to the list after that removal. Example: plans A,B,C with B saved
            // at index 0 give B,A,C. An index below 0 or past the end appends.
            plans.Insert(index < 0 || index > plans.Count ? plans.Count : index, plan);
            File.WriteAllText(PlanPath, JsonConvert.SerializeObject(plans, Formatting.Indented));
        }

        public void DeletePlan(string planName)
        {
            // A name that is not present leaves the content unchanged. If no file existed, an
            // empty list is written.
            File.WriteAllText(PlanPath, JsonConvert.SerializeObject(GetPlans().Where(i => i.PlanName != planName).ToList(), Formatting.Indented));
        }

        /// <summary>
        /// 每个元件的标记列表(族库中的每个元件都有一项)
        /// </summary>
        public Dictionary<string, List<string>> GetAllTags()
        {
            Dictionary<string, List<string>> tags = File.Exists(TagPath) ? JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(File.ReadAllText(TagPath)) : new Dictionary<string, List<string>>();
            // Gives every library component a key with an empty list. Saved keys for components no
            // longer in the library are kept.
            foreach (DbFamilyObject item in Components.Where(i => !tags.ContainsKey(i.Name)))
            {
                tags.Add(item.Name, new List<string>());
            }
            return tags;
        }

        public void SaveTags(string componentName, List<string> tags)
        {
            // Rewrites the whole file, including the empty entries just added for untagged
            // components.
            Dictionary<string, List<string>> all = GetAllTags();
            all[componentName] = tags;
            File.WriteAllText(TagPath, JsonConvert.SerializeObject(all, Formatting.Indented));
        }

        #endregion

        #region 配电箱

        /// <summary>
        /// 读取配电箱及其回路(每个电路一个回路)
        /// </summary>
        public ElectricSystemDiagramSwitchBoxInfo GetElectricalSystemSingle(FamilyInstance fi)
        {
            // Scans every electrical system in the document and keeps those whose base equipment
            // is this instance. Circuits without a panel fail the null-conditional test. The
            // collector order becomes the loop order.
            List<ElectricalSystem> circuits = new FilteredElementCollector(_doc).OfClass(typeof(ElectricalSystem)).Cast<ElectricalSystem>()
                .Where(i => i.BaseEquipment?.Id == fi.Id).ToList();
            // The box is three-phase if the panel has 3 phases or any circuit has 3 poles. Power
            // is the summed apparent load divided by 1000 and rounded to two places, with a
            // missing parameter counting as 0.
            ElectricSystemDiagramSwitchBoxInfo box = new ElectricSystemDiagramSwitchBoxInfo
            {
                SwitchBoxName = fi.LookupParameter("配电盘名称")?.AsString() ?? fi.Name,
                Polar = fi.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NUMPHASES_PARAM)?.AsInteger() == 3 || circuits.Any(i => Poles(i) == 3) ? LStyleManager.kThreePolar : LStyleManager.kDefaultPolar,
                Power = Math.Round(circuits.Sum(i => i.get_Parameter(BuiltInParameter.RBS_ELEC_APPARENT_LOAD)?.AsDouble() ?? 0) / 1000, 2),
            };
            // PowerFactor and NeedRatio are not set in the initializer above, so this uses
            // whatever the new box already holds.
            box.CalcCurrent = GetCalculateCurrent(box.Polar, box.Power, box.PowerFactor, box.NeedRatio);
            // Counts single-pole loops on a three-phase box so that they cycle through the three
            // single-phase sequences: first, second, third, then first again.
            int phase = 0;
            foreach (ElectricalSystem circuit in circuits)
            {
                // LoopIndex is 1-based. A circuit without a load name is named from it, so the
                // third loop becomes "WL3".
                ElectricSystemDiagramLoopInfo loop = new ElectricSystemDiagramLoopInfo
                {
                    LoopIndex = box.Loops.Count + 1,
                    LoopName = string.IsNullOrEmpty(circuit.LoadName) ? string.Format(LStyleManager.kFormatLoopName, box.Loops.Count + 1) : circuit.LoadName,
                    Polar = Poles(circuit) == 3 ? LStyleManager.kThreePolar : LStyleManager.kDefaultPolar,
                    Using = GetUsing(circuit),
                };
                // Three-pole loops take the first three-phase sequence. A single-pole loop on a
                // single-phase box gets no sequence.
                loop.PhaseSequence = loop.Polar == LStyleManager.kThreePolar ? AutoSystemComboxDataSource.PhaseSequence3[0]
                    : box.Polar == LStyleManager.kThreePolar ? AutoSystemComboxDataSource.PhaseSequence1[phase++ % 3] : string.Empty;
                // Lighting loops leave wire type, protector and lay mode empty, which also keeps
                // the wire text off the drawing.
                bool light = loop.Using == LStyleManager.kLight;
                loop.WireType = light ? string.Empty : LStyleManager.kDefaultWireType;
                loop.Protector = light ? string.Empty : LStyleManager.kDefaultProtect;
                loop.LayMode = light ? string.Empty : LStyleManager.kDefaultLayMode;
                box.Loops.Add(loop);
            }
            return box;
        }

        /// <summary>
        /// A circuit without the poles parameter counts as single-pole.
        /// </summary>
        private static int Poles(ElectricalSystem circuit) => circuit.get_Parameter(BuiltInParameter.RBS_ELEC_NUMBER_OF_POLES)?.AsInteger() ?? 1;

        /// <summary>
        /// 回路用途:接有灯具为照明,接有配电箱为配电箱,其余为插座
        /// </summary>
        private static string GetUsing(ElectricalSystem circuit)
        {
            List<Element> elements = circuit.Elements.Cast<Element>().ToList();
            // Lighting wins when a circuit feeds both lights and equipment.
            if (elements.Any(i => i.Category?.BuiltInCategory == BuiltInCategory.OST_LightingFixtures))
            {
                return Using.Lighting;
            }
            return elements.Any(i => i.Category?.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment) ? Using.SwitchBox : Using.Socket;
        }

        /// <summary>
        /// 计算电流(A):三相 Kx·P/(√3·0.38·cosφ),单相 Kx·P/(0.22·cosφ),P为kW
        /// </summary>
        public double GetCalculateCurrent(string polar, double power, double powerFactor, double needRatio)
        {
            double voltage = polar == LStyleManager.kThreePolar ? Math.Sqrt(3) * 0.38 : 0.22;
            // Example: a three-phase box with P=10 kW, Kx=0.8 and cosφ=0.8 gives
            // 8/(1.732·0.38·0.8) = 8/0.5265 ≈ 15.19 A. A single-phase box gives 8/0.176 ≈ 45.45 A.
            // A power factor of 0 gives a non-finite value instead of throwing.
            return Math.Round(needRatio * power / (voltage * powerFactor), 2);
        }

        /// <summary>
        /// 元件为空:未选择、族库中没有或为"无"
        /// </summary>
        public bool IsBreakerEmpty(string breakerType)
        {
            int index = Components.FindIndex(i => i.Name == breakerType);
            // Depends on the library listing "无" last, so reordering the library changes which
            // entry counts as empty. A null or unknown name finds index -1.
            return index < 0 || index == Components.Count - 1;
        }

        /// <summary>
        /// 进线元件的位标志(第1、2位对应进线元件1、2)
        /// </summary>
        public int GetInLoopComponent(ElectricSystemDiagramSwitchBoxInfo box)
        {
            // Only the second incoming component gives 2, and both give 3.
            return (IsBreakerEmpty(box.InBreakerType1) ? 0 : 1) | (IsBreakerEmpty(box.InBreakerType2) ? 0 : 2);
        }

        /// <summary>
        /// 出线元件的位标志(任一回路选了出线开关N即置第N位)
        /// </summary>
        public int GetOutLoopComponent(ElectricSystemDiagramSwitchBoxInfo box)
        {
            // ORs the flags over all loops, so a slot gets a column if any loop uses it. Loop 1
            // with breaker 1 and loop 2 with breaker 3 give 1|4 = 5, which is two columns. A box
            // with no loops gives 0.
            return box.Loops.Aggregate(0, (k, i) => k | (IsBreakerEmpty(i.OutBreakerType1) ? 0 : 1) | (IsBreakerEmpty(i.OutBreakerType2) ? 0 : 2) | (IsBreakerEmpty(i.OutBreakerType3) ? 0 : 4));
        }

        /// <summary>
        /// 位标志中的元件列数
        /// </summary>
        public int CountColumns(int components)
        {
            int count = 0;
            // Ends only for non-negative input, because >> on an int keeps the sign bit. The flags
            // built here use only bits 0 to 2.
            for (; components != 0; components >>= 1)
            {
                count += components & 1;
            }
            return count;
        }

        #endregion

        #region 绘图数据

        /// <summary>
        /// Width in paper millimetres: the bus at 50, a 10 mm gap, 17 mm per output column, then 75
        /// mm for names, wire text and use. Two columns give 50+10+34+75 = 169 mm.
        /// </summary>
        private double OutWidth(ElectricSystemDiagramSwitchBoxInfo box) => BusX + 10 + ColumnPitch * CountColumns(GetOutLoopComponent(box)) + 75;

        /// <summary>
        /// 系统图的大小(1:100时的英尺):X宽,Y高
        /// </summary>
        public XYZ GetJigSize(ElectricSystemDiagramSwitchBoxInfo box)
        {
            // Allows one pitch per loop plus one, so 4 loops give 50 mm of height.
            return new XYZ(Paper(OutWidth(box)), Paper(LoopPitch * (box.Loops.Count + 1)), 0);
        }

        /// <summary>
        /// 系统图的线、文字和图例。pickPos为视图中的插入点(左上角);数据按1:100排布,绘制时按视图比例缩放到该点。
        /// </summary>
        public void GetDrawDatas(ElectricSystemDiagramSwitchBoxInfo box, XYZ pickPos, ref List<CurveData> curves, ref List<LegendData> legends, ref List<TextNoteData> texts)
        {
            // Divides out the view scale so that a later scaling by the view scale lands back on
            // the picked point. At 1:50 the point is doubled.
            XYZ origin = pickPos.Multiply(100.0 / _doc.ActiveView.Scale);
            // Offsets are in paper millimetres with y pointing up, so loops run downward. For
            // example, 10 mm becomes 10·100/304.8 ≈ 3.28 ft.
            XYZ P(double x, double y) => origin + new XYZ(Paper(x), Paper(y), 0);
            // Cleared so that ids and lines from an earlier layout on this instance cannot reach
            // the parameter setters.
            _legendValues.Clear();
            _lineValues.Clear();
            // Copied to a local because a local function cannot capture a ref parameter.
            List<TextNoteData> textList = texts;
            void AddText(string value, double x, double y, string align = "左对齐")
            {
                if (!string.IsNullOrEmpty(value))
                {
                    textList.Add(new TextNoteData { TextValue = value, LayPoint = P(x, y), HorizontalAlign = align, VerticalAlign = "顶部" });
                }
            }

            int count = box.Loops.Count;
            // Centres the incoming line on the loops: with 3 loops at y 0, -10 and -20 it sits at
            // -10.
            double inY = -LoopPitch * (count - 1) / 2;
            double width = OutWidth(box);

            // 进线:线、元件与标记、配电箱参数
            curves.Add(new CurveData(P(0, inY), P(BusX, inY)));
            string[] inTypes = { box.InBreakerType1, box.InBreakerType2 };
            string[] inTags = { box.InBreakerName1, box.InBreakerName2 };
            int column = 0;
            for (int i = 0; i < 2; i++)
            {
                if (IsBreakerEmpty(inTypes[i]))
                {
                    continue;
                }
                // Only components that are present take columns, starting at 15 in 17 mm steps, so
                // a lone second component still sits at 15. The legend id keeps the slot number,
                // "In2".
                double x = 15 + ColumnPitch * column++;
                AddLegend(legends, P(x, inY), "In" + (i + 1), inTypes[i], inTags[i], box.SwitchBoxName);
                AddText(inTags[i], x, inY + 1, "居中");
            }
            AddText(box.SwitchBoxName, 2, inY + 8);
            // An empty size or install type is dropped from the text. The height always appears
            // with up to two decimals, as in "1.8m".
            AddText(string.Join(" ", new[] { box.Size, box.InstallType, box.InstallHeight.ToString(LStyleManager.kNumberFormat) + "m" }.Where(i => !string.IsNullOrEmpty(i))), 2, inY + 4);
            AddText("Pe=" + box.Power.ToString(LStyleManager.kNumberFormat) + "kW", 2, inY - 5);
            AddText("Kx=" + box.NeedRatio.ToString(LStyleManager.kNumberFormat), 2, inY - 9);
            AddText("cosφ=" + box.PowerFactor.ToString(LStyleManager.kNumberFormat), 2, inY - 13);
            AddText("Ijs=" + box.CalcCurrent.ToString(LStyleManager.kNumberFormat) + "A", 2, inY - 17);

            // 母线与配电箱边框(虚线)
            curves.Add(new CurveData(P(BusX, LoopPitch / 2), P(BusX, -LoopPitch * (count - 0.5))));
            // Takes the lower of the last loop's lower edge and the line below the last box text,
            // so the Ijs line stays inside the frame when there are few loops. With one loop the
            // bottom is -20.
            double bottom = Math.Min(-LoopPitch * count, inY - 20);
            // The frame runs from x=8 to 45 mm short of the width, with its top one pitch above
            // the first loop.
            curves.Add(new CurveData(P(8, LoopPitch), P(width - 45, LoopPitch), CurveStyle.Dotted));
            curves.Add(new CurveData(P(width - 45, LoopPitch), P(width - 45, bottom), CurveStyle.Dotted));
            curves.Add(new CurveData(P(width - 45, bottom), P(8, bottom), CurveStyle.Dotted));
            curves.Add(new CurveData(P(8, bottom), P(8, LoopPitch), CurveStyle.Dotted));

            // 出线回路:线、出线开关与标记、相序、回路编号、导线、用途
            int outComponents = GetOutLoopComponent(box);
            for (int i = 0; i < count; i++)
            {
                ElectricSystemDiagramLoopInfo loop = box.Loops[i];
                double y = -LoopPitch * i;
                // Each outgoing line runs from the bus to 20 mm short of the right edge, 10 mm
                // below the previous one.
                CurveData line = new CurveData(P(BusX, y), P(width - 20, y));
                curves.Add(line);
                // Recorded so that SetSystemDiagramDetailLineParameters can write the loop name
                // onto this line.
                _lineValues[line] = loop.LoopName;
                AddText(loop.PhaseSequence, BusX + 2, y + 1);
                string[] outTypes = { loop.OutBreakerType1, loop.OutBreakerType2, loop.OutBreakerType3 };
                string[] outTags = { loop.OutBreakerName1, loop.OutBreakerName2, loop.OutBreakerName3 };
                // Reset for each loop, so every loop counts its columns from the first slot.
                column = 0;
                for (int k = 0; k < 3; k++)
                {
                    // Slots follow the flags shared by all loops, not this loop's own choices, so
                    // breakers line up vertically across loops.
                    if ((outComponents & (1 << k)) == 0)
                    {
                        continue;
                    }
                    double x = BusX + 10 + ColumnPitch * column++;
                    // A slot this loop leaves empty still takes its column width but draws
                    // nothing, which leaves a gap on the line.
                    if (!IsBreakerEmpty(outTypes[k]))
                    {
                        // The id combines loop index and slot, as in "Loop2_3". Two loops with the
                        // same LoopIndex would overwrite each other's entry.
                        AddLegend(legends, P(x, y), "Loop" + loop.LoopIndex + "_" + (k + 1), outTypes[k], outTags[k], loop.LoopName);
                        AddText(outTags[k], x, y + 1, "居中");
                    }
                }
                // Text starts just after the last used column, and the wire text sits 15 mm
                // further on.
                double after = BusX + 10 + ColumnPitch * column;
                AddText(loop.LoopName, after, y + 1);
                // Joined with "-", skipping empty parts, as in "WDZ-BYJ-MCB-CC".
                AddText(string.Join("-", new[] { loop.WireType, loop.Protector, loop.LayMode }.Where(s => !string.IsNullOrEmpty(s))), after + 15, y + 1);
                AddText(loop.Using, width - 18, y + 1.5);
            }
        }

        private void AddLegend(List<LegendData> legends, XYZ point, string id, string component, string tag, string loopName)
        {
            // First throws for a name missing from the library. Both callers test IsBreakerEmpty
            // beforehand, so only listed names arrive here.
            legends.Add(new LegendData(point, id, 0, Components.First(i => i.Name == component).Family, true, false) { FamilyFolder = FamilyFolder });
            _legendValues[id] = new[] { tag, loopName };
        }

        /// <summary>
        /// 图纸毫米换算为1:100时的英尺
        /// </summary>
        private static double Paper(double mm) => mm * 100 / 304.8;

        /// <summary>
        /// 图例族实例的参数:标记、回路编号
        /// </summary>
        public void SetSystemDiagramFamilyInstanceParameters(LegendData legend, FamilyInstance fi)
        {
            // Legends from another layout, or from before any layout, find no entry and are left
            // unchanged. A null value is written as empty, and a parameter the family lacks is
            // skipped.
            if (_legendValues.TryGetValue(legend.ID, out string[] values))
            {
                fi.LookupParameter(ParamTag)?.Set(values[0] ?? string.Empty);
                fi.LookupParameter(ParamLoopName)?.Set(values[1] ?? string.Empty);
            }
        }

        /// <summary>
        /// 出线回路的线:注释为回路编号
        /// </summary>
        public void SetSystemDiagramDetailLineParameters(CurveData curve, DetailCurve detailCurve)
        {
            // Lines not recorded during the last layout, such as the bus and frame, are left
            // unchanged.
            if (_lineValues.TryGetValue(curve, out string loopName))
            {
                detailCurve.LookupParameter(ParamComment)?.Set(loopName ?? string.Empty);
            }
        }

        #endregion
    }
}
