/*
 * Central string constants for the electrical system diagram: property names, grid column and
 * combo box names built by prefixing those property names, defaults for new boxes and loops, and
 * interface texts. The names are composed at compile time, so changing a property constant also
 * changes its column and combo names. Several column names equal those in DataCell, such as
 * kColumnPolar and DataCell.DiagramPolarColumn, both "colPolar".
 */
using RMEOutput.ElectricAutoSystemDiagram;

namespace RMEOutput.ElectricDiagram
{
    /// <summary>
    /// 系统图界面的文字(L*)与键值(k*)。k*Prop* 须与回路/配电箱的属性名一致(界面按名称反射读写)。
    /// </summary>
    public static class LStyleManager
    {
        // 属性名
        public const string kPropLoopName = "LoopName";
        public const string kPropPolar = "Polar";
        public const string kPropPhaseSequence = "PhaseSequence";
        public const string kPropOutBreakerName1 = "OutBreakerName1";
        public const string kPropOutBreakerName2 = "OutBreakerName2";
        public const string kPropOutBreakerName3 = "OutBreakerName3";
        public const string kPropWireType = "WireType";
        public const string kPropProtector = "Protector";
        public const string kPropLayMode = "LayMode";
        public const string kPropUsing = "Using";
        /// <summary>
        /// kBreaker1 to kBreaker3 name the loop's outgoing breaker type properties, not the breaker
        /// name properties.
        /// </summary>
        public const string kBreaker1 = "OutBreakerType1";
        public const string kBreaker2 = "OutBreakerType2";
        public const string kBreaker3 = "OutBreakerType3";
        /// <summary>
        /// These four name the box's incoming component type and tag properties for slots 1 and 2,
        /// which are the fields the service checks with IsBreakerEmpty and draws as tags.
        /// </summary>
        public const string kZKLB = "InBreakerType1";
        public const string kZKLBTag = "InBreakerName1";
        public const string kFJY = "InBreakerType2";
        public const string kFJYTag = "InBreakerName2";
        public const string kBreakerName = "BreakerName";

        // 表格列名 = 列前缀 + 属性名
        public const string kColumnPrefix = "col";
        public const string kLoopName = kColumnPrefix + kPropLoopName;
        public const string kColumnPhaseSequence = kColumnPrefix + kPropPhaseSequence;
        public const string kColumnPolar = kColumnPrefix + kPropPolar;
        public const string kColumnOutBreakerName1 = kColumnPrefix + kPropOutBreakerName1;
        public const string kColumnOutBreakerName2 = kColumnPrefix + kPropOutBreakerName2;
        public const string kColumnOutBreakerName3 = kColumnPrefix + kPropOutBreakerName3;
        public const string kColumnWireType = kColumnPrefix + kPropWireType;
        public const string kColumnProtector = kColumnPrefix + kPropProtector;
        public const string kColumnLayMode = kColumnPrefix + kPropLayMode;
        public const string kColumnUsing = kColumnPrefix + kPropUsing;

        // 浮动下拉框名 = 下拉框前缀 + 列名后缀
        public const string kComboPrefix = "cbo";
        public const string kPolar = kComboPrefix + kPropPolar;
        public const string kPhaseSequence = kComboPrefix + kPropPhaseSequence;
        /// <summary>
        /// These three are built from the OutBreakerName properties, giving "cboOutBreakerName1"
        /// and so on, and not from the OutBreakerType names.
        /// </summary>
        public const string kOutBreakerType1 = kComboPrefix + kPropOutBreakerName1;
        public const string kOutBreakerType2 = kComboPrefix + kPropOutBreakerName2;
        public const string kOutBreakerType3 = kComboPrefix + kPropOutBreakerName3;
        public const string kWireType = kComboPrefix + kPropWireType;
        public const string kProtector = kComboPrefix + kPropProtector;
        public const string kLayMode = kComboPrefix + kPropLayMode;
        public const string kUsing = kComboPrefix + kPropUsing;

        // 默认值
        public const string kDefaultPolar = Polar.Single;
        /// <summary>
        /// Both polar values come from Polar's constants, so they compare equal to what the service
        /// writes into boxes and loops.
        /// </summary>
        public const string kThreePolar = Polar.Three;
        /// <summary>
        /// Equal to Using.Lighting, which the service's circuit classifier returns, so the
        /// service's lighting test matches those loops.
        /// </summary>
        public const string kLight = Using.Lighting;
        public const string kDefaultLight = Using.Lighting;
        /// <summary>
        /// Prints up to two decimals without trailing zeros: 15.193 gives "15.19", 1.80 gives "1.8"
        /// and 10 gives "10". The decimal separator follows the current culture.
        /// </summary>
        public const string kNumberFormat = "0.##";
        /// <summary>
        /// {0} receives the 1-based loop number, so 3 gives "WL3". kDefaultLoopName is the result
        /// for loop 1.
        /// </summary>
        public const string kFormatLoopName = "WL{0}";
        public const string kDefaultLoopName = "WL1";
        public const string kRandSymbol = "、";
        public const string kDefaultWireType = "WDZ-BYJ";
        public const string kDefaultProtect = "MCB";
        public const string kDefaultLayMode = "CC";
        public const string kChangeTagText = "修改标记";
        public const string kChangeTagText1 = "修改标记";
        public const string kChangeTagText2 = "修改标记";
        public const string kErrorInComponent = "进线元件";
        public const string kErrorOutComponent = "出线元件";
        public const string kAddImage = "添加.png";
        public const string kEditImage = "编辑.png";
        public const string kDeleteImage = "删除.png";
        /// <summary>
        /// The numeric defaults are kept as text and must be parsed before use in calculations.
        /// </summary>
        public const string kDefaultFactor = "0.8";
        public const string kDefaultInstallHeight = "1.8";
        public const string kDefaultInstallType = InstallationType.Concealed;
        public const string kDefaultPower = "10";
        public const string kDefaultSize = "";

        // 界面文字
        public const string LSystemCreateTitle = "电气系统图";
        public const string LSystemForm = "上次生成";
        public const string LAdd = "添加回路";
        public const string LEdit = "编辑回路";
        public const string LDelete = "删除回路";
        public const string LCancel = "取消";
        public const string LOutput = "生成系统图";
        public const string LSavePlan = "保存方案";
        public const string LManagePlan = "管理方案";
        public const string LSelectSwitchBox = "选择配电箱";
        public const string LSelectTag = "…";
        public const string LInLoop = "进线回路";
        public const string LOutLoop = "出线回路";
        public const string LSwitchBoxInfo = "配电箱信息";
        public const string LLabelSwitchBoxName = "配电箱名称:";
        public const string LLabelSize = "规格:";
        public const string LLabelInstallType = "安装方式:";
        public const string LLabelInstallHeight = "安装高度(m):";
        public const string LLabelPolar = "相数:";
        public const string LLabelPower = "功率:";
        public const string LLabelPowerFactor = "功率因数:";
        public const string LLabelNeedRatio = "需要系数:";
        public const string LLabelCalcCurrent = "计算电流:";
        public const string LLabelTag = "标记:";
        public const string LUnitPower = "kW";
        public const string LUnitCurrent = "A";
        public const string LHeaderLoopName = "回路编号";
        public const string LHeaderPhaseSequence = "相序";
        public const string LHeaderPolar = "相数";
        public const string LHeaderOutBreaker1 = "出线开关1";
        public const string LHeaderOutBreaker2 = "出线开关2";
        public const string LHeaderOutBreaker3 = "出线开关3";
        public const string LHeaderWireType = "导线型号";
        public const string LHeaderProtector = "保护";
        public const string LHeaderLayMode = "敷设方式";
        public const string LHeaderUsing = "用途";
        public const string LTipDelete = "请选择要删除的回路!";
        public const string LTipDeleteAll = "不能删除全部回路!";
        public const string LTipEdit = "请选择要编辑的回路!";
        public const string LTipRepeat = "视图名称已存在!";
        public const string LGetConfigFail = "获取回路配置失败!";
        public const string LMessage4 = "配电箱没有回路!";
        public const string LMessage5 = "请选择";
        public const string LMessage6 = "!";
        public const string LWaring = "生成系统图失败!";
        public const string LStartLayoutSystemDiagram = "请选择系统图插入点";
        public const string LDrawSystemDiagram = "生成电气系统图";
    }
}
