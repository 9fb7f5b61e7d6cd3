// Stand-in for the CAD host's UI API (RevitAPIUI): commands, UI document and user picks. Picks are read from
// the console: the prompt is printed and the user types element ids (or x y z in feet; a rectangle is its two
// corners); an empty line or the end of input cancels, as Esc does in the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }
    public enum RegenerationOption { Manual }
    public enum JournalingMode { NoCommandData }
    [AttributeUsage(AttributeTargets.Class)] public class TransactionAttribute : Attribute { public TransactionAttribute(TransactionMode m) { } }
    [AttributeUsage(AttributeTargets.Class)] public class RegenerationAttribute : Attribute { public RegenerationAttribute(RegenerationOption o) { } }
    [AttributeUsage(AttributeTargets.Class)] public class JournalingAttribute : Attribute { public JournalingAttribute(JournalingMode m) { } }
}

namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException { public ApplicationException(string m) : base(m) { } }
    public class OperationCanceledException : ApplicationException { public OperationCanceledException(string m) : base(m) { } }
    public class ArgumentException : System.ArgumentException { public ArgumentException(string m) : base(m) { } }
    public class ArgumentsInconsistentException : ArgumentException { public ArgumentsInconsistentException(string m) : base(m) { } }
    public class InvalidOperationException : ApplicationException { public InvalidOperationException(string m) : base(m) { } }
    public class ModificationOutsideTransactionException : InvalidOperationException { public ModificationOutsideTransactionException(string m) : base(m) { } }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public partial class ExternalCommandData
    {
        public UIApplication Application { get; }
        public ExternalCommandData(UIApplication app) { Application = app; }
    }

    public partial class UIApplication
    {
        public UIDocument ActiveUIDocument { get; set; }
        public UIApplication(Autodesk.Revit.ApplicationServices.Application app) { }
    }

    public partial class UIDocument
    {
        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public UIDocument(Document doc) { Document = doc; Selection = new Selection.Selection(this); }
        public View ActiveView
        {
            get => Document.ActiveView;
            set
            {
                if (Document.openTransactions > 0) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Cannot change the active view while a transaction is open.");
                Document.ActiveView = value;
            }
        }
        public IList<UIView> GetOpenUIViews() => ActiveView == null ? new List<UIView>() : new List<UIView> { new UIView(ActiveView.Id) };
    }

    public partial class UIView
    {
        public ElementId ViewId { get; }
        internal UIView(ElementId id) { ViewId = id; }
        public void ZoomAndCenterRectangle(XYZ a, XYZ b) { }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Element }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
    }

    public partial class Selection
    {
        readonly UIDocument uidoc;
        internal Selection(UIDocument d) { uidoc = d; }

        static string Ask(string prompt)
        {
            Console.WriteLine(string.IsNullOrEmpty(prompt) ? "选择:" : prompt);
            string line = Console.In.ReadLine();
            if (string.IsNullOrWhiteSpace(line)) throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
            return line;
        }

        /// <summary>Reads element ids until the line holds at least one that exists and passes the filter.</summary>
        List<Element> AskElements(string prompt, ISelectionFilter filter)
        {
            while (true)
            {
                var found = new List<Element>();
                foreach (var tok in Ask(prompt).Split(new[] { ' ', ',', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var e = long.TryParse(tok, out var id) ? uidoc.Document.GetElement(new ElementId(id)) : null;
                    if (e != null && (filter == null || filter.AllowElement(e))) found.Add(e);
                    else Console.WriteLine("不能选择: " + tok);
                }
                if (found.Count > 0) return found;
            }
        }

        public Reference PickObject(ObjectType t, ISelectionFilter filter, string prompt) => new Reference(AskElements(prompt, filter)[0]);

        /// <summary>The two corners are typed as points; the elements that pass the filter and lie inside the rectangle in plan.</summary>
        public IList<Element> PickElementsByRectangle(ISelectionFilter filter, string prompt)
        {
            XYZ a = PickPoint(prompt + ": 第一角点 x y z"), b = PickPoint(prompt + ": 对角点 x y z");
            bool Inside(XYZ p) => p.X >= Math.Min(a.X, b.X) && p.X <= Math.Max(a.X, b.X) && p.Y >= Math.Min(a.Y, b.Y) && p.Y <= Math.Max(a.Y, b.Y);
            return uidoc.Document.Where(e => (filter == null || filter.AllowElement(e))
                && (e.Location is LocationPoint lp ? Inside(lp.Point) : e.Location is LocationCurve lc && Inside(lc.Curve.GetEndPoint(0)) && Inside(lc.Curve.GetEndPoint(1)))).ToList();
        }
        public XYZ PickPoint(string prompt)
        {
            while (true)
            {
                var v = Ask(prompt).Split(new[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (v.Length >= 2 && double.TryParse(v[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                    && double.TryParse(v[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
                {
                    double z = v.Length > 2 && double.TryParse(v[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var zz) ? zz : 0;
                    return new XYZ(x, y, z);
                }
                Console.WriteLine("请输入坐标: x y z");
            }
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Reference
    {
        public ElementId ElementId { get; }
        public Reference(Element e) { ElementId = e.Id; }
    }
}
