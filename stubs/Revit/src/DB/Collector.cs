// Plain stand-in for the Revit API: the element collector and the filters that sift what a document holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document doc;
        private readonly List<Func<Element, bool>> tests = new List<Func<Element, bool>>();
        private readonly ICollection<ElementId> among;

        public FilteredElementCollector(Document document) { doc = document; }
        /// <summary>Elements seen in a view: those it owns, and the model elements (not types, not views).</summary>
        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            var view = document.GetElement(viewId) as View;
            // This checks only the view's hiding of single elements; category hiding set through
            // set_Visible, the crop region and the view range are not applied, whereas Revit's
            // view collector leaves out elements that these hide.
            tests.Add(e => (e.OwnerViewId == viewId || (!e.ViewSpecific && !(e is ElementType) && !(e is View) && !(e is Family) && e.Category != null))
                && (view == null || !view.IsElementHidden(e.Id)));
        }
        /// <summary>
        /// An empty id collection gives an empty collector here; Revit throws ArgumentException for
        /// an empty collection.
        /// </summary>
        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds) : this(document) { among = elementIds; }

        /// <summary>
        /// With no filter added, every element of the document is returned here; Revit throws
        /// InvalidOperationException when a collector with no filter applied is iterated or asked
        /// for its elements.
        /// </summary>
        private IEnumerable<Element> Items()
        {
            IEnumerable<Element> all = among == null ? doc.Elements.ToList() : among.Select(doc.GetElement).Where(e => e != null).ToList();
            return all.Where(e => tests.All(t => t(e)));
        }
        private FilteredElementCollector Add(Func<Element, bool> t) { tests.Add(t); return this; }

        public FilteredElementCollector OfClass(Type type) => Add(e => type.IsInstanceOfType(e));
        public FilteredElementCollector OfCategory(BuiltInCategory category) => Add(e => e.Category != null && e.Category.Id.IntegerValue == (int)category);
        public FilteredElementCollector WhereElementIsElementType() => Add(e => e is ElementType);
        public FilteredElementCollector WhereElementIsNotElementType() => Add(e => !(e is ElementType));
        public FilteredElementCollector WhereElementIsViewIndependent() => Add(e => !e.ViewSpecific);
        public FilteredElementCollector WherePasses(ElementFilter filter) => Add(filter.PassesElement);
        public FilteredElementCollector OwnedByView(ElementId viewId) => Add(e => e.OwnerViewId == viewId);
        public FilteredElementCollector Excluding(ICollection<ElementId> ids) => Add(e => !ids.Contains(e.Id));
        public IList<Element> ToElements() => Items().ToList();
        public ICollection<ElementId> ToElementIds() => Items().Select(e => e.Id).ToList();
        public Element FirstElement() => Items().FirstOrDefault();
        public ElementId FirstElementId() => Items().FirstOrDefault()?.Id ?? ElementId.InvalidElementId;
        public FilteredElementIterator GetElementIterator() => new FilteredElementIterator(Items().ToList());
        public IEnumerator<Element> GetEnumerator() => Items().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FilteredElementIterator : IEnumerator<Element>
    {
        private readonly List<Element> items;
        private int index = -1;
        internal FilteredElementIterator(List<Element> items) { this.items = items; }
        public Element Current => items[index];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++index < items.Count;
        public void Reset() => index = -1;
        public void Dispose() { }
    }

    public abstract class ElementFilter
    {
        protected bool Inverted { get; set; }
        public bool PassesElement(Element element) => Test(element) != Inverted;
        protected abstract bool Test(Element e);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId category;
        public ElementCategoryFilter(BuiltInCategory category) { this.category = new ElementId(category); }
        protected override bool Test(Element e) => e.Category != null && e.Category.Id == category;
    }

    public class ElementClassFilter : ElementFilter
    {
        private readonly Type type;
        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) { this.type = type; Inverted = inverted; }
        protected override bool Test(Element e) => type.IsInstanceOfType(e);
    }

    public class ElementIsElementTypeFilter : ElementFilter
    {
        public ElementIsElementTypeFilter(bool inverted) { Inverted = inverted; }
        protected override bool Test(Element e) => e is ElementType;
    }

    public class ElementLevelFilter : ElementFilter
    {
        private readonly ElementId level;
        public ElementLevelFilter(ElementId levelId) : this(levelId, false) { }
        public ElementLevelFilter(ElementId levelId, bool inverted) { level = levelId; Inverted = inverted; }
        protected override bool Test(Element e) => e.LevelId == level;
    }

    public class ElementWorksetFilter : ElementFilter
    {
        private readonly WorksetId workset;
        public ElementWorksetFilter(WorksetId worksetId) { workset = worksetId; }
        protected override bool Test(Element e) => e.WorksetId == workset;
    }

    public class FamilyInstanceFilter : ElementFilter
    {
        private readonly ElementId symbol;
        public FamilyInstanceFilter(Document document, ElementId familySymbolId) { symbol = familySymbolId; }
        protected override bool Test(Element e) => e is FamilyInstance && e.GetTypeId() == symbol;
    }

    /// <summary>No geometry kernel: no element is found to meet a solid.</summary>
    public class ElementIntersectsSolidFilter : ElementFilter
    {
        public ElementIntersectsSolidFilter(Solid solid) { }
        protected override bool Test(Element e) => false;
    }

    public class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalOrFilter(ElementFilter a, ElementFilter b) { filters = new List<ElementFilter> { a, b }; }
        public LogicalOrFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        protected override bool Test(Element e) => filters.Any(f => f.PassesElement(e));
    }

    public class LogicalAndFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalAndFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        protected override bool Test(Element e) => filters.All(f => f.PassesElement(e));
    }

    public class ElementParameterFilter : ElementFilter
    {
        private readonly FilterRule rule;
        public ElementParameterFilter(FilterRule rule) { this.rule = rule; }
        protected override bool Test(Element e) => rule.Matches(e);
    }

    public class ParameterValueProvider
    {
        public ParameterValueProvider(ElementId parameter) { Parameter = parameter; }
        public ElementId Parameter { get; set; }
        internal Parameter Find(Element e) =>
            e.Parameters.Cast<Parameter>().FirstOrDefault(p => p.Id == Parameter);
    }

    public abstract class FilterRule
    {
        internal abstract bool Matches(Element e);
    }

    public abstract class FilterStringRuleEvaluator { internal abstract bool Evaluate(int comparison); }
    public class FilterStringEquals : FilterStringRuleEvaluator { internal override bool Evaluate(int c) => c == 0; }
    public class FilterStringGreater : FilterStringRuleEvaluator { internal override bool Evaluate(int c) => c > 0; }

    public abstract class FilterNumericRuleEvaluator { internal abstract bool Evaluate(int comparison); }
    public class FilterNumericEquals : FilterNumericRuleEvaluator { internal override bool Evaluate(int c) => c == 0; }
    public class FilterNumericGreater : FilterNumericRuleEvaluator { internal override bool Evaluate(int c) => c > 0; }

    public class FilterStringRule : FilterRule
    {
        private readonly ParameterValueProvider provider;
        private readonly FilterStringRuleEvaluator evaluator;
        private readonly string ruleString;
        private readonly bool caseSensitive;
        public FilterStringRule(ParameterValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString, bool caseSensitive)
        {
            provider = valueProvider; this.evaluator = evaluator; this.ruleString = ruleString; this.caseSensitive = caseSensitive;
        }
        internal override bool Matches(Element e)
        {
            var p = provider.Find(e);
            if (p == null || p.StorageType != StorageType.String) return false;
            var c = string.Compare(p.AsString() ?? string.Empty, ruleString, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
            return evaluator.Evaluate(Math.Sign(c));
        }
    }

    public class FilterElementIdRule : FilterRule
    {
        private readonly ParameterValueProvider provider;
        private readonly FilterNumericRuleEvaluator evaluator;
        private readonly ElementId value;
        public FilterElementIdRule(ParameterValueProvider valueProvider, FilterNumericRuleEvaluator evaluator, ElementId ruleValue)
        {
            provider = valueProvider; this.evaluator = evaluator; value = ruleValue;
        }
        internal override bool Matches(Element e)
        {
            var p = provider.Find(e);
            if (p == null || p.StorageType != StorageType.ElementId) return false;
            return evaluator.Evaluate(Math.Sign(p.AsElementId().IntegerValue.CompareTo(value.IntegerValue)));
        }
    }
}
