using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 协同文档工具
    /// </summary>
    public static class CenterDocTools
    {
        /// <summary>
        /// 与中心文件同步并释放借用的图元；宿主替身的文档都不是协同文档，无需处理
        /// </summary>
        public static void SynchronizeWithCentralRelinquish(Document doc)
        {
        }
    }
}
