using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Newtonsoft.Json.Linq;

namespace WelviVio.LIB
{
    /// <summary>
    /// 族版本检查：文档中已载入的族，版本不能低于族库中的同名族。
    /// 族文件和模型中的族都用参数“族版本”记录版本。
    /// </summary>
    public static class FamilyVersionCheck
    {
        public const string VersionParameter = "族版本";

        public static bool BeNewestFamily(Document doc)
        {
            // An empty library, with no directory or no files, lets every document pass.
            Dictionary<string, int> library = LibraryVersions();
            foreach (Family family in new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>())
            {
                Parameter parameter = family.LookupParameter(VersionParameter);
                // A family without the parameter counts as version 0, so it fails against any
                // library version above 0.
                int version = parameter == null ? 0 : parameter.AsInteger();
                // Families absent from the library are ignored, and the first outdated family ends
                // the check.
                if (library.TryGetValue(family.Name, out int newest) && version < newest)
                {
                    return false;
                }
            }
            return true;
        }

        static Dictionary<string, int> LibraryVersions()
        {
            var versions = new Dictionary<string, int>();
            if (!Directory.Exists(Product.FamilyLocation))
            {
                return versions;
            }
            // Each file is parsed as JSON. "family" gives the name, or the file name if absent,
            // and the VersionParameter entry under "parameters" gives the version.
            foreach (string file in Directory.GetFiles(Product.FamilyLocation, "*.rfa", SearchOption.AllDirectories))
            {
                JObject json = JObject.Parse(File.ReadAllText(file));
                string name = (string)json["family"] ?? Path.GetFileNameWithoutExtension(file);
                int version = (int?)json["parameters"]?[VersionParameter] ?? 0;
                // Duplicate names across subfolders keep the higher version, e.g. 2 and 5 give 5.
                versions[name] = versions.TryGetValue(name, out int other) ? System.Math.Max(other, version) : version;
            }
            return versions;
        }
    }
}
