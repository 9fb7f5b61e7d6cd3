// Stand-in for the CAD host's API (linked models): only the members the plug-in calls. A link instance's record
// names the linked model file, relative to the host model file, and where it is placed:
//   "linkFile": "link.json", "origin": [x,y,z] (feet), "rotation": radians about Z.
using System.IO;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Instance : Element
    {
        internal XYZ origin = XYZ.Zero;
        internal double angle;
        public Transform GetTotalTransform()
        {
            var t = Transform.CreateRotation(XYZ.BasisZ, angle);
            t.Origin = origin;
            return t;
        }
    }

    public partial class RevitLinkInstance : Instance
    {
        string linkFile;

        /// <summary>The linked model, opened once; null when its file is missing (an unloaded link).</summary>
        public Document GetLinkDocument()
        {
            if (string.IsNullOrEmpty(linkFile)) return null;
            string path = Path.Combine(Path.GetDirectoryName(Document.PathName) ?? "", linkFile);
            if (!File.Exists(path)) return null;
            var doc = Document.Application.OpenDocumentFile(path);
            doc.IsLinked = true;
            return doc;
        }

        internal protected override void Read(JObject j)
        {
            base.Read(j);
            linkFile = (string)j["linkFile"];
            origin = ReadXYZ(j["origin"]) ?? XYZ.Zero;
            angle = (double?)j["rotation"] ?? 0;
            if (Category == null) Category = Category.Get(BuiltInCategory.OST_RvtLinks);
        }

        internal protected override void Write(JObject j)
        {
            base.Write(j);
            if (linkFile != null) j["linkFile"] = linkFile;
            j["origin"] = WriteXYZ(origin);
            if (angle != 0) j["rotation"] = angle;
        }
    }
}
