using System.Windows;
using Autodesk.Revit.DB;
namespace RMEOutput
{
    /// <summary>
    /// 断路器类型集合
    /// </summary>
    public class BreakerTypeSet
    {
        /// <summary>
        /// 工况
        /// </summary>
        public string CaseStr { get; set; }

        /// <summary>
        /// 当量
        /// </summary>
        public string strCurrent { get; set; }

        /// <summary>
        /// 单相断路器类型
        /// </summary>
        public string str1P { get; set; }

        /// <summary>
        ///  两相断路器
        /// </summary>
        public string str2PLeak { get; set; }

        //两相应急用断路器类型名称
        public string str2P { get; set; }
        /// <summary>
        /// 三相断路器
        /// </summary>
        public string str4P { get; set; }

        /// <summary>
        /// 漏电
        /// </summary>
        public string strTutamen { get; set; }
    }
}
