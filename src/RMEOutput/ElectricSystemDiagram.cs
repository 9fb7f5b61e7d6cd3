using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB;

namespace RMEOutput
{
    /// <summary>
    /// 载入的配电系统图族属性
    /// </summary>
    public class ElectricSystemDiagram
    {
        /// <summary>
        /// 系统图形式
        /// </summary>
        public string DiagramStyle { get; set; }
        /// <summary>
        /// 配电系统图族名
        /// </summary>
        public string FrameFamlyName { get; set; }
        /// <summary>
        /// 配电系统图族类型名
        /// </summary>
        public string FrameSymbolName { get; set; }
        /// <summary>
        /// 配电箱类型名
        /// </summary>
        public string SwitchBoxName { get; set; }
        /// <summary>
        /// 配电箱编号
        /// </summary>
        public int SwitchBoxID { get; set; }
        /// <summary>
        /// 配电箱内回路个数
        /// </summary>
        public double LoopTotal { get; set; }
        /// <summary>
        /// 配电箱内回路单行最大数目
        /// </summary>
        public double LoopDistance { get; set; }
        /// <summary>
        /// 配电箱内备用回路数量
        /// </summary>
        public double BackupLoopCount { get; set; }
        /// <summary>
        /// 配电箱负载额定功率
        /// </summary>
        public double Power { get; set; }
        /// <summary>
        /// 配电箱内回路类型
        /// </summary>
        public string InLoopFamilyName { get; set; }
        /// <summary>
        /// 配电箱内回路类型
        /// </summary>
        public string InLoopBreakerName { get; set; }
        /// <summary>
        /// 配电箱内回路漏电断路器类型
        /// </summary>
        public string TurtamanName { get; set; }
        /// <summary>
        /// 配电箱内回路高度度
        /// </summary>
        public double InLineWidth { get; set; }
        /// <summary>
        /// 配电箱内回路X轴坐标
        /// </summary>
        public double Edge { get; set; }
        /// <summary>
        /// 配电箱外回路族类型
        /// </summary>
        public string OutLoopFamilyName { get; set; }
        /// <summary>
        /// 配电箱外回路符号族类型
        /// </summary>
        public string OutLoopSymbolName { get; set; }
        /// <summary>
        /// 配电箱备用回路
        /// </summary>
        public List<BackupLoop> BakLoops { get; set; }
    }
}
