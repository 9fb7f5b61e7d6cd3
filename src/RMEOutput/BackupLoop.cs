using System.Windows;
using Autodesk.Revit.DB;
namespace RMEOutput
{
    /// <summary>
    /// 备用回路的属性
    /// </summary>
    public class BackupLoop
    {
        /// <summary>
        /// 备用回路ID
        /// </summary>
        public string LoopStrID { get; set; }
        /// <summary>
        /// 备用回路编号
        /// </summary>
        public string LoopCode { get; set; }
        /// <summary>
        /// 备用回路相线
        /// </summary>
        public string Phase { get; set; }
        /// <summary>
        /// 备用回路的断路器属性
        /// </summary>
        public string BreakerName { get; set; }//用于获取断路器族
        /// <summary>
        /// 备用回路名称
        /// </summary>
        public string LoopName { get; set; }
    }
}
