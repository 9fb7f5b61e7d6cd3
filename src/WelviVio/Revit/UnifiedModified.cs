using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// 各版本API的统一调用
    /// </summary>
    public static class UnifiedModified
    {
        /// <summary>
        /// Reads the curve through BoundarySegment.GetCurve; a null segment throws
        /// NullReferenceException.
        /// </summary>
        public static Curve GetBoundarySegmentCurve(BoundarySegment segment)
        {
            return segment.GetCurve();
        }
    }
}
