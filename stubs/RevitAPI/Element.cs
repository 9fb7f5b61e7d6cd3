// Stand-in for the CAD host's API (Autodesk.Revit.DB elements, categories, parameters): only the members the
// plug-in calls. Each element reads and writes its state from and to the model file (JSON, see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementId : IEquatable<ElementId>, IComparable<ElementId>
    {
        public long Value { get; }
        public int IntegerValue => (int)Value;
        public ElementId(int id) { Value = id; }
        public ElementId(long id) { Value = id; }
        public ElementId(BuiltInCategory c) { Value = (int)c; }
        public static ElementId InvalidElementId => new ElementId(-1);
        public bool Equals(ElementId o) => !(o is null) && o.Value == Value;
        public override bool Equals(object o) => Equals(o as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public int CompareTo(ElementId o) => Value.CompareTo(o.Value);
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    public partial class Category
    {
        /// <summary>
        /// One category object per built-in category for the whole process, shared by every
        /// document, unlike Revit, where categories belong to a document.
        /// </summary>
        static readonly Dictionary<BuiltInCategory, Category> all = new Dictionary<BuiltInCategory, Category>();

        public ElementId Id { get; private set; }
        public string Name { get; private set; }
        public Category Parent { get; internal set; }
        public BuiltInCategory BuiltInCategory => (BuiltInCategory)Id.IntegerValue;

        internal static Category Get(BuiltInCategory c)
        {
            if (c == BuiltInCategory.INVALID) return null;
            if (!all.TryGetValue(c, out var cat))
                all[c] = cat = new Category { Id = new ElementId(c), Name = c.ToString() };
            return cat;
        }
        public override int GetHashCode() => Id.IntegerValue;
        public override bool Equals(object o) => o is Category c && c.Id == Id;
    }

    public partial class Parameter
    {
        internal object value;
        internal string display;
        public Element Element { get; internal set; }
        public StorageType StorageType { get; internal set; }
        public bool IsReadOnly { get; internal set; }
        public bool HasValue => value != null;
        public BuiltInParameter BuiltInParameter { get; internal set; } = BuiltInParameter.INVALID;

        internal Parameter(Element e, string name, StorageType type, object v, bool readOnly = false)
        {
            Element = e; StorageType = type; value = v; IsReadOnly = readOnly;
            if (Enum.TryParse(name, out BuiltInParameter bip) && !int.TryParse(name, out _)) BuiltInParameter = bip;
        }

        public string AsString() => StorageType == StorageType.String ? value as string : null;
        public double AsDouble() => value is double d ? d : value is int i ? i : 0;
        public int AsInteger() => value is int i ? i : value is double d ? (int)d : 0;
        public string AsValueString()
        {
            if (display != null) return display;
            switch (value)
            {
                case null: return null;
                // Doubles come back as the raw internal number in invariant culture, without the
                // unit formatting Revit applies.
                case double d: return d.ToString(CultureInfo.InvariantCulture);
                case ElementId id: return Element?.Document?.GetElement(id)?.Name;
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        bool SetValue(StorageType type, object v)
        {
            if (IsReadOnly || (StorageType != type && StorageType != StorageType.None)) return false;
            Element?.Document?.EnsureModifiable();
            // A parameter of storage type None takes the type of the first value set; Revit
            // parameters keep their storage type.
            StorageType = type; value = v; display = null;
            return true;
        }
        public bool Set(string v) => SetValue(StorageType.String, v);
        public bool Set(double v) => StorageType == StorageType.Integer ? SetValue(StorageType.Integer, (int)v) : SetValue(StorageType.Double, v);
        public bool Set(int v) => StorageType == StorageType.Double ? SetValue(StorageType.Double, (double)v) : SetValue(StorageType.Integer, v);

        internal static Parameter Read(Element e, string name, JToken t)
        {
            bool readOnly = false; string disp = null; StorageType? storage = null;
            if (t is JObject o)
            {
                readOnly = (bool?)o["readOnly"] ?? false;
                disp = (string)o["display"];
                if (o["storage"] != null) storage = (StorageType)Enum.Parse(typeof(StorageType), (string)o["storage"]);
                t = o["value"];
            }
            Parameter p;
            if (t == null || t.Type == JTokenType.Null) p = new Parameter(e, name, storage ?? StorageType.String, null, readOnly);
            else if (t.Type == JTokenType.Object && t["elementId"] != null)
                p = new Parameter(e, name, StorageType.ElementId, new ElementId((long)t["elementId"]), readOnly);
            else if (t.Type == JTokenType.Integer && storage != StorageType.Double) p = new Parameter(e, name, StorageType.Integer, (int)t, readOnly);
            else if (t.Type == JTokenType.Integer || t.Type == JTokenType.Float) p = new Parameter(e, name, StorageType.Double, (double)t, readOnly);
            else if (t.Type == JTokenType.Boolean) p = new Parameter(e, name, StorageType.Integer, (bool)t ? 1 : 0, readOnly);
            else p = new Parameter(e, name, StorageType.String, (string)t, readOnly);
            p.display = disp;
            return p;
        }

        internal JToken Write()
        {
            JToken v = value == null ? JValue.CreateNull() : value is ElementId id ? new JObject { ["elementId"] = id.Value } : JToken.FromObject(value);
            if (!IsReadOnly && display == null && !(value == null && StorageType != StorageType.String)) return v;
            var o = new JObject { ["value"] = v, ["storage"] = StorageType.ToString() };
            if (IsReadOnly) o["readOnly"] = true;
            if (display != null) o["display"] = display;
            return o;
        }
    }

    public partial class Element
    {
        internal readonly Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();
        string name;

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; }
        /// <summary>
        /// The name setter checks for no open transaction here, unlike Revit.
        /// </summary>
        public virtual string Name { get => name ?? ""; set { name = value; } }
        /// <summary>
        /// Category, Location, LevelId and OwnerViewId are settable here, while Revit exposes them
        /// as read-only.
        /// </summary>
        public Category Category { get; set; }
        public virtual Location Location { get; set; }
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        internal ElementId typeId = ElementId.InvalidElementId;
        public ElementId GetTypeId() => typeId;

        public Parameter get_Parameter(BuiltInParameter p) =>
            parameters.TryGetValue(p.ToString(), out var v) ? v : DerivedParameter(p);
        public Parameter LookupParameter(string n) => parameters.TryGetValue(n, out var v) ? v : null;

        /// <summary>Built-in parameters the host computes from the element instead of storing them.</summary>
        protected virtual Parameter DerivedParameter(BuiltInParameter p)
        {
            var type = Document?.GetElement(typeId) as ElementType;
            // Only these four built-in parameters are computed here; Revit derives many more.
            switch (p)
            {
                case BuiltInParameter.ELEM_TYPE_PARAM:
                    return type == null ? null : new Parameter(this, p.ToString(), StorageType.ElementId, type.Id, true);
                case BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM:
                    return type == null ? null : new Parameter(this, p.ToString(), StorageType.ElementId, type.Id, true) { display = type.FamilyName + ": " + type.Name };
                case BuiltInParameter.CURVE_ELEM_LENGTH:
                case BuiltInParameter.RBS_CURVE_LENGTH_PARAM:
                    return Location is LocationCurve lc ? new Parameter(this, p.ToString(), StorageType.Double, lc.Curve.Length, true) : null;
            }
            return null;
        }

        /// <summary>Adds or replaces a stored parameter (model file load, family placement).</summary>
        internal Parameter AddParameter(string n, JToken value)
        {
            var p = Parameter.Read(this, n, value);
            parameters[n] = p;
            return p;
        }

        internal static XYZ ReadXYZ(JToken t) => t == null || t.Type == JTokenType.Null ? null : new XYZ((double)t[0], (double)t[1], (double)t[2]);
        internal static JArray WriteXYZ(XYZ p) => new JArray(p.X, p.Y, p.Z);
        /// <summary>A line as its two end points, an arc with a third point on it.</summary>
        internal static JArray WriteCurve(Curve c) => c is Arc
            ? new JArray(WriteXYZ(c.GetEndPoint(0)), WriteXYZ(c.GetEndPoint(1)), WriteXYZ(c.Evaluate(0.5, true)))
            : new JArray(WriteXYZ(c.GetEndPoint(0)), WriteXYZ(c.GetEndPoint(1)));
        internal static ElementId ReadId(JToken t) => t == null || t.Type == JTokenType.Null ? ElementId.InvalidElementId : new ElementId((long)t);

        /// <summary>Sets the whole state of the element from its model-file record (load and roll back).</summary>
        internal protected virtual void Read(JObject j)
        {
            Id = new ElementId((long)j["id"]);
            name = (string)j["name"];
            var c = j["category"];
            Category = c == null || c.Type == JTokenType.Null ? null : Category.Get(c.Type == JTokenType.Integer ? (BuiltInCategory)(int)c : (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)c));
            LevelId = ReadId(j["level"]);
            OwnerViewId = ReadId(j["ownerView"]);
            typeId = ReadId(j["typeId"]);
            Location = null;
            if (j["point"] != null) Location = new LocationPoint { Point = ReadXYZ(j["point"]), Rotation = (double?)j["rotation"] ?? 0 };
            if (j["curve"] is JArray cv)
            {
                Curve curve = cv.Count == 3 ? (Curve)Arc.Create(ReadXYZ(cv[0]), ReadXYZ(cv[1]), ReadXYZ(cv[2])) : Line.CreateBound(ReadXYZ(cv[0]), ReadXYZ(cv[1]));
                Location = new LocationCurve { Curve = curve };
            }
            parameters.Clear();
            if (j["parameters"] is JObject ps)
                foreach (var kv in ps) AddParameter(kv.Key, kv.Value);
        }

        internal protected virtual void Write(JObject j)
        {
            j["id"] = Id.Value;
            j["class"] = GetType().Name;
            if (name != null) j["name"] = name;
            if (Category != null) j["category"] = Category.BuiltInCategory.ToString();
            if (LevelId != ElementId.InvalidElementId) j["level"] = LevelId.Value;
            if (OwnerViewId != ElementId.InvalidElementId) j["ownerView"] = OwnerViewId.Value;
            if (typeId != ElementId.InvalidElementId) j["typeId"] = typeId.Value;
            if (Location is LocationPoint lp)
            {
                j["point"] = WriteXYZ(lp.Point);
                if (lp.Rotation != 0) j["rotation"] = lp.Rotation;
            }
            if (Location is LocationCurve lc)
                j["curve"] = WriteCurve(lc.Curve);
            if (parameters.Count > 0)
            {
                var ps = new JObject();
                foreach (var kv in parameters) ps[kv.Key] = kv.Value.Write();
                j["parameters"] = ps;
            }
        }
    }

    public partial class ElementType : Element
    {
        /// <summary>
        /// Empty for any type class that does not override it, unlike Revit, which gives the family
        /// name of every type.
        /// </summary>
        public virtual string FamilyName => "";
    }

    public partial class Level : Element
    {
        public double Elevation { get; set; }
        /// <summary>
        /// Elevation can be set here without an open transaction, unlike Revit.
        /// </summary>
        internal protected override void Read(JObject j) { base.Read(j); Elevation = (double?)j["elevation"] ?? 0; }
        internal protected override void Write(JObject j) { base.Write(j); j["elevation"] = Elevation; }
    }
}
