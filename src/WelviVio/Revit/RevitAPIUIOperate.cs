using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    public static class RevitAPIUIOperate
    {
        /// <summary>
        /// 平面视图范围的实际标高 {底, 顶}；非平面视图不限高度
        /// </summary>
        public static double[] GetRealViewRange(View view)
        {
            if (!(view is ViewPlan plan) || plan.GenLevel == null)
            {
                // These values are in internal units and are wide enough to act as no height
                // limit.
                return new double[] { -10000, 10000 };
            }
            PlanViewRange range = plan.GetViewRange();
            return new double[] { Elevation(plan, range, PlanViewPlane.BottomClipPlane), Elevation(plan, range, PlanViewPlane.TopClipPlane) };
        }

        private static double Elevation(ViewPlan plan, PlanViewRange range, PlanViewPlane plane)
        {
            Level level = plan.Document.GetElement(range.GetLevelId(plane)) as Level;
            // If the plane's level is not a Level, the view's own level is used. For example, a
            // level at 10 plus an offset of -1 gives 9.
            return (level == null ? plan.GenLevel.Elevation : level.Elevation) + range.GetOffset(plane);
        }
    }
}
