// Plain stand-in for the Revit API: categories, subcategories (line styles are subcategories of Lines) and graphics styles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Autodesk.Revit.DB
{
    internal enum CategoryType { Model, Annotation, Internal }

    public class Category
    {
        private readonly Document doc;

        internal Category(Document doc, ElementId id, string name, Category parent, CategoryType type)
        {
            this.doc = doc; Id = id; Name = name; Parent = parent; CategoryType = type;
            SubCategories = new CategoryNameMap();
        }

        public ElementId Id { get; }
        public string Name { get; set; }
        public Category Parent { get; }
        internal CategoryType CategoryType { get; }
        /// <summary>
        /// True here for every model category; in Revit only categories whose elements carry
        /// material quantities report true.
        /// </summary>
        public bool HasMaterialQuantities => CategoryType == CategoryType.Model;
        public CategoryNameMap SubCategories { get; }
        /// <summary>
        /// Always true here, whereas Revit gives false for categories whose visibility a view
        /// cannot control.
        /// </summary>
        public bool get_AllowsVisibilityControl(View view) => true;
        public bool get_Visible(View view) => !view.GetCategoryHidden(Id);
        public void set_Visible(View view, bool visible) => view.SetCategoryHidden(Id, !visible);
        internal GraphicsStyle GetGraphicsStyle() =>
            doc.Elements.OfType<GraphicsStyle>().FirstOrDefault(g => g.GraphicsStyleCategory == this);

        public static Category GetCategory(Document document, BuiltInCategory categoryId) => document.Settings.Categories.get_Item(categoryId);
        public static Category GetCategory(Document document, ElementId categoryId) =>
            document.Settings.Categories.Cast<Category>().SelectMany(c => new[] { c }.Concat(c.SubCategories.Items)).FirstOrDefault(c => c.Id == categoryId);
    }

    
    public class GraphicsStyle : Element
    {
        public GraphicsStyle(Document document, Category category) : base(document)
        {
            GraphicsStyleCategory = category;
            Category = category;
        }
        public Category GraphicsStyleCategory { get; internal set; }
        public override string Name { get => GraphicsStyleCategory?.Name ?? name; set { name = value; if (GraphicsStyleCategory != null) GraphicsStyleCategory.Name = value; } }
    }

    /// <summary>Categories of a document keyed by name.</summary>
    public class CategoryNameMap : IEnumerable
    {
        internal readonly List<Category> Items = new List<Category>();
        public int Size => Items.Count;
        public bool Contains(string name) => Items.Any(c => c.Name == name);
        public Category get_Item(string name) => Items.FirstOrDefault(c => c.Name == name);
        internal void Remove(Category c) => Items.Remove(c);
        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
    }

    /// <summary>The categories of a document: one for each BuiltInCategory, named from the enum.</summary>
    public class Categories : CategoryNameMap
    {
        private readonly Document doc;
        internal Categories(Document doc)
        {
            this.doc = doc;
            foreach (BuiltInCategory b in Enum.GetValues(typeof(BuiltInCategory)))
            {
                if (b == BuiltInCategory.INVALID) continue;
                var type = AnnotationCategories.Contains(b) ? CategoryType.Annotation : b == BuiltInCategory.OST_Views || b == BuiltInCategory.OST_IOSModelGroups ? CategoryType.Internal : CategoryType.Model;
                Items.Add(new Category(doc, new ElementId(b), NameOf(b), null, type));
            }
        }

        private static readonly BuiltInCategory[] AnnotationCategories =
        {
            BuiltInCategory.OST_TextNotes, BuiltInCategory.OST_GenericAnnotation, BuiltInCategory.OST_KeynoteTags,
            BuiltInCategory.OST_Grids, BuiltInCategory.OST_Levels, BuiltInCategory.OST_TitleBlocks, BuiltInCategory.OST_Viewers,
            BuiltInCategory.OST_RoomTags, BuiltInCategory.OST_CLines, BuiltInCategory.OST_Lines,
            BuiltInCategory.OST_DetailComponents, BuiltInCategory.OST_Viewports,
        };

        /// <summary>"OST_StructuralColumns" gives "Structural Columns".</summary>
        internal static string NameOf(BuiltInCategory b)
        {
            // Names can differ from Revit's: OST_IOSModelGroups gives "IOSModel Groups" here,
            // where Revit shows "Model Groups".
            var s = b.ToString();
            if (s.StartsWith("OST_")) s = s.Substring(4);
            return Regex.Replace(s, "(?<=[a-z])(?=[A-Z])", " ");
        }

        public Category get_Item(BuiltInCategory category) => Items.FirstOrDefault(c => c.Id.IntegerValue == (int)category);

        /// <summary>Adds a subcategory under a category, with the graphics style that stands for it.</summary>
        public Category NewSubcategory(Category parentCategory, string name)
        {
            if (parentCategory.SubCategories.Contains(name))
                throw new Exceptions.ArgumentException("A subcategory of that name already exists.");
            var style = new GraphicsStyle(doc, null);
            var sub = new Category(doc, style.Id, name, parentCategory, parentCategory.CategoryType);
            style.GraphicsStyleCategory = sub;
            style.Category = sub;
            parentCategory.SubCategories.Items.Add(sub);
            return sub;
        }
    }

    public class CategorySet : IEnumerable
    {
        private readonly List<Category> items = new List<Category>();
        public int Size => items.Count;
        public bool Insert(Category c) { if (c == null || items.Contains(c)) return false; items.Add(c); return true; }
        public bool Contains(Category c) => items.Contains(c);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }
}
