// Plain stand-in for the Revit API: element ids, elements and their parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId : IComparable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory category) { IntegerValue = (int)category; }
        public ElementId(BuiltInParameter parameter) { IntegerValue = (int)parameter; }
        public int IntegerValue { get; }
        public static ElementId InvalidElementId => new ElementId(-1);
        public int CompareTo(ElementId other) => IntegerValue.CompareTo(other.IntegerValue);
        public override bool Equals(object obj) => obj is ElementId o && o.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString(CultureInfo.InvariantCulture);
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public static bool operator <(ElementId a, ElementId b) => a.IntegerValue < b.IntegerValue;
        public static bool operator >(ElementId a, ElementId b) => a.IntegerValue > b.IntegerValue;
    }

    /// <summary>
    /// An element of a stand-in document. Constructing one registers it in its document under a new id.
    /// </summary>
    public class Element : IDisposable
    {
        internal string name = string.Empty;
        internal List<Parameter> parameters = new List<Parameter>();
        internal ElementId typeId = ElementId.InvalidElementId;
        internal bool pinned;

        /// <summary>
        /// Revit gives Element no public constructor; here any element is built directly and
        /// registered in its document at once.
        /// </summary>
        public Element(Document document)
        {
            Document = document;
            document?.Register(this);
        }

        public Document Document { get; private set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public virtual string Name { get => name; set { name = value ?? string.Empty; } }
        public Category Category { get; set; }
        public virtual bool Pinned { get => pinned; set => pinned = value; }
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        internal bool ViewSpecific => OwnerViewId != ElementId.InvalidElementId;
        public ElementId GroupId { get; set; } = ElementId.InvalidElementId;
        public WorksetId WorksetId { get; set; } = WorksetId.InvalidWorksetId;
        public DesignOption DesignOption { get; set; }
        public Location Location { get; set; }

        public virtual ElementId GetTypeId() => typeId;
        public virtual void ChangeTypeId(ElementId typeId) => this.typeId = typeId;
        public ParameterSet Parameters => new ParameterSet(parameters.Concat(BuiltIns().Where(b => !parameters.Any(p => p.Id == b.Id))));

        /// <summary>Built-in parameters that show this element's own properties.</summary>
        internal virtual IEnumerable<Parameter> BuiltIns()
        {
            yield return new Parameter(this, BuiltInParameter.ELEM_PARTITION_PARAM, StorageType.Integer, () => WorksetId.IntegerValue, v => WorksetId = new WorksetId((int)v));
        }
        public IList<Parameter> GetOrderedParameters() => parameters.ToList();
        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            parameterId == BuiltInParameter.INVALID ? null :
            parameters.FirstOrDefault(p => p.Definition is InternalDefinition d && d.BuiltInParameter == parameterId) ??
            BuiltIns().FirstOrDefault(p => ((InternalDefinition)p.Definition).BuiltInParameter == parameterId);
        public Parameter get_Parameter(Definition definition) =>
            parameters.FirstOrDefault(p => p.Definition == definition) ?? LookupParameter(definition?.Name);
        public Parameter LookupParameter(string name) =>
            parameters.FirstOrDefault(p => p.Definition.Name == name) ?? BuiltIns().FirstOrDefault(p => p.Definition.Name == name);
        /// <summary>The box of its location; null when it has none.</summary>
        public BoundingBoxXYZ get_BoundingBox(View view)
        {
            // The view argument is ignored here, and the box comes from the location, while Revit
            // boxes the element's geometry and can give a box specific to the view.
            switch (Location)
            {
                case LocationPoint lp: return new BoundingBoxXYZ { Min = lp.Point, Max = lp.Point };
                case LocationCurve lc:
                    XYZ a = lc.Curve.GetEndPoint(0), b = lc.Curve.GetEndPoint(1);
                    return new BoundingBoxXYZ
                    {
                        Min = new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)),
                        Max = new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)),
                    };
                default:
                    // Sheet elements are boxed at their placement point; an import (its content is not read) at the origin it is placed at.
                    XYZ at = (this as Viewport)?.center ?? (this as ScheduleSheetInstance)?.Point ?? (this is ImportInstance ? XYZ.Zero : null);
                    return at == null ? null : new BoundingBoxXYZ { Min = at, Max = at };
            }
        }
        public bool IsHidden(View view) => view.IsElementHidden(Id);
        public bool CanBeHidden(View view) => !(this is View) && !(this is ElementType);
        public ParameterMap ParametersMap => new ParameterMap(parameters);
        /// <summary>
        /// Always an empty GeometryElement here, never null; Revit returns the element's geometry,
        /// or null when it has none.
        /// </summary>
        public virtual GeometryElement get_Geometry(Options options) => new GeometryElement();
        public void Dispose() { }

        /// <summary>A copy of this element registered in a document (its parameters copied, its owner view replaced when given).</summary>
        internal Element CopyTo(Document target, ElementId ownerViewId)
        {
            var c = (Element)MemberwiseClone();
            c.Document = target;
            c.parameters = new List<Parameter>();
            foreach (var p in parameters) new Parameter(c, p.Definition) { value = p.value, IsReadOnly = p.IsReadOnly };
            if (Location is LocationPoint lp) c.Location = new LocationPoint(lp.Point) { Rotation = lp.Rotation };
            else if (Location is LocationCurve lc) c.Location = new LocationCurve(lc.Curve);
            if (ownerViewId != null && ViewSpecific) c.OwnerViewId = ownerViewId;
            if (target != Document && Category != null) c.Category = Category.GetCategory(target, Category.Id) ?? Category;
            target.Register(c);
            return c;
        }
    }

    public class ElementType : Element
    {
        public ElementType(Document document) : base(document) { }
        internal override IEnumerable<Parameter> BuiltIns() => base.BuiltIns().Concat(new[]
        {
            new Parameter(this, BuiltInParameter.SYMBOL_NAME_PARAM, StorageType.String, () => Name, v => Name = (string)v),
            new Parameter(this, BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM, StorageType.String, () => FamilyName, null),
        });
        public virtual string FamilyName { get; set; } = string.Empty;
        /// <summary>
        /// There is no check here that the name is free, while Revit throws an ArgumentException
        /// when another type already uses it.
        /// </summary>
        public virtual ElementType Duplicate(string name)
        {
            var copy = (ElementType)Activator.CreateInstance(GetType(), Document);
            copy.Name = name; copy.FamilyName = FamilyName; copy.Category = Category;
            foreach (var p in parameters) new Parameter(copy, p.Definition) { value = p.value, IsReadOnly = p.IsReadOnly };
            return copy;
        }
    }


    public class Location
    {
        public bool Move(XYZ translation)
        {
            if (this is LocationPoint lp) lp.Point = lp.Point + translation;
            else if (this is LocationCurve lc) lc.Curve = lc.Curve.CreateTransformed(Transform.CreateTranslation(translation));
            else return false;
            return true;
        }
    }

    public class LocationPoint : Location
    {
        public LocationPoint(XYZ point) { Point = point; }
        public XYZ Point { get; set; }
        /// <summary>
        /// Settable here; in Revit this property is read-only and an element is turned with Rotate.
        /// </summary>
        public double Rotation { get; set; }
    }

    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; set; }
    }

    public enum StorageType { None, Integer, Double, String, ElementId }

    /// <summary>
    /// A parameter of an element. Constructing one adds it to its element.
    /// </summary>
    public class Parameter
    {
        private object stored;
        private readonly Func<object> getter;
        private readonly Action<object> setter;
        internal object value
        {
            get => getter != null ? getter() : stored;
            set { if (getter != null) setter?.Invoke(value); else stored = value; }
        }
        internal object SaveState() => stored;
        internal void RestoreState(object state) => stored = state;

        /// <summary>A built-in parameter that shows a property of its element (not kept in the element's list).</summary>
        internal Parameter(Element element, BuiltInParameter builtInParameter, StorageType storageType, Func<object> get, Action<object> set)
        {
            Element = element;
            Definition = new InternalDefinition(builtInParameter, storageType);
            getter = get;
            setter = set;
            IsReadOnly = set == null;
        }

        public Parameter(Element element, Definition definition)
        {
            Element = element;
            Definition = definition;
            stored = DefaultValue(definition.StorageType);
            element?.parameters.Add(this);
        }
        public Parameter(Element element, BuiltInParameter builtInParameter, StorageType storageType)
            : this(element, new InternalDefinition(builtInParameter, storageType)) { }
        public Parameter(Element element, string name, StorageType storageType)
            : this(element, new InternalDefinition(name, storageType)) { }

        private static object DefaultValue(StorageType t) =>
            t == StorageType.Integer ? 0 : t == StorageType.Double ? 0.0 : t == StorageType.ElementId ? (object)ElementId.InvalidElementId : null;

        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType => Definition.StorageType;
        public bool IsReadOnly { get; set; }
        public bool IsShared => GUID != Guid.Empty;
        public Guid GUID => (Definition as ExternalDefinition)?.GUID ?? (Definition as InternalDefinition)?.SharedGuid ?? Guid.Empty;
        public ElementId Id => Definition is InternalDefinition d ? d.Id : new ElementId(Math.Abs(GUID.GetHashCode()));
        /// <summary>The display unit of the document for the parameter's unit type; parameters without units throw.</summary>
        public DisplayUnitType DisplayUnitType => Definition.DisplayUnitTypeIn(Element?.Document);

        private bool Store(StorageType t, object v)
        {
            // This needs no open transaction, and a read-only parameter only gives false; Revit
            // throws in both cases.
            if (IsReadOnly || StorageType != t) return false;
            value = v;
            return true;
        }
        public bool Set(string v) => Store(StorageType.String, v);
        public bool Set(int v) => Store(StorageType.Integer, v);
        public bool Set(double v) => Store(StorageType.Double, v);
        public bool Set(ElementId v) => Store(StorageType.ElementId, v);
        public string AsString() => StorageType == StorageType.String ? value as string : null;
        public int AsInteger() => value is int i ? i : 0;
        public double AsDouble() => value is double d ? d : 0;
        public ElementId AsElementId() => value as ElementId ?? ElementId.InvalidElementId;
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.String: return value as string;
                case StorageType.Integer:
                    return Definition.ParameterType == ParameterType.YesNo ? (AsInteger() != 0 ? "Yes" : "No") : AsInteger().ToString(CultureInfo.InvariantCulture);
                // This is the raw stored number with no document units applied, so 2.5 gives
                // "2.5"; Revit's AsValueString formats the value in the document's display units.
                case StorageType.Double: return AsDouble().ToString("0.###", CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    var e = Element?.Document?.GetElement(AsElementId());
                    return e != null ? e.Name : AsElementId().IntegerValue.ToString(CultureInfo.InvariantCulture);
                default: return null;
            }
        }
    }

    public class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> items;
        internal ParameterSet(IEnumerable<Parameter> source) { items = source.ToList(); }
        public int Size => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ParameterMap : IEnumerable
    {
        private readonly List<Parameter> items;
        internal ParameterMap(List<Parameter> items) { this.items = items; }
        public int Size => items.Count;
        public bool Contains(string name) => items.Any(p => p.Definition.Name == name);
        public Parameter this[string name] => items.FirstOrDefault(p => p.Definition.Name == name);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public abstract class Definition
    {
        public string Name { get; protected set; } = string.Empty;
        public virtual ParameterType ParameterType { get; protected set; } = ParameterType.Text;
        public virtual BuiltInParameterGroup ParameterGroup { get; set; } = BuiltInParameterGroup.INVALID;
        internal DisplayUnitType DisplayUnitTypeIn(Document doc)
        {
            if (UnitType == UnitType.UT_Undefined) throw new Exceptions.InvalidOperationException("The parameter has no unit type.");
            return (doc?.GetUnits() ?? new Units()).DisplayUnitOf(UnitType);
        }
        internal UnitType UnitType => ParameterType == ParameterType.Area ? UnitType.UT_Area : ParameterType == ParameterType.Length ? UnitType.UT_Length : UnitType.UT_Undefined;
        public virtual StorageType StorageType { get; protected set; } = StorageType.String;

        internal static StorageType StorageOf(ParameterType t)
        {
            switch (t)
            {
                case ParameterType.Text: case ParameterType.URL: case ParameterType.MultilineText: return StorageType.String;
                case ParameterType.Integer: case ParameterType.YesNo: return StorageType.Integer;
                case ParameterType.Material: case ParameterType.FamilyType: case ParameterType.Image: return StorageType.ElementId;
                case ParameterType.Invalid: return StorageType.None;
                default: return StorageType.Double;
            }
        }
        internal static ParameterType TypeOf(StorageType s) =>
            s == StorageType.String ? ParameterType.Text : s == StorageType.Integer ? ParameterType.Integer :
            s == StorageType.Double ? ParameterType.Number : s == StorageType.ElementId ? ParameterType.FamilyType : ParameterType.Invalid;
    }

    public class InternalDefinition : Definition
    {
        private static int nextId = -5000000;
        internal InternalDefinition(BuiltInParameter builtInParameter, StorageType storageType)
        {
            BuiltInParameter = builtInParameter;
            Name = LabelUtils.GetLabelFor(builtInParameter);
            StorageType = storageType;
            ParameterType = TypeOf(storageType);
            Id = new ElementId(builtInParameter);
        }
        internal InternalDefinition(string name, StorageType storageType)
            : this(name, TypeOf(storageType)) { StorageType = storageType; }
        internal InternalDefinition(string name, ParameterType parameterType)
        {
            BuiltInParameter = BuiltInParameter.INVALID;
            Name = name;
            ParameterType = parameterType;
            StorageType = StorageOf(parameterType);
            Id = new ElementId(nextId--);
        }
        public BuiltInParameter BuiltInParameter { get; }
        public ElementId Id { get; }
        /// <summary>For a shared parameter bound in the document, the GUID of its shared definition; empty otherwise.</summary>
        internal Guid SharedGuid { get; set; }
    }

    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, ParameterType type, Guid guid, DefinitionGroup owner, string description, bool visible)
        {
            Name = name; ParameterType = type; StorageType = StorageOf(type); GUID = guid; OwnerGroup = owner; Description = description; Visible = visible;
        }
        public Guid GUID { get; }
        public DefinitionGroup OwnerGroup { get; }
        internal string Description { get; }
        public bool Visible { get; }
    }

}
