/*
 * Provides Revit commands for finding, listing, renaming, deleting and selecting line styles and
 * line patterns. Line styles are read as subcategories of the Lines category, and line patterns as
 * LinePatternElement instances. The listing method returns element ids and a LineStyleTable, and
 * those ids can later be passed to the bulk rename or delete methods. Each method that changes the
 * model opens and commits its own Transaction, so callers must not already hold an open
 * transaction on the document. The bulk methods show a ProgressFormMulti, stop early when its
 * abort flag is set, and build a CSV log with one row per processed element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using Realtime.Common.Toolkit;
using Realtime.Common.Forms;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Holds no state: every method works only on the document and arguments passed to it, so
    /// instances are interchangeable.
    /// </summary>
    class LineStyleTools
    {
        /// <summary>
        /// Renames each line style whose name contains pstrFind, with the replacement done by
        /// StringTools.Rename, all inside a single "Rename Linestyle" transaction.
        /// </summary>
        public void RenameLineStylesXXXX(Autodesk.Revit.DB.Document pDoc, string pstrFind, string pstrReplace, bool pblnMatchCase)
        {
            // Line styles are the subcategories of the built-in Lines category, so every lookup
            // starts from this parent category.
            Category lineStylesParent = pDoc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);

            IList<Category> allLineStyles;

            using (var tx = new Transaction(pDoc, "Rename Linestyle"))
            {
                tx.Start();

                // Without match case, both sides are upper-cased before the substring test, so
                // "thin" matches "Thin Lines".
                if (!pblnMatchCase)
                {
                    allLineStyles = lineStylesParent.SubCategories.Cast<Category>().Where(c => c.Name.ToUpper().Contains(pstrFind.ToUpper())).ToList();
                }
                else
                {
                    allLineStyles = lineStylesParent.SubCategories.Cast<Category>().Where(c => c.Name.Contains(pstrFind)).ToList();
                }


                foreach (Category lineStyle in allLineStyles)
                {
                    var id = lineStyle.Id;

                    // The element is fetched by the subcategory's id, and a style with no matching
                    // element is skipped rather than failing the loop.
                    var detAta = pDoc.GetElement(id);

                    if (detAta != null)
                    {
                        // The same find, replace and case flag used for matching are passed to
                        // StringTools.Rename, so the rename applies to exactly the names that were
                        // selected.
                        detAta.Name = StringTools.Rename(lineStyle.Name, pstrFind, pstrReplace, pblnMatchCase);
                    }
                }

                // All renames land in one commit, so an exception before this point leaves the
                // document unchanged once the transaction is disposed.
                tx.Commit();
            }
        }

        /// <summary>
        /// Reports every line style subcategory with its id, and makes no changes to the document.
        /// </summary>
        public void GetListOfLinestyles(Document doc)
        {
            var lineStylesParent = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);

            // get existing linestyle list.
            foreach (Category l in lineStylesParent.SubCategories)
            {
                // TaskDialog.Show is modal, so the user dismisses one dialog for each line style
                // before seeing the next.
                TaskDialog.Show("Line style", String.Format("Linestyle {0} id {1}", l.Name, l.Id.ToString()));
            }
        }

        /// <summary>
        /// Deletes every line style whose name starts with "A-" or "S-", in one "Delete LineStyle"
        /// transaction.
        /// </summary>
        public void DeleteLineStyle(Autodesk.Revit.DB.Document pDoc)
        {
            // StartsWith is case-sensitive here, so a style named "a-Wall" is kept.
            List<Category> lineStyleSubCats = pDoc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines).SubCategories.Cast<Category>().ToList().Where(c => (c.Name.StartsWith("A-")) || (c.Name.StartsWith("S-"))).ToList();

            IList<ElementId> delLs = new List<ElementId>();

            foreach (Category ls in lineStyleSubCats)
            {
                delLs.Add(ls.Id);
            }

            // The ids are gathered before the transaction and deleted with a single Delete call,
            // so they succeed or fail together.
            using (Transaction t = new Transaction(pDoc, "Delete LineStyle"))
            {
                t.Start();
                pDoc.Delete(delLs);
                t.Commit();
            }
        }

        /// <summary>
        /// Lets the user pick one detail line, then replaces the current selection with every
        /// detail line in the document that shares its line style.
        /// </summary>
        public void SelectAllLineByStyle(Autodesk.Revit.DB.Document pDoc)
        {
            // select detail line by type.

            UIDocument uiDoc = new UIDocument(pDoc);

            // PickObject blocks until the user picks an element in the active view.
            Reference q = uiDoc.Selection.PickObject(ObjectType.Element, "Select detail line");
            var pickedLine = pDoc.GetElement(q) as DetailLine;
            // A pick that is not a detail line, such as a model line or a wall, ends the command
            // without touching the selection.
            if (pickedLine == null)
            {
                return;
            }

            // The collector has no view filter, so matching detail lines in every view are
            // gathered, not just those in the active view. Styles are compared by id, so two
            // styles with the same name cannot be confused.
            var detailLines = new FilteredElementCollector(pDoc).OfClass(typeof(CurveElement)).OfCategory(BuiltInCategory.OST_Lines)
                .Where(q1 => q1 is DetailLine).Cast<DetailLine>().ToList()
                .Where(q2 => q2.LineStyle.Id == pickedLine.LineStyle.Id).ToList();

            // SetElementIds replaces the existing selection rather than adding to it.
            uiDoc.Selection.SetElementIds(detailLines.Select(q1 => q1.Id).ToList());
        }


        /// <summary>
        /// Test if a line style is used with a detail line or a model line.
        /// </summary>
        public static bool IsLineStyleUsed(Autodesk.Revit.DB.Document pDoc, string pstrLineStyleName)
        {
            // Detail lines are searched first; model lines are searched only when no detail line
            // uses the style, which avoids a second collector pass.
            bool lblnUsed = false;
            // test if model line or detailed line is using a linestyle.
            IEnumerable<CurveElement> lines = new FilteredElementCollector(pDoc).OfClass(typeof(CurveElement))
                .OfCategory(BuiltInCategory.OST_Lines)
                .Where(q => q is DetailLine).Cast<DetailLine>().ToList()
                .Where(q2 => q2.LineStyle.Name == pstrLineStyleName).ToList();

            // A non-empty detail line result already proves the style is used.
            if (lines.Count() > 0)
            {
                lblnUsed = true;
            }
			else
			{
                // Model lines are checked only in this branch, reusing the same variable so the
                // single count test below covers both cases.
                lines = new FilteredElementCollector(pDoc).OfClass(typeof(CurveElement))
                    .OfCategory(BuiltInCategory.OST_Lines)
                       .Where(q => q is ModelLine).Cast<ModelLine>().ToList()
                        .Where(q2 => q2.LineStyle.Name == pstrLineStyleName).ToList();
            }

            // The name comparison is exact and case-sensitive, so "Thin" does not match "thin".
            if (lines.Count() > 0)
            {
                lblnUsed = true;
            }

            return lblnUsed;
		}

        /// <summary>
        /// Test if a line style is used with a detail line or a model line.
        /// </summary>
        public static bool IsLineStyleUsed(Autodesk.Revit.DB.Document pDoc, ElementId pLineStyleId)
        {
            // Same two-stage search as the name overload, but it compares LineStyle ids, which
            // stay fixed when a style is renamed.
            bool lblnUsed = false;
            // test if model line or detailed line is using a linestyle.
            IEnumerable<CurveElement> lines = new FilteredElementCollector(pDoc).OfClass(typeof(CurveElement))
                .OfCategory(BuiltInCategory.OST_Lines)
                .Where(q => q is DetailLine).Cast<DetailLine>().ToList()
                .Where(q2 => q2.LineStyle.Id == pLineStyleId).ToList();

            if (lines.Count() > 0)
            {
                lblnUsed = true;
            }
            else
            {
                lines = new FilteredElementCollector(pDoc).OfClass(typeof(CurveElement))
                    .OfCategory(BuiltInCategory.OST_Lines)
                       .Where(q => q is ModelLine).Cast<ModelLine>().ToList()
                        .Where(q2 => q2.LineStyle.Id == pLineStyleId).ToList();
            }

            if (lines.Count() > 0)
            {
                lblnUsed = true;
            }

            return lblnUsed;
        }

        /// <summary>
        /// Deletes the given ids one by one under a progress form and returns a CSV log of what was
        /// deleted, plus a count of the deletions that succeeded.
        /// </summary>
        public static Result DeleteLineStyles(Autodesk.Revit.DB.Document pDoc, IList<ElementId> pIdsToDelete,
          out string pstrLogFileText, out int pintObjectsProcessed)
        {
            Result lresult = Result.Succeeded;

            IList<ElementId> lidsToDelete = pIdsToDelete;
            int lintObjectsProcessed = 0;
            string lstrLogFileText = string.Empty;
            int lintElementId = 0;
            string lstrElementTypeName = string.Empty;
            string lstrFamilyCategory = string.Empty;
            string lstrFamilyName = string.Empty;
            string lstrFamilyType = string.Empty;
            string lstrElementLevel = string.Empty;

            // The header row fixes the six CSV columns that every row from
            // ElementTools.GetElementInfo follows.
            lstrLogFileText = "Element ID,Element Type,Family Category,Family Name,Family Type,Level";

            using (Autodesk.Revit.DB.Transaction lt = new Transaction(pDoc, "Purge Line Style/Pattern"))
            {
                lt.Start();

                string lstrObject = "Element";
                // For example, three ids produce the overall step format "{0} of 3 " followed by
                // the plural form from StringTools.PluralString and " Complete".
                int lintTotalCount = lidsToDelete.Count();
                if (lintTotalCount > 1) { lstrObject = StringTools.PluralString(lstrObject); }
                string lstrOverallStepFormat = "{0} of " + lintTotalCount.ToString() + " " + lstrObject + " Complete";
                string lstrOverallLabel = "Overall Process: ";

                string lstrObject2 = "Element";
                // Each element counts as one step of the current task, so the current bar moves
                // from 0 to 1 for every element.
                int lintLevelCount = 1;
                if (lintLevelCount > 1) { lstrObject2 = StringTools.PluralString(lstrObject2); }
                string lstrCurrentStepFormat = "{0} of " + lintLevelCount.ToString() + " " + lstrObject2;
                string lstrCurrentLabel = "Current Task: ";

                // The form is disposed when the loop ends, but the transaction stays open until
                // after it, so the deletions are committed only once the form is gone.
                using (ProgressFormMulti lfrm = new ProgressFormMulti(lstrOverallLabel, lstrOverallStepFormat, lintTotalCount, lstrCurrentLabel, lstrCurrentStepFormat, lintLevelCount))
                {
                    lfrm.Text = lstrOverallLabel;
                    // DoEvents lets the newly shown form paint before the loop starts doing work.
                    Application.DoEvents();
                    foreach (ElementId lidsToDel in lidsToDelete)
                    {
                        // Abort if flag is set
                        if (lfrm.GetAbortFlag())
                        {
                            // Breaking out still reaches the commit below, so elements deleted
                            // before the abort stay deleted.
                            break;
                        }
                        try
                        {
                            lfrm.ResetCurrent(lstrCurrentLabel);

                            // The element is fetched before deletion so that its details can still
                            // be read for the log.
                            Element lelem = pDoc.GetElement(lidsToDel);

                            // The log row is written before Delete runs, because the element can
                            // no longer be described once it is removed.
                            lstrLogFileText += System.Environment.NewLine + ElementTools.GetElementInfo(lelem, out  lintElementId, out lstrElementTypeName, out lstrFamilyCategory, out lstrFamilyName, out lstrFamilyType, out lstrElementLevel);

                            // If Delete throws, the empty catch skips the count and the
                            // current-step increment, but this element's log row has already been
                            // added.
                            pDoc.Delete(lidsToDel);
                            lintObjectsProcessed += 1;

                            lfrm.IncrementCurrent(lstrCurrentLabel);
                        }
                        catch
                        {
                        }
                        // The overall bar advances for every id, whether or not its deletion
                        // succeeded.
                        lfrm.IncrementOverall(lstrOverallLabel);

                    }
                    // Commit: every deletion that did not throw becomes permanent as one undoable
                    // transaction.
                    lfrm.Close();
                }
                lt.Commit();
            }

            pintObjectsProcessed = lintObjectsProcessed;
            pstrLogFileText = lstrLogFileText;

            return lresult;
        }

        /// <summary>
        /// Deletes the given ids one by one with no progress form or log. pintDeleted counts only
        /// the ids whose Delete call did not throw.
        /// </summary>
        public static Result DeleteLineStyles(Autodesk.Revit.DB.Document pDoc, IList<ElementId> pIidsToDelete, out int pintDeleted)
        {
            int lintDeleted = 0;
            IList<ElementId> lidsToDelete = pIidsToDelete;

            using (Autodesk.Revit.DB.Transaction lt = new Transaction(pDoc, "Purge Line Style/Pattern"))
            {
                lt.Start();

                // Each id is deleted separately so that one failure does not stop the rest. An
                // empty list commits an empty transaction and reports zero.
                foreach (ElementId lidsToDel in lidsToDelete)
                {
                    try
                    {
                        pDoc.Delete(lidsToDel);
                        lintDeleted += 1;
                    }
                    catch
                    {
                    }
                }
                lt.Commit();
            }

            pintDeleted = lintDeleted;
            return Result.Succeeded;
        }

        /// <summary>
        /// Finds line styles when pblnStylesOnly is true, or line patterns otherwise, by name
        /// filter. Returns their ids, a newline-separated text report, and a table whose rows all
        /// start out selected.
        /// </summary>
        public static IList<ElementId> ListLineStyles(Autodesk.Revit.DB.Document pdoc,
            bool pblnStylesOnly,
            string pstrContainsText, bool pblnMatchCase,
            out string pstrResults, out LineStyleTable table)
        {
            IList<ElementId> Ids = new List<ElementId>();

            string lstrResults = string.Empty;

            string lstrContainsText = pstrContainsText;

            // The table is created before the branch, so an empty match still returns an empty
            // table rather than null.
            table = new LineStyleTable();

            if (pblnStylesOnly)
            {
                IList<Category> linestyleSubcategories;

                // Only the exact string "*" means match everything; a value such as "Dash*" is
                // treated as a literal substring, asterisk included.
                if (pstrContainsText == "*")
                {
                    linestyleSubcategories = pdoc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines).SubCategories.Cast<Category>().ToList();;
                }
                else if (pblnMatchCase)
                {
                    linestyleSubcategories = pdoc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines).SubCategories.Cast<Category>().Where(q=> q.Name.Contains(lstrContainsText)).ToList(); ;
                }
                else
                {
                    linestyleSubcategories = pdoc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines).SubCategories.Cast<Category>().Where(q => q.Name.ToUpper().Contains(lstrContainsText.ToUpper())).ToList(); ;
                }

                foreach (Category linestyleSubcategory in linestyleSubcategories)
                {
                    Ids.Add(linestyleSubcategory.Id);
                    // A newline is added only between entries, so the report has no leading or
                    // trailing blank line.
                    if (lstrResults != string.Empty) { lstrResults += Environment.NewLine; }
                    lstrResults += String.Format("{0} (id={1})", linestyleSubcategory.Name, linestyleSubcategory.Id.ToString());

                    // Each row starts selected, so a caller that passes the table straight on
                    // processes every listed item.
                    LineStyleRow row = table.GetNewRow();

                    row.Selected = true;
                    row.Name = linestyleSubcategory.Name;
                    row.ElementID = linestyleSubcategory.Id.ToString();

                    table.Add(row);
                }
            }
            else
            {
                // Line patterns are elements in the document, unlike line styles, so they are
                // collected by class rather than through the category tree.
                var patterns = new FilteredElementCollector(pdoc).OfClass(typeof(LinePatternElement)); // filter only line pattern elements.
                IList<ElementId> lineIds;

                // For "*", every pattern id is taken without reading pattern names.
                if (pstrContainsText == "*")
                {
                    lineIds = patterns.Select(x => x.Id).ToList();
                }
                else if (pblnMatchCase)
                {
                    lineIds = patterns.Cast<LinePatternElement>().Where(x => x.GetLinePattern().Name.Contains(lstrContainsText)).Select(x => x.Id).ToList();
                }
                else
                {
                    lineIds = patterns.Cast<LinePatternElement>().Where(x => x.GetLinePattern().Name.ToUpper().Contains(lstrContainsText.ToUpper())).Select(x => x.Id).ToList();
                }

                foreach (var lid in lineIds)
                {

                    Element element = pdoc.GetElement(lid);

                    // Solid and Aligning Line are skipped whatever their letter case, so they
                    // never appear in the ids, the report or the table, even when "*" is used.
                    if (String.Equals(element.Name.ToUpper(),"Solid".ToUpper())) { continue; }  // ignore built-in Solid pattern.
                    if (String.Equals(element.Name.ToUpper(), "Aligning Line".ToUpper())) { continue; }  // ignore built-in Aligning Line pattern.

                    Ids.Add(lid);
                    if (lstrResults != string.Empty) { lstrResults += Environment.NewLine; }
                    lstrResults += String.Format("{0} (id={1})", element.Name, lid.ToString());

                    LineStyleRow row = table.GetNewRow();

                    row.Selected = true;
                    row.Name = element.Name;
                    row.ElementID = lid.ToString();

                    table.Add(row);
                }
            }

            // The report is assigned last, after both branches have built lstrResults.
            pstrResults = lstrResults;

            return Ids;
        }

        /// <summary>
        /// Renames each given element by find-and-replace under a progress form and returns a CSV
        /// log and a count. pblnStylesOnly must match the value used when the ids were listed.
        /// </summary>
        public static Result RenameLineStyles(Autodesk.Revit.DB.Document pDoc, IList<ElementId> pIdsToRename, bool pblnStylesOnly,
            string pstrFind, string pstrReplace, bool pblnMatchCase,
            out string pstrLogFileText, out int pintObjectsProcessed)
        {
            Result lresult = Result.Succeeded;

            IList<ElementId> lidsToRename = pIdsToRename;
            int lintObjectsProcessed = 0;
            string lstrLogFileText = string.Empty;
            int lintElementId = 0;
            string lstrElementTypeName = string.Empty;
            string lstrFamilyCategory = string.Empty;
            string lstrFamilyName = string.Empty;
            string lstrFamilyType = string.Empty;
            string lstrElementLevel = string.Empty;

            lstrLogFileText = "Element ID,Element Type,Family Category,Family Name,Family Type,Level";

            using (Autodesk.Revit.DB.Transaction lt = new Transaction(pDoc, "Rename Line Style/Pattern"))
            {
                lt.Start();

                string lstrObject = "Element";
                // The labels and step formats follow the same scheme as in DeleteLineStyles, with
                // one current step per element.
                int lintTotalCount = lidsToRename.Count();
                if (lintTotalCount > 1) { lstrObject = StringTools.PluralString(lstrObject); }
                string lstrOverallStepFormat = "{0} of " + lintTotalCount.ToString() + " " + lstrObject + " Complete";
                string lstrOverallLabel = "Overall Process: ";

                string lstrObject2 = "Element";
                int lintLevelCount = 1;
                if (lintLevelCount > 1) { lstrObject2 = StringTools.PluralString(lstrObject2); }
                string lstrCurrentStepFormat = "{0} of " + lintLevelCount.ToString() + " " + lstrObject2;
                string lstrCurrentLabel = "Current Task: ";

                using (ProgressFormMulti lfrm = new ProgressFormMulti(lstrOverallLabel, lstrOverallStepFormat, lintTotalCount, lstrCurrentLabel, lstrCurrentStepFormat, lintLevelCount))
                {
                    lfrm.Text = lstrOverallLabel;
                    Application.DoEvents();
                    foreach (ElementId lidsToRen in lidsToRename)
                    {
                        // Abort if flag is set
                        if (lfrm.GetAbortFlag())
                        {
                            break;
                        }
                        try
                        {
                            lfrm.ResetCurrent(lstrCurrentLabel);

                            Element lelem = pDoc.GetElement(lidsToRen);
                            
                            // In styles mode any element is renamed, while in pattern mode only
                            // LinePatternElement instances are renamed and any other element is
                            // left untouched but still logged and counted.
                            if (pblnStylesOnly)
                            {
                                var elem = pDoc.GetElement(lidsToRen);

                                if (elem != null)
                                {
                                    elem.Name = StringTools.Rename(elem.Name, pstrFind, pstrReplace, pblnMatchCase);
                                }
                            }
                            else
                            {
                                // The type pattern both checks and casts the element, so a missing
                                // or non-pattern element skips the rename without throwing.
                                if (pDoc.GetElement(lidsToRen) is LinePatternElement elem)
                                {
                                    elem.Name = StringTools.Rename(elem.Name, pstrFind, pstrReplace, pblnMatchCase);
                                }
                            }
                            // The log row is added after the rename step, and only when no
                            // exception was thrown earlier in this iteration.
                            lstrLogFileText += System.Environment.NewLine + ElementTools.GetElementInfo(lelem, out  lintElementId, out lstrElementTypeName, out lstrFamilyCategory, out lstrFamilyName, out lstrFamilyType, out lstrElementLevel);

                            lintObjectsProcessed += 1;

                            lfrm.IncrementCurrent(lstrCurrentLabel);
                        }
                        catch
                        {
                        }
                        lfrm.IncrementOverall(lstrOverallLabel);

                    }
                    lfrm.Close();
                }
                lt.Commit();
            }

            pintObjectsProcessed = lintObjectsProcessed;
            pstrLogFileText = lstrLogFileText;

            return lresult;
        }

        /// <summary>
        /// Builds a dot, space, dash, space pattern under the given name and creates it in the
        /// document in its own committed transaction.
        /// </summary>
        private LinePatternElement CreateLinePattern(Autodesk.Revit.DB.Document pDoc, string pstrPatternName)
        {
            LinePatternElement newLinePattern;

            List<LinePatternSegment> segList = new List<LinePatternSegment>();
            // Segment lengths are in Revit internal units. A dot takes a length of zero, and the
            // list must follow the order in which the pattern repeats.
            segList.Add(new LinePatternSegment(LinePatternSegmentType.Dot, 0));
            segList.Add(new LinePatternSegment(LinePatternSegmentType.Space, 0.02));
            segList.Add(new LinePatternSegment(LinePatternSegmentType.Dash, 0.03));
            segList.Add(new LinePatternSegment(LinePatternSegmentType.Space, 0.02));
            LinePattern pattern = new LinePattern(pstrPatternName);
            pattern.SetSegments(segList);

            // Creation needs an open transaction, so the pattern is committed here, and the caller
            // must not hold another transaction.
            using (Transaction ltransaction = new Transaction(pDoc, "CreateLinePattern"))
            {
                ltransaction.Start();
                newLinePattern = LinePatternElement.Create(pDoc, pattern);
                ltransaction.Commit();
            }
            return newLinePattern;

        }

        /// <summary>
        /// Get a collection of element ids for the linestyles in the source document.
        /// </summary>
        public static ICollection<ElementId> GetLinestyleIds(Autodesk.Revit.DB.Document pDocSource)
        {
            // Collects the ids of graphics styles whose category's parent is the Lines category,
            // which is the test that distinguishes line styles from other graphics styles.
            ICollection<ElementId> lidLineStyles = new List<ElementId>();

            FilteredElementCollector layerCollector = new FilteredElementCollector(pDocSource);
            var elements = layerCollector.OfClass(typeof(GraphicsStyle)).ToElements();
            Element element;

            foreach (Element e in elements) 
            {
                element = e as GraphicsStyle;
                GraphicsStyle lgrapStyle = (GraphicsStyle)element;

                // Top-level styles have a null parent and are excluded by the first check before
                // the parent's id is compared with the built-in Lines value.
                if ((lgrapStyle.GraphicsStyleCategory.Parent != null) && (lgrapStyle.GraphicsStyleCategory.Parent.Id.IntegerValue == (int)BuiltInCategory.OST_Lines))
                {
                    // style has a parent and is a linestyle.
                    lidLineStyles.Add(lgrapStyle.Id);
                }
            }

            return lidLineStyles;
        }

        /// <summary>
        /// Lists every line style usable by a detail curve as "id:name" entries, by creating a
        /// temporary detail line in the active view and rolling the transaction back.
        /// </summary>
        private List<string> LineStyleNamesGet(Autodesk.Revit.DB.Document doc)
        {
            List<string> result = new List<string>();
            Autodesk.Revit.DB.Transaction trans
              = new Autodesk.Revit.DB.Transaction(doc, "Create detail line");
            trans.Start();
            try
            {
                Autodesk.Revit.DB.View view = doc.ActiveView;

                // GetLineStyleIds needs an existing curve element, so a 10-unit line along X is
                // created only to ask which styles it accepts.
                IList<ElementId> ids
                  = Autodesk.Revit.DB.CurveElement.GetLineStyleIds(
                    doc.Create.NewDetailCurve(view,
                      Autodesk.Revit.DB.Line.CreateBound(
                        new XYZ(0, 0, 0),
                        new XYZ(10, 0, 0))));

                foreach (ElementId id in ids)
                {
                    Element ele = doc.GetElement(id);
                    result.Add((id == null ? null : id.ToString())
                      + ":" + ele.Name);
                }
                // Rolling back removes the temporary line, so the document is left unchanged while
                // the names collected before the rollback are kept.
                trans.RollBack();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                // On failure the error is shown and the transaction is still rolled back, and any
                // names already gathered are returned.
                trans.RollBack();
            }
            return result;
        }

        /// <summary>
        /// Builds one CSV row of id, .NET type name, category, family name, element name and level
        /// for an element. Each out value is filled with whatever was read before any exception.
        /// </summary>
        public static string GetLineStyleInfo(Autodesk.Revit.DB.Document pDoc, Element e, out Int32 pintElementId, out string pstrElementTypeName, out string pstrFamilyCategory,
            out string pstrFamilyName, out string pstrFamilyType, out string pstrElementLevel)
        {
            int lintElementId = 0;
            string lstrElementTypeName = string.Empty;
            string lstrFamilyCategory = string.Empty;
            string lstrFamilyName = string.Empty;
            string lstrFamilyType = string.Empty;
            string lstrElementLevel = string.Empty;
            string lstrLevelAtIndex = string.Empty;
            try
            {
                lintElementId = (int)e.Id.IntegerValue;
                double ldblObjAtIndex = 0;
                // Only the level name from LevelTools.GetLevelData is kept; the numeric value it
                // returns is not used.
                LevelTools.GetLevelData(e, out lstrLevelAtIndex, out ldblObjAtIndex);

                lstrElementTypeName = e.GetType().Name;
                var fam = e as FamilyInstance;

                lstrFamilyCategory = e.Category == null ? string.Empty : e.Category.Name;

                // Walls that have a curtain grid are reported under "Curtain Walls" instead of
                // "Walls".
                if (lstrFamilyCategory == "Walls" && e is Wall && (e as Wall).CurtainGrid != null)
                {
                    lstrFamilyCategory = "Curtain Walls";
                }

                // Family name is filled only for FamilyInstance elements and is empty for
                // everything else, including line styles.
                lstrFamilyName = fam == null ? string.Empty : fam.Symbol.Family.Name;
                lstrFamilyType = e.Name;
            }
            catch { }

            // The empty catch above means these assignments always run, so out values after a
            // failure keep their initial zero or empty defaults.
            pintElementId = lintElementId;
            pstrElementTypeName = lstrElementTypeName;
            pstrFamilyCategory = lstrFamilyCategory;
            pstrFamilyName = lstrFamilyName;
            pstrFamilyType = lstrFamilyType;
            pstrElementLevel = lstrLevelAtIndex;

            // Family Category,Family Name,Family Type,Level
            return lintElementId.ToString() + "," + lstrElementTypeName + "," + lstrFamilyCategory + "," + lstrFamilyName + "," + lstrFamilyType + "," + lstrLevelAtIndex;

        }
    }
}
