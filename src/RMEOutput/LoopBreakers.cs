using System.Windows;
using Autodesk.Revit.DB;
namespace RMEOutput
{
    /// <summary>
    /// 回路的断路器类
    /// </summary>
    public class LoopBreakers
    {
        /// <summary>
        /// Loop m_LoopBreakerType
        /// </summary>
        public string BreakerTypeName { get; set; }
        /// <summary>
        /// Loop m_loopElectricType
        /// </summary>
        public string TutamenName { get; set; }
    }
}
