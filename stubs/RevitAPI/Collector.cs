// Stand-in for the CAD host's API (element collectors and filters): the filters really filter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract partial class ElementFilter
    {
        public abstract bool PassesElement(Element e);
    }

    public partial class ElementCategoryFilter : ElementFilter
    {
        readonly ElementId cat;
        public ElementCategoryFilter(BuiltInCategory c) { cat = new ElementId(c); }
        public override bool PassesElement(Element e) => e.Category != null && e.Category.Id == cat;
    }

    public partial class LogicalOrFilter : ElementFilter
    {
        readonly IList<ElementFilter> filters;
        public LogicalOrFilter(IList<ElementFilter> f) { filters = f; }
        public override bool PassesElement(Element e) => filters.Any(f => f.PassesElement(e));
    }

    public partial class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        IEnumerable<Element> items;
        /// <summary>
        /// Enumerating this collector with no filter applied returns every element of the document,
        /// unlike Revit, which throws until a filter is applied.
        /// </summary>
        public FilteredElementCollector(Document doc) { items = doc; }
        public FilteredElementCollector(Document doc, ElementId viewId)
        {
            var view = doc.GetElement(viewId) as View ?? throw new Autodesk.Revit.Exceptions.ArgumentException("viewId is not a view.");
            items = doc.Where(view.Shows);
        }

        FilteredElementCollector Where(Func<Element, bool> f) { items = items.Where(f).ToList(); return this; }
        public FilteredElementCollector OfClass(Type t) => Where(t.IsInstanceOfType);
        public FilteredElementCollector OfCategory(BuiltInCategory c) => Where(e => e.Category != null && e.Category.Id == new ElementId(c));
        public FilteredElementCollector WherePasses(ElementFilter f) => Where(f.PassesElement);
        public IList<Element> ToElements() => items.ToList();
        public ICollection<ElementId> ToElementIds() => items.Select(e => e.Id).ToList();
        public IEnumerator<Element> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }
}
