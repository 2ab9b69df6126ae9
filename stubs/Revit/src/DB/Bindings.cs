// Plain stand-in for the Revit API: shared-parameter files, definitions and the document's parameter bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class Binding { }

    public abstract class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet categories) { Categories = categories ?? new CategorySet(); }
        public CategorySet Categories { get; set; }
    }

    public class InstanceBinding : ElementBinding { public InstanceBinding(CategorySet categories) : base(categories) { } public InstanceBinding() : base(null) { } }
    public class TypeBinding : ElementBinding { public TypeBinding(CategorySet categories) : base(categories) { } public TypeBinding() : base(null) { } }

    /// <summary>
    /// The parameters bound to categories. Inserting a binding gives each element of those categories
    /// (instances for an instance binding, types for a type binding) a parameter of that definition.
    /// </summary>
    public class BindingMap : IEnumerable
    {
        private readonly Document doc;
        private readonly List<KeyValuePair<Definition, Binding>> items = new List<KeyValuePair<Definition, Binding>>();
        internal BindingMap(Document doc) { this.doc = doc; }

        public bool Contains(Definition key) => items.Any(kv => kv.Key == key || kv.Key.Name == key.Name);
        public Binding get_Item(Definition key) => items.FirstOrDefault(kv => kv.Key == key || kv.Key.Name == key.Name).Value;
        public bool Insert(Definition key, Binding item, BuiltInParameterGroup group)
        {
            if (Contains(key)) return false;
            var def = key is InternalDefinition ? key : new InternalDefinition(key.Name, key.ParameterType) { ParameterGroup = group, SharedGuid = (key as ExternalDefinition)?.GUID ?? Guid.Empty };
            items.Add(new KeyValuePair<Definition, Binding>(def, item));
            Apply(key, item);
            return true;
        }
        /// <summary>
        /// Apply only adds the parameter to elements of categories in the new binding; elements of
        /// categories left out of it keep the parameter, whereas Revit takes it off them.
        /// </summary>
        public bool ReInsert(Definition key, Binding item)
        {
            var i = items.FindIndex(kv => kv.Key == key || kv.Key.Name == key.Name);
            if (i < 0) return false;
            items[i] = new KeyValuePair<Definition, Binding>(items[i].Key, item);
            Apply(key, item);
            return true;
        }
        public bool Remove(Definition key)
        {
            var i = items.FindIndex(kv => kv.Key == key || kv.Key.Name == key.Name);
            if (i < 0) return false;
            items.RemoveAt(i);
            foreach (var e in doc.Elements) e.parameters.RemoveAll(p => p.Definition.Name == key.Name && !(p.Definition is InternalDefinition d && d.BuiltInParameter != BuiltInParameter.INVALID));
            return true;
        }

        private void Apply(Definition key, Binding item)
        {
            if (!(item is ElementBinding eb)) return;
            var ids = eb.Categories.Cast<Category>().Select(c => c.Id).ToList();
            foreach (var e in doc.Elements)
            {
                if (e.Category == null || !ids.Contains(e.Category.Id)) continue;
                if ((item is TypeBinding) != (e is ElementType)) continue;
                if (e.LookupParameter(key.Name) == null) new Parameter(e, key);
            }
        }

        /// <summary>The bindings and their categories as they stand now; the returned action puts them back (a transaction's RollBack).</summary>
        internal Action Keep()
        {
            var kept = items.Select(kv => (kv, cats: (kv.Value as ElementBinding)?.Categories.Cast<Category>().ToList())).ToList();
            return () =>
            {
                items.Clear();
                foreach (var (kv, cats) in kept)
                {
                    items.Add(kv);
                    if (cats == null) continue;
                    var set = new CategorySet();
                    cats.ForEach(c => set.Insert(c));
                    ((ElementBinding)kv.Value).Categories = set;
                }
            };
        }

        public IEnumerator GetEnumerator() => items.Select(kv => kv.Value).ToList().GetEnumerator();
        public DefinitionBindingMapIterator ForwardIterator() => new DefinitionBindingMapIterator(items);
    }

    public class DefinitionBindingMapIterator : IEnumerator
    {
        private readonly List<KeyValuePair<Definition, Binding>> items; private int index = -1;
        internal DefinitionBindingMapIterator(List<KeyValuePair<Definition, Binding>> items) { this.items = items.ToList(); }
        public object Current => items[index].Value;
        public Definition Key => items[index].Key;
        public bool MoveNext() => ++index < items.Count;
        public void Reset() => index = -1;
    }

    /// <summary>
    /// A shared-parameter text file, read: tab-separated lines "GROUP id name" and
    /// "PARAM guid name datatype datacategory group-id visible description ...".
    /// </summary>
    public class DefinitionFile
    {
        internal DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups();
            var groupIds = new Dictionary<string, DefinitionGroup>();
            foreach (var line in File.ReadAllLines(filename))
            {
                var f = line.Split('\t');
                if (f[0] == "GROUP" && f.Length >= 3)
                {
                    var g = new DefinitionGroup(f[2]);
                    groupIds[f[1]] = g;
                    Groups.items.Add(g);
                }
                else if (f[0] == "PARAM" && f.Length >= 6 && groupIds.TryGetValue(f[5], out var owner))
                {
                    var visible = f.Length <= 6 || f[6] != "0";
                    owner.Definitions.items.Add(new ExternalDefinition(f[2], TypeFromFile(f[3]), Guid.Parse(f[1]), owner, f.Length > 7 ? f[7] : string.Empty, visible));
                }
            }
        }
        private static ParameterType TypeFromFile(string s)
        {
            switch (s.ToUpperInvariant())
            {
                case "TEXT": return ParameterType.Text;
                case "INTEGER": return ParameterType.Integer;
                case "NUMBER": return ParameterType.Number;
                case "LENGTH": return ParameterType.Length;
                case "AREA": return ParameterType.Area;
                case "VOLUME": return ParameterType.Volume;
                case "ANGLE": return ParameterType.Angle;
                case "URL": return ParameterType.URL;
                case "MATERIAL": return ParameterType.Material;
                case "YESNO": return ParameterType.YesNo;
                case "MULTILINETEXT": return ParameterType.MultilineText;
                case "IMAGE": return ParameterType.Image;
                default: return Enum.TryParse(s, true, out ParameterType t) ? t : ParameterType.Text;
            }
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }

    }

    public class DefinitionGroups : IEnumerable
    {
        internal readonly List<DefinitionGroup> items = new List<DefinitionGroup>();
        public int Size => items.Count;
        public DefinitionGroup this[string name] => items.FirstOrDefault(g => g.Name == name);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(string name) { Name = name; Definitions = new Definitions(); }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public class Definitions : IEnumerable
    {
        internal readonly List<Definition> items = new List<Definition>();
        public Definition this[string name] => items.FirstOrDefault(d => d.Name == name);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public static class LabelUtils
    {
        /// <summary>Enum names made readable: "SHEET_NUMBER" gives "Sheet Number".</summary>
        private static string Readable(string s)
        {
            var words = s.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            return string.Join(" ", words.Select(w => w.Length == 0 ? w : w.Substring(0, 1).ToUpperInvariant() + w.Substring(1).ToLowerInvariant()));
        }
        /// <summary>
        /// Apart from the two names special-cased here, labels are built from the enum name, so
        /// they can differ from Revit's, which are the localized names shown in its interface.
        /// </summary>
        public static string GetLabelFor(BuiltInParameter parameter) =>
            parameter == BuiltInParameter.ALL_MODEL_MARK ? "Mark" : parameter == BuiltInParameter.ROOM_NUMBER ? "Number" : Readable(parameter.ToString());
        public static string GetLabelFor(BuiltInParameterGroup group) => Readable(group.ToString().Replace("PG_", string.Empty));
    }
}
