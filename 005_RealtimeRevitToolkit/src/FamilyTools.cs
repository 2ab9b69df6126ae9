/*
 * Lists, looks up and renames the component families and system types loaded in a Revit document,
 * and copies families in from a picked Revit link. Component families are read through Family and
 * FamilySymbol collectors; system families have no Family element, so GetSystemTypes stands in for
 * them and callers group its types by category name and FamilyName. The name lists are
 * de-duplicated and sorted, and can drop Uniclass-named entries through IsUniclassName. Renames go
 * through RenameElement, which runs each change in its own transaction and reports failure as
 * false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Queries and renames of the families and types loaded in a document. Component families are
    /// Family elements; system families (walls, floors...) are known by their types only.
    /// </summary>
    public static class FamilyTools
    {
        #region System families

        /// <summary>
        /// The categories whose families are built into Revit: their types are renamed, not the
        /// families.
        /// </summary>
        private static readonly string[] m_strMainSystemCategories = new string[]
        {
            "Walls", "Floors", "Ceilings", "Roofs", "Stairs", "Railings", "Ducts", "Pipes", "Cable Trays", "Conduits"
        };

        /// <summary>
        /// Case-insensitive match against the fixed English names above, so "walls" is true and
        /// "Doors" is false.
        /// </summary>
        public static bool IsSystemFamily(string pstrFamilyCategory)
        {
            return m_strMainSystemCategories.Contains(pstrFamilyCategory, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// System types: element types that are not family symbols.
        /// </summary>
        private static IEnumerable<ElementType> GetSystemTypes(Document pDoc)
        {
            // Dropping FamilySymbol leaves only the types of system families; types without a
            // category are dropped so callers can read t.Category.Name without a null check.
            return new FilteredElementCollector(pDoc).WhereElementIsElementType().Cast<ElementType>()
                .Where(t => !(t is FamilySymbol) && t.Category != null);
        }

        /// <summary>
        /// A name counts when UniclassTools accepts its prefix with either "-" or "_" as the
        /// separator; the prefix it returns is not used.
        /// </summary>
        private static bool IsUniclassName(string pstrName)
        {
            string lstrPrefix;
            return UniclassTools.IsUniclassPrefix(pstrName, "-", out lstrPrefix) || UniclassTools.IsUniclassPrefix(pstrName, "_", out lstrPrefix);
        }

        #endregion

        #region Lists

        /// <summary>
        /// The sorted category names of the component families loaded (pblnSystemFamilies false),
        /// or of the system types (true); pblnMainSystemFamilies keeps only the main system
        /// categories.
        /// </summary>
        public static List<string> GetFamilyCategories(Document pDoc, bool pblnSystemFamilies, bool pblnMainSystemFamilies)
        {
            IEnumerable<string> lstrNames;
            // The system branch yields one category name per type, so a model with many wall types
            // repeats "Walls" until Distinct runs.
            if (pblnSystemFamilies)
            {
                lstrNames = GetSystemTypes(pDoc).Select(t => t.Category.Name);
                if (pblnMainSystemFamilies)
                    lstrNames = lstrNames.Where(n => IsSystemFamily(n));
            }
            else
            {
                lstrNames = new FilteredElementCollector(pDoc).OfClass(typeof(Family)).Cast<Family>()
                    .Where(f => f.FamilyCategory != null).Select(f => f.FamilyCategory.Name);
            }
            // Distinct runs before sorting, so types named Walls, Walls, Floors give ["Floors",
            // "Walls"].
            return lstrNames.Distinct().OrderBy(n => n).ToList();
        }

        /// <summary>
        /// The category match here is exact and case-sensitive, unlike IsSystemFamily; the Uniclass
        /// filter is applied to the family names after projection.
        /// </summary>
        public static List<string> GetFamilyNamesByCategory(Document pDoc, string pstrFamilyCategory, bool pblnExcludeUniclass)
        {
            return new FilteredElementCollector(pDoc).OfClass(typeof(Family)).Cast<Family>()
                .Where(f => f.FamilyCategory != null && f.FamilyCategory.Name == pstrFamilyCategory)
                .Select(f => f.Name)
                .Where(n => !(pblnExcludeUniclass && IsUniclassName(n)))
                .Distinct().OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Returns the system family names of a category, such as each distinct FamilyName shared
        /// by its wall types.
        /// </summary>
        public static List<string> GetFamilyNamesByCategory_System(Document pDoc, string pstrFamilyCategory)
        {
            return GetSystemTypes(pDoc).Where(t => t.Category.Name == pstrFamilyCategory)
                .Select(t => t.FamilyName).Distinct().OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Type names of one system family within one category; both names must match exactly.
        /// </summary>
        public static List<string> GetFamilyTypesByNameAndCategory_System(Document pDoc, string pstrFamilyCategory, string pstrFamilyName, bool pblnExcludeUniclass)
        {
            return GetSystemTypes(pDoc).Where(t => t.Category.Name == pstrFamilyCategory && t.FamilyName == pstrFamilyName)
                .Select(t => t.Name)
                .Where(n => !(pblnExcludeUniclass && IsUniclassName(n)))
                .Distinct().OrderBy(n => n).ToList();
        }

        /// <summary>
        /// True when a component family of the category is loaded (not counting Uniclass-named
        /// ones when they are excluded).
        /// </summary>
        public static bool FindFamilyByCategory(Document pDoc, string pstrFamilyCategory, bool pblnExcludeUniclass)
        {
            // Builds the whole filtered list just to test whether it is empty.
            return GetFamilyNamesByCategory(pDoc, pstrFamilyCategory, pblnExcludeUniclass).Count > 0;
        }

        /// <summary>
        /// Family name to its types, for the families of the category.
        /// </summary>
        public static Dictionary<string, List<FamilySymbol>> GetFamilyTypes(Document pDoc, BuiltInCategory pBic)
        {
            // Keys are family names and each value collects that family's types in this category;
            // a family with no type in the category gets no key.
            Dictionary<string, List<FamilySymbol>> dicTypes = new Dictionary<string, List<FamilySymbol>>();
            foreach (FamilySymbol fs in new FilteredElementCollector(pDoc).OfClass(typeof(FamilySymbol)).OfCategory(pBic).Cast<FamilySymbol>())
            {
                string lstrFamilyName = fs.Family.Name;
                if (!dicTypes.ContainsKey(lstrFamilyName))
                    dicTypes.Add(lstrFamilyName, new List<FamilySymbol>());
                dicTypes[lstrFamilyName].Add(fs);
            }
            return dicTypes;
        }

        /// <summary>
        /// Family and type names compare case-insensitively, while the parameter name goes to
        /// LookupParameter as given; true when any matching type has the parameter.
        /// </summary>
        public static bool FamilyTypeParameterExists(Document pDoc, string pstrFamilyName, string pstrFamilyTypeName, string pstrParameterName)
        {
            return new FilteredElementCollector(pDoc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Any(fs => string.Equals(fs.Family.Name, pstrFamilyName, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(fs.Name, pstrFamilyTypeName, StringComparison.OrdinalIgnoreCase)
                        && fs.LookupParameter(pstrParameterName) != null);
        }

        /// <summary>
        /// The first element of the class with the name, or null.
        /// </summary>
        public static Element FindElementByName(Document pDoc, Type pType, string pstrName)
        {
            // Exact, case-sensitive name match; when names repeat, whichever element the collector
            // yields first is returned.
            return new FilteredElementCollector(pDoc).OfClass(pType).FirstOrDefault(e => e.Name == pstrName);
        }

        #endregion

        #region Rename and export

        /// <summary>
        /// A family that is not found becomes null here, which RenameElement turns into false.
        /// </summary>
        public static bool RenameFamily(Document pDoc, string pstrFamilyNameOld, string pstrFamilyNameNew)
        {
            Family lFamily = FindElementByName(pDoc, typeof(Family), pstrFamilyNameOld) as Family;
            return RenameElement(pDoc, lFamily, pstrFamilyNameNew);
        }

        /// <summary>
        /// Renames the system type of the category named pstrFamilyNameOld.
        /// </summary>
        public static bool RenameFamily_System(Document pDoc, string pstrFamilyNameOld, string pstrFamilyNameNew, string pstrFamilyCategory)
        {
            // pstrFamilyNameOld is matched against the type's own Name, not its FamilyName.
            ElementType lType = GetSystemTypes(pDoc).FirstOrDefault(t => t.Category.Name == pstrFamilyCategory && t.Name == pstrFamilyNameOld);
            return RenameElement(pDoc, lType, pstrFamilyNameNew);
        }

        private static bool RenameElement(Document pDoc, Element pElement, string pstrNameNew)
        {
            // Returns false before any transaction is opened when the element is missing, the new
            // name is blank, or the name would not change.
            if (pElement == null || string.IsNullOrWhiteSpace(pstrNameNew) || pElement.Name == pstrNameNew)
                return false;

            // The transaction title uses the old name, which is read before the rename.
            using (Transaction t = new Transaction(pDoc, "Rename " + pElement.Name))
            {
                // When setting the name throws, the transaction is rolled back if it started, and
                // the caller gets false instead of an exception.
                try
                {
                    t.Start();
                    pElement.Name = pstrNameNew;
                    t.Commit();
                    return true;
                }
                catch (Exception)
                {
                    if (t.HasStarted())
                        t.RollBack();
                    return false;
                }
            }
        }

        /// <summary>
        /// Writes one RFN line "Category|Name|Name" per component family, ready to be edited into
        /// a rename list.
        /// </summary>
        public static void ExportFamiliesToText(Document pDoc, string pstrFileNameFull, out int pintTotalProcessed)
        {
            // Old and new name start equal, so an unedited line renames nothing, e.g.
            // "Doors|Single-Flush|Single-Flush"; families with no category get an empty first
            // field.
            List<string> lstLines = new List<string>();
            foreach (Family f in new FilteredElementCollector(pDoc).OfClass(typeof(Family)).Cast<Family>().OrderBy(f => f.Name))
            {
                string lstrCategory = f.FamilyCategory == null ? string.Empty : f.FamilyCategory.Name;
                lstLines.Add(lstrCategory + "|" + f.Name + "|" + f.Name);
            }
            File.WriteAllLines(pstrFileNameFull, lstLines);
            // The count is the number of lines written, one per family.
            pintTotalProcessed = lstLines.Count;
        }

        #endregion

        /// <summary>
        /// The family document the geometry tests draw in: the active one when it is a family,
        /// else an open family document, else a new Generic Model family.
        /// </summary>
        public static Document GetOpenOrCreateFamilyTestDoc(UIApplication puiApp)
        {
            // ActiveUIDocument is null when no document is open, which falls through to the search
            // of open documents.
            Document lDoc = puiApp.ActiveUIDocument == null ? null : puiApp.ActiveUIDocument.Document;
            if (lDoc != null && lDoc.IsFamilyDocument)
                return lDoc;

            // The first family document in the application's document order wins.
            foreach (Document d in puiApp.Application.Documents)
            {
                if (d.IsFamilyDocument)
                    return d;
            }
            // The new document is returned unsaved; the template must exist under
            // FamilyTemplatePath.
            return puiApp.Application.NewFamilyDocument(Path.Combine(puiApp.Application.FamilyTemplatePath, "Metric Generic Model.rft"));
        }

        /// <summary>
        /// Copies the families of a picked linked model into the current document.
        /// </summary>
        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class CopyPasteFamilys : IExternalCommand
        {
            /// <summary>
            /// Picks a link instance, collects the link's families whose names the host lacks,
            /// copies them in one transaction, then reports how many ids were sent.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIDocument _UIDoc = commandData.Application.ActiveUIDocument;
                Document _Doc = _UIDoc.Document;

                RevitLinkInstance _Link;
                try
                {
                    // Pressing Esc during the pick throws OperationCanceledException, which
                    // becomes Cancelled.
                    Reference _Ref = _UIDoc.Selection.PickObject(ObjectType.Element, "Pick the linked model to copy Families from");
                    // A picked element that is not a link instance becomes null; an unloaded link
                    // gives a null document; both are reported together below.
                    _Link = _Doc.GetElement(_Ref) as RevitLinkInstance;
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    return Result.Cancelled;
                }
                Document _LinkDoc = _Link == null ? null : _Link.GetLinkDocument();
                if (_LinkDoc == null)
                {
                    MessageBox.Show("Pick a loaded Revit link", "Error");
                    return Result.Failed;
                }

                // Families already in the project are left as they are.
                List<string> _lstExisting = new FilteredElementCollector(_Doc).OfClass(typeof(Family)).Select(f => f.Name).ToList();
                // Names are compared exactly, so a link family whose name already exists in the
                // host is skipped even if its content differs.
                List<ElementId> _Ids = new FilteredElementCollector(_LinkDoc).OfClass(typeof(Family))
                    .Where(f => !_lstExisting.Contains(f.Name)).Select(f => f.Id).ToList();
                if (_Ids.Count > 0)
                {
                    using (Transaction t = new Transaction(_Doc, "Copy Families From Link"))
                    {
                        t.Start();
                        // Copies across documents with no transform, using default copy options.
                        ElementTransformUtils.CopyElements(_LinkDoc, _Ids, _Doc, Transform.Identity, new CopyPasteOptions());
                        t.Commit();
                    }
                }
                // The reported count is the number of family ids passed to the copy and is shown
                // even when it is zero.
                MessageBox.Show("Families copied from " + _LinkDoc.Title + " [" + _Ids.Count.ToString() + "]", "Copy From Link");
                return Result.Succeeded;
            }
        }
    }
}
