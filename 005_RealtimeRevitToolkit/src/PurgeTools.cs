using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Realtime.Common.Resources.Enums;
using SimpleLogger;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Deletes whole categories of model clutter (links, imports, images, unplaced or redundant
    /// rooms and areas, reference planes, unreferenced scope boxes, unused text types) or one
    /// element by its id.
    /// </summary>
    public static class PurgeTools
    {
        #region Purge engine

        /// <summary>
        /// Deletes the elements of each ticked category in one transaction. The log holds one
        /// element-info line per element found, marked Purged or Failed; processed counts the
        /// elements found and purged those deleted.
        /// </summary>
        public static Result PurgeElementsProcess(UIApplication puiApp, ProcessScope pProcessScope, List<ElementCategory> pElementCategories,
            string pstrElementID, bool pblnDisplayDebugMessages, out string pstrLogFileText, out int pintObjectsProcessed, out int pintObjectsPurged)
        {
            Document doc = puiApp.ActiveUIDocument.Document;
            string lstrLog = string.Empty;
            int lintProcessed = 0;
            int lintPurged = 0;
            Result rResult = Result.Succeeded;

            using (Transaction trans = new Transaction(doc, "PurgeElementsProcess"))
            {
                trans.Start();
                try
                {
                    foreach (ElementCategory currentElementCategory in pElementCategories)
                    {
                        foreach (ElementId id in GetElementIdsToPurge(doc, pProcessScope, currentElementCategory, pstrElementID))
                        {
                            Element elem = doc.GetElement(id);
                            if (elem == null)
                                continue;

                            lintProcessed += 1;
                            int logint;
                            string logstr1, logstr2, logstr3, logstr4, logstr5;
                            string lstrInfo = currentElementCategory.ToString() + "," +
                                ElementTools.GetElementInfo(elem, out logint, out logstr1, out logstr2, out logstr3, out logstr4, out logstr5);
                            try
                            {
                                doc.Delete(id);
                                lintPurged += 1;
                                lstrLog = lstrLog + Environment.NewLine + lstrInfo + ",Purged";
                            }
                            catch (Exception ex)
                            {
                                lstrLog = lstrLog + Environment.NewLine + lstrInfo + ",Failed";
                                if (pblnDisplayDebugMessages) SimpleLog.Log(ex);
                            }
                        }
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    SimpleLog.Log(ex);
                    if (trans.HasStarted()) trans.RollBack();
                    rResult = Result.Failed;
                }
            }

            pstrLogFileText = lstrLog;
            pintObjectsProcessed = lintProcessed;
            pintObjectsPurged = lintPurged;
            return rResult;
        }

        private static IList<ElementId> GetElementIdsToPurge(Document doc, ProcessScope pProcessScope, ElementCategory pElementCategory, string pstrElementID)
        {
            FilteredElementCollector col = pProcessScope == ProcessScope.CurrentViewOnly && doc.ActiveView != null
                ? new FilteredElementCollector(doc, doc.ActiveView.Id)
                : new FilteredElementCollector(doc);

            switch (pElementCategory)
            {
                case ElementCategory.LinkCAD:
                    return col.OfClass(typeof(ImportInstance)).Cast<ImportInstance>().Where(i => i.IsLinked).Select(i => i.Id).ToList();
                case ElementCategory.ImportCAD:
                    return col.OfClass(typeof(ImportInstance)).Cast<ImportInstance>().Where(i => !i.IsLinked).Select(i => i.Id).ToList();
                case ElementCategory.LinkRevit:
                    // Deleting the link type removes the link with all its instances.
                    return new FilteredElementCollector(doc).OfClass(typeof(RevitLinkType)).ToElementIds().ToList();
                case ElementCategory.Image:
                    return col.OfCategory(BuiltInCategory.OST_RasterImages).ToElementIds().ToList();
                // Rooms and areas: only the unplaced (no location) and redundant (area 0) ones.
                case ElementCategory.Room:
                    return col.OfCategory(BuiltInCategory.OST_Rooms).OfType<SpatialElement>().Where(r => r.Location == null || r.Area == 0).Select(r => r.Id).ToList();
                case ElementCategory.Area:
                    return col.OfCategory(BuiltInCategory.OST_Areas).OfType<SpatialElement>().Where(a => a.Location == null || a.Area == 0).Select(a => a.Id).ToList();
                case ElementCategory.ReferencePlane:
                    return GetUnusedRefPlaneIds(doc);
                case ElementCategory.ScopeBox:
                    // Only the scope boxes that no view, reference plane, grid or level refers to.
                    List<ElementId> lidsInUse = new FilteredElementCollector(doc).Where(e => e is View || e is ReferencePlane || e is Grid || e is Level)
                        .Select(e => (e.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP) ?? e.get_Parameter(BuiltInParameter.DATUM_VOLUME_OF_INTEREST))?.AsElementId()).ToList();
                    return col.OfCategory(BuiltInCategory.OST_VolumeOfInterest).WhereElementIsNotElementType().Where(e => !lidsInUse.Contains(e.Id)).Select(e => e.Id).ToList();
                case ElementCategory.TextNoteType:
                    return TextTools.GetUnusedTextNoteTypes(doc).ToList();
                case ElementCategory.ElementID:
                    ElementId lid = ElementTools.GetElementIdFromString(pstrElementID);
                    if (doc.GetElement(lid) != null)
                        return new List<ElementId> { lid };
                    break;
            }
            return new List<ElementId>();
        }

        #endregion

        #region Single-shot deletes

        /// <summary>
        /// Reference planes nobody named: the ones drawn as construction lines.
        /// </summary>
        private static IList<ElementId> GetUnusedRefPlaneIds(Document pDoc)
        {
            return new FilteredElementCollector(pDoc).OfClass(typeof(ReferencePlane))
                .Where(e => string.IsNullOrWhiteSpace(e.Name) || e.Name == "Reference Plane").Select(e => e.Id).ToList();
        }

        /// <summary>
        /// Deletes the unused reference planes; returns how many were deleted.
        /// </summary>
        public static int DeleteUnusedRefPlanes(Document pDoc)
        {
            int lintCount = 0;
            using (Transaction t = new Transaction(pDoc, "DeleteUnusedRefPlanes"))
            {
                t.Start();
                foreach (ElementId id in GetUnusedRefPlaneIds(pDoc))
                {
                    pDoc.Delete(id);
                    lintCount += 1;
                }
                t.Commit();
            }
            return lintCount;
        }

        /// <summary>
        /// Deletes the text note types no text uses (those left by imported drawings). Count is
        /// the number found, success the number deleted; the names that could not be deleted are
        /// added to the failures.
        /// </summary>
        public static void PurgeTextNoteTypes(Document pDoc, out int pintCount, out int pintSuccessCount, ref string pstrFailures)
        {
            int lintCount = 0;
            int lintSuccess = 0;
            using (Transaction t = new Transaction(pDoc, "PurgeTextNoteTypes"))
            {
                t.Start();
                foreach (ElementId id in TextTools.GetUnusedTextNoteTypes(pDoc))
                {
                    lintCount += 1;
                    string lstrName = pDoc.GetElement(id).Name;
                    try
                    {
                        pDoc.Delete(id);
                        lintSuccess += 1;
                    }
                    catch (Exception)
                    {
                        pstrFailures = pstrFailures + lstrName + Environment.NewLine;
                    }
                }
                t.Commit();
            }
            pintCount = lintCount;
            pintSuccessCount = lintSuccess;
        }

        /// <summary>
        /// Deletes the element with the id typed by the user, with everything that depends on it.
        /// </summary>
        public static Result DeleteElementByID(UIDocument puiDoc, string pstrElementID, out string pstrMsg)
        {
            Document doc = puiDoc.Document;
            ElementId lid = ElementTools.GetElementIdFromString(pstrElementID);
            if (doc.GetElement(lid) == null)
            {
                pstrMsg = "Element ID = " + pstrElementID + " not found";
                return Result.Failed;
            }

            using (Transaction t = new Transaction(doc, "DeleteElementByID"))
            {
                t.Start();
                ICollection<ElementId> lDeleted = doc.Delete(lid);
                t.Commit();
                pstrMsg = "Deleted Element ID = " + pstrElementID + Environment.NewLine +
                          "Total Elements deleted (with dependents) [" + lDeleted.Count.ToString() + "]";
            }
            return Result.Succeeded;
        }

        #endregion
    }
}
