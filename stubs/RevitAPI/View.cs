// Stand-in for the CAD host's API (views). No renderer: what a view shows is its elements.
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class View : Element
    {
        public ViewType ViewType { get; set; }
        public int Scale { get; set; } = 100;
        string title;
        public string Title => title ?? Name;
        public BoundingBoxXYZ CropBox { get; set; } = new BoundingBoxXYZ();
        public bool IsTemplate => false;
        public Level GenLevel => Document.GetElement(LevelId) as Level;

        /// <summary>Whether a collector on this view sees the element: its own view-specific elements and,
        /// except in drafting views, the model elements.</summary>
        internal virtual bool Shows(Element e) =>
            e.OwnerViewId == Id || (e.OwnerViewId == ElementId.InvalidElementId && ViewType != ViewType.DraftingView && !(e is View) && !(e is ElementType));

        internal protected override void Read(JObject j)
        {
            base.Read(j);
            ViewType = j["viewType"] == null ? DefaultType : (ViewType)System.Enum.Parse(typeof(ViewType), (string)j["viewType"]);
            Scale = (int?)j["scale"] ?? 100;
            title = (string)j["title"];
            CropBox = new BoundingBoxXYZ();
            if (j["cropBox"] is JArray cb) CropBox = new BoundingBoxXYZ { Min = ReadXYZ(cb[0]), Max = ReadXYZ(cb[1]) };
            if (Category == null) Category = Category.Get(BuiltInCategory.OST_Views);
        }
        internal protected override void Write(JObject j)
        {
            base.Write(j);
            j["viewType"] = ViewType.ToString();
            j["scale"] = Scale;
            if (title != null) j["title"] = title;
            j["cropBox"] = new JArray(WriteXYZ(CropBox.Min), WriteXYZ(CropBox.Max));
        }
        internal virtual ViewType DefaultType => ViewType.Undefined;
    }

    public partial class ViewPlan : View { internal override ViewType DefaultType => ViewType.FloorPlan; }
    public partial class ViewDrafting : View { internal override ViewType DefaultType => ViewType.DraftingView; }
    public partial class View3D : View { internal override ViewType DefaultType => ViewType.ThreeD; }
}
