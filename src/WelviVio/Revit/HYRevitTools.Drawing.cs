using System.Linq;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    public static partial class HYRevitTools
    {
        /// <summary>
        /// 按族名(和类型名,为空时取第一个类型)查找已载入的族类型,没有时为null
        /// </summary>
        public static FamilySymbol GetFamilySymbol(string familyName, Document doc, string symbolName)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .FirstOrDefault(i => i.FamilyName == familyName && (string.IsNullOrEmpty(symbolName) || i.Name == symbolName));
        }

        public static Plane CreatePlane(XYZ normal, XYZ origin)
        {
            return Plane.CreateByNormalAndOrigin(normal, origin);
        }
    }
}
