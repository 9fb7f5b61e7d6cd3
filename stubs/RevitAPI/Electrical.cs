// Stand-in for the CAD host's API (electrical circuits and panel schedules): only the members the plug-in calls.
// A circuit's model-file record names its panel ("panel": id), the elements on it ("elements": [ids]) and its
// power factor ("powerFactor"); its load name is the RBS_ELEC_CIRCUIT_NAME parameter. A panel schedule view
// names its panel ("panel": id) and shows the circuits of that panel.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB.Electrical
{
    public partial class ElectricalSystem : Element
    {
        internal ElementId panelId = ElementId.InvalidElementId;
        internal long[] elementIds = new long[0];

        public double PowerFactor { get; set; } = 1;

        public string LoadName
        {
            get => get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAME)?.AsString() ?? "";
            set => get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAME)?.Set(value);
        }

        public FamilyInstance BaseEquipment => Document.GetElement(panelId) as FamilyInstance;

        public ElementSet Elements
        {
            get
            {
                var set = new ElementSet();
                foreach (var e in elementIds.Select(i => Document.GetElement(new ElementId(i))).Where(e => e != null))
                    set.Insert(e);
                return set;
            }
        }

        internal protected override void Read(JObject j)
        {
            base.Read(j);
            panelId = ReadId(j["panel"]);
            elementIds = (j["elements"] as JArray)?.Select(t => (long)t).ToArray() ?? new long[0];
            PowerFactor = (double?)j["powerFactor"] ?? 1;
            if (Category == null) Category = Category.Get(BuiltInCategory.OST_ElectricalCircuit);
        }

        internal protected override void Write(JObject j)
        {
            base.Write(j);
            j["panel"] = panelId.Value;
            j["elements"] = new JArray(elementIds);
            j["powerFactor"] = PowerFactor;
        }
    }

    public partial class PanelScheduleView : View
    {
        internal ElementId panelId = ElementId.InvalidElementId;

        public ElementId GetPanel() => panelId;

        /// <summary>Creates the panel's schedule view, named after the panel.</summary>
        public static PanelScheduleView CreateInstanceView(Document doc, ElementId panelId)
        {
            doc.EnsureModifiable();
            var panel = doc.GetElement(panelId) as FamilyInstance ?? throw new Autodesk.Revit.Exceptions.ArgumentException("panelId is not a panel.");
            return (PanelScheduleView)doc.AddElement("PanelScheduleView", new JObject { ["name"] = panel.Name, ["panel"] = panelId.Value });
        }

        internal override bool Shows(Element e) => e is ElectricalSystem s && s.panelId == panelId;

        internal override ViewType DefaultType => ViewType.PanelSchedule;

        internal protected override void Read(JObject j)
        {
            base.Read(j);
            panelId = ReadId(j["panel"]);
        }

        internal protected override void Write(JObject j)
        {
            base.Write(j);
            j["panel"] = panelId.Value;
        }
    }
}
