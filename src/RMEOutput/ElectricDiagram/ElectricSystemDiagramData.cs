/*
 * Plain data holders for an electric system diagram: a switch box carries its load figures,
 * install details, incoming breaker names and types, and its list of branch loops, and a plan
 * pairs a name with one such box. No calculation happens here; every value is stored exactly as
 * set.
 */
using System.Collections.Generic;

namespace RMEOutput.ElectricDiagram
{
    /// <summary>
    /// With no values set, the debugger summary reads ",,,暗装,1.8,10kw,0.8=0.8,0A", because the
    /// name, poles and size start empty.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{SwitchBoxName},{Polar},{Size},{InstallType},{InstallHeight},{Power}kw,{PowerFactor}={NeedRatio},{CalcCurrent}A")]
    public class ElectricSystemDiagramSwitchBoxInfo
    {
        /// <summary>
        /// A new box starts with Power 10, NeedRatio 0.8 and PowerFactor 0.8 rather than zero,
        /// while calcCurrent starts at 0 and changes only through its setter, not from these three.
        /// </summary>
        double power = 10;
        double needRatio = 0.8;
        double powerFactor = 0.8;
        double calcCurrent = 0;
        /// <summary>
        /// Backs InstallHeight; defaults to 1.8.
        /// </summary>
        double installHeight = 1.8;
        /// <summary>
        /// String fields start empty rather than null, so string operations on a new instance need
        /// no null checks until a setter assigns null.
        /// </summary>
        string polar = "";
        string size = "";
        string switchBoxName = "";
        string inBreakerType1 = "";
        string inBreakerType2 = "";
        string inBreakerName1 = "";
        string inBreakerName2 = "";


        string install_Type = "暗装";
        /// <summary>
        /// Each box gets its own list, so adding loops to one box never affects another; the setter
        /// can replace it, including with null.
        /// </summary>
        List<ElectricSystemDiagramLoopInfo> loops = new List<ElectricSystemDiagramLoopInfo>();
        /// <summary>
        /// 计算电流
        /// </summary>
        public double CalcCurrent { get => calcCurrent; set => calcCurrent = value; }
        /// <summary>
        /// 安装高度
        /// </summary>
        public double InstallHeight { get => installHeight; set => installHeight = value; }
        /// <summary>
        /// 安装方式
        /// </summary>
        public string InstallType { get => install_Type; set => install_Type = value; }
        /// <summary>
        /// 支路信息
        /// </summary>
        public List<ElectricSystemDiagramLoopInfo> Loops { get => loops; set => loops = value; }
        /// <summary>
        /// 需要系数
        /// </summary>
        public double NeedRatio { get => needRatio; set => needRatio = value; }
        /// <summary>
        /// 极数
        /// </summary>
        public string Polar { get => polar; set => polar = value; }
        /// <summary>
        /// 功率
        /// </summary>
        public double Power { get => power; set => power = value; }
        /// <summary>
        /// 功率因数
        /// </summary>
        public double PowerFactor { get => powerFactor; set => powerFactor = value; }
        /// <summary>
        /// 规格
        /// </summary>
        public string Size { get => size; set => size = value; }
        /// <summary>
        /// 配电箱名称
        /// </summary>
        public string SwitchBoxName { get => switchBoxName; set => switchBoxName = value; }
        /// <summary>
        /// 进线开关类型1
        /// </summary>
        public string InBreakerType1 { get => inBreakerType1; set => inBreakerType1 = value; }
        /// <summary>
        /// 进线开关类型2
        /// </summary>
        public string InBreakerType2 { get => inBreakerType2; set => inBreakerType2 = value; }
        /// <summary>
        /// 进线开关名字1
        /// </summary>
        public string InBreakerName1 { get => inBreakerName1; set => inBreakerName1 = value; }
        /// <summary>
        /// 进线开关名字2
        /// </summary>
        public string InBreakerName2 { get => inBreakerName2; set => inBreakerName2 = value; }
    }
    /// <summary>
    /// A named plan that refers to one switch box.
    /// </summary>
    public class ElectricSystemDiagramPlanInfo
    {
        string planName = "";

        /// <summary>
        /// This stays null until assigned, so readers of SwitchBoxInfo must check for null before
        /// using it.
        /// </summary>
        ElectricSystemDiagramSwitchBoxInfo switchBoxInfo = null;
        public string PlanName { get => planName; set => planName = value; }
        public ElectricSystemDiagramSwitchBoxInfo SwitchBoxInfo { get => switchBoxInfo; set => switchBoxInfo = value; }
    }
}
