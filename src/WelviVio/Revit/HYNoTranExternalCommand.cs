using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Revit
{
    /// <summary>
    /// 不自动开启事务的外部命令基类：保存命令数据和文档，检查当前视图类型后调用 HYExecute。
    /// FilterViewType 是允许执行命令的视图类型，子类在 FilterProcess 中添加。
    /// </summary>
    public abstract class HYNoTranExternalCommand : IExternalCommand
    {
        protected ExternalCommandData commandData;

        protected Document Doc;

        protected UIDocument UiDoc;

        /// <summary>
        /// 允许执行命令的视图类型
        /// </summary>
        public List<ViewType> FilterViewType = new List<ViewType>();

        public virtual void FilterProcess()
        {
        }

        public abstract Result HYExecute();

        /// <summary>
        /// No transaction is opened here, so HYExecute must start its own.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            this.commandData = commandData;
            UiDoc = commandData.Application.ActiveUIDocument;
            Doc = UiDoc.Document;
            // Reset on every run before FilterProcess, so only changes made in FilterProcess take
            // effect.
            FilterViewType = new List<ViewType> { ViewType.FloorPlan, ViewType.CeilingPlan, ViewType.EngineeringPlan, ViewType.AreaPlan, ViewType.Section, ViewType.Elevation, ViewType.Detail };
            FilterProcess();
            if (!HYRevitTools.ViewCheck(UiDoc, FilterViewType, false, ""))
            {
                // ViewCheck has already shown its message by the time this returns.
                return Result.Cancelled;
            }
            return HYExecute();
        }
    }
}
