using System.Collections.Generic;

using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The view templates and views of a model, as listed in the view-template tree of
    /// PurgeViewsOptionForm.
    /// </summary>
    public class clsSettings
    {
        public List<clsViewTemplates> ViewTemplates { get; } = new List<clsViewTemplates>();

        public List<clsViews> ViewElements { get; } = new List<clsViews>();
    }

    public class clsViewTemplates
    {
        public clsViewTemplates(View pViewTemplate)
        {
            ViewTemplate = pViewTemplate;
        }

        public View ViewTemplate { get; private set; }

        public string ViewTemplateName
        {
            get { return ViewTemplate.Name; }
        }
    }

    /// <summary>
    /// A view of the tree: its kind, level ("n/a" when it has none) and name.
    /// </summary>
    public class clsViews
    {
        private readonly View m_View;

        public clsViews(View pView)
        {
            m_View = pView;
        }

        public string ViewKind
        {
            get { return m_View.ViewType.ToString(); }
        }

        public string ViewLevel
        {
            get { return m_View.GenLevel == null ? "n/a" : m_View.GenLevel.Name; }
        }

        public string ViewName
        {
            get { return m_View.Name; }
        }

        /// <summary>
        /// Applies the template whose element id is given as text; false when the id is not a
        /// template this view can take.
        /// </summary>
        public bool SetTemplate(string pstrTemplateId)
        {
            ElementId lidTemplate = ElementTools.GetElementIdFromString(pstrTemplateId);
            if (lidTemplate != ElementId.InvalidElementId && !m_View.IsValidViewTemplate(lidTemplate))
                return false;

            using (Transaction t = new Transaction(m_View.Document, "Set View Template"))
            {
                t.Start();
                m_View.ViewTemplateId = lidTemplate;
                t.Commit();
            }
            return true;
        }
    }
}
