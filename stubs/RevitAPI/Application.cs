// Stand-in for the CAD host's API (Autodesk.Revit.ApplicationServices.Application): opens model files.
using System.Collections.Generic;
using System.IO;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        readonly Dictionary<string, Autodesk.Revit.DB.Document> open = new Dictionary<string, Autodesk.Revit.DB.Document>();

        /// <summary>Reads a model file (JSON) into an in-memory document; a file already open gives the same document.</summary>
        public Autodesk.Revit.DB.Document OpenDocumentFile(string path)
        {
            string full = Path.GetFullPath(path);
            if (!open.TryGetValue(full, out var doc)) open[full] = doc = Autodesk.Revit.DB.Document.Open(this, full);
            return doc;
        }
    }
}
