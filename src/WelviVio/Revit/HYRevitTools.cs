using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Revit
{
    public static class HYRevitTools
    {
        /// <summary>
        /// 检查当前视图的类型是否在允许的列表中；不在时（silent 为 false）提示 message 或默认提示。
        /// </summary>
        public static bool ViewCheck(UIDocument uiDoc, List<ViewType> viewTypes, bool silent, string message)
        {
            View view = uiDoc.ActiveView;
            // A null active view counts as not allowed.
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

        /// <summary>
        /// 点是否在多边形内（平面上，射线法）
        /// </summary>
        public static bool PointInPloygon(List<XYZ> polygon, XYZ point)
        {
            bool inside = false;
            // j trails i, so the last vertex closes the polygon. An empty list returns false.
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                XYZ a = polygon[i];
                XYZ b = polygon[j];
                // The division runs only when the edge straddles point.Y, so b.Y - a.Y is never
                // zero there. A point exactly on an edge may be counted either way.
                if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        public static XYZ SetZToZero(XYZ point)
        {
            // Drops the elevation so that points compare in plan.
            return new XYZ(point.X, point.Y, 0.0);
        }

        /// <summary>
        /// 按族名(和类型名,为空时取第一个类型)查找已载入的族类型,没有时为null
        /// </summary>
        public static FamilySymbol GetFamilySymbol(string familyName, Document doc, string symbolName)
        {
            // Returns the first match in collector order. An empty symbolName accepts any type of
            // the family.
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .FirstOrDefault(i => i.FamilyName == familyName && (string.IsNullOrEmpty(symbolName) || i.Name == symbolName));
        }

        public static Plane CreatePlane(XYZ normal, XYZ origin)
        {
            return Plane.CreateByNormalAndOrigin(normal, origin);
        }
    }
}
