// Stand-in for the CAD host's API (Document, transactions, model file open and save). The model is an
// in-memory set of elements read from a JSON model file (format in README.md); SaveAs writes the same format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document : IEnumerable<Element>
    {
        readonly SortedDictionary<long, Element> elements = new SortedDictionary<long, Element>();
        long nextId = 1;
        ElementId activeViewId = ElementId.InvalidElementId;
        internal int openTransactions;

        public Autodesk.Revit.ApplicationServices.Application Application { get; internal set; }
        public string PathName { get; private set; } = "";
        public string Title { get; private set; } = "";
        public bool IsLinked { get; internal set; }
        public Autodesk.Revit.Creation.Document Create { get; }

        internal Document() { Create = new Autodesk.Revit.Creation.Document(this); }

        public View ActiveView
        {
            get => GetElement(activeViewId) as View;
            internal set => activeViewId = value?.Id ?? ElementId.InvalidElementId;
        }

        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id.Value, out var e) ? e : null;
        public Element GetElement(Reference r) => r == null ? null : GetElement(r.ElementId);
        internal bool Contains(ElementId id) => elements.ContainsKey(id.Value);
        /// <summary>
        /// Revit's Document is not enumerable; here enumeration yields a copy of all elements in id
        /// order.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() => elements.Values.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal void EnsureModifiable()
        {
            if (openTransactions == 0)
                throw new Autodesk.Revit.Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
        }

        /// <summary>Creates an element of the named class from a model-file record; a new id when the record has none.</summary>
        internal Element AddElement(string cls, JObject rec)
        {
            var type = typeof(Element).Assembly.GetTypes().FirstOrDefault(t => t.Name == cls && typeof(Element).IsAssignableFrom(t))
                       ?? throw new InvalidDataException("Unknown element class " + cls);
            var e = (Element)Activator.CreateInstance(type, true);
            if (rec["id"] == null) rec["id"] = nextId;
            e.Document = this;
            e.Read(rec);
            elements[e.Id.Value] = e;
            nextId = Math.Max(nextId, e.Id.Value + 1);
            return e;
        }

        internal void Remove(ElementId id) => elements.Remove(id.Value);

        /// <summary>
        /// Only elements owned by the view, types of the family and elements of the deleted type go
        /// with it here; Revit also deletes other dependents such as hosted elements and tags.
        /// </summary>
        public ICollection<ElementId> Delete(ElementId id)
        {
            EnsureModifiable();
            if (!Contains(id)) throw new Autodesk.Revit.Exceptions.ArgumentException("The element does not exist in the document.");
            var gone = new List<ElementId> { id };
            // elements that belong to the deleted one go with it (types of a family, elements of a view)
            gone.AddRange(this.Where(e => e.OwnerViewId == id || (e is FamilySymbol s && s.familyId == id) || e.GetTypeId() == id).Select(e => e.Id));
            foreach (var g in gone) Remove(g);
            return gone;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Revit, which brings derived geometry and parameters up
        /// to date.
        /// </summary>
        public void Regenerate() { }

        /// <summary>
        /// Reads a JSON family file here rather than a Revit family file.
        /// </summary>
        public bool LoadFamily(string path, out Family family)
        {
            EnsureModifiable();
            family = null;
            if (!File.Exists(path)) return false;
            string name = (string)JObject.Parse(File.ReadAllText(path))["family"] ?? Path.GetFileNameWithoutExtension(path);
            if (this.OfType<Family>().Any(f => f.Name == name)) return false;
            family = Family.Load(this, path);
            return true;
        }

        // ---- model file ----
        internal static Document Open(Autodesk.Revit.ApplicationServices.Application app, string path)
        {
            var doc = new Document { Application = app, PathName = Path.GetFullPath(path), Title = Path.GetFileNameWithoutExtension(path) };
            var root = JObject.Parse(File.ReadAllText(path));
            doc.Load(root);
            return doc;
        }

        void Load(JObject root)
        {
            elements.Clear();
            foreach (JObject rec in (JArray)root["elements"] ?? new JArray())
                AddElement((string)rec["class"] ?? "Element", (JObject)rec.DeepClone());
            // instances that name their family and type instead of a type id
            foreach (var fi in this.OfType<FamilyInstance>().Where(f => f.GetTypeId() == ElementId.InvalidElementId && f.typeName != null).ToList())
                fi.typeId = FindOrAddSymbol(fi.familyName ?? fi.typeName, fi.typeName, fi.Category).Id;
            activeViewId = Element.ReadId(root["activeView"]);
        }

        FamilySymbol FindOrAddSymbol(string family, string type, Category cat)
        {
            var s = this.OfType<FamilySymbol>().FirstOrDefault(x => x.FamilyName == family && x.Name == type);
            if (s != null) return s;
            var f = this.OfType<Family>().FirstOrDefault(x => x.Name == family)
                    ?? AddElement("Family", new JObject { ["name"] = family, ["category"] = cat?.BuiltInCategory.ToString() });
            return (FamilySymbol)AddElement("FamilySymbol", new JObject { ["name"] = type, ["family"] = f.Id.Value, ["category"] = cat?.BuiltInCategory.ToString() });
        }

        internal JObject ToJson()
        {
            var arr = new JArray();
            foreach (var e in elements.Values) { var j = new JObject(); e.Write(j); arr.Add(j); }
            var root = new JObject { ["title"] = Title, ["elements"] = arr };
            if (activeViewId != ElementId.InvalidElementId) root["activeView"] = activeViewId.Value;
            return root;
        }

        /// <summary>Puts every element back to the state of the snapshot, keeping the element objects that survive.</summary>
        internal void Restore(JObject snapshot)
        {
            var recs = ((JArray)snapshot["elements"]).Cast<JObject>().ToDictionary(r => (long)r["id"]);
            foreach (var id in elements.Keys.Where(k => !recs.ContainsKey(k)).ToList()) elements.Remove(id);
            foreach (var kv in recs)
            {
                if (elements.TryGetValue(kv.Key, out var e)) e.Read((JObject)kv.Value.DeepClone());
                else AddElement((string)kv.Value["class"], (JObject)kv.Value.DeepClone());
            }
            activeViewId = Element.ReadId(snapshot["activeView"]);
        }

        /// <summary>
        /// Writes the JSON model format and leaves PathName and Title unchanged, unlike Revit,
        /// where the document takes the new path after saving.
        /// </summary>
        public void SaveAs(string path) => File.WriteAllText(path, ToJson().ToString(Formatting.Indented));
    }

    public partial class Transaction : IDisposable
    {
        readonly Document doc;
        JObject snapshot;
        TransactionStatus status = TransactionStatus.Uninitialized;
        /// <summary>
        /// The name is ignored here; Revit keeps it as the transaction's name in the undo list.
        /// </summary>
        public Transaction(Document doc, string name) { this.doc = doc; }
        public TransactionStatus Start()
        {
            // Only this object's own status is checked, so a second transaction can start while
            // another is open; Revit throws in that case.
            if (status == TransactionStatus.Started) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has already been started.");
            snapshot = doc.ToJson(); doc.openTransactions++;
            return status = TransactionStatus.Started;
        }
        public TransactionStatus Commit()
        {
            if (status != TransactionStatus.Started) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            doc.openTransactions--;
            return status = TransactionStatus.Committed;
        }
        public TransactionStatus RollBack()
        {
            if (status != TransactionStatus.Started) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            doc.openTransactions--; doc.Restore(snapshot);
            return status = TransactionStatus.RolledBack;
        }
        public TransactionStatus GetStatus() => status;
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }

    public partial class SubTransaction : IDisposable
    {
        readonly Document doc;
        JObject snapshot;
        TransactionStatus status = TransactionStatus.Uninitialized;
        public SubTransaction(Document doc) { this.doc = doc; }
        public TransactionStatus Start()
        {
            if (doc.openTransactions == 0) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A sub-transaction can only be started inside an open transaction.");
            snapshot = doc.ToJson(); doc.openTransactions++;
            return status = TransactionStatus.Started;
        }
        /// <summary>
        /// Commit and RollBack here check no status, unlike Revit, which throws when the
        /// sub-transaction was not started.
        /// </summary>
        public TransactionStatus Commit() { doc.openTransactions--; return status = TransactionStatus.Committed; }
        public TransactionStatus RollBack() { doc.openTransactions--; doc.Restore(snapshot); return status = TransactionStatus.RolledBack; }
        public TransactionStatus GetStatus() => status;
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }

    public partial class ElementSet : IEnumerable
    {
        readonly List<Element> items = new List<Element>();
        public bool Insert(Element e) { if (items.Contains(e)) return false; items.Add(e); return true; }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        internal readonly Autodesk.Revit.DB.Document doc;
        internal Document(Autodesk.Revit.DB.Document doc) { this.doc = doc; }

        /// <summary>Places a view-specific (detail) family instance in the view.</summary>
        public FamilyInstance NewFamilyInstance(XYZ origin, FamilySymbol symbol, View specView)
        {
            doc.EnsureModifiable();
            var fam = symbol.Family;
            var rec = new JObject
            {
                ["point"] = Element.WriteXYZ(origin), ["typeId"] = symbol.Id.Value, ["ownerView"] = specView.Id.Value,
                ["category"] = symbol.Category?.BuiltInCategory.ToString(),
                ["parameters"] = fam?.InstanceParameters.DeepClone() ?? new JObject()
            };
            return (FamilyInstance)doc.AddElement("FamilyInstance", rec);
        }
    }
}
