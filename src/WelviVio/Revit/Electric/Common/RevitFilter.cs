using System;
using Autodesk.Revit.DB;

namespace WelviVio.Revit.Electric.Common
{
    public static class RevitFilter
    {
        /// <summary>
        /// 按类型收集文档中的元素
        /// </summary>
        public static FilteredElementCollector GetElementsOfType(Document doc, Type type)
        {
            // Returned unevaluated so callers can chain further filters.
            return new FilteredElementCollector(doc).OfClass(type);
        }
    }
}
