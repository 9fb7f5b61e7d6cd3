// Stand-in for the CAD host's API (MEP curves, fittings, connectors, system types, wires): only the members the
// plug-in calls. In the model file an MEP element lists its connectors:
//   "connectors": [ { "origin": [x,y,z], "shape": "Round"|"Rectangular"|"Oval", "radius": r, "width": w, "height": h,
//                     "to": [elementId, connectorIndex] } ]   (feet; "to" names the connector it is joined to)
// a fitting names its part type ("partType": "Elbow"), a wire its vertices ("vertices": [[x,y,z], ...]) and
// "wiringType" ("Arc"|"Chamfer"), an MEP curve type its family name ("familyName").
// Duct and pipe surface areas (RBS_CURVE_SURFACE_AREA) are computed from the first connector's profile and the length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Lacks the host's Invalid member (-1); Round, Rectangular and Oval keep the host's numbers 0,
    /// 1 and 2.
    /// </summary>
    public enum ConnectorProfileType { Round = 0, Rectangular = 1, Oval = 2 }

    /// <summary>
    /// Only three part types; the host's enumeration has many more, such as Cross, Cap and Union.
    /// </summary>
    public enum PartType { Elbow, Tee, Transition }

    public partial class Connector
    {
        internal long toElement = -1;
        internal int toIndex = -1;
        public Element Owner { get; internal set; }
        public XYZ Origin { get; internal set; }
        public ConnectorProfileType Shape { get; internal set; }
        public double Radius { get; internal set; }
        public double Width { get; internal set; }
        public double Height { get; internal set; }

        /// <summary>The connectors joined to this one: the one it names and those that name it.</summary>
        public ConnectorSet AllRefs
        {
            get
            {
                var set = new ConnectorSet();
                var doc = Owner.Document;
                var target = doc.GetElement(new ElementId(toElement));
                var to = target == null ? null : ConnectorManager.Of(target)?.list.ElementAtOrDefault(toIndex);
                if (to != null) set.Insert(to);
                foreach (var e in doc)
                    foreach (var c in ConnectorManager.Of(e)?.list ?? new List<Connector>())
                        if (c.toElement == Owner.Id.Value && ConnectorManager.Of(Owner).list.IndexOf(this) == c.toIndex && c != to) set.Insert(c);
                return set;
            }
        }

        /// <summary>Perimeter of the profile (feet).</summary>
        internal double Perimeter =>
            Shape == ConnectorProfileType.Round ? 2 * Math.PI * Radius
            : Shape == ConnectorProfileType.Rectangular ? 2 * (Width + Height)
            : Shape == ConnectorProfileType.Oval ? Math.PI * (3 * (Width + Height) / 2 - Math.Sqrt((3 * Width + Height) * (Width + 3 * Height)) / 2) : 0;
    }

    public partial class ConnectorSet : IEnumerable
    {
        readonly List<Connector> items = new List<Connector>();
        public void Insert(Connector c) { if (!items.Contains(c)) items.Add(c); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class ConnectorManager
    {
        internal readonly List<Connector> list = new List<Connector>();
        internal ConnectorManager() { }

        public ConnectorSet Connectors
        {
            get { var s = new ConnectorSet(); foreach (var c in list) s.Insert(c); return s; }
        }

        internal static ConnectorManager Of(Element e) => e is MEPCurve m ? m.ConnectorManager : (e as FamilyInstance)?.MEPModel?.ConnectorManager;

        internal static ConnectorManager Read(Element owner, JToken t)
        {
            if (!(t is JArray a)) return null;
            var m = new ConnectorManager();
            foreach (JObject c in a)
            {
                var to = c["to"] as JArray;
                m.list.Add(new Connector
                {
                    Owner = owner, Origin = Element.ReadXYZ(c["origin"]),
                    Shape = c["shape"] == null ? ConnectorProfileType.Round : (ConnectorProfileType)Enum.Parse(typeof(ConnectorProfileType), (string)c["shape"]),
                    Radius = (double?)c["radius"] ?? 0, Width = (double?)c["width"] ?? 0, Height = (double?)c["height"] ?? 0,
                    toElement = to == null ? -1 : (long)to[0], toIndex = to == null ? -1 : (int)to[1]
                });
            }
            return m;
        }

        internal JArray Write() => new JArray(list.Select(c =>
        {
            var o = new JObject { ["origin"] = Element.WriteXYZ(c.Origin), ["shape"] = c.Shape.ToString() };
            if (c.Shape == ConnectorProfileType.Round) o["radius"] = c.Radius; else { o["width"] = c.Width; o["height"] = c.Height; }
            if (c.toElement >= 0) o["to"] = new JArray(c.toElement, c.toIndex);
            return o;
        }));
    }

    public partial class MEPModel
    {
        public ConnectorManager ConnectorManager { get; internal set; }
    }

    public partial class MechanicalFitting : MEPModel
    {
        public PartType PartType { get; internal set; }
    }

    public partial class FamilyInstance
    {
        /// <summary>MEP part of a family instance with connectors (a fitting when the record names its part type).</summary>
        public MEPModel MEPModel { get; private set; }

        void ReadMep(JObject j)
        {
            MEPModel = null;
            var cm = ConnectorManager.Read(this, j["connectors"]);
            if (cm == null) return;
            MEPModel = j["partType"] == null ? new MEPModel() : new MechanicalFitting { PartType = (PartType)Enum.Parse(typeof(PartType), (string)j["partType"]) };
            MEPModel.ConnectorManager = cm;
        }

        void WriteMep(JObject j)
        {
            if (MEPModel == null) return;
            j["connectors"] = MEPModel.ConnectorManager.Write();
            if (MEPModel is MechanicalFitting f) j["partType"] = f.PartType.ToString();
        }
    }

    public partial class MEPCurve : Element
    {
        public ConnectorManager ConnectorManager { get; private set; }

        protected override Parameter DerivedParameter(BuiltInParameter p)
        {
            var first = ConnectorManager?.list.FirstOrDefault();
            if (p == BuiltInParameter.RBS_CURVE_SURFACE_AREA && first != null && Location is LocationCurve lc)
                return new Parameter(this, p.ToString(), StorageType.Double, first.Perimeter * lc.Curve.Length, true);
            return base.DerivedParameter(p);
        }

        internal protected override void Read(JObject j) { base.Read(j); ConnectorManager = ConnectorManager.Read(this, j["connectors"]); }
        internal protected override void Write(JObject j) { base.Write(j); if (ConnectorManager != null) j["connectors"] = ConnectorManager.Write(); }
    }

    public partial class MEPCurveType : ElementType
    {
        string familyName;
        public override string FamilyName => familyName ?? "";
        internal protected override void Read(JObject j) { base.Read(j); familyName = (string)j["familyName"]; }
        internal protected override void Write(JObject j) { base.Write(j); if (familyName != null) j["familyName"] = familyName; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Duct : MEPCurve { }
    public partial class MechanicalSystemType : ElementType { }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class Pipe : MEPCurve { }
    public partial class PipingSystemType : ElementType { }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum WiringType { Arc = 0, Chamfer = 1 }

    public partial class Wire : MEPCurve
    {
        readonly List<XYZ> vertices = new List<XYZ>();
        public WiringType WiringType { get; set; }
        public int NumberOfVertices => vertices.Count;
        public XYZ GetVertex(int index) => vertices[index];

        internal protected override void Read(JObject j)
        {
            base.Read(j);
            vertices.Clear();
            foreach (var v in (j["vertices"] as JArray) ?? new JArray()) vertices.Add(ReadXYZ(v));
            WiringType = j["wiringType"] == null ? WiringType.Arc : (WiringType)Enum.Parse(typeof(WiringType), (string)j["wiringType"]);
            if (Category == null) Category = Category.Get(BuiltInCategory.OST_Wire);
            // a wire without a curve lies from its first to its last vertex
            if (Location == null && vertices.Count > 1) Location = new LocationCurve { Curve = Line.CreateBound(vertices[0], vertices[vertices.Count - 1]) };
        }

        internal protected override void Write(JObject j)
        {
            base.Write(j);
            j["vertices"] = new JArray(vertices.Select(WriteXYZ));
            j["wiringType"] = WiringType.ToString();
        }
    }
}

namespace Autodesk.Revit.DB
{
    /// <summary>Display units of the 2020 API, only those the plug-in's parameters show in.</summary>
    public enum DisplayUnitType { DUT_UNDEFINED = -2, DUT_GENERAL = -1, DUT_MILLIMETERS = 2, DUT_SQUARE_METERS = 12 }

    public partial class Parameter
    {
        /// <summary>The unit the host shows the parameter in: built-in lengths in mm, areas in m², other values as stored.</summary>
        public DisplayUnitType DisplayUnitType
        {
            get
            {
                // The unit is fixed here by parameter id and storage type; in the host it follows
                // the document's unit settings, so a project set to, say, metres or inches shows
                // other units there.
                switch (BuiltInParameter)
                {
                    case BuiltInParameter.CURVE_ELEM_LENGTH:
                    case BuiltInParameter.RBS_CURVE_LENGTH_PARAM:
                    case BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM:
                    case BuiltInParameter.RBS_REFERENCE_INSULATION_THICKNESS:
                    case BuiltInParameter.RBS_REFERENCE_LINING_THICKNESS:
                        return DisplayUnitType.DUT_MILLIMETERS;
                    case BuiltInParameter.RBS_CURVE_SURFACE_AREA:
                    case BuiltInParameter.STRUCTURAL_SECTION_AREA:
                        return DisplayUnitType.DUT_SQUARE_METERS;
                }
                return StorageType == StorageType.Double ? DisplayUnitType.DUT_GENERAL : DisplayUnitType.DUT_UNDEFINED;
            }
        }
    }

    public static partial class UnitUtils
    {
        /// <summary>
        /// Converts only the two units this stub defines and returns any other value unchanged,
        /// while the host converts every display unit. Example: a length of 2 internal feet gives 2
        /// × 304.8 = 609.6 mm, and an area of 10 square feet gives 10 × 0.09290304 ≈ 0.929 m².
        /// </summary>
        public static double ConvertFromInternalUnits(double value, DisplayUnitType unit) =>
            unit == DisplayUnitType.DUT_MILLIMETERS ? value * 304.8
            : unit == DisplayUnitType.DUT_SQUARE_METERS ? value * 0.3048 * 0.3048 : value;
    }
}
