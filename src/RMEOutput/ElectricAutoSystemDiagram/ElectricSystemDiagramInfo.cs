/*
 * Holds the data for one node of an electrical system diagram tree: breaker, wire, conduit, loop
 * and load values, plus links to a parent node, child nodes and the Revit element the node came
 * from. The constructor fills every field with an empty string, zero or null, except the child
 * list, which starts as a new empty list. Copy makes a shallow clone, so the copy and the original
 * share the same Children list, Parent and Element. An integer error flag is set through SetError
 * and read through HasError.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Diagnostics;

using System.Windows.Forms;

namespace RMEOutput.ElectricAutoSystemDiagram
{
    /// <summary>
    /// Lets the debugger show the system name, type, diagram style, breaker setting current, power
    /// and voltage without expanding the object.
    /// </summary>
    [DebuggerDisplay("系统名字={SysName},{SysType.ToString()},{DiagramStyle},断路器额定值={SettingCurrent},功率={Power},电压={Voltage}")]
    public class ElectricSystemDiagramInfo
    {
        /// <summary>
        /// 复制一份（子节点列表共用）
        /// </summary>
        public ElectricSystemDiagramInfo Copy() => (ElectricSystemDiagramInfo)MemberwiseClone();

        /// <summary>
        /// Read and written only through GetErrorState and SetErrorState. A value of 1 means an
        /// error for HasError. Zero and every other value read as no error.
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
        /// The root of a tree keeps the constructor's null parent. Nothing in this class keeps
        /// Parent and Children consistent, so whoever builds the tree must set both sides of each
        /// link.
        /// </summary>
        private ElectricSystemDiagramInfo parent;
        /// <summary>
        /// Because Copy is a memberwise clone, adding to or removing from this list on a copy also
        /// changes the original node's children.
        /// </summary>
        private List<ElectricSystemDiagramInfo> children;
        /// <summary>
        /// The Revit element this node was built from. It stays null until a caller assigns one.
        /// </summary>
        private Element element;

        private int GetErrorState() => errorState;

        private void SetErrorState(int value) => errorState = value;

        /// <summary>
        /// 系统名字
        /// </summary>
        public string SysName { get => sysName; set => sysName = value; }
        /// <summary>
        /// 系统类型
        /// </summary>
        public ElectricSysType SysType { get => sysType; set => sysType = value; }
        /// <summary>
        /// 图例名字
        /// </summary>
        public string DiagramStyle { get => diagramStyle; set => diagramStyle= value; }
        /// <summary>
        /// 相
        /// </summary>
        public string Polar { get => polar; set => polar= value; }
        /// <summary>
        /// 断路器整定值
        /// </summary>
        public double SettingCurrent { get => settingCurrent; set => settingCurrent= value; }
        /// <summary>
        /// 断路器型号
        /// </summary>
        public string BreakerName { get => breakerName; set => breakerName= value; }
        /// <summary>
        /// 小母线型号
        /// </summary>
        public string TurtamanName { get => turtamanName; set => turtamanName= value; }
        /// <summary>
        /// 电线类型（铜芯聚氯乙烯绝缘电线BV 铜芯聚氯乙烯绝缘护套柔性电线BVR 阻燃电线ZR）
        /// </summary>
        public string WireType { get => wireType; set => wireType= value; }
        /// <summary>
        /// 导线（相）数
        /// </summary>
        public double WireNum { get => wireNum; set => wireNum= value; }
        /// <summary>
        /// 导线（相）截面
        /// </summary>
        public double CrossSection { get => crossSection; set => crossSection= value; }
        /// <summary>
        /// 穿管类型
        /// </summary>
        public string ConduitType { get => conduitType; set => conduitType= value; }
        /// <summary>
        /// 管径
        /// </summary>
        public double Diameter { get => diameter; set => diameter= value; }
        /// <summary>
        /// 敷设方式
        /// </summary>
        public string LayMode { get => layMode; set => layMode= value; }
        /// <summary>
        /// 回路编号
        /// </summary>
        public string LoopName { get => loopName; set => loopName= value; }
        /// <summary>
        /// 回路类型
        /// </summary>
        public int LoopType { get => loopType; set => loopType= value; }
        /// <summary>
        /// 电压
        /// </summary>
        public double Voltage { get => voltage; set => voltage= value; }
        /// <summary>
        /// 功率因数
        /// </summary>
        public double PowerFactor { get => powerFactor; set => powerFactor= value; }
        /// <summary>
        /// 该回路的总功率
        /// </summary>
        public double Power { get => power; set => power= value; }
        /// <summary>
        /// 计算电流
        /// </summary>
        public double CalculateCurrent { get => calculateCurrent; set => calculateCurrent= value; }
        /// <summary>
        /// 父节点
        /// </summary>
        public ElectricSystemDiagramInfo Parent { get => parent; set => parent= value; }
        /// <summary>
        /// 子节点
        /// </summary>
        public List<ElectricSystemDiagramInfo> Children { get => children; set => children= value; }
        /// <summary>
        /// 源对象
        /// </summary>
        public Element Element { get => element; set => element= value; }

        /// <summary>
        /// Strings start empty rather than null, so callers can format or compare them without null
        /// checks.
        /// </summary>
        public ElectricSystemDiagramInfo()
        {
            this.SetErrorState(0);
            this.SysName = string.Empty;
            // Every new node starts as EST_Root until a caller assigns its real system type.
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
            this.Power = 0d;
            this.PowerFactor = 0d;
            this.CalculateCurrent = 0d;
            this.Parent = null;
            // Each node gets its own empty list, so callers can call Add at once. A later Copy
            // shares this list instead of creating a new one.
            this.Children = new List<ElectricSystemDiagramInfo>();
            this.Element = null;
        }
        /// <summary>
        /// Uses an exact comparison, so SetError(2) leaves HasError false, for example.
        /// </summary>
        public bool HasError() => this.GetErrorState() == 1;
        /// <summary>
        /// Returns the same instance so the call can be chained or returned inline. Calling
        /// SetError(0) clears the flag.
        /// </summary>
        public ElectricSystemDiagramInfo SetError(int state = 1)
        {
            this.SetErrorState(state);
            return this;
        }
    }
}
