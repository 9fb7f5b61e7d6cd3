// Stand-in for the CAD host's API (drafting views, text notes and their types, detail curves, line styles,
// moving/rotating/mirroring elements): only the members the plug-in calls. Text sizes are paper sizes in feet;
// a note's natural width is its character count times its text size and width factor (CJK characters count 1,
// others 0.6). Model-file records: a ViewFamilyType names its "viewFamily" (Drafting); a GraphicsStyle of category
// OST_Lines is a line style of its name; a TextNote keeps "text", "width" (0: as wide as its text) and "align";
// a DetailCurve keeps its "curve" and "lineStyle" (a GraphicsStyle id).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public enum TextAlignFlags { TEF_ALIGN_LEFT = 64, TEF_ALIGN_CENTER = 128, TEF_ALIGN_RIGHT = 256 }

    public enum HorizontalTextAlignment { Left, Center, Right }

    public enum ViewFamily { Invalid, Drafting }

    public partial class ElementType
    {
        /// <summary>A copy of the type under a new name.</summary>
        public ElementType Duplicate(string name)
        {
            Document.EnsureModifiable();
            var j = new JObject();
            Write(j);
            j.Remove("id");
            j["name"] = name;
            return (ElementType)Document.AddElement(GetType().Name, j);
        }
    }

    public partial class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; private set; }
        internal protected override void Read(JObject j) { base.Read(j); ViewFamily = j["viewFamily"] == null ? ViewFamily.Invalid : (ViewFamily)Enum.Parse(typeof(ViewFamily), (string)j["viewFamily"]); }
        internal protected override void Write(JObject j) { base.Write(j); j["viewFamily"] = ViewFamily.ToString(); }
    }

    public partial class ViewDrafting
    {
        public static ViewDrafting Create(Document doc, ElementId viewFamilyTypeId)
        {
            doc.EnsureModifiable();
            if (!(doc.GetElement(viewFamilyTypeId) is ViewFamilyType t) || t.ViewFamily != ViewFamily.Drafting)
                throw new Autodesk.Revit.Exceptions.ArgumentException("viewFamilyTypeId is not a drafting view family type.");
            // Every view created here gets the same fixed name, while Revit gives each new view a
            // unique name.
            return (ViewDrafting)doc.AddElement("ViewDrafting", new JObject { ["name"] = "绘图视图", ["typeId"] = viewFamilyTypeId.Value });
        }
    }

    public partial class TextNoteType : ElementType
    {
        internal protected override void Read(JObject j)
        {
            base.Read(j);
            // every text type has these host parameters
            foreach (var kv in new Dictionary<string, JToken> { { "TEXT_FONT", "宋体" }, { "TEXT_SIZE", 3.5 / 304.8 }, { "TEXT_WIDTH_SCALE", 1.0 }, { "TEXT_BACKGROUND", 1 }, { "LINE_PEN", 1 } })
                if (!parameters.ContainsKey(kv.Key)) AddParameter(kv.Key, kv.Value);
        }
    }

    public partial class TextNote : Element
    {
        double width;
        public string Text { get; set; }
        public HorizontalTextAlignment HorizontalAlignment { get; set; }

        public TextNoteType TextNoteType
        {
            get => Document.GetElement(typeId) as TextNoteType;
            set { Document.EnsureModifiable(); typeId = value.Id; }
        }

        double TextSize => TextNoteType?.get_Parameter(BuiltInParameter.TEXT_SIZE)?.AsDouble() ?? 0;

        /// <summary>The set width, or the width the text needs when none was set.</summary>
        public double Width
        {
            // Estimated from character counts rather than from font metrics as in Revit; for "ab"
            // with text size 0.01 and width factor 1 the natural width is 2 × 0.6 × 0.01 = 0.012.
            get => width > 0 ? width : (Text ?? "").Sum(c => c > 0x2E80 ? 1.0 : 0.6) * TextSize * (TextNoteType?.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE)?.AsDouble() ?? 1);
            set
            {
                // Only a positive width is required here; Revit also rejects widths outside the
                // range the text type allows.
                if (value <= 0) throw new Autodesk.Revit.Exceptions.ArgumentException("The width must be positive.");
                Document.EnsureModifiable();
                width = value;
            }
        }

        /// <summary>
        /// Counts only explicit line breaks, with no wrapping at the note's width, unlike Revit,
        /// which wraps long lines.
        /// </summary>
        public double Height => (Text ?? "").Split('\n').Length * TextSize;
        public XYZ UpDirection { get { double r = (Location as LocationPoint)?.Rotation ?? 0; return new XYZ(-Math.Sin(r), Math.Cos(r), 0); } }

        public static TextNote Create(Document doc, ElementId viewId, XYZ position, string text, ElementId typeId) => Create(doc, viewId, position, 0, text, typeId);
        public static TextNote Create(Document doc, ElementId viewId, XYZ position, double width, string text, ElementId typeId)
        {
            doc.EnsureModifiable();
            if (!(doc.GetElement(typeId) is TextNoteType)) throw new Autodesk.Revit.Exceptions.ArgumentException("typeId is not a text note type.");
            return (TextNote)doc.AddElement("TextNote", new JObject
            {
                ["category"] = "OST_TextNotes", ["ownerView"] = viewId.Value, ["typeId"] = typeId.Value, ["point"] = WriteXYZ(position), ["text"] = text, ["width"] = width
            });
        }

        internal protected override void Read(JObject j)
        {
            base.Read(j);
            Text = (string)j["text"];
            width = (double?)j["width"] ?? 0;
            HorizontalAlignment = j["align"] == null ? HorizontalTextAlignment.Left : (HorizontalTextAlignment)Enum.Parse(typeof(HorizontalTextAlignment), (string)j["align"]);
        }
        internal protected override void Write(JObject j)
        {
            base.Write(j);
            j["text"] = Text;
            j["width"] = width;
            j["align"] = HorizontalAlignment.ToString();
        }
    }

    public partial class DetailCurve : Element
    {
        public Curve GeometryCurve => (Location as LocationCurve)?.Curve;
        public Element LineStyle
        {
            get => Document.GetElement(lineStyleId);
            set { Document.EnsureModifiable(); lineStyleId = value.Id; }
        }
        ElementId lineStyleId = ElementId.InvalidElementId;
        internal protected override void Read(JObject j) { base.Read(j); lineStyleId = ReadId(j["lineStyle"]); }
        internal protected override void Write(JObject j) { base.Write(j); if (lineStyleId != ElementId.InvalidElementId) j["lineStyle"] = lineStyleId.Value; }
    }

    /// <summary>A line style: its category is a subcategory of its element category (OST_Lines) with the style's name.</summary>
    public partial class GraphicsStyle : Element
    {
        public Category GraphicsStyleCategory => Category == null ? null : Category.Sub(Category, Name);
    }

    public partial class Category
    {
        readonly List<Category> subs = new List<Category>();
        /// <summary>
        /// Lists only the subcategories that earlier GraphicsStyleCategory calls created, unlike
        /// Revit, which lists all of a category's subcategories.
        /// </summary>
        public CategoryNameMap SubCategories => new CategoryNameMap(subs);

        internal static Category Sub(Category parent, string name)
        {
            var c = parent.subs.FirstOrDefault(s => s.Name == name);
            if (c == null) parent.subs.Add(c = new Category { Id = new ElementId(parent.Id.Value * 1000 - parent.subs.Count - 1), Name = name, Parent = parent });
            return c;
        }
    }

    public partial class CategoryNameMap
    {
        readonly List<Category> items;
        internal CategoryNameMap(List<Category> items) { this.items = items.ToList(); }
        public CategoryNameMapIterator ForwardIterator() => new CategoryNameMapIterator(items);
    }

    public partial class CategoryNameMapIterator
    {
        readonly List<Category> items;
        int index = -1;
        internal CategoryNameMapIterator(List<Category> items) { this.items = items; }
        public void Reset() { index = -1; }
        public bool MoveNext() => ++index < items.Count;
        public object Current => index >= 0 && index < items.Count ? items[index] : null;
    }

    public static partial class ElementTransformUtils
    {
        static Element Get(Document doc, ElementId id)
        {
            doc.EnsureModifiable();
            return doc.GetElement(id) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("The element does not exist in the document.");
        }

        static void Map(Element e, Func<XYZ, XYZ> f, double rotation)
        {
            if (e.Location is LocationPoint lp) e.Location = new LocationPoint { Point = f(lp.Point), Rotation = lp.Rotation + rotation };
            else if (e.Location is LocationCurve lc)
            {
                var c = lc.Curve;
                e.Location = new LocationCurve { Curve = c is Arc ? (Curve)Arc.Create(f(c.GetEndPoint(0)), f(c.GetEndPoint(1)), f(c.Evaluate(0.5, true))) : Line.CreateBound(f(c.GetEndPoint(0)), f(c.GetEndPoint(1))) };
            }
        }

        public static void MoveElement(Document doc, ElementId id, XYZ translation) => Map(Get(doc, id), p => p + translation, 0);

        /// <summary>Rotation about a vertical axis.</summary>
        public static void RotateElement(Document doc, ElementId id, Line axis, double angle)
        {
            XYZ o = axis.Origin;
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Map(Get(doc, id), p => new XYZ(o.X + (p.X - o.X) * c - (p.Y - o.Y) * s, o.Y + (p.X - o.X) * s + (p.Y - o.Y) * c, p.Z), angle);
        }

        public static bool CanMirrorElement(Document doc, ElementId id) => doc.GetElement(id)?.Location != null;

        /// <summary>Makes a mirrored copy of the element.</summary>
        public static void MirrorElement(Document doc, ElementId id, Plane plane)
        {
            var e = Get(doc, id);
            var j = new JObject();
            e.Write(j);
            j.Remove("id");
            var copy = doc.AddElement((string)j["class"], j);
            Map(copy, p => p - plane.Normal * (2 * (p - plane.Origin).DotProduct(plane.Normal)), 0);
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        /// <summary>A detail line or arc in the view.</summary>
        public DetailCurve NewDetailCurve(View view, Curve curve)
        {
            doc.EnsureModifiable();
            return (DetailCurve)doc.AddElement("DetailCurve", new JObject
            {
                ["category"] = "OST_Lines", ["ownerView"] = view.Id.Value, ["curve"] = Element.WriteCurve(curve), ["parameters"] = new JObject { ["注释"] = "" }
            });
        }
    }
}
