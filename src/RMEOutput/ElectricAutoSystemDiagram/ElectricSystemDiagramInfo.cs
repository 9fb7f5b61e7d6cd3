using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using System.Windows.Forms;

namespace RMEOutput.ElectricAutoSystemDiagram
{
    /// <summary>
    /// The debugger evaluates these properties to show each node on one line. Renaming any of them
    /// breaks this display text without a compile error.
    /// </summary>
    [DebuggerDisplay("系统名字={SysName},{SysType.ToString()},{DiagramStyle},断路器额定值={SettingCurrent},功率={Power},电压={Voltage}")]
    public class ElectricSystemDiagramInfo
    {
        /// <summary>
        /// 复制一份（子节点列表共用）
        /// </summary>
        public ElectricSystemDiagramInfo Copy() => (ElectricSystemDiagramInfo)MemberwiseClone();

        /// <summary>
        /// Error flag read through HasError. 0 is the clear state set by the constructor, and only
        /// the value 1 counts as an error.
        /// </summary>
        private int errorState;
        private string sysName;
        private ElectricSysType sysType;
        private string diagramStyle;
        private string polar;
        private double settingCurrent;
        private string breakerName;
        private string turtamanName;
        private string wireType;
        private double wireNum;
        private double crossSection;
        private string conduitType;
        private double diameter;
        private string layMode;
        private string loopName;
        private int loopType;
        private double voltage;
        private double powerFactor;
        private double power;
        private double calculateCurrent;
        /// <summary>
        /// Parent and Children are set independently. Assigning one never updates the other, so
        /// whoever builds the tree must set both sides to keep it consistent.
        /// </summary>
        private ElectricSystemDiagramInfo parent;
        private List<ElectricSystemDiagramInfo> children;
        private Element element;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetErrorState() => errorState;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetErrorState(int value) => errorState = value;

        /// <summary>
        /// 系统名字
        /// </summary>
        public string SysName { [MethodImpl(MethodImplOptions.NoInlining)] get => sysName; [MethodImpl(MethodImplOptions.NoInlining)] set => sysName = value; }
        /// <summary>
        /// 系统类型
        /// </summary>
        public ElectricSysType SysType { [MethodImpl(MethodImplOptions.NoInlining)] get => sysType; [MethodImpl(MethodImplOptions.NoInlining)] set => sysType = value; }
        /// <summary>
        /// 图例名字
        /// </summary>
        public string DiagramStyle { [MethodImpl(MethodImplOptions.NoInlining)] get => diagramStyle; [MethodImpl(MethodImplOptions.NoInlining)] set => diagramStyle= value; }
        /// <summary>
        /// 相
        /// </summary>
        public string Polar { [MethodImpl(MethodImplOptions.NoInlining)] get => polar; [MethodImpl(MethodImplOptions.NoInlining)] set => polar= value; }
        /// <summary>
        /// 断路器整定值
        /// </summary>
        public double SettingCurrent { [MethodImpl(MethodImplOptions.NoInlining)] get => settingCurrent; [MethodImpl(MethodImplOptions.NoInlining)] set => settingCurrent= value; }
        /// <summary>
        /// 断路器型号
        /// </summary>
        public string BreakerName { [MethodImpl(MethodImplOptions.NoInlining)] get => breakerName; [MethodImpl(MethodImplOptions.NoInlining)] set => breakerName= value; }
        /// <summary>
        /// 小母线型号
        /// </summary>
        public string TurtamanName { [MethodImpl(MethodImplOptions.NoInlining)] get => turtamanName; [MethodImpl(MethodImplOptions.NoInlining)] set => turtamanName= value; }
        /// <summary>
        /// 电线类型（铜芯聚氯乙烯绝缘电线BV 铜芯聚氯乙烯绝缘护套柔性电线BVR 阻燃电线ZR）
        /// </summary>
        public string WireType { [MethodImpl(MethodImplOptions.NoInlining)] get => wireType; [MethodImpl(MethodImplOptions.NoInlining)] set => wireType= value; }
        /// <summary>
        /// 导线（相）数
        /// </summary>
        public double WireNum { [MethodImpl(MethodImplOptions.NoInlining)] get => wireNum; [MethodImpl(MethodImplOptions.NoInlining)] set => wireNum= value; }
        /// <summary>
        /// 导线（相）截面
        /// </summary>
        public double CrossSection { [MethodImpl(MethodImplOptions.NoInlining)] get => crossSection; [MethodImpl(MethodImplOptions.NoInlining)] set => crossSection= value; }
        /// <summary>
        /// 穿管类型
        /// </summary>
        public string ConduitType { [MethodImpl(MethodImplOptions.NoInlining)] get => conduitType; [MethodImpl(MethodImplOptions.NoInlining)] set => conduitType= value; }
        /// <summary>
        /// 管径
        /// </summary>
        public double Diameter { [MethodImpl(MethodImplOptions.NoInlining)] get => diameter; [MethodImpl(MethodImplOptions.NoInlining)] set => diameter= value; }
        /// <summary>
        /// 敷设方式
        /// </summary>
        public string LayMode { [MethodImpl(MethodImplOptions.NoInlining)] get => layMode; [MethodImpl(MethodImplOptions.NoInlining)] set => layMode= value; }
        /// <summary>
        /// 回路编号
        /// </summary>
        public string LoopName { [MethodImpl(MethodImplOptions.NoInlining)] get => loopName; [MethodImpl(MethodImplOptions.NoInlining)] set => loopName= value; }
        /// <summary>
        /// 回路类型
        /// </summary>
        public int LoopType { [MethodImpl(MethodImplOptions.NoInlining)] get => loopType; [MethodImpl(MethodImplOptions.NoInlining)] set => loopType= value; }
        /// <summary>
        /// 电压
        /// </summary>
        public double Voltage { [MethodImpl(MethodImplOptions.NoInlining)] get => voltage; [MethodImpl(MethodImplOptions.NoInlining)] set => voltage= value; }
        /// <summary>
        /// 功率因数
        /// </summary>
        public double PowerFactor { [MethodImpl(MethodImplOptions.NoInlining)] get => powerFactor; [MethodImpl(MethodImplOptions.NoInlining)] set => powerFactor= value; }
        /// <summary>
        /// 该回路的总功率
        /// </summary>
        public double Power { [MethodImpl(MethodImplOptions.NoInlining)] get => power; [MethodImpl(MethodImplOptions.NoInlining)] set => power= value; }
        /// <summary>
        /// 计算电流
        /// </summary>
        public double CalculateCurrent { [MethodImpl(MethodImplOptions.NoInlining)] get => calculateCurrent; [MethodImpl(MethodImplOptions.NoInlining)] set => calculateCurrent= value; }
        /// <summary>
        /// 父节点
        /// </summary>
        public ElectricSystemDiagramInfo Parent { [MethodImpl(MethodImplOptions.NoInlining)] get => parent; [MethodImpl(MethodImplOptions.NoInlining)] set => parent= value; }
        /// <summary>
        /// 子节点
        /// </summary>
        public List<ElectricSystemDiagramInfo> Children { [MethodImpl(MethodImplOptions.NoInlining)] get => children; [MethodImpl(MethodImplOptions.NoInlining)] set => children= value; }
        /// <summary>
        /// 源对象
        /// </summary>
        public Element Element { [MethodImpl(MethodImplOptions.NoInlining)] get => element; [MethodImpl(MethodImplOptions.NoInlining)] set => element= value; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElectricSystemDiagramInfo()
        {
            this.SetErrorState(0);
            this.SysName = string.Empty;
            // A freshly built node is typed as a root until the caller assigns its real system
            // type.
            this.SysType = ElectricSysType.EST_Root;
            this.DiagramStyle = string.Empty;
            this.Polar = string.Empty;
            this.SettingCurrent = 0d;
            this.BreakerName = string.Empty;
            this.TurtamanName = string.Empty;
            this.WireType = string.Empty;
            this.WireNum = 0d;
            this.CrossSection = 0d;
            this.ConduitType = string.Empty;
            this.Diameter = 0d;
            this.LayMode = string.Empty;
            this.LoopName = string.Empty;
            this.LoopType = 0;
            this.Voltage = 0d;
            // Power, PowerFactor and CalculateCurrent start at 0. Any current derived from them by
            // dividing by Voltage or PowerFactor gets a zero divisor until they are filled in.
            this.Power = 0d;
            this.PowerFactor = 0d;
            this.CalculateCurrent = 0d;
            // A null Parent marks the top of the tree. Code walking upward stops here.
            this.Parent = null;
            // Children always starts as an empty list, never null, so a caller can Add or iterate
            // at once. A leaf node keeps this empty list.
            this.Children = new List<ElectricSystemDiagramInfo>();
            // Element stays null when the node does not come from a Revit element.
            this.Element = null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasError() => this.GetErrorState() == 1;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElectricSystemDiagramInfo SetError(int state = 1)
        {
            this.SetErrorState(state);
            return this;
        }
    }
}
