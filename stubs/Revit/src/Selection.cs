// Plain stand-in for the Revit API: Autodesk.Revit.UI.Selection (picks answered from a queue the caller fills).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    /// <summary>
    /// Revit's ObjectType also has PointOnElement, Face, LinkedElement and Subelement, which this
    /// stub lacks.
    /// </summary>
    public enum ObjectType { Nothing, Element, Edge }
    /// <summary>
    /// Revit's PickBoxStyle also has Enclosing and Directional; this stub has only Crossing, and
    /// PickBox ignores the style it is given.
    /// </summary>
    public enum PickBoxStyle { Crossing }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public class PickedBox
    {
        public PickedBox(XYZ min, XYZ max) { Min = min; Max = max; }
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    /// <summary>
    /// The user's picks. Each pick takes the next answer from <see cref="Answers"/>; when it is empty the
    /// pick throws Autodesk.Revit.Exceptions.OperationCanceledException, as Revit does when the user presses Esc.
    /// Answers: PickObject an ElementId, Element, Reference, int or id text; PickObjects one of those or a
    /// sequence of them, or text of ids separated by commas or spaces; PickPoint an XYZ or "x,y,z";
    /// PickBox a PickedBox, two XYZ, or "x,y,z;x,y,z". An element refused by the selection filter is skipped.
    /// </summary>
    public class Selection
    {
        public static Queue<object> Answers { get; } = new Queue<object>();

        private readonly Document doc;
        internal Selection(Document doc) { this.doc = doc; }

        public ICollection<ElementId> GetElementIds() => doc.SelectedIds.Where(id => doc.GetElement(id) != null).ToList();
        public void SetElementIds(ICollection<ElementId> ids) { doc.SelectedIds.Clear(); doc.SelectedIds.AddRange(ids); }

        private static object Next(string prompt)
        {
            if (!string.IsNullOrEmpty(prompt)) Console.WriteLine("[Pick] " + prompt);
            if (Answers.Count == 0) throw new Exceptions.OperationCanceledException("The user cancelled the pick.");
            return Answers.Dequeue();
        }

        private ElementId IdOf(object a)
        {
            switch (a)
            {
                case ElementId id: return id;
                case Element e: return e.Id;
                case Reference r: return r.ElementId;
                case int i: return new ElementId(i);
                case string s when int.TryParse(s.Trim(), out var n): return new ElementId(n);
                default: return ElementId.InvalidElementId;
            }
        }

        private Reference Accept(ElementId id, ISelectionFilter filter)
        {
            var e = doc.GetElement(id);
            if (e == null) return null;
            var r = new Reference(e) { GlobalPoint = (e.Location as LocationPoint)?.Point };
            if (filter != null && (!filter.AllowElement(e) || !filter.AllowReference(r, r.GlobalPoint))) return null;
            return r;
        }

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, null, null);
        public Reference PickObject(ObjectType objectType, string statusPrompt) => PickObject(objectType, null, statusPrompt);
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter) => PickObject(objectType, selectionFilter, null);
        /// <summary>
        /// The objectType argument is ignored here, so even ObjectType.Edge gives a reference to
        /// the whole element, unlike Revit, which then returns a reference to the picked edge;
        /// PickObjects does the same.
        /// </summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            while (true)
            {
                var r = Accept(IdOf(Next(statusPrompt)), selectionFilter);
                if (r != null) return r;
            }
        }

        public IList<Reference> PickObjects(ObjectType objectType) => PickObjects(objectType, null, null);
        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt) => PickObjects(objectType, null, statusPrompt);
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter) => PickObjects(objectType, selectionFilter, null);
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            var a = Next(statusPrompt);
            IEnumerable items = a is string s ? s.Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries)
                : a is IEnumerable list ? list : new[] { a };
            var picked = new List<Reference>();
            foreach (var item in items)
            {
                var r = Accept(IdOf(item), selectionFilter);
                if (r != null) picked.Add(r);
            }
            return picked;
        }

        private static XYZ PointOf(object a)
        {
            if (a is XYZ p) return p;
            var f = a.ToString().Split(',').Select(x => double.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(f[0], f[1], f.Length > 2 ? f[2] : 0);
        }

        public XYZ PickPoint() => PickPoint(null);
        public XYZ PickPoint(string statusPrompt) => PointOf(Next(statusPrompt));

        public PickedBox PickBox(PickBoxStyle style) => PickBox(style, null);
        public PickedBox PickBox(PickBoxStyle style, string statusPrompt)
        {
            var a = Next(statusPrompt);
            switch (a)
            {
                case PickedBox b: return b;
                case XYZ[] pts: return new PickedBox(pts[0], pts[1]);
                default:
                    var parts = a.ToString().Split(';');
                    return new PickedBox(PointOf(parts[0]), PointOf(parts[1]));
            }
        }
    }

}
