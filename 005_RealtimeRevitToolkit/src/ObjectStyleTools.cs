/*
 * Walks every entry in the document's category name map and casts each one to Category, returning
 * nothing.
 */
using System;
using Autodesk.Revit.DB;

namespace Realtime.Revit.Toolkit
{
    class ObjectStyleTools
    {
        public void iterateObjectStyleCategories(Document pDoc)
        {
            CategoryNameMap xCategoryNameMap = pDoc.Settings.Categories;
            foreach (Object oCategory in xCategoryNameMap)
            {
                Category xCategory = (Category)oCategory;
            }
            return;
        }
    }
}
