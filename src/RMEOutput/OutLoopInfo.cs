using System.Windows;
using Autodesk.Revit.DB;

namespace RMEOutput
{
    /// <summary>
    /// 回路对应的外部信息（用于系统图显示）
    /// </summary>
    public class OutLoopInfo
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string LoopCode { get; set; }
        /// <summary>
        /// 相线
        /// </summary>
        public string Phase { get; set; }
        /// <summary>
        /// 断路器
        /// </summary>
        public string BreakerName { get; set; }
        /// <summary>
        /// 导线类型
        /// </summary>
        public string WireType { get; set; }
        /// <summary>
        /// 导线截面
        /// </summary>
        public string CrossSection { get; set; }
        /// <summary>
        /// 导线根数
        /// </summary>
        public string WireNum { get; set; }
        /// <summary>
        /// 保护管类型
        /// </summary>
        public string ConduitType { get; set; }
        /// <summary>
        /// 保护管径
        /// </summary>
        public string Diameter { get; set; }
        /// <summary>
        /// 敷设方式
        /// </summary>
        public string LayMode { get; set; }
        /// <summary>
        /// 回路ID
        /// </summary>
        public int LoopID { get; set; }
        /// <summary>
        /// 回路名称
        /// </summary>
        public string LoopName { get; set; }
        /// <summary>
        /// 回路对应的系统图族
        /// </summary>
        public string FamilyName { get; set; }
        /// <summary>
        /// 回路对应的系统图族类型。
        /// </summary>
        public string FamilySymbolName { get; set; }
    }
}
