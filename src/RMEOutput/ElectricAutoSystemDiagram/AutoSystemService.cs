/*
 * Builds diagram data for Revit distribution boxes as a three-level tree: each box becomes a
 * switch-box node, each electrical system found on the box's panel schedule view becomes a loop
 * node, and each family instance on a loop becomes an equipment node. Values are filled in from
 * the bottom up. Equipment gets a calculated current. Loops get calculated and setting currents,
 * cable cross-section, conduit diameter and a breaker. The box then gets its currents and breaker
 * from its loops. The public Refresh methods redo one step after an edit; each reads the previous
 * step's result, so they run in the order polarity, calculated current, setting current.
 */
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB;
using WelviVio.LIB;
using WelviVio.Revit;
using HYElectricCalculation.SectionalAreaCalculation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RMEOutput.ElectricAutoSystemDiagram
{
    public class AutoSystemService
    {
        private readonly Document m_doc;
        /// <summary>
        /// Lazy cache of the document's panel schedule views, filled on the first lookup; views
        /// created by this service are appended to it.
        /// </summary>
        private List<PanelScheduleView> m_panelScheduleViews = null;
        /// <summary>
        /// The breaker plan in use; CompareBreakers reads its rows and returns empty names while it
        /// is null.
        /// </summary>
        private List<BreakerTypeSet> m_breakerTypeSets = null;
        /// <summary>
        /// Standard setting currents sorted ascending, so a FirstOrDefault over it yields the
        /// smallest value that meets a bound, or 0 when none does.
        /// </summary>
        private readonly List<double> m_settingCurrentList;

        /// <summary>
        /// Defaults given to every new loop node; the cross-section and diameter are replaced right
        /// away by values computed from the loop's setting current.
        /// </summary>
        private readonly string m_wireType = "YJV";
        private readonly double m_wireNum = 3;
        private readonly string m_conduitType = "SC";
        private readonly string m_layMode = "CC";
        private readonly double m_crossSection = 1.5;
        private readonly double m_diameter = 20.0;

        /// <summary>
        /// 自动生成系统图服务构造函数
        /// </summary>
        /// <param name="m_doc">文档</param>
        /// <param name="breakerPlanIndex">当前断路器方案索引</param>
        public AutoSystemService(Document m_doc, int breakerPlanIndex)
        {
            this.m_doc = m_doc;
            // An index outside the plan list throws here, so the service cannot be built with an
            // invalid plan.
            this.SwitchBreakerPaln(breakerPlanIndex);
            this.m_settingCurrentList = AutoSystemComboxDataSource.SettingCurrentList.Select(i => i.ToDouble(0)).OrderBy(i => i).ToList();
        }

        /// <summary>
        /// 自动生成系统图服务
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        public List<ElectricSystemDiagramInfo> GetElectricalSystem(FamilyInstance fi)
        {
            return GetElectricalSystem(new List<FamilyInstance>() { fi });
        }

        /// <summary>
        /// 自动生成系统图服务
        /// </summary>
        /// <param name="familyInstances"></param>
        /// <returns></returns>
        public List<ElectricSystemDiagramInfo> GetElectricalSystem(List<FamilyInstance> familyInstances)
        {
            // Boxes that fail or throw are left out, so the result can be shorter than the input
            // and holds no placeholders.
            var roots = new List<ElectricSystemDiagramInfo>();
            foreach (var item in familyInstances)
            {
                try
                {
                    var electricalSystems = this.GetElectricalSystems(item);
                    var info = this.GetElectricalSystemInfo(item, electricalSystems);
                    if (info.HasError())
                    {
                        continue;
                    }
                    roots.Add(info);
                }
                catch (Exception e)
                {
                    // The exception is only logged, and the next box is still processed.
                    HYDebugView.WriteDebugInfo(e.Message, "AutoSystemService");
                }
            }
            return roots;
        }

        /// <summary>
        /// 切换断路器方案
        /// </summary>
        /// <param name="index"></param>
        public void SwitchBreakerPaln(int index)
        {
            // The plan list is re-read on every switch, and the chosen plan replaces the previous
            // one for all later breaker lookups.
            var plans = XmlDataHelper.GetBreakerTypeSetInfo(null);
            this.m_breakerTypeSets = plans[index];
        }
        /// <summary>
        /// 刷新相别
        /// </summary>
        /// <param name="info"></param>
        public void RefreshPolar(ElectricSystemDiagramInfo info)
        {
            // Only the calculated current is updated here; the setting current and breaker stay
            // stale until RefreshCalcCurrent and RefreshSettingCurrent are called.
            info.CalculateCurrent = this.CaculationCurrent(info.Polar, info.Power);
        }

        /// <summary>
        /// 刷新计算电流
        /// </summary>
        /// <param name="info"></param>
        public void RefreshCalcCurrent(ElectricSystemDiagramInfo info)
        {
            info.SettingCurrent = this.CaculateSettingCurrent(info.CalculateCurrent);
            if (info.SysType == ElectricSysType.EST_SwitchBox)
            {
                // A box must rate at least one step above its largest child of the same polarity.
                // For example, with standard values 16, 20, 25, 32 and a largest child at 20, the
                // step is 25; if the box's own value is 32, it keeps 32.
                var sameEquipments = info.Children.Where(i => i.Polar == info.Polar);
                var max = sameEquipments.Any() ? sameEquipments.Max(i => i.SettingCurrent) : 0;
                // When no standard value exceeds the children's maximum, this yields 0, and
                // Math.Max then keeps the box's own value. When no child matches, max starts at 0
                // and becomes the smallest standard value.
                max = this.m_settingCurrentList.FirstOrDefault(i => i > max);
                info.SettingCurrent = Math.Max(info.SettingCurrent, max);
            }
        }

        /// <summary>
        /// 刷新整定电流
        /// </summary>
        /// <param name="info"></param>
        public void RefreshSettingCurrent(ElectricSystemDiagramInfo info)
        {
            // Breakers are matched on the text form of the setting current, so 25.0 is looked up
            // as "25" against each row's current string.
            var breakers = this.CompareBreakers(info, info.SettingCurrent.ToString());
            info.BreakerName = breakers.BreakerTypeName;
            info.TurtamanName = breakers.TutamenName;
        }

        /// <summary>
        /// 回写linkSystem
        /// </summary>
        /// <param name="info"></param>
        public void SetElectricalSystem(ElectricSystemDiagramInfo info)
        {
            if (info.SysType == ElectricSysType.EST_Loop)
            {
                // The write runs in its own transaction, so it must not be called while another
                // transaction is open. If the parameter is missing, nothing is set but the
                // transaction still commits.
                using (var trans = new Transaction(this.m_doc, "原电气服务伴生回写"))
                {
                    trans.Start();
                    info.Element.GetParameter((BuiltInParameter)(-1140089))?.Set(info.LoopName);
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// 生成单个系统图
        /// </summary>
        /// <param name="familyInstance"></param>
        /// <param name="electricalSystems"></param>
        /// <returns></returns>
        private ElectricSystemDiagramInfo GetElectricalSystemInfo(FamilyInstance familyInstance, List<ElectricalSystem> electricalSystems)
        {
            #region 错误逻辑
            if (electricalSystems == null || electricalSystems.Count == 0)
            {
                // Error code 1 marks a box with no electrical systems; GetElectricalSystem drops
                // such boxes.
                return new ElectricSystemDiagramInfo().SetError(1);
            }
            #endregion

            var powerPara = familyInstance.GetParameter(((BuiltInParameter)(-1140068)));
            // The converted parameter value is divided by 1000, matching the loop and equipment
            // powers that are scaled the same way.
            var power = this.GetSingleParameterValue(powerPara) / 1000;
            // Only the text before the first '/' is used, so "380/220" gives 380. A missing
            // parameter gives an empty string.
            var voltage = ((familyInstance.GetParameter(((BuiltInParameter)(-1114241)))?.AsString() ?? string.Empty).Split('/')).First().Trim().ToDouble(0);
            var polarType = this.GetPolarType(familyInstance);
            // The box takes its power factor from its first electrical system, rounded to two
            // decimals.
            var powerFactor = Math.Round(electricalSystems.First().PowerFactor, 2);

            //生成电器开关柜
            var root = new ElectricSystemDiagramInfo()
            {
                SysName = familyInstance.Name,
                SysType = ElectricSysType.EST_SwitchBox,
                DiagramStyle = this.GetDiagramStyle(familyInstance.GetFamilyName()),
                Voltage = voltage,
                PowerFactor = powerFactor,
                Power = power,
                Polar = this.GetPolarTypeName(polarType),
                Element = familyInstance,
                Children = this.GetSwitchBoxEquipments(electricalSystems).OrderBy(i => i.SysName.Length).ThenBy(i => i.SysName).ToList()
            };
            if (root.Children.Count == 0)
            {
                // A box whose loops all came back empty is also rejected with error code 1.
                return root.SetError(1);
            }
            // The box's current comes from its own power and polarity. RefreshCalcCurrent then
            // raises it against its loops' setting currents, which already exist because Children
            // was materialized above.
            root.CalculateCurrent = this.CaculationCurrent(root.Polar, root.Power);
            this.RefreshCalcCurrent(root);
            this.RefreshSettingCurrent(root);
            // Parents are linked only after the box is complete; the loop and equipment builders
            // linked their own children the same way.
            root.Children.ForEach(i => i.Parent = root);
            return root;
        }

        /// <summary>
        /// This is a lazy iterator, so every enumeration rebuilds the loop nodes and repeats the
        /// cross-section and breaker lookups; callers materialize it once with ToList.
        /// </summary>
        private IEnumerable<ElectricSystemDiagramInfo> GetSwitchBoxEquipments(IEnumerable<ElectricalSystem> electricalSystems)
        {
            if (electricalSystems != null)
            {
                foreach (var electricalSystem in electricalSystems)
                {
                    Parameter para = electricalSystem.GetParameter(BuiltInParameter.RBS_ELEC_APPARENT_LOAD);
                    var voltage = this.GetSingleParameterValue(electricalSystem.GetParameter(((BuiltInParameter)(-1140002))));
                    var polarType = this.GetPolarType(electricalSystem);
                    var power = this.GetSingleParameterValue(para) / 1000;
                    var powerFactor = Math.Round(electricalSystem.PowerFactor, 2);

                    var info = new ElectricSystemDiagramInfo()
                    {
                        SysName = electricalSystem.Name,
                        SysType = ElectricSysType.EST_Loop,
                        LoopName = electricalSystem.LoadName,
                        Voltage = voltage,
                        PowerFactor = powerFactor,
                        Power = power,
                        Polar = this.GetPolarTypeName(polarType),
                        ConduitType = this.m_conduitType,
                        WireType = this.m_wireType,
                        WireNum = this.m_wireNum,
                        LayMode = this.m_layMode,
                        CrossSection = this.m_crossSection,
                        Diameter = this.m_diameter,
                        Element = electricalSystem,
                        Children = this.GetLoopEquipments(electricalSystem).ToList()
                    };
                    info.CalculateCurrent = this.CaculationCurrent(info.Polar, info.Power);
                    info.SettingCurrent = this.CaculateSettingCurrent(info.CalculateCurrent);
                    // The cross-section follows the setting current for the default wire type,
                    // laying mode and wire count, and the conduit diameter then follows that
                    // cross-section. This order must be kept.
                    info.CrossSection = CrossSectionServices.GetCrossSectionValue(info.SettingCurrent, this.m_wireType, this.m_layMode, this.m_wireNum.ToString()).ToDouble(0);
                    info.Diameter = CrossSectionServices.GetDiameterValue(info.WireType, info.CrossSection.ToString(), this.m_conduitType).ToDouble(0);
                    // The breaker is picked here from the setting current computed just above, not
                    // from a later recalculation.
                    this.RefreshSettingCurrent(info);
                    info.Children.ForEach(i => i.Parent = info);
                    yield return info;
                }
            }
        }

        /// <summary>
        /// Only FamilyInstance members of the system become equipment nodes; other elements are
        /// skipped. Equipment nodes get a calculated current but no setting current or breaker.
        /// </summary>
        private IEnumerable<ElectricSystemDiagramInfo> GetLoopEquipments(ElectricalSystem electricalSystem)
        {
            if (electricalSystem != null && electricalSystem.Elements != null)
            {
                foreach (var item in electricalSystem.Elements)
                {
                    if (item is FamilyInstance fi)
                    {
                        // Equipment power is read from a parameter looked up by the name "参数值"; if
                        // it is absent, the power is 0.
                        var para = fi.GetParameter("参数值");
                        var polarType = this.GetPolarType(fi);
                        var info = new ElectricSystemDiagramInfo()
                        {
                            SysName = fi.Symbol.FamilyName,
                            SysType = ElectricSysType.EST_Equipment,
                            Power = this.GetSingleParameterValue(para) / 1000,
                            Polar = this.GetPolarTypeName(polarType),
                            Element = fi
                        };
                        info.CalculateCurrent = this.CaculationCurrent(info.Polar, info.Power);
                        yield return info;
                    }
                }
            }
        }

        /// <summary>
        /// 获取配电箱的电气系统
        /// </summary>
        /// <param name="familyInstance"></param>
        /// <returns></returns>
        private List<ElectricalSystem> GetElectricalSystems(FamilyInstance familyInstance)
        {
            // If no schedule view exists, one is created here. If creation fails, the result is
            // null and the box ends up with no systems.
            var view = GetPanelScheduleView(familyInstance);
            if (view == null)
            {
                return new List<ElectricalSystem>();
            }
            using (var collector = new FilteredElementCollector(this.m_doc, view.Id))
            {
                // Only elements scheduled on this view are collected, so a box's loops are those
                // shown on its panel schedule.
                return collector.OfCategory(((BuiltInCategory)(-2008037))).OfType<ElectricalSystem>().ToList();
            }
        }

        /// <summary>
        /// 获取配电箱panel视图
        /// </summary>
        /// <param name="familyInstance"></param>
        /// <returns></returns>
        private PanelScheduleView GetPanelScheduleView(FamilyInstance familyInstance)
        {
            // Existing schedule views are collected once per service instance and then cached;
            // views created later are added to the cache.
            if (this.m_panelScheduleViews == null)
            {
                // This runs before any creation, so CreatePanelScheduleView can always append to a
                // non-null list.
                this.m_panelScheduleViews = this.GetPanelScheduleViews();
            }
            // A schedule view is matched to a box by the panel it schedules.
            var view = this.m_panelScheduleViews.FirstOrDefault(i => i.GetPanel() == familyInstance.Id);
            return view ?? this.CreatePanelScheduleView(familyInstance);
        }

        /// <summary>
        /// 获取文档中所有panel视图
        /// </summary>
        /// <returns></returns>
        private List<PanelScheduleView> GetPanelScheduleViews()
        {
            using (var collector = new FilteredElementCollector(this.m_doc))
            {
                return collector.OfClass(typeof(PanelScheduleView)).OfType<PanelScheduleView>().ToList();
            }
        }

        /// <summary>
        /// 创建panel视图
        /// </summary>
        /// <param name="familyInstance"></param>      
        private PanelScheduleView CreatePanelScheduleView(FamilyInstance familyInstance)
        {
            PanelScheduleView view = null;
            var trans = new Transaction(this.m_doc, "carete new panel");
            try
            {
                trans.Start();
                // The new view is regenerated and committed before it is cached, so later
                // collectors scoped to its Id can see its contents.
                view = PanelScheduleView.CreateInstanceView(this.m_doc, familyInstance.Id);
                this.m_doc.Regenerate();
                trans.Commit();
                this.m_panelScheduleViews.Add(view);
            }
            catch (Exception ex)
            {
                HYDebugView.WriteDebugInfo(ex.Message, "AutoSystemService");
                // On failure, an open transaction is rolled back, the view stays null, and nothing
                // is added to the cache.
                if (trans != null && trans.GetStatus() == TransactionStatus.Started)
                {
                    trans.RollBack();
                }
            }
            finally
            {
                trans.Dispose();
            }
            return view;
        }

        private string GetDiagramStyle(string familyName)
        {
            // These checks run in order and the first match wins. "侧对回路" is tested before "回路",
            // which it contains. The names are the style keys of myXmlFile.xml.
            if (familyName.Contains("侧对回路"))
            {
                return "母线槽(母排)";
            }
            if (familyName.Contains("回路"))
            {
                return "电缆出线";
            }
            if (familyName.Contains("多进线"))
            {
                return "进线隔离";
            }
            // This branch and the fallback return the same value, so any name without "侧对回路", "回路"
            // or "多进线" gets "电缆出线".
            if (familyName.Contains("照明"))
            {
                return "电缆出线";
            }
            else
            {
                return "电缆出线";
            }
        }

        /// <summary>
        /// 获取电气系统中的负载类型
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private int GetPolarType(Element element)
        {
            // The element's own parameter is tried first. For family instances with no such
            // parameter, a type parameter is tried, then a type parameter named "极数". If none is
            // found, the result is 0.
            var polesParam = element.GetParameter((BuiltInParameter)(-1140001));
            if (polesParam == null)
            {
                var fi = element as FamilyInstance;
                if (fi != null)
                {
                    polesParam = fi.Symbol.GetParameter((BuiltInParameter)(-1140147));
                    if (polesParam == null)
                    {
                        polesParam = fi.Symbol.GetParameter("极数");
                    }
                }
            }
            return polesParam?.AsInteger() ?? 0;
        }

        /// <summary>
        /// 获取3p/1p相别类型名称
        /// </summary>
        /// <param name="polarType"></param>
        /// <returns></returns>
        private string GetPolarTypeName(double polarType)
        {
            // 0 means the pole count is unknown and gives an empty name. Only 3 maps to "3P";
            // every other count, such as 1 or 2, is treated as "1P".
            if (polarType == 0)
            {
                return string.Empty;
            }
            else if (polarType == 3)
            {
                return "3P";
            }
            return "1P";
        }

        /// <summary>
        /// 比较ui元素与断路器类型
        /// </summary>
        /// <param name="info"></param>
        /// <param name="currentName"></param>
        /// <returns></returns>
        private LoopBreakers CompareBreakers(ElectricSystemDiagramInfo info, string currentName)
        {
            var breakers = new LoopBreakers() { BreakerTypeName = string.Empty, TutamenName = string.Empty };
            if (this.m_breakerTypeSets == null)
            {
                return breakers;
            }
            // Only the first row whose current string matches is used. The break at the end of the
            // match block stops the search even when no breaker name was set, for example for a
            // loop with an empty polarity.
            foreach (var item in this.m_breakerTypeSets)
            {
                if (item.strCurrent == currentName)
                {
                    if (info.SysType == ElectricSysType.EST_SwitchBox)
                    {
                        // The tutamen name is set only for boxes with the cable-outlet style, and it
                        // is set before the polarity check. A box with an empty polarity can
                        // therefore get a tutamen name but no breaker name.
                        if (info.DiagramStyle == "电缆出线")
                        {
                            breakers.TutamenName = item.strTutamen;
                        }
                        if (info.Polar == "1P")
                        {
                            breakers.BreakerTypeName = item.str2P;
                            break;
                        }
                        else if (info.Polar == "3P")
                        {
                            breakers.BreakerTypeName = item.str4P;
                            break;
                        }
                    }
                    else if (info.SysType == ElectricSysType.EST_Loop)
                    {
                        if (info.Polar == "3P")
                        {
                            breakers.BreakerTypeName = item.str4P;
                            break;
                        }
                        else if (info.Polar == "1P")
                        {
                            // The loop name decides the single-pole breaker. "照明" is tested before
                            // "漏", so a name containing both gets the str1P breaker.
                            if (info.LoopName.Contains("照明"))
                            {
                                breakers.BreakerTypeName = item.str1P;
                                break;
                            }
                            else if (info.LoopName.Contains("漏"))
                            {
                                breakers.BreakerTypeName = item.str2PLeak;
                                break;
                            }
                            else
                            {
                                breakers.BreakerTypeName = item.str2P;
                                break;
                            }
                        }
                    }
                    break;
                }
            }
            return breakers;
        }

        /// <summary>
        /// 计算电流
        /// </summary>
        /// <param name="polar">相别</param>
        /// <param name="power">功率</param>
        /// <returns></returns>
        private double CaculationCurrent(string polar, double power)
        {
            double result;
            // Any polarity other than "1P", including an empty one, uses the three-phase formula.
            // For example, a power of 10 gives 10 / 0.22 ≈ 45.45 for single phase, and 10 / (√3 ×
            // 0.38) ≈ 15.19 otherwise.
            if (polar == "1P")
            {
                result = power / 0.22;
            }
            else
            {
                result = power / (Math.Sqrt(3.0) * 0.38);
            }
            return result;
        }

        /// <summary>
        /// 计算整定电流
        /// </summary>
        /// <param name="current"></param>
        /// <returns></returns>
        private double CaculateSettingCurrent(double current)
        {
            // The bound is 1.25 times the current, rounded up. For example, 45.45 gives 56.82,
            // which rounds up to 57, and the result is the smallest standard value of at least 57.
            var minCurrent = Math.Ceiling(current * 1.25);
            double settingCurrent = this.m_settingCurrentList.FirstOrDefault(i => i >= minCurrent);
            if (settingCurrent != 0)
            {
                return settingCurrent;
            }
            // When every standard value is below the bound, 200 is returned.
            return 200;
        }

        /// <summary>
        /// 获取参数值
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private double GetSingleParameterValue(Parameter parameter)
        {
            // A missing parameter counts as 0, so a missing power or voltage parameter leads to a
            // current of 0 rather than an exception.
            if (parameter is null)
            {
                return 0;
            }
            // The raw value is passed to UnitConvert together with the parameter's display unit.
            return UnitConvert.CovertFromAPI(UnitConvert.GetHYDisplayUnit(parameter), parameter.AsDouble());
        }
    }
}
