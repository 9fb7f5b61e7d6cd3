// Stand-in for the CAD host's API (families, types and instances). A family file is a small JSON text file:
// { "family": name, "category": "OST_...", "parameters": {family-level}, "instanceParameters": {name: default},
//   "types": [ { "name": type, "parameters": {...} } ] }.
using System.IO;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Family : Element
    {
        /// <summary>Instance parameters with their defaults, given to each new instance of the family.</summary>
        internal JObject InstanceParameters = new JObject();
        /// <summary>As in the host, a family element has no category of its own (so category filters skip it); its family category is kept here.</summary>
        public Category FamilyCategory { get; private set; }
        internal protected override void Read(JObject j) { base.Read(j); FamilyCategory = Category; Category = null; InstanceParameters = (JObject)j["instanceParameters"]?.DeepClone() ?? new JObject(); }
        internal protected override void Write(JObject j) { base.Write(j); if (FamilyCategory != null) j["category"] = FamilyCategory.BuiltInCategory.ToString(); if (InstanceParameters.Count > 0) j["instanceParameters"] = InstanceParameters.DeepClone(); }

        /// <summary>Reads a family file into the document: the family, its types and their parameters.</summary>
        internal static Family Load(Document doc, string path)
        {
            var j = JObject.Parse(File.ReadAllText(path));
            string name = (string)j["family"] ?? Path.GetFileNameWithoutExtension(path);
            var rec = new JObject { ["name"] = name, ["category"] = j["category"], ["parameters"] = j["parameters"], ["instanceParameters"] = j["instanceParameters"] };
            var family = (Family)doc.AddElement("Family", rec);
            foreach (JObject t in (j["types"] as JArray) ?? new JArray(new JObject { ["name"] = name }))
                doc.AddElement("FamilySymbol", new JObject { ["name"] = t["name"], ["category"] = j["category"], ["family"] = family.Id.Value, ["parameters"] = t["parameters"] });
            return family;
        }
    }

    public partial class FamilySymbol : ElementType
    {
        internal ElementId familyId = ElementId.InvalidElementId;
        public Family Family => Document.GetElement(familyId) as Family;
        public override string FamilyName => Family?.Name ?? "";
        public bool IsActive { get; private set; } = true;
        public void Activate() { IsActive = true; }
        internal protected override void Read(JObject j) { base.Read(j); familyId = ReadId(j["family"]); }
        internal protected override void Write(JObject j) { base.Write(j); j["family"] = familyId.Value; }
    }

    public partial class FamilyInstance : Element
    {
        public FamilySymbol Symbol
        {
            get => Document.GetElement(typeId) as FamilySymbol;
            set { Document.EnsureModifiable(); typeId = value.Id; }
        }
        public override string Name { get => Symbol?.Name ?? base.Name; set => base.Name = value; }

        /// <summary>Model files may name the type instead of its id: "family" and "type".</summary>
        internal string familyName, typeName;
        internal protected override void Read(JObject j)
        {
            base.Read(j);
            familyName = (string)j["family"]; typeName = (string)j["type"];
            if (typeId == ElementId.InvalidElementId && j["symbol"] != null) typeId = ReadId(j["symbol"]);
            ReadMep(j);
        }
        internal protected override void Write(JObject j)
        {
            base.Write(j);
            var s = Symbol;
            if (s != null) { j["family"] = s.FamilyName; j["type"] = s.Name; }
            WriteMep(j);
        }
    }
}
