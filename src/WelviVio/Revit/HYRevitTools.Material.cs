using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    public static partial class HYRevitTools
    {
        /// <summary>
        /// 点是否在多边形内（平面上，射线法）
        /// </summary>
        public static bool PointInPloygon(List<XYZ> polygon, XYZ point)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                XYZ a = polygon[i];
                XYZ b = polygon[j];
                if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        public static XYZ SetZToZero(XYZ point)
        {
            return new XYZ(point.X, point.Y, 0.0);
        }
    }
}
