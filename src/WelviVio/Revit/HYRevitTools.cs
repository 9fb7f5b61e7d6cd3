using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Revit
{
    public static partial class HYRevitTools
    {
        /// <summary>
        /// 检查当前视图的类型是否在允许的列表中；不在时（silent 为 false）提示 message 或默认提示。
        /// </summary>
        public static bool ViewCheck(UIDocument uiDoc, List<ViewType> viewTypes, bool silent, string message)
        {
            View view = uiDoc.ActiveView;
            if (view != null && viewTypes.Contains(view.ViewType))
            {
                return true;
            }
            if (!silent)
            {
                WelviVio.Controls.HYMessageBox.Show(string.IsNullOrEmpty(message) ? "当前视图不能执行此命令，请切换到平面视图!" : message);
            }
            return false;
        }
    }
}
