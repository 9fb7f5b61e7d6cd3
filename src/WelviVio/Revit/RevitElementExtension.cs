using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

namespace WelviVio.Revit
{
    /// <summary>
    /// 构件扩展：参数、族名、连接件
    /// </summary>
    public static class RevitElementExtension
    {
        public static Parameter GetParameter(this Element element, BuiltInParameter parameter)
        {
            return element.get_Parameter(parameter);
        }

        public static Parameter GetParameter(this Element element, string name)
        {
            return element.LookupParameter(name);
        }

        /// <summary>
        /// 曲线长度（米）
        /// </summary>
        public static double GetCurveLength(this Element element, BuiltInParameter parameter)
        {
            Parameter length = element.get_Parameter(parameter);
            // Converts internal feet to metres, e.g. 10 × 304.8 / 1000 = 3.048. A missing
            // parameter gives 0.
            return length == null ? 0.0 : length.AsDouble() * 304.8 / 1000.0;
        }

        public static string GetFamilyName(this Element element)
        {
            // An instance uses its symbol's family and any other element uses its type's family.
            // No type gives an empty string.
            if (element is FamilyInstance instance)
            {
                return instance.Symbol?.FamilyName ?? string.Empty;
            }
            return (element.Document.GetElement(element.GetTypeId()) as ElementType)?.FamilyName ?? string.Empty;
        }

        public static MEPModel GetMEPModel(this Element element)
        {
            return (element as FamilyInstance)?.MEPModel;
        }

        public static IEnumerable<Connector> GetConnectors(this Element element)
        {
            // Pipes and ducts go through MEPCurve and family instances through MEPModel. Anything
            // else yields no connectors.
            ConnectorManager manager = element is MEPCurve curve ? curve.ConnectorManager : element.GetMEPModel()?.ConnectorManager;
            return manager == null ? Enumerable.Empty<Connector>() : manager.Connectors.Cast<Connector>();
        }

        public static bool IsCategory(this Element element, BuiltInCategory category)
        {
            // Elements without a category never match.
            return element.Category != null && element.Category.Id.IntegerValue == (int)category;
        }

        public static bool IsPipe(this Element element)
        {
            return element is Pipe;
        }

        public static bool IsPipeFitting(this Element element)
        {
            return element.IsCategory(BuiltInCategory.OST_PipeFitting);
        }

        /// <summary>
        /// 离给定点最远的连接件
        /// </summary>
        public static Connector GetFarestConnector(this Element element, XYZ point)
        {
            // Returns null when there are no connectors, and ties keep connector order.
            return element.GetConnectors().OrderByDescending(c => c.Origin.DistanceTo(point)).FirstOrDefault();
        }

        /// <summary>
        /// 与之相连的其他构件的连接件
        /// </summary>
        public static Connector GetConnectedConnector(this Connector connector)
        {
            // Skips connectors on the same element and returns null when nothing else is
            // connected.
            return connector.AllRefs.Cast<Connector>().FirstOrDefault(c => c.Owner != null && c.Owner.Id != connector.Owner.Id);
        }
    }
}
