/*
 * Turns switch-box data into Revit legend placements for electrical system diagrams and later
 * writes values into the placed family instances. SetDiagramConfigDictionaryByInfoLst builds one
 * ElectricSystemDiagram key per switch box, with its normal out-loops as the value, choosing
 * family names from XML config by diagram style. InitialBasicParameters then walks that
 * dictionary, one column per diagram, and GetOtherLegends emits a frame, an optional in-loop
 * symbol and stacked loop symbols, each with a string ID. SetSystemDiagramFamilyInstanceParameters
 * matches a placed legend's ID back to that data to set parameters. The methods share mutable
 * fields, so the dictionary must be built before legends or parameters, the order GetDrawDatas
 * follows; GetJigSize stands apart, giving a millimetre size.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using WelviVio.Revit;
using RMEOutput.ElectricAutoSystemDiagram;

namespace RMEOutput
{
    /// <summary>
    /// An instance keeps state across calls: a second GetDrawDatas rebuilds the dictionary and
    /// column index but keeps loopDistance, loopOffset, frontBackSpacing and the family-name fields
    /// from earlier runs.
    /// </summary>
    public class SystemDiagramManager
    {

        /// <summary>
        /// Each table is keyed by a DiagramStyle string; later lookups use TryGetValue, so a style
        /// missing here yields a null list there.
        /// </summary>
        public SystemDiagramManager()
        {
            //读取对应样式分支开关柜，出线图的族
            switchBoxConfig = XmlDataHelper.GetFamilyLstLstSetInfo("SysDiagramSwitchBoxConfig");
            //读取对应样式出线回路族
            loopConfig = XmlDataHelper.GetFamilyLstLstSetInfo("SysDiagramLoopConfig");
            //读取对应样式备用回路族
            backupLoopConfig = XmlDataHelper.GetFamilyLstLstSetInfo("SysDiagramBackupLoopConfig");
        }



        /// <summary>
        /// 用于存储通过系统图字典
        /// </summary>
        private Dictionary<ElectricSystemDiagram, List<OutLoopInfo>> diagramLoops = new Dictionary<ElectricSystemDiagram, List<OutLoopInfo>>();
        /// <summary>
        /// Entries are "family:symbol" strings; for styles other than isolation the chosen one must
        /// contain the switch box's Polar text.
        /// </summary>
        private readonly Dictionary<string, List<string>> switchBoxConfig;
        /// <summary>
        /// Only the first entry per style is read, and it becomes the in-loop family name.
        /// </summary>
        private readonly Dictionary<string, List<string>> loopConfig;
        /// <summary>
        /// Joined with a running per-switch-box number to form loop codes such as 系统图1, 系统图2.
        /// </summary>
        private readonly string loopCodePrefix = "系统图";
        private readonly Dictionary<string, List<string>> backupLoopConfig;
        /// <summary>
        /// 列数
        /// </summary>
        private double columnIndex = 0;
        /// <summary>
        /// 前后间距
        /// </summary>
        private double frontBackSpacing = 0;
        /// <summary>
        /// 主开关柜族名
        /// </summary>
        private string frameFamilyName = "";
        /// <summary>
        /// 主开关柜族类型
        /// </summary>
        private string frameSymbolName = "";
        /// <summary>
        /// 分路开关族名
        /// </summary>
        private string inLoopFamilyName = "";

        /// <summary>
        /// 回路间距
        /// </summary>
        private double loopDistance = 4.92125984251969;

        /// <summary>
        /// 总回路数
        /// </summary>
        double loopTotal = 0;


        /// <summary>
        /// 回路族的偏移距离
        /// </summary>
        private double loopOffset;

        /// <summary>
        /// 回路族名
        /// </summary>
        private string outLoopFamilyName = "";

        /// <summary>
        /// 回路族类型名
        /// </summary>
        private string outLoopSymbolName = "";

        //获取回路最大长度
        private double maxLoopWidth;
        /// <summary>
        ///  获取系统图绘制数据
        /// </summary>
        /// <param name="systemInfoLst"></param>
        /// <param name="layPoint"></param>
        /// <param name="lstCurveData"></param>
        /// <param name="lstLegendData"></param>
        /// <param name="lstTextNode"></param>
        public void GetDrawDatas(List<ElectricSystemDiagramInfo> systemInfoLst, XYZ layPoint, ref List<CurveData> lstCurveData, ref List<LegendData> lstLegendData, ref List<TextNoteData> lstTextNode)
        {
            // Must run first: it rebuilds diagramLoops and resets columnIndex, both read by
            // InitialBasicParameters.
            SetDiagramConfigDictionaryByInfoLst(systemInfoLst);
            //生成图例数据
            InitialBasicParameters(layPoint, ref lstLegendData);
        }

        /// <summary>
        /// 获取蓝图图块尺寸 
        /// </summary>
        /// <param name="systemInfo"></param>
        /// <returns></returns>
        public XYZ GetJigSize(ElectricSystemDiagramInfo systemInfo)
        {
            //初始化分为两类，两类有各自固定长度和所需长度
            double pHeight;
            // Children.Count counts every child, spare loops and non-loop entries alike, so this
            // size can differ from the LoopTotal used for layout.
            double pWidth;
            //如果是第一类长度
            if (systemInfo.DiagramStyle == "进线隔离")
            {
                //这个长度是根据原BIM大图对应的位置确定的            
                {
                    // Sizes stay raw millimetre numbers; 8 children give 1500 × 7 + 3500 = 14000,
                    // and zero children also take the else branch, giving 2000.
                    pWidth = 14000;
                    if (systemInfo.Children.Count >= 1 && systemInfo.Children.Count <= 5)
                    {
                        pHeight = 9500;
                    }
                    else
                    {
                        pHeight = 1500 * (systemInfo.Children.Count - 1) + 3500;
                    }
                }
            }
            else
            {
                // The busbar style gives 8300 + 7200 = 15500, every other non-isolation style 7000
                // + 7200 = 14200.
                pWidth = (systemInfo.DiagramStyle == "母线槽(母排)" ? 8300 : 7000) + 7200;
                if (systemInfo.Children.Count >= 1 && systemInfo.Children.Count <= 3)
                {
                    pHeight = 7000;
                }
                else
                {
                    // Beyond 3 children the height is 1500 per child plus 3000: 6 children give
                    // 12000, zero children give 3000.
                    pHeight = 1500 * systemInfo.Children.Count + 3000;
                }
            }
            return new XYZ(pWidth, pHeight, 0);
        }
        /// <summary>
        /// 新写的系统图绘制的过程
        /// </summary>
        /// <param name="item"></param>
        /// <param name="layPoint"></param>
        /// <returns></returns>
        public List<LegendData> GetOtherLegends(KeyValuePair<ElectricSystemDiagram, List<OutLoopInfo>> item, XYZ layPoint)
        {
            // Expects InitialBasicParameters to have set the frame and in-loop names, loopOffset
            // and columnIndex; it writes loopTotal and loopDistance back to fields and to the key.
            var lstLegendData = new List<LegendData>();
            //每列系统图所占宽度
            double columnWidth = 52.493438320209975;
            double lenHeight_buleprint = 0;
            double lenWidth_buleprint = 0;
            // Each diagram shifts right by its column index times columnWidth, so the diagram with
            // columnIndex 2 starts two column widths right of layPoint.
            XYZ layOutputPoint = layPoint.Add(XYZ.BasisX * columnIndex * columnWidth);
            //计算图块的位置的原理：由绝对位置加上相对位置
            loopTotal = item.Key.LoopTotal;
            XYZ loopPoint;
            if (item.Key.DiagramStyle == "进线隔离")
            {
                lenWidth_buleprint = UnitConvert.CovertToAPI(6500, LengthUnit.ForgeUnit.MM);
                // With one loop neither style reassigns loopDistance, so it keeps the initial
                // value or the one left by the previous diagram; a loopTotal of 0 falls to the
                // last branch.
                if (loopTotal == 1)
                {
                    loopPoint = layOutputPoint.Add((XYZ.BasisX * (lenWidth_buleprint))).Subtract(XYZ.BasisY * UnitConvert.CovertToAPI(4500, LengthUnit.ForgeUnit.MM));
                }
                else if (loopTotal >= 2 && loopTotal <= 5)
                {
                    // loopTotal is a double, so the division is not truncated: 4 loops spread 6000
                    // mm into three gaps of 2000 mm.
                    double lenLoopBuleprint = 6000 / (loopTotal - 1);
                    loopDistance = UnitConvert.CovertToAPI(lenLoopBuleprint, LengthUnit.ForgeUnit.MM);
                    loopPoint = layOutputPoint.Add((XYZ.BasisX * (lenWidth_buleprint))).Subtract(XYZ.BasisY * UnitConvert.CovertToAPI(1500, LengthUnit.ForgeUnit.MM));
                }
                else
                {
                    loopDistance = UnitConvert.CovertToAPI(1500, LengthUnit.ForgeUnit.MM);
                    loopPoint = layOutputPoint.Add((XYZ.BasisX * (lenWidth_buleprint))).Subtract(XYZ.BasisY * UnitConvert.CovertToAPI(1500, LengthUnit.ForgeUnit.MM));
                }

            }
            else
            {
                // lenHeight_buleprint is set only in this branch, so for isolation style it stays
                // 0, though no in-loop legend is added for that style.
                lenWidth_buleprint = UnitConvert.CovertToAPI(3500, LengthUnit.ForgeUnit.MM);
                if (loopTotal == 1)
                {
                    lenHeight_buleprint = UnitConvert.CovertToAPI(3500, LengthUnit.ForgeUnit.MM);
                    loopPoint = layOutputPoint.Add(XYZ.BasisX * (lenWidth_buleprint)).Subtract(XYZ.BasisY * lenHeight_buleprint);
                }
                else if (loopTotal >= 2 && loopTotal <= 3)
                {

                    lenHeight_buleprint = UnitConvert.CovertToAPI(3500, LengthUnit.ForgeUnit.MM);
                    // 3 loops give 4000 / 2 = 2000 mm spacing, 2 loops give 4000 mm.
                    double lenLoopBuleprint = 4000 / (loopTotal - 1);
                    loopDistance = UnitConvert.CovertToAPI(lenLoopBuleprint, LengthUnit.ForgeUnit.MM);
                    loopPoint = layOutputPoint.Add((XYZ.BasisX * (lenWidth_buleprint))).Subtract(XYZ.BasisY * UnitConvert.CovertToAPI(1500, LengthUnit.ForgeUnit.MM));
                }
                else
                {
                    // The in-loop symbol drops 750 mm per loop plus one more: 5 loops put it 4500
                    // mm below the column origin.
                    lenHeight_buleprint = UnitConvert.CovertToAPI(750 * (loopTotal + 1), LengthUnit.ForgeUnit.MM);
                    loopDistance = UnitConvert.CovertToAPI(1500, LengthUnit.ForgeUnit.MM);
                    loopPoint = layOutputPoint.Add((XYZ.BasisX * (lenWidth_buleprint))).Subtract(XYZ.BasisY * loopDistance);
                }
            }
            var newKey = item.Key;
            // Storing the spacing on the key lets SetSystemDiagramFamilyInstanceParameters later
            // write it to the frame's 间距 parameter.
            item.Key.LoopDistance = loopDistance;
            // The rebuilt dictionary maps every key to itself; the foreach in
            // InitialBasicParameters keeps enumerating the instance it started with, so
            // reassigning the field does not disturb it.
            diagramLoops = diagramLoops.ToDictionary(kvp => kvp.Key == item.Key ? newKey : kvp.Key, kvp => kvp.Value);
            XYZ inLoopPoint = layOutputPoint.Subtract(XYZ.BasisY * lenHeight_buleprint);
            // Out-loops start loopOffset right of loopPoint; that offset is defaulted only in
            // InitialBasicParameters, so it is 0 if that method never ran.
            XYZ outLoopPoint = loopPoint.Add(XYZ.BasisX * loopOffset);
            // The frame's ID is the bare SwitchBoxID text;
            // SetSystemDiagramFamilyInstanceParameters matches legends to data by these IDs, so
            // the formats here and there must agree.
            LegendData loopFrame = new LegendData(layOutputPoint, item.Key.SwitchBoxID.ToString(), 0, frameFamilyName, frameSymbolName, true, true)
            { LoopNum = (int)loopTotal, FamilyFolder = "05_电气\\06_系统图" };
            lstLegendData.Add(loopFrame);
            // Isolation style gets no separate in-loop symbol; other styles get one whose ID is
            // "InLoop" plus the switch-box ID.
            if (item.Key.DiagramStyle != "进线隔离")
            {
                LegendData inLoopLegend = new LegendData(inLoopPoint, "InLoop" + item.Key.SwitchBoxID.ToString(), 0, inLoopFamilyName, true, true) { FamilyFolder = "05_电气\\06_系统图" };
                lstLegendData.Add(inLoopLegend);
            }
            // Normal loops come first, each one loopDistance lower, using the family chosen per
            // loop rather than the out-loop fields.
            foreach (var outLoop in item.Value)
            {
                LegendData outLoopLegend = new LegendData(outLoopPoint, outLoop.LoopID.ToString(), 0, outLoop.FamilyName, outLoop.FamilySymbolName, true, true) { FamilyFolder = "05_电气\\06_系统图" };
                lstLegendData.Add(outLoopLegend);
                outLoopPoint = outLoopPoint.Subtract(XYZ.BasisY * loopDistance);
            }
            // Spares continue downward from where the normal loops stopped: with 3 normal loops
            // the first spare sits three spacings below the first out-loop.
            for (int i = 0; i < item.Key.BakLoops.Count; i++)
            {
                LegendData bakLoop = new LegendData(outLoopPoint, "BakLoop_" + item.Key.SwitchBoxID.ToString() + i.ToString(), 0, KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4156), true, true) { FamilyFolder = "05_电气\\06_系统图" };
                lstLegendData.Add(bakLoop);
                outLoopPoint = outLoopPoint.Subtract(XYZ.BasisY * loopDistance);
            }
            return lstLegendData;
        }
        /// <summary>
        /// 从系统图信息中初始化相关参数
        /// </summary>
        /// <param name="layPoint"></param>
        /// <param name="lstLegendData"></param>
        public void InitialBasicParameters(XYZ layPoint, ref List<LegendData> lstLegendData)
        {
            // Nothing is produced until SetDiagramConfigDictionaryByInfoLst has filled
            // diagramLoops.
            if (this.diagramLoops.Count == 0)
                return;
            foreach (KeyValuePair<ElectricSystemDiagram, List<OutLoopInfo>> item in this.diagramLoops)
            {
                // Defaults apply only while the values are zero, so frontBackSpacing read from a
                // placed instance by SetSystemDiagramFamilyInstanceParameters is kept.
                if (this.loopOffset == 0.0)
                    this.loopOffset = 1.6404199475065617;
                if (this.frontBackSpacing == 0.0)
                    this.frontBackSpacing = 2.46062992125984;
                // Copied into fields because GetOtherLegends reads the frame and in-loop names
                // from fields, not from the key.
                this.frameFamilyName = item.Key.FrameFamlyName;
                this.frameSymbolName = item.Key.FrameSymbolName;
                this.inLoopFamilyName = item.Key.InLoopFamilyName;
                this.outLoopFamilyName = item.Key.OutLoopFamilyName;
                this.outLoopSymbolName = item.Key.OutLoopSymbolName;
                this.loopTotal = item.Value.Count;
                lstLegendData.AddRange(this.GetOtherLegends(item, layPoint));
                // Advancing after each diagram puts the next one in the next column; the count
                // restarts only when the dictionary is rebuilt.
                columnIndex = columnIndex + 1.0;
            }
        }
        /// <summary>
        /// 通过列表获得相关配置信息                                                
        /// </summary>
        /// <param name="systemInfoLst"></param>
        public void SetDiagramConfigDictionaryByInfoLst(List<ElectricSystemDiagramInfo> systemInfoLst)
        {
            // A fresh dictionary and column index make each call replace the previous layout
            // instead of appending to it.
            this.diagramLoops = new Dictionary<ElectricSystemDiagram, List<OutLoopInfo>>();
            columnIndex = 0;
            foreach (var sysinfo in systemInfoLst)
            {
                // Only switch-box entries become diagrams; other top-level entries add nothing.
                if (sysinfo.SysType != ElectricSysType.EST_SwitchBox)
                {
                    continue;
                }
                // For a style absent from a table the list stays null, and FirstOrDefault on a
                // null source throws ArgumentNullException, so each style in use needs loop and
                // switch-box entries.
                this.switchBoxConfig.TryGetValue(sysinfo.DiagramStyle, out List<string> swicherModels);
                this.loopConfig.TryGetValue(sysinfo.DiagramStyle, out List<string> bloopModels);
                this.backupLoopConfig.TryGetValue(sysinfo.DiagramStyle, out List<string> backupLoopModels);
                inLoopFamilyName = bloopModels.FirstOrDefault();
                if (sysinfo.SysType == ElectricSysType.EST_SwitchBox)
                {
                    // Isolation style takes the first switch-box entry; other styles take the
                    // first entry whose text contains the box's Polar value.
                    var switchModel = sysinfo.DiagramStyle == "进线隔离" ? swicherModels.FirstOrDefault() : swicherModels.FirstOrDefault(x => x.Contains(sysinfo.Polar));
                    // When nothing matches, the frame name fields keep the previous switch box's
                    // values, or empty strings for the first box.
                    if (!string.IsNullOrEmpty(switchModel))
                    {
                        // An entry without a colon makes parts[1] throw IndexOutOfRangeException.
                        var parts = switchModel.Split(':');
                        this.frameFamilyName = parts[0];
                        this.frameSymbolName = parts[1];
                    }
                }

                // The out-loop names copied here are what the fields hold before this box's
                // children are read, that is from the previous box's last normal loop; each
                // OutLoopInfo carries its own names, and GetOtherLegends uses those.
                var diagram = new ElectricSystemDiagram()
                {
                    FrameFamlyName = this.frameFamilyName,
                    FrameSymbolName = this.frameSymbolName,
                    InLoopFamilyName = this.inLoopFamilyName,
                    OutLoopFamilyName = this.outLoopFamilyName,
                    OutLoopSymbolName = this.outLoopSymbolName,
                    //仅针对进线开关
                    InLoopBreakerName = sysinfo.BreakerName,
                    TurtamanName = sysinfo.TurtamanName,
                    SwitchBoxID = sysinfo.Element?.Id.IntegerValue ?? sysinfo.GetHashCode(),
                    SwitchBoxName = sysinfo.SysName,
                    DiagramStyle = sysinfo.DiagramStyle,
                    Power = sysinfo.Power
                };
                diagram.BakLoops = new List<BackupLoop>();
                var loops = new List<OutLoopInfo>();
                // One counter numbers normal and spare loops together in child order, while
                // placement puts all normal loops first: children normal, spare, normal get codes
                // 1 and 3 for the normals and 2 for the spare.
                int loopNumber = 1;
                // Normal and spare loops rotate phases independently, each starting from the first
                // entry.
                int loopPhaseIndex = 0;
                int backupPhaseIndex = 0;
                foreach (var childsys in sysinfo.Children)
                {
                    // Non-loop children are skipped and use up no loop number.
                    if (childsys.SysType != ElectricSysType.EST_Loop)
                    {
                        continue;
                    }
                    OutLoopInfo outloop;
                    // LoopType 0 marks a normal out-loop; any other value makes a spare.
                    if (childsys.LoopType == 0)
                    {
                        outloop = new OutLoopInfo();
                        string diagramStyle = sysinfo.DiagramStyle;
                        // Family and symbol are picked per loop from the style; a style matching
                        // none of these branches reuses the names left by the previous loop or
                        // box.
                        if (diagramStyle == KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4168))
                        {
                            // In this style, loops whose name contains 电度表 get symbol 切换电度表间断路器
                            // and the rest 过路母线.
                            if (childsys.LoopName.Contains("电度表"))
                            {
                                this.outLoopFamilyName = "16.切换电度表间断路器-分支机构";
                                this.outLoopSymbolName = "切换电度表间断路器";
                            }
                            else
                            {
                                this.outLoopFamilyName = "16.切换电度表间断路器-分支机构";
                                this.outLoopSymbolName = "过路母线";
                            }
                        }
                        else if (diagramStyle == "金属母线槽出线")
                        {
                            this.outLoopFamilyName = "16.切换电度表间断路器-分支机构";
                            this.outLoopSymbolName = "过路母线";
                        }
                        else if (diagramStyle == "进线隔离")
                        {
                            this.outLoopFamilyName = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4322);
                            this.outLoopSymbolName = string.Empty;
                        }
                        else if (diagramStyle == "母线槽(母排)")
                        {
                            this.outLoopFamilyName = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4344);
                            this.outLoopSymbolName = string.Empty;
                        }
                        else if (diagramStyle == "电缆出线")
                        {
                            this.outLoopFamilyName = KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4364);
                            this.outLoopSymbolName = string.Empty;
                        }
                        outloop.FamilyName = this.outLoopFamilyName;
                        outloop.FamilySymbolName = this.outLoopSymbolName;
                        outloop.BreakerName = childsys.BreakerName;
                        outloop.ConduitType = childsys.ConduitType;
                        outloop.WireType = childsys.WireType;
                        // Zero numeric values become empty text, so the placed symbol shows a
                        // blank instead of 0.
                        outloop.CrossSection = childsys.CrossSection == 0 ? string.Empty : childsys.CrossSection.ToString();
                        outloop.WireNum = childsys.WireNum == 0 ? string.Empty : childsys.WireNum.ToString();
                        outloop.Diameter = childsys.Diameter == 0 ? string.Empty : childsys.Diameter.ToString();
                        outloop.LayMode = childsys.LayMode;
                        // Falls back to the object's hash code when no Revit element is attached,
                        // as SwitchBoxID does; its text is the legend ID matched later.
                        outloop.LoopID = childsys.Element?.Id.IntegerValue ?? childsys.GetHashCode();//回路ID
                        outloop.LoopName = childsys.LoopName;
                        // loopPhaseIndex moves only when GetPhaseSequence takes its first polarity
                        // branch.
                        outloop.Phase = SystemDiagramManager.GetPhaseSequence(childsys, ref loopPhaseIndex);
                        outloop.LoopCode = loopCodePrefix + loopNumber++;
                        loops.Add(outloop);
                    }
                    //备用回路
                    else
                    {
                        BackupLoop bakLoop = new BackupLoop();
                        // The same ID GetOtherLegends gives the placed spare symbol:
                        // "BakLoop_" + SwitchBoxID + index among the spare loops.
                        bakLoop.LoopStrID = "BakLoop_" + diagram.SwitchBoxID + diagram.BakLoops.Count;
                        bakLoop.Phase = SystemDiagramManager.GetPhaseSequence(childsys, ref backupPhaseIndex);
                        bakLoop.BreakerName = childsys.BreakerName;
                        bakLoop.LoopName = childsys.LoopName;
                        bakLoop.LoopCode = loopCodePrefix + loopNumber++;
                        diagram.BakLoops.Add(bakLoop);
                    }
                }
                diagram.BackupLoopCount = diagram.BakLoops.Count;
                // LoopTotal counts both kinds and drives vertical spacing in GetOtherLegends and
                // the 回路总数 parameter.
                this.loopTotal = loops.Count + diagram.BackupLoopCount;
                diagram.LoopTotal = this.loopTotal;
                this.diagramLoops.Add(diagram, loops);
            }
        }
        /// <summary>
        /// 设置接收参数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fi"></param>
        public void SetSystemDiagramFamilyInstanceParameters(LegendData data, FamilyInstance fi)
        {
            // Called for each placed instance after legends exist; the legend's ID decides which
            // diagram part the instance is.
            foreach (var item in diagramLoops)
            {
                // On a frame match it writes totals, spacing, width line and power, then leaves
                // the whole search.
                if (data.ID == item.Key.SwitchBoxID.ToString())
                {
                    Parameter P_Loop_Total = fi.GetParameter("回路总数");
                    this.loopTotal = item.Key.LoopTotal;
                    SetParameter(P_Loop_Total, loopTotal);
                    Parameter P_Pitch = fi.GetParameter("间距");
                    SetParameter(P_Pitch, item.Key.LoopDistance);
                    Parameter p_Interval = fi.GetParameter("前后间距");
                    // This reads rather than writes: the instance's 前后间距 becomes frontBackSpacing,
                    // or 0 when absent, and InitialBasicParameters resets a 0 to its default on
                    // the next run.
                    frontBackSpacing = p_Interval?.AsDouble() ?? 0;
                    Parameter P_Width_Line = fi.GetParameter("宽度线");
                    // The busbar style gets a 4800 mm width line, every other style 3500 mm, both
                    // converted to API length units.
                    if (item.Key.DiagramStyle == "母线槽(母排)")
                        maxLoopWidth = UnitConvert.CovertToAPI(4800, LengthUnit.ForgeUnit.MM);
                    else
                        maxLoopWidth = UnitConvert.CovertToAPI(3500, LengthUnit.ForgeUnit.MM);
                    SetParameter(P_Width_Line, maxLoopWidth);
                    // Only isolation-style frames get the incoming breaker name and a fixed 7000
                    // mm loop width.
                    if (item.Key.DiagramStyle == "进线隔离")
                    {
                        Parameter p_InBreaker = fi.GetParameter("进线开关名称");
                        SetParameter(p_InBreaker, item.Key.InLoopBreakerName);
                        Parameter p_Loop_Width = fi.GetParameter("回路宽度");
                        SetParameter(p_Loop_Width, UnitConvert.CovertToAPI(7000, LengthUnit.ForgeUnit.MM));
                    }
                    Parameter p_Inloop = fi.GetParameter("电源开关名称");
                    this.SetParameter(p_Inloop, item.Key.SwitchBoxName);
                    // Power is multiplied by 1000 before conversion to API units.
                    double lPower = UnitConvert.CovertToAPI(item.Key.Power * 1000, KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4466));
                    Parameter p_SwitchPow = fi.GetParameter("开关柜总功率");
                    SetParameter(p_SwitchPow, lPower);
                    break;
                }
                else if (data.ID == "InLoop" + item.Key.SwitchBoxID.ToString())
                {
                    Parameter p_Breaker = fi.GetParameter("断路器");
                    SetParameter(p_Breaker, item.Key.InLoopBreakerName);
                    Parameter p_Leakage = fi.GetParameter("漏电参数");
                    if (p_Leakage == null)
                    {
                        break;
                    }
                    SetParameter(p_Leakage, item.Key.TurtamanName);
                    break;
                }
                // Loop IDs are checked in every diagram and a match does not stop the search, so
                // later diagrams are still scanned.
                foreach (var swictchLoop in item.Value)
                {
                    if (data.ID == swictchLoop.LoopID.ToString())
                    {
                        Parameter p_Phase = fi.GetParameter("配电相序");
                        SetParameter(p_Phase, swictchLoop.Phase);
                        Parameter p_AssBreaker = fi.GetParameter("配电断路器");
                        SetParameter(p_AssBreaker, swictchLoop.BreakerName);
                        Parameter p_LoopID = fi.GetParameter("回路ID");
                        SetParameter(p_LoopID, swictchLoop.LoopCode);
                        Parameter p_WireType = fi.GetParameter("线缆型号");
                        SetParameter(p_WireType, swictchLoop.WireType);
                        Parameter p_WireNum = fi.GetParameter("线缆根数");
                        SetParameter(p_WireNum, swictchLoop.WireNum);
                        Parameter p_CbSection = fi.GetParameter("线缆规格");
                        SetParameter(p_CbSection, swictchLoop.CrossSection);
                        Parameter p_ConTypy = fi.GetParameter("线缆敷设方式");
                        SetParameter(p_ConTypy, swictchLoop.ConduitType);
                        Parameter p_Diameter = fi.GetParameter("管径或桥架");
                        SetParameter(p_Diameter, swictchLoop.Diameter);
                        Parameter p_layMode = fi.GetParameter("敷设方式");
                        SetParameter(p_layMode, swictchLoop.LayMode);
                        Parameter p_LoopType = fi.GetParameter("回路类型");
                        SetParameter(p_LoopType, swictchLoop.LoopName);
                    }
                }
                // Spare loops receive only code, phase, breaker and loop name; their cable
                // parameters keep whatever the family defines.
                foreach (var BakLoop in item.Key.BakLoops)
                {
                    if (data.ID == BakLoop.LoopStrID)
                    {
                        Parameter p_LoopID = fi.GetParameter("回路ID");
                        SetParameter(p_LoopID, BakLoop.LoopCode);
                        Parameter p_Phase = fi.GetParameter("配电相序");
                        SetParameter(p_Phase, BakLoop.Phase);
                        Parameter p_AssBreaker = fi.GetParameter("配电断路器");
                        SetParameter(p_AssBreaker, BakLoop.BreakerName);
                        Parameter p_LoopType = fi.GetParameter("回路类型");
                        SetParameter(p_LoopType, BakLoop.LoopName);
                    }
                }
            }
        }
        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="param"></param>
        /// <param name="value"></param>
        private void SetParameter(Parameter param, double value)
        {
            // Missing or read-only parameters are skipped, so one absent family parameter does not
            // stop the rest; the result of Set is ignored.
            if (param == null || param.IsReadOnly) return;
            param.Set(value);
        }

        /// <summary>
        /// 写入参数
        /// </summary>
        /// <param name="param"></param>
        /// <param name="value"></param>
        private void SetParameter(Parameter param, string value)
        {
            if (param == null || param.IsReadOnly) return;
            param.Set(value);
        }

        /// <summary>
        /// Returns a phase label for a loop and advances the caller's counter only in the first
        /// polarity branch.
        /// </summary>
        internal static string GetPhaseSequence(ElectricSystemDiagramInfo info, ref int phaseIndex)
        {
            string s = string.Empty;
            if (info.Polar == KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4564))//单相
            {
                // Indexes 0, 1, 2 are used in turn and the counter wraps at 3, so four such loops
                // get entries 0, 1, 2, 0 and leave phaseIndex at 1.
                if (phaseIndex < 3)
                {
                    s = AutoSystemComboxDataSource.PhaseSequence1[phaseIndex++];
                }
                else
                {
                    phaseIndex = 0;
                    s = AutoSystemComboxDataSource.PhaseSequence1[phaseIndex++];
                }
            }
            else if (info.Polar == KGh1BaPHExljaKZDpNQ.Q13VX4Pi1oNAucY0Aep.qLBQtWxjmJ(4572))//三相
            {
                // The second polarity always gets the first PhaseSequence3 entry without moving
                // the counter; any other Polar value returns an empty string.
                s = AutoSystemComboxDataSource.PhaseSequence3[0];
            }
            return s;
        }
    }
}
