/*
 * Makes sure a plan view is active before the command continues. An active floor, ceiling or
 * engineering plan is accepted as it is. Otherwise the first non-template floor plan becomes
 * active, and if none exists the user is told and the command fails.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.Controls;

namespace HYView
{
    /// <summary>
    /// 命令所需的视图类型
    /// </summary>
    public enum CmdViewType
    {
        系统图
    }

    public static class SwitchView
    {
        /// <summary>
        /// 系统图命令先在平面视图中拾取配电箱（图另画在绘图视图中）：当前视图不是平面视图时切换到第一个楼层平面
        /// </summary>
        public static Result SetUsableView(CmdViewType viewType, ExternalCommandData commandData)
        {
            var uiDoc = commandData.Application.ActiveUIDocument;
            var view = uiDoc.ActiveView;
            if (view != null && (view.ViewType == ViewType.FloorPlan || view.ViewType == ViewType.CeilingPlan || view.ViewType == ViewType.EngineeringPlan))
            {
                return Result.Succeeded;
            }
            // Which floor plan counts as first depends on the order the collector returns them in.
            var plan = new FilteredElementCollector(uiDoc.Document).OfClass(typeof(ViewPlan)).Cast<ViewPlan>().FirstOrDefault(v => !v.IsTemplate && v.ViewType == ViewType.FloorPlan);
            if (plan == null)
            {
                HYMessageBox.Show("没有可用的楼层平面视图!");
                return Result.Failed;
            }
            uiDoc.ActiveView = plan;
            return Result.Succeeded;
        }
    }
}
