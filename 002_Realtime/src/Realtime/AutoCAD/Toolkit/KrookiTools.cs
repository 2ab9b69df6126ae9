/*
 * Tags AutoCAD polylines with a Krooki identifier stored as "RTI_KrookiId" XData in the form
 * "ID|Location". It then reads those tags back to report duplicates, build layers, hatches and
 * layouts, and move areas between the drawing and Excel worksheets. SetKrookiData writes each tag
 * and a centroid label. Most routines that read tags back rebuild a fresh list of KrookiObjectArea
 * records from the same XData and split each tag on '|'. KrookiImportProcess runs the other way,
 * copying worksheet cells into block attributes found by a plot number attribute, while MarkCoords
 * converts paper-space picks through a viewport into model-space coordinates and drops numbered
 * marker blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using SimpleLogger;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

using Realtime.AutoCAD.Toolkit.Properties;
using Realtime.Common.Toolkit;
using Realtime.OpenXML.Toolkit;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Every routine here is static except KrookiId_Duplicates, which has to be called on an
    /// instance.
    /// </summary>
    public class KrookiTools
    {
        /// <summary>
        /// One tagged polyline as read back from the drawing; each routine builds its own list of
        /// these, and nothing in them is ever written back to the entity.
        /// </summary>
        public class KrookiObjectArea
        {
            public ObjectId ObjectId { get; set; }
            /// <summary>
            /// Holds the whole XData string, ID and location together, such as "K12|Internal";
            /// callers split it on '|' when they need the parts, while the duplicate check compares
            /// the full string.
            /// </summary>
            public string KrookiId { get; set; }
            /// <summary>
            /// Area from PolylineTools.GetPolylineArea in squared drawing units; the export
            /// routines divide it by 1,000,000 when square-metre conversion is requested.
            /// </summary>
            public double KrookiArea { get; set; }
            public Point3d KrookiCentroid { get; set; }
        }

        /// <summary>
        /// One marker placed by MarkCoords: its running number and the model-space point, with the
        /// northing taken from Y and the easting from X.
        /// </summary>
        public class KrookiCoords
        {
            public int KrookiCoordNum { get; set; }
            public double KrookiCoordNorthing { get; set; }
            public double KrookiCoordEasting { get; set; }
        }

        /// <summary>
        /// Prompts for an ID and tags picked polylines with it. Apartment mode tags one internal
        /// outline and then any number of external ones; otherwise it offers one plot, one ground
        /// floor and one first floor outline. Each tagged polyline gets XData "ID|Location", colour
        /// 211 and a text label at its centroid on a layer named after the ID.
        /// </summary>
        public static void SetKrookiData(bool pblnApartments)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;

            // The suggested default is one step past the last ID saved by this command, so
            // repeated runs can walk through a sequence without retyping.
            var lstrKrookiID = StringTools.IncrementStringValue(Settings.Default.LastUsedKrookiID, 1);

            Autodesk.AutoCAD.EditorInput.PromptStringOptions pr = new Autodesk.AutoCAD.EditorInput.PromptStringOptions("\nEnter Krooki ID: ");
            pr.UseDefaultValue = true;
            pr.DefaultValue = lstrKrookiID;
            Autodesk.AutoCAD.EditorInput.PromptResult res = ed.GetString(pr);
            // Esc or any other non-OK result ends the command before the setting, the text style
            // or the layer is touched.
            if (res.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return;

            var lstrKrookiId = res.StringResult;

            // Saves what the user actually entered, not the suggestion, so a typed ID becomes the
            // base for the next default even when it breaks the sequence.
            Settings.Default.LastUsedKrookiID = lstrKrookiId;
            Settings.Default.Save();

            Point3d loPoint = new Point3d(0,0,0);
            // The text style and the per-ID text layer, for example "Krooki_K12_Text_ID", are
            // created before any pick, so they exist even if every selection is skipped.
            ObjectId loTextStyleId = TextTools.CreateTextStyle("Krooki_ID", "ARIAL.TTF", false, 500.0, true);
            string lstrNewLayerName = "Krooki_" + lstrKrookiId + "_Text_ID";
            LayerTools.CreateLayer(db, lstrNewLayerName, 7, "Continuous", false);

            try
            {
                if (pblnApartments)
                {
                    Autodesk.AutoCAD.EditorInput.PromptEntityOptions po = new Autodesk.AutoCAD.EditorInput.PromptEntityOptions("\nSelect Polyline to add Krooki ID - INTERNAL AREA: ");
                    po.SetRejectMessage("\nObject must be Polyline");
                    po.AddAllowedClass(typeof(Autodesk.AutoCAD.DatabaseServices.Polyline), false);
                    Autodesk.AutoCAD.EditorInput.PromptEntityResult per = ed.GetEntity(po);
                    // Skipping or cancelling the internal pick is allowed; the external prompts
                    // still follow.
                    if (per.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                    {
                        // The "|Internal" suffix is what PolygonsLayerHatch splits off for layer
                        // names and KrookiExportProcess tests to choose column X.
                        XDataTools.setXData("RTI_KrookiId", lstrKrookiId + "|Internal", per.ObjectId);
                        double ldblPolylineArea = PolylineTools.GetPolylineArea(per.ObjectId, true);
                        ModifyTools.changeColour(per.ObjectId, 211);
                        Point3d loPolylineCentroid = PolylineTools.GetPolylineCentroid(per.ObjectId);
                        // Label example: ID K12 with an area of 85.5 reads "K12 (Internal -
                        // 85.5)"; the area uses default double formatting with no rounding.
                        string lstrText = lstrKrookiId + " (Internal - " + ldblPolylineArea.ToString() + ")";
                        TextTools.CreateTextSingle(loPolylineCentroid, Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleCenter, loTextStyleId, 500.0, lstrText, lstrNewLayerName);
                    }

                    po = new Autodesk.AutoCAD.EditorInput.PromptEntityOptions("\nSelect Polyline to add Krooki ID - EXTERNAL AREA: ");
                    per = ed.GetEntity(po);
                    // Keeps asking for external outlines until the user ends with Enter or Esc, so
                    // several external areas can share one ID; the apartment export adds them
                    // together in column Y.
                    while (per.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                    {
                        XDataTools.setXData("RTI_KrookiId", lstrKrookiId + "|External", per.ObjectId);
                        double ldblPolylineArea = PolylineTools.GetPolylineArea(per.ObjectId, true);
                        ModifyTools.changeColour(per.ObjectId, 211);
                        Point3d loPolylineCentroid = PolylineTools.GetPolylineCentroid(per.ObjectId);
                        string lstrText = lstrKrookiId + " (External - " + ldblPolylineArea.ToString() + ")";
                        TextTools.CreateTextSingle(loPolylineCentroid, Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleCenter, loTextStyleId, 500.0, lstrText, lstrNewLayerName);
                        // A fresh prompt object is built on each pass with the same message as the
                        // one before the loop.
                        po = new Autodesk.AutoCAD.EditorInput.PromptEntityOptions("\nSelect Polyline to add Krooki ID - EXTERNAL AREA: ");
                        per = ed.GetEntity(po);
                    }
                }
                else
                {
                    Autodesk.AutoCAD.EditorInput.PromptEntityOptions po = new Autodesk.AutoCAD.EditorInput.PromptEntityOptions("\nSelect Polyline to add Krooki ID - PLOT AREA: ");
                    po.SetRejectMessage("\nObject must be Polyline");
                    po.AddAllowedClass(typeof(Autodesk.AutoCAD.DatabaseServices.Polyline), false);
                    Autodesk.AutoCAD.EditorInput.PromptEntityResult per = ed.GetEntity(po);
                    if (per.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                    {
                        // "Plot", "Level0" and "Level1" are the exact, case-sensitive location
                        // words that KrookiExportProcess switches on when not in apartment mode.
                        XDataTools.setXData("RTI_KrookiId", lstrKrookiId + "|Plot", per.ObjectId);
                        double ldblPolylineArea = PolylineTools.GetPolylineArea(per.ObjectId, true);
                        ModifyTools.changeColour(per.ObjectId, 211);
                        Point3d loPolylineCentroid = PolylineTools.GetPolylineCentroid(per.ObjectId);
                        // In this branch the label is the raw tag, such as "K12|Plot", rather than
                        // the area text used for apartments.
                        TextTools.CreateTextSingle(loPolylineCentroid, Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleCenter, loTextStyleId, 500.0, lstrKrookiId + "|Plot", lstrNewLayerName);
                    }

                    // Each of the three prompts is independent; a skipped pick only leaves that
                    // level untagged and the next prompt still appears.
                    po = new Autodesk.AutoCAD.EditorInput.PromptEntityOptions("\nSelect Polyline to add Krooki ID - GROUND FLOOR AREA: ");
                    per = ed.GetEntity(po);
                    if (per.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                    {
                        XDataTools.setXData("RTI_KrookiId", lstrKrookiId + "|Level0", per.ObjectId);
                        double ldblPolylineArea = PolylineTools.GetPolylineArea(per.ObjectId, true);
                        ModifyTools.changeColour(per.ObjectId, 211);
                        Point3d loPolylineCentroid = PolylineTools.GetPolylineCentroid(per.ObjectId);
                        TextTools.CreateTextSingle(loPolylineCentroid, Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleCenter, loTextStyleId, 500.0, lstrKrookiId + "|Level0", lstrNewLayerName);
                    }

                    po = new Autodesk.AutoCAD.EditorInput.PromptEntityOptions("\nSelect Polyline to add Krooki ID - FIRST FLOOR AREA: ");
                    per = ed.GetEntity(po);
                    if (per.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                    {
                        XDataTools.setXData("RTI_KrookiId", lstrKrookiId + "|Level1", per.ObjectId);
                        double ldblPolylineArea = PolylineTools.GetPolylineArea(per.ObjectId, true);
                        ModifyTools.changeColour(per.ObjectId, 211);
                        Point3d loPolylineCentroid = PolylineTools.GetPolylineCentroid(per.ObjectId);
                        TextTools.CreateTextSingle(loPolylineCentroid, Autodesk.AutoCAD.DatabaseServices.AttachmentPoint.MiddleCenter, loTextStyleId, 500.0, lstrKrookiId + "|Level1", lstrNewLayerName);
                    }
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Ex)
            {
                // Only AutoCAD runtime exceptions are caught here; they are logged and then shown
                // in a message box, and other exception types pass to the caller.
                SimpleLog.Log(Ex);
                MessageBox.Show(UtilityLibrary.ErrorMessage(Ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"), "Error");
            }
        }

        /// <summary>
        /// Zooms to every selected polyline whose full tag is shared with another. GetKrookiIdDupes
        /// returns null when no tag repeats, and in that case nothing is zoomed.
        /// </summary>
        public static void ZoomHighlightDupePolygons(Autodesk.AutoCAD.EditorInput.PromptSelectionResult psr)
        {
            try
            {
                List<KrookiObjectArea> ListKrookiDupes = GetKrookiIdDupes(psr);

                if (ListKrookiDupes != null)
                {
                    ObjectIdCollection oColl = new ObjectIdCollection();

                    for (int i = 0; i < ListKrookiDupes.Count; i++)
                    {
                        KrookiObjectArea koa = new KrookiObjectArea();
                        koa = ListKrookiDupes[i];
                        // The dupe list repeats each group once per member (three polylines tagged
                        // "K12|Plot" give nine entries), so this Contains test keeps each ObjectId
                        // only once in the zoom set.
                        if (!oColl.Contains(koa.ObjectId))
                        {
                            oColl.Add(koa.ObjectId);
                        }
                    }

                    ZoomTools.ZoomToGroup(oColl, true);   
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Ex)
            {
                MessageBox.Show(UtilityLibrary.ErrorMessage(Ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"), "Error");
            }
        }

        /// <summary>
        /// Moves each selected tagged polyline onto its own area layer, hatches it on a matching
        /// hatch layer, and passes both layers to DisplayTools.LayerFreezeAllViewports with the ID.
        /// For tag "K12|Internal" the layer names are "Krooki_K12_Area_" and "Krooki_K12_Hatch_"
        /// followed by the location, lowered and then run through SetToTitleCase.
        /// </summary>
        public static void PolygonsLayerHatch(Autodesk.AutoCAD.EditorInput.PromptSelectionResult psr)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            ObjectId[] obj = psr.Value.GetObjectIds();

            // Updated for each polyline so that, when an error is caught, the message can name the
            // ID that was being processed.
            string lstrKrookiId = string.Empty;

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                try
                {
                    // Create a list with a initial capacity as obj.Length
                    //------------------------------------------------------
                    var listKrooki = new List<KrookiObjectArea>(obj.Length);
                    //------------------------------------------------------
                    foreach (ObjectId item in obj)
                    {
                        // Area and centroid are read for every item in this first pass, so an
                        // AutoCAD exception from those calls on any one polyline stops the batch
                        // before any layer work starts.
                        KrookiObjectArea newKOA = new KrookiObjectArea();
                        newKOA.ObjectId = item;
                        newKOA.KrookiId = XDataTools.getXDataValue(item, "RTI_KrookiId");
                        newKOA.KrookiArea = PolylineTools.GetPolylineArea(item, true);
                        newKOA.KrookiCentroid = PolylineTools.GetPolylineCentroid(item);
                        listKrooki.Add(newKOA);
                    }

                    for (int i = 0; i < listKrooki.Count; i++)
                    {
                        KrookiObjectArea koa = new KrookiObjectArea();
                        koa = listKrooki[i];

                        // Splits a tag such as "K12|Internal" into the ID "K12" (before '|') and
                        // the location "Internal" (after it).
                        string lstrKrookiIdName = koa.KrookiId.GetStringBeforeAfter( "|",  true);
                        string lstrKrookiIdLocation = koa.KrookiId.GetStringBeforeAfter("|", false);
                        lstrKrookiId = lstrKrookiIdName;

                        string lstrNewLayerAreaName = "Krooki_" + lstrKrookiIdName + "_Area_" + StringTools.SetToTitleCase(lstrKrookiIdLocation.ToLower());
                        // Area layers get colour 1 and hatch layers colour 2; CreateLayer is
                        // called once per polyline, so an ID with several locations produces one
                        // layer pair per location.
                        ObjectId LayerIdArea = LayerTools.CreateLayer(db, lstrNewLayerAreaName, 1, "Continuous", true);
                        ModifyTools.changeLayer(koa.ObjectId, LayerIdArea, true, true);

                        string lstrNewLayerHatchName = "Krooki_" + lstrKrookiIdName + "_Hatch_" + StringTools.SetToTitleCase(lstrKrookiIdLocation.ToLower());
                        ObjectId LayerIdHatch = LayerTools.CreateLayer(db, lstrNewLayerHatchName, 2, "Continuous", true);
                        HatchTools.createHatchPolygon(koa.ObjectId, LayerIdHatch);

                        DisplayTools.LayerFreezeAllViewports(LayerIdArea, lstrKrookiIdName);
                        DisplayTools.LayerFreezeAllViewports(LayerIdHatch, lstrKrookiIdName);
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(Ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "Check Polyline for lstrKrookiId = [" + lstrKrookiId + "]" + Environment.NewLine + 
                        "Check for zero length segments"), "Error");
                }
                finally
                {
                    // Commit runs in finally, so layer moves and hatches made before a caught
                    // error are kept rather than rolled back.
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Copies the "KrookiTemplate" layout once per selected tagged polyline and names the new
        /// tab after the ID part of its tag. The first copy that returns ObjectId.Null shows
        /// CopyLayout's error text and stops the loop, and tabs already made stay in the drawing.
        /// </summary>
        public static void MakeKrookiLayouts(Autodesk.AutoCAD.EditorInput.PromptSelectionResult psr)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            ObjectId[] obj = psr.Value.GetObjectIds();
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                try
                {
                    // Create a list with a initial capacity as obj.Length
                    //------------------------------------------------------
                    var listKrooki = new List<KrookiObjectArea>(obj.Length);
                    //------------------------------------------------------
                    foreach (ObjectId item in obj)
                    {
                        KrookiObjectArea newKOA = new KrookiObjectArea();
                        newKOA.ObjectId = item;
                        newKOA.KrookiId = XDataTools.getXDataValue(item, "RTI_KrookiId");
                        newKOA.KrookiArea = PolylineTools.GetPolylineArea(item, true);
                        newKOA.KrookiCentroid = PolylineTools.GetPolylineCentroid(item);
                        listKrooki.Add(newKOA);
                    }

                    for (int i = 0; i < listKrooki.Count; i++)
                    {
                        KrookiObjectArea koa = new KrookiObjectArea();
                        koa = listKrooki[i];

                        string lstrKrookiIdName = koa.KrookiId.GetStringBeforeAfter( "|",  true);
                        string lstrKrookiIdLocation = koa.KrookiId.GetStringBeforeAfter("|", false);

                        // Trim leading and trailing spaces first
                        string lstrNewTabName = lstrKrookiIdName.Trim();
                        string lstrError = string.Empty;
                        // The ID is trimmed first, so " K12 " gives the tab "K12"; lstrError is
                        // filled by CopyLayout through ref and is shown only when the returned id
                        // is ObjectId.Null.
                        ObjectId newSheetId = LayoutTools.CopyLayout("KrookiTemplate", lstrNewTabName, ref lstrError);
                        if (newSheetId == ObjectId.Null)
                        {
                            MessageBox.Show(lstrError);
                            break;
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(Ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    // Committing in finally keeps any layouts copied before a caught error.
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Returns every selected tagged polyline whose full tag string occurs more than once among
        /// the selection. The comparison is on the whole "ID|Location" string and is
        /// case-sensitive, so two "K12|External" polylines count as duplicates while "K12|Internal"
        /// and "K12|External" do not.
        /// </summary>
        public static List<KrookiObjectArea> GetKrookiIdDupes(Autodesk.AutoCAD.EditorInput.PromptSelectionResult psr)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            ObjectId[] obj = psr.Value.GetObjectIds();
            bool blnDupesFound = false;
            string lstrDupesAreasFound = string.Empty;
            List<KrookiObjectArea> listKrookiDupeAreas = new List<KrookiObjectArea>();
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                try
                {
                    // Create a list with a initial capacity as obj.Length
                    //------------------------------------------------------
                    var listKrooki = new List<KrookiObjectArea>(obj.Length);
                    //------------------------------------------------------
                    foreach (ObjectId item in obj)
                    {
                        KrookiObjectArea newKOA = new KrookiObjectArea();
                        newKOA.ObjectId = item;
                        newKOA.KrookiId = XDataTools.getXDataValue(item, "RTI_KrookiId");
                        newKOA.KrookiArea = PolylineTools.GetPolylineArea(item, true);
                        newKOA.KrookiCentroid = PolylineTools.GetPolylineCentroid(item);
                        listKrooki.Add(newKOA);
                    }

                    for (int i = 0; i < listKrooki.Count; i++)
                    {
                        KrookiObjectArea koa = new KrookiObjectArea();
                        koa = listKrooki[i];
                        // FindAll runs once for each element, so a tag held by n polylines adds
                        // the whole group n times, n×n entries in all; callers have to tolerate
                        // repeated entries.
                        List<KrookiObjectArea> results = listKrooki.FindAll(p => p.KrookiId == koa.KrookiId) as List<KrookiObjectArea>;
                        if (results.Count > 1)
                        {
                            blnDupesFound = true;
                            listKrookiDupeAreas.AddRange(results);
                            lstrDupesAreasFound = lstrDupesAreasFound + Environment.NewLine + koa.KrookiId;
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(Ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"), "Error");
                }
                finally
                {
                    tr.Commit();
                }
            }

            // Return the dupes found, if any
            if (blnDupesFound)
            {
                return listKrookiDupeAreas;
            }
            // Returning null rather than an empty list signals that no duplicates were found;
            // ZoomHighlightDupePolygons checks for that null.
            return null;
        }

        /// <summary>
        /// Duplicate KrookiId counter
        /// </summary>
        public void KrookiId_Duplicates()
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;

            // Selects every lightweight polyline carrying RTI_KrookiId XData; the tags feed the
            // duplicate report while each entity is highlighted on screen.
            var psr = SelectionTools.SelectEntitiesWithXdata( "LWPOLYLINE", "RTI_KrookiId");
            ObjectId[] obj = psr.Value.GetObjectIds();
            ArrayList arr = new ArrayList();

            foreach (ObjectId item in obj)
            {
                arr.Add( XDataTools.getXDataValue( item, "RTI_KrookiId") );

                // Each entity is opened read-only in a short transaction of its own just long
                // enough to call Highlight, and the transaction is disposed without a commit.
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    ((Autodesk.AutoCAD.DatabaseServices.Entity)tr.GetObject(item, OpenMode.ForRead)).Highlight();
                }
            }

            // An ArrayList holds objects, so ToArray(typeof(string)) is needed to get the string[]
            // that RemoveDuplicatesValue takes.
            string[] strArray = (string[])arr.ToArray(typeof(string));
            string[] lstrDupes = StringTools.RemoveDuplicatesValue(strArray, false);


            // The heading count is the length of the array RemoveDuplicatesValue returns, followed
            // by one line for each element of it.
            string lstrDupesFound = "Total Duplicates Found: " + lstrDupes.Length + Environment.NewLine;
            for (int iCnt = 0; iCnt < lstrDupes.Length; iCnt++)
            {
                lstrDupesFound = lstrDupesFound + lstrDupes[iCnt] + Environment.NewLine;
            }

            // The total is the selection size, with the noun chosen by count: 1 gives "entity",
            // any other number "entities".
            ed.WriteMessage("\nTotal Found {0} entit{1}.", psr.Value.Count, (psr.Value.Count == 1 ? "y" : "ies") + Environment.NewLine);
            ed.WriteMessage(lstrDupesFound);

        }

        /// <summary>
        /// Shows the Krooki areas form modally; it returns true only when the form closes with OK,
        /// and it is disposed only on that path.
        /// </summary>
        public static bool KrookiAreasShowDialog()
        {
             KrookiAreasForm formKrookiAreas = new KrookiAreasForm();
             if (formKrookiAreas.ShowDialog() == DialogResult.OK)
             {
                formKrookiAreas.Dispose();
                return true;
             }
            return false;
        }

        /// <summary>
        /// Fills block attributes from worksheet rows. For each row from first to last, the unit id
        /// cell is read, and a non-empty value is used to find the pstrBlockName block whose
        /// 21_PLOTNUM attribute equals it. Every tag in the table below is then set from its mapped
        /// column. Both ref counters are added to rather than reset, so callers pass in their
        /// starting totals.
        /// </summary>
        public static void KrookiImportProcess(
            bool pblnApartment,
            string pstrBlockName,
            string pstrXLSFileName,
            string pstrXLSWorkSheetName,
            string pstrXLSColumnUnitId,
            int pintExcelRowFirst,
            int pintExcelRowLast,
            int pintExcelRowCommon,
            ref int pintTotalAttributesProcessed,
            ref int pintTotalBlocksProcessed
            )
        {
            // The wait cursor is restored in finally, so it returns to normal even after a caught
            // error.
            Cursor.Current = Cursors.WaitCursor;
            bool blnIsFormula = false;
            try
            {

                // One converter instance serves every Eastern Arabic numeral conversion in the
                // loops below.
                MathTools mathTools = new MathTools();

                // With debug on, a message box appears for nearly every cell read and write, which
                // halts the import at each step until it is dismissed.
                var blnDebug = PropertySets.ExcelDataOptionsProps.DisplayDebugMessages;

                //---- Excel Attributes List - Format: AttTag, ExcelColumnRef ----------
                //-----------------------------------------------------------------------
                string[,] lstrAttTagExcelRef = new string[,] {

                    {"01_PLOTNUM","B"},
                    {"02_STREETNUM","T"},
                    {"03_KROOKINUM","F"},
                    {"04_NUMFLOORS","G"},
                    {"05_UNITNUM","K"},
                    {"06_FLOORNUM","P"},
                    {"07_UNITAREA","Z"},
                    {"07a_UNITAREASTOTAL","AA"},
                    {"08_USE","AK"},
                    {"09_GROSSBUILDINGAREA","AD"},
                    {"10_UNITAREAPERCENT","AB"},
                    {"11_UNITAREAPERCENTCOMMON","AB"},
                    {"12_UNITPLOTSHARE","AC"},
                    {"13_TOTALPLOTAREA","I"},
                    {"14_PLANTITLENAME","AH"},
                    {"15_PLANTITLEUNITAREA","AG"},
                    {"16_SECTOR","D"},
                    {"17_UNITTYPE","M"},
                    {"18_SUBPLOT","AE"},
                    {"19_UNITNUM","AI"},
                    {"20_ISSUEDATE","AF"},
                    {"21_PLOTNUM","J"},
                    {"23_POSTCODE","S"},
                    {"24_BUILDINGNUM","C"},
                    {"25_WILLAYAT","AM"},
                    {"26_VILLAGE","AO"},
                    {"27_PARKING","BE"},
                    {"28_CONDITIONS","BG"},
                    {"29_UNITFLOOR","BI"},
                    {"30_XXXX","BK"},
                    {"31_XXXX","BM"},
                    {"32_SCALE","BO"},
                    {"33_UNITCODE","J"},
                    {"34_UNITNUM_KROOKI","BQ"},
                    {"35_BLOCKNUM","BT"},
                    {"36_ORIGINALPLOTAREA","BU"},
                    {"37_UNITREF_KROOKI","BW"},

                    // Townhouse level areas
                    {"38_PLANTITLEAREA_L0_TOWNHOUSE","CC"},
                    {"39_PLANTITLENAME_L0_TOWNHOUSE","CD"},
                    {"40_PLANTITLEAREA_L1_TOWNHOUSE","CE"},
                    {"41_PLANTITLENAME_L1_TOWNHOUSE","CF"},

                    // Arabic attributes
                    {"01_PLOTNUM_ARABIC","BP"},
                    {"03_KROOKINUM_ARABIC","AS"},
                    {"04_NUMFLOORS_ARABIC","AT"},
                    {"05_UNITNUM_ARABIC","AR"},
                    {"06_FLOORNUM_ARABIC","BC"},
                    {"07_UNITAREA_ARABIC","AV"},
                    {"08_USE_ARABIC","AL"},
                    {"12_UNITPLOTSHARE_ARABIC","AW"},
                    {"13_TOTALPLOTAREA_ARABIC","AU"},
                    {"24_BUILDINGNUM_ARABIC","BD"},
                    {"25_WILLAYAT_ARABIC","AN"},
                    {"26_VILLAGE_ARABIC","AP"},
                    {"27_PARKING_ARABIC","BF"},
                    {"28_CONDITIONS_ARABIC","BH"},
                    {"29_UNITFLOOR_ARABIC","BJ"},
                    {"30_XXXX_ARABIC","BL"},
                    {"31_XXXX_ARABIC","BN"},
                    {"33_UNITCODE_ARABIC","AY"},
                    {"34_UNITNUM_KROOKI_ARABIC","BR"},
                    {"36_ORIGINALPLOTAREA_ARABIC","BV"},
                    {"37_UNITREF_KROOKI_ARABIC","BX"},

                };

                //-----------------------------------------------------------------------
                if (blnDebug)
                {
                    // Debug mode first lists the whole tag|column table in one message box, before
                    // any row is read.
                    string lstrAttExcelRef = string.Empty;
                    // Length counts every cell of the two-column array, so Length / 2 is the
                    // number of tag rows.
                    for (int i = 0; i < lstrAttTagExcelRef.Length / 2; i++)
                    {
                        string name = lstrAttTagExcelRef[i, 0];
                        string location = lstrAttTagExcelRef[i, 1];

                        lstrAttExcelRef = lstrAttExcelRef + Environment.NewLine + name + "|" + location;
                    }
                    MessageBox.Show(lstrAttExcelRef);
                }

                // Both ends of the range are inclusive: first 5 and last 8 visit rows 5, 6, 7 and
                // 8.
                for (int kRow = pintExcelRowFirst; kRow <= pintExcelRowLast; kRow++)
                {
                    int iRow = kRow;
                    //---- Excel Info ----------------
                    //-------------------------------------------
                    string lstrCellAddress = pstrXLSColumnUnitId + iRow.ToString();
                    // Builds the unit id address from the column letter and the row, so column C
                    // on row 7 reads "C7".
                    string lstrCellValue = ExcelTools.GetCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrCellAddress, true, out blnIsFormula);
                    //-------------------------------------------
                    if (blnDebug)
                    {
                        MessageBox.Show("lstrCellAddress: " + lstrCellAddress + ", lstrCellValue: " + lstrCellValue, "Error");
                    }

                    // Rows with a blank unit id cell are skipped without touching any block.
                    if (lstrCellValue != string.Empty)
                    {
                        //---- Get block with specific attribute value
                        //-------------------------------------------
                        string lstrAttTag = "21_PLOTNUM";
                        // iRowCurrent is reassigned by the first switch for every tag before it is
                        // used, so its starting zero is never read as a row number.
                        int iRowCurrent = 0;
                        // Blocks are matched on their 21_PLOTNUM attribute against the unit id
                        // cell value, so that attribute must already hold the worksheet's unit id
                        // for a block to be filled.
                        int intAttributesProcessedUnit = 0;
                        //-------------------
                        ObjectId loidBlockId = BlockTools.GetBlockIdByAttributeValue(pstrBlockName, lstrAttTag, lstrCellValue, ref intAttributesProcessedUnit);
                        //-------------------
                        if (loidBlockId == ObjectId.Null)
                        {
                            // When no block matches, the row is passed over silently unless debug
                            // messages are on.
                            if (blnDebug)
                            {
                                MessageBox.Show("Not Found BlockId: " + loidBlockId.ToString() + "lstrCellValue: " + lstrCellValue, "Error");
                            }
                        }
                        else
                        {
                            if (blnDebug)
                            {
                                MessageBox.Show("Found: " + lstrCellValue + "BlockId: " + loidBlockId.ToString(), "Error");
                            }
                            // Counts blocks found, not rows read, so rows without a matching block
                            // leave this total unchanged.
                            pintTotalBlocksProcessed = pintTotalBlocksProcessed + 1;
                            //-------------------------------------------

                            // Loop through attribute list
                            for (int j = 0; j < lstrAttTagExcelRef.Length / 2; j++)
                            {
                                string name = lstrAttTagExcelRef[j, 0];
                                string location = lstrAttTagExcelRef[j, 1];


                                // A column of "-1" marks a tag to leave untouched; the tag is only
                                // written to the debug output.
                                if (location == "-1")
                                {
                                    Debug.Print("EXLCUDE-j: " + j.ToString() + ",name: " + name + ",location: " + location + "," + "pstrXLSFileName: " + pstrXLSFileName + "pstrXLSWorkSheetName: " + pstrXLSWorkSheetName);
                                }
                                else
                                {
                                    //---- Excel Info ----------------
                                    //-------------------------------------
                                    switch (location)
                                    {
                                        // KrookiID
                                        case "B":
                                        case "BP":

                                        // Storeys
                                        case "G":
                                        case "AT":

                                        // Area
                                        case "AA":
                                        case "AD":

                                        // Sector
                                        case "D":
                                        case "AE":
                                        case "AF":

                                        // Willayat
                                        case "AM":
                                        case "AN":

                                        // Village
                                        case "AO":
                                        case "AP":

                                        // Block sub plot no
                                        case "C":
                                        case "BD":

                                        // Excel calculated fields for area, these should be from the last row with value, normally the Common unit
                                        case "BU":
                                        case "BV":

                                        // Townhouse level areas
                                        case "CD":
                                        case "CF":

                                            // The columns grouped above take their value from
                                            // pintExcelRowCommon, the shared row, instead of the
                                            // unit's own row. For example, with a common row of
                                            // 20, "G" on unit row 7 reads G20 while "K" reads K7.
                                            // Of the townhouse level columns only CD and CF are in
                                            // this group; CC and CE fall to the default and read
                                            // the unit's row.
                                            iRowCurrent = pintExcelRowCommon;
                                            break;

                                        case "I":
                                        case "AU":
                                        case "BO":

                                            // I, AU and BO also read from the common row; this
                                            // separate case has the same effect as the group
                                            // above.
                                            iRowCurrent = pintExcelRowCommon;
                                            break;

                                        default:
                                            // Every other column reads the row currently being
                                            // processed.
                                            iRowCurrent = iRow;
                                            break;
                                    }

                                    string lstrCellAddressLocation = location + iRowCurrent.ToString();
                                    string lstrCellValueLocation = ExcelTools.GetCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrCellAddressLocation, true, out blnIsFormula);

                                    if (blnDebug)
                                    {
                                        MessageBox.Show("lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                    }

                                    // The second switch formats the fetched text by column, and
                                    // columns not listed keep the cell text as read. Matching is
                                    // on the column, so a column shared by two tags, such as AB or
                                    // J, gets the same treatment for both.
                                    switch (location)
                                    {
                                        case "K":
                                            // StringToInteger, then "00#", pads to at least three
                                            // digits: "5" becomes "005", "42" becomes "042" and
                                            // "123" stays "123".
                                            lstrCellValueLocation = StringTools.StringToInteger(lstrCellValueLocation, -1).ToString("00#");
                                            if (blnDebug)
                                            {
                                                MessageBox.Show("lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                            }
                                            break;

                                        case "Z":
                                        case "AA":
                                        case "AD":
                                        case "AB":
                                        case "AC":
                                        case "I":
                                            // Rounds to three places, then "0.#0" prints exactly
                                            // two decimals: 123.4567 becomes 123.457 and then
                                            // "123.46", and 85 becomes "85.00".
                                            lstrCellValueLocation = Math.Round(StringTools.StringToDouble(lstrCellValueLocation, -1), 3).ToString("0.#0");
                                            if (blnDebug)
                                            {
                                                MessageBox.Show("After round: lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                            }
                                            break;

                                        case "BU":
                                        case "BW":
                                            // Pads to four digits, so 37 becomes "0037".
                                            lstrCellValueLocation = StringTools.StringToInteger(lstrCellValueLocation, -1).ToString("0000");
                                            if (blnDebug)
                                            {
                                                MessageBox.Show("lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                            }
                                            break;

                                        //---- TownHouse attributes
                                        case "AH":
                                        case "AG":
                                            // The plan title name and area are kept only in
                                            // apartment mode and blanked otherwise; the blank is
                                            // still written below, which clears the attribute.
                                            if (!pblnApartment)
                                            {
                                                lstrCellValueLocation = string.Empty;
                                            }
                                            if (blnDebug)
                                            {
                                                MessageBox.Show("After round: lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                            }
                                            break;

                                        // Townhouse level areas
                                        case "CC":
                                        case "CD":
                                        case "CE":
                                        case "CF":
                                            // The townhouse level columns work the opposite way:
                                            // they are blanked for apartments and kept otherwise.
                                            if (pblnApartment)
                                            {
                                                lstrCellValueLocation = string.Empty;
                                            }
                                            if (blnDebug)
                                            {
                                                MessageBox.Show("After round: lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                            }
                                            break;



                                        // Arabic numerals
                                        case "BP":
                                            {
                                                if (blnDebug)
                                                {
                                                    MessageBox.Show("before Arabic: lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation);
                                                }
                                                // The plot number cell text goes to the numeral
                                                // conversion as read, with no numeric parsing or
                                                // padding first.
                                                lstrCellValueLocation = mathTools.ConvertToEasternArabicNumerals(lstrCellValueLocation);

                                                if (blnDebug)
                                                {
                                                    MessageBox.Show("after Arabic: lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation);
                                                }
                                            }
                                            break;
                                        case "AR":
                                            {
                                                // keep leading zeros
                                                lstrCellValueLocation = StringTools.StringToInteger(lstrCellValueLocation, -1).ToString("00#");
                                                // Padding is applied before the conversion so that
                                                // the leading zeros are converted too: "7" becomes
                                                // "007" and then its Eastern Arabic form.
                                                lstrCellValueLocation = mathTools.ConvertToEasternArabicNumerals(lstrCellValueLocation);
                                                if (blnDebug)
                                                {
                                                    MessageBox.Show("After Arabic: lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                                }
                                                break;
                                            }

                                        case "AV":
                                        case "AW":
                                        case "AU":
                                            // Uses the same three-place rounding and two-decimal
                                            // format as the Latin area columns, then converts the
                                            // digits to Eastern Arabic.
                                            lstrCellValueLocation = Math.Round(StringTools.StringToDouble(lstrCellValueLocation, -1), 3).ToString("0.#0");
                                            lstrCellValueLocation = mathTools.ConvertToEasternArabicNumerals(lstrCellValueLocation);
                                            if (blnDebug)
                                            {
                                                MessageBox.Show("After Arabic round: lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                            }
                                            break;

                                        case "BF":
                                            {
                                                // Parking is reduced to a plain integer with no
                                                // padding before conversion; unit floor (BJ) below
                                                // is handled the same way.
                                                lstrCellValueLocation = StringTools.StringToInteger(lstrCellValueLocation, -1).ToString();
                                                lstrCellValueLocation = mathTools.ConvertToEasternArabicNumerals(lstrCellValueLocation);
                                                if (blnDebug)
                                                {
                                                    MessageBox.Show("After Arabic: lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                                }
                                                break;
                                            }

                                        case "BJ":
                                            {
                                                lstrCellValueLocation = StringTools.StringToInteger(lstrCellValueLocation, -1).ToString();
                                                lstrCellValueLocation = mathTools.ConvertToEasternArabicNumerals(lstrCellValueLocation);
                                                if (blnDebug)
                                                {
                                                    MessageBox.Show("After Arabic: lstrCellAddress: " + lstrCellAddressLocation + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                                }
                                                break;
                                            }

                                    }

                                    if (blnDebug)
                                    {
                                        MessageBox.Show("BlockTools.EditAttributes(loidBlockId, lstrAttTag, lstrCellValue): lstrAttTag: " + name + ", lstrCellValue: " + lstrCellValueLocation, "Error");
                                    }

                                    // Every tag that reaches this point is written, blanked values
                                    // included, and each write adds one to the attribute total
                                    // whatever EditAttributes does with it.
                                    BlockTools.EditAttributes(loidBlockId, name, lstrCellValueLocation);
                                    pintTotalAttributesProcessed = pintTotalAttributesProcessed + 1;
                                }//----

                            }
                        }
                    }
                }
            }
            //-------------------------------------------------------------
            catch (Autodesk.AutoCAD.Runtime.Exception Ex)
            {
                // Only AutoCAD runtime exceptions are caught; other exception types propagate to
                // the caller after the cursor is reset.
                MessageBox.Show(UtilityLibrary.ErrorMessage(Ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "lstrDWGFileName"), "Error");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            //-------------------------------------------------------------
        }
        
        //==========================================================================================================================
        public static void KrookiExportProcess(
            bool pblnApartments,
            string pstrBlockName,
            string pstrXLSFileName,
            string pstrXLSWorkSheetName,
            string pstrXLSColumnUnitId,
            int pintExcelRowFirst,
            int pintExcelRowLast,
            int pintExcelRowCommon,
            ref int pintTotalAttributesProcessed,
            ref int pintTotalBlocksProcessed,
            bool pblnSqMetresConvert
        )
        
        {
            // Writes polyline areas into the worksheet rows whose unit id cell matches the ID part
            // of each tag, ignoring case. Apartment mode puts the Internal area in column X and
            // adds every other location into column Y. Otherwise Plot goes to AC, Level0 to X and
            // Level1 to Y. The counters are added to, not reset.
            Cursor.Current = Cursors.WaitCursor;

            var blnDebug = PropertySets.ExcelDataOptionsProps.DisplayDebugMessages;
            bool blnIsFormula = false;
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            string lstrDWGFileName = db.Filename;

            // Get XData for all entities
            var psr = SelectionTools.SelectEntitiesWithXdata( "LWPOLYLINE", "RTI_KrookiId");
            // With no tagged polylines in the drawing, the method returns early and restores the
            // cursor itself, because the finally below is not yet in effect.
            if (psr.Value == null)
            {
                ed.WriteMessage("\nNo entities with RTI_KrookiId found.");
                Cursor.Current = Cursors.Default;
                return;
            }
            ObjectId[] obj = psr.Value.GetObjectIds();
            if (blnDebug)
            {
                MessageBox.Show("selSet.GetObjectIds.Length: " + obj.Length.ToString() + " | selSet.GetObjectIds.Count(): " + obj.Count());
            }

            try
            {
                // Create a list with a initial capacity as obj.Length
                //------------------------------------------------------
                var listKrooki = new List<KrookiObjectArea>(obj.Length);
                //------------------------------------------------------
                foreach (ObjectId item in obj)
                {
                    KrookiObjectArea newKOA = new KrookiObjectArea();
                    newKOA.ObjectId = item;
                    newKOA.KrookiId = XDataTools.getXDataValue(item, "RTI_KrookiId");
                    newKOA.KrookiArea = PolylineTools.GetPolylineArea(item, true);
                    newKOA.KrookiCentroid = PolylineTools.GetPolylineCentroid(item);
                    listKrooki.Add(newKOA);
                    // pintTotalBlocksProcessed counts the polylines read from the drawing, not
                    // worksheet rows.
                    pintTotalBlocksProcessed = pintTotalBlocksProcessed + 1;
                }

                // Sort List
                var listKrookiSorted = listKrooki.OrderBy(o => o.KrookiId).ToList();

                // The list above is sorted by full tag, which groups each ID's locations together;
                // lstrKrookiData collects one line per polyline for the debug summary shown after
                // the loop.
                string lstrKrookiData = string.Empty;
                if (blnDebug)
                {
                    MessageBox.Show("listKrookiData.Count(): " + listKrookiSorted.Count().ToString());
                }

                var listRowIndex = new List<int>(pintExcelRowLast - pintExcelRowFirst + 1);
                for (int iRow = pintExcelRowFirst; iRow <= pintExcelRowLast; iRow++)
                {
                    listRowIndex.Add(iRow);
                }
                if (blnDebug)
                {
                    MessageBox.Show("listRowIndex.Count(): " + listRowIndex.Count().ToString());
                } 

                // Clear both columns X and Y for all rows
                for (int iRow = pintExcelRowFirst; iRow <= pintExcelRowLast; iRow++)
                {
                    // X and Y are reset to 0 for every row in the range first, because Y is built
                    // by addition; without the reset, a second export would add onto the totals
                    // from the first.
                    ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, "X", iRow, "0", true);
                    ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, "Y", iRow, "0", true);
                }

                // Main Loop through Krooki List
                for (int i = 0; i < listKrookiSorted.Count; i++)
                {
                    KrookiObjectArea koa = new KrookiObjectArea();
                    koa = listKrookiSorted[i];

                    string lstrKrookiIdName = koa.KrookiId.GetStringBeforeAfter( "|",  true);
                    string lstrKrookiIdLocation = koa.KrookiId.GetStringBeforeAfter("|", false);

                    double ldblKrookiAreaConverted = koa.KrookiArea;
                    if (pblnSqMetresConvert)
                    {
                        // The square-metre option divides by 1,000,000, the number of square
                        // millimetres in a square metre, so 25,000,000 becomes 25.
                        ldblKrookiAreaConverted = koa.KrookiArea / 1000000;
                    }

                    lstrKrookiData = lstrKrookiData + Environment.NewLine + "i: " + i.ToString() + " | lstrKrookiId: " + lstrKrookiIdName + " | lstrKrookiIdLocation: " + lstrKrookiIdLocation;

                    // Each polyline rescans the whole row range, reading the unit id cell of every
                    // row until one matches.
                    for (int iRow = pintExcelRowFirst; iRow <= pintExcelRowLast; iRow++)
                    {
                        string lstrCellAddress = pstrXLSColumnUnitId + iRow.ToString();
                        string lstrCellValue = ExcelTools.GetCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrCellAddress, true, out blnIsFormula);

                        // The match is case-insensitive and uses the ID only: tag "k12|Internal"
                        // matches a cell holding "K12".
                        if ((lstrCellValue != string.Empty) && (lstrCellValue.ToUpper() == lstrKrookiIdName.ToUpper()))
                        {

                            if (blnDebug)
                            {
                                MessageBox.Show("lstrCellAddress: " + lstrCellAddress + ", lstrCellValue: " + lstrCellValue, "Error");
                            }
                        
                            if (pblnApartments)
                            {
                                //--- Internal Area
                                if (lstrKrookiIdLocation.ToUpper() == "Internal".ToUpper())
                                {
                                    // Internal overwrites X, so if one ID has two Internal
                                    // outlines, the later one in sorted order wins.
                                    ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, "X", iRow, ldblKrookiAreaConverted.ToString(), true);
                                    if (blnDebug)
                                    {
                                        MessageBox.Show("lstrCellAddress: " + lstrCellAddress + ", ldblKrookiAreaConverted.ToString " + ldblKrookiAreaConverted.ToString(), "Error");
                                    }
                                    pintTotalAttributesProcessed = pintTotalAttributesProcessed + 1;
                                    // This break leaves the row loop, so in apartment mode only
                                    // the first matching row receives the value.
                                    break;
                                }

                                //--- All other areas for Apartment are added up in column Y
                                else
                                {
                                    string lstrCellUnitArea = "Y" + iRow.ToString();
                                    // Reads the current Y, adds this area and writes the sum back:
                                    // after the reset, external areas of 12.5 and 8 leave Y at
                                    // 20.5.
                                    double ldblCellUnitArea = StringTools.StringToDouble(ExcelTools.GetCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrCellUnitArea, true, out blnIsFormula), 00);
                                    ldblCellUnitArea = ldblCellUnitArea + ldblKrookiAreaConverted;
                                    ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, "Y", iRow, ldblCellUnitArea.ToString(), true);
                                    pintTotalAttributesProcessed = pintTotalAttributesProcessed + 1;
                                    break;
                                }
                            }
                            //---------------
                            else
                            {
                                // The location match here is exact and case-sensitive; a location
                                // other than Plot, Level0 or Level1 writes nothing and adds
                                // nothing to the count.
                                switch (lstrKrookiIdLocation)
                                {
                                    case "Plot":
                                        ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, "AC", iRow, ldblKrookiAreaConverted.ToString(), true);
                                        pintTotalAttributesProcessed = pintTotalAttributesProcessed + 1;
                                        // These breaks leave only the switch, not the row loop, so
                                        // in this mode every row whose unit id matches receives
                                        // the value.
                                        break;

                                    case "Level0":
                                        ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, "X", iRow, ldblKrookiAreaConverted.ToString(), true);
                                        pintTotalAttributesProcessed = pintTotalAttributesProcessed + 1;
                                        break;

                                    case "Level1":
                                        ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, "Y", iRow, ldblKrookiAreaConverted.ToString(), true);
                                        pintTotalAttributesProcessed = pintTotalAttributesProcessed + 1;
                                        break;
                                }
                            }

                        }//----

                    }
                }

                if (blnDebug)
                {
                    MessageBox.Show("listKrookiData[i]: " + lstrKrookiData);
                }

            }
            //-------------------------------------------------------------
            catch (Autodesk.AutoCAD.Runtime.Exception Ex)
            {
                // Unlike the other export routines, this one also logs the caught AutoCAD
                // exception before showing it.
                SimpleLog.Log( Ex);
                MessageBox.Show(UtilityLibrary.ErrorMessage(Ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), lstrDWGFileName), "Error");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            //-------------------------------------------------------------
        }

        /// <summary>
        /// Writes each tagged polyline's area into the first worksheet row whose unit id matches
        /// its ID, ignoring case. The value goes into the first column from B rightwards whose
        /// value is not above zero, so several locations of one ID fill B, C, D in turn. The
        /// drawing's file name and folder go into L and M of that row. Nothing is cleared first, so
        /// a second run places its areas after the ones already there.
        /// </summary>
        public static void SaudiExportProcess(
            string pstrFileName,
            string pstrWorkSheetName,
            string pstrXLSColumnUnitId,
            int pintExcelRowFirst,
            int pintExcelRowLast,
            ref int pintTotalAttributesProcessed,
            ref int pintTotalBlocksProcessed,
            bool pblnSqMetresConvert
            )
        {
            Cursor.Current = Cursors.WaitCursor;

            var blnDebug = PropertySets.ExcelDataOptionsProps.DisplayDebugMessages;
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;

            // DWGPREFIX is the drawing's folder and DWGNAME its file name; both are written to the
            // matched row.
            string strDwgPrefix = AcApp.GetSystemVariable("DWGPREFIX") as string;
            string strDwgName = AcApp.GetSystemVariable("DWGNAME") as string;

            string strFilePath = Path.Combine(strDwgPrefix, strDwgName);
            string strFileName = Path.GetFileNameWithoutExtension(strDwgName);

            string lstrDWGFileName = db.Filename;
            bool blnIsFormula = false;

            // Get XData for all entities
            var psr = SelectionTools.SelectEntitiesWithXdata( "LWPOLYLINE", "RTI_KrookiId");
            // Returns early, restoring the cursor itself, when the drawing has no tagged
            // polylines.
            if (psr.Value == null)
            {
                ed.WriteMessage("\nNo entities with RTI_KrookiId found.");
                Cursor.Current = Cursors.Default;
                return;
            }
            ObjectId[] obj = psr.Value.GetObjectIds();
            if (blnDebug)
            {
                MessageBox.Show("selSet.GetObjectIds.Length: " + obj.Length.ToString() + " | selSet.GetObjectIds.Count(): " + obj.Count());
            }

            try
            {
                // Create a list with a initial capacity as obj.Length
                //------------------------------------------------------
                var listKrooki = new List<KrookiObjectArea>(obj.Length);
                //------------------------------------------------------
                foreach (ObjectId item in obj)
                {
                    KrookiObjectArea newKOA = new KrookiObjectArea();
                    newKOA.ObjectId = item;
                    newKOA.KrookiId = XDataTools.getXDataValue(item, "RTI_KrookiId");
                    newKOA.KrookiArea = PolylineTools.GetPolylineArea(item, true);
                    newKOA.KrookiCentroid = PolylineTools.GetPolylineCentroid(item);
                    listKrooki.Add(newKOA);
                    pintTotalBlocksProcessed = pintTotalBlocksProcessed + 1;
                }

                // Sort List
                var listKrookiSorted = listKrooki.OrderBy(o => o.KrookiId).ToList();

                string lstrKrookiData = string.Empty;
                if (blnDebug)
                {
                    MessageBox.Show("listKrookiData.Count(): " + listKrookiSorted.Count().ToString());
                }

                var listRowIndex = new List<int>(pintExcelRowLast - pintExcelRowFirst + 1);
                for (int iRow = pintExcelRowFirst; iRow <= pintExcelRowLast; iRow++)
                {
                    listRowIndex.Add(iRow);
                }
                if (blnDebug)
                {
                    MessageBox.Show("listRowIndex.Count(): " + listRowIndex.Count().ToString());
                } 


                // Main Loop through Krooki List
                for (int i = 0; i < listKrookiSorted.Count; i++)
                {
                    KrookiObjectArea koa = new KrookiObjectArea();
                    koa = listKrookiSorted[i];

                    string lstrKrookiIdName = koa.KrookiId.GetStringBeforeAfter( "|",  true);
                    string lstrKrookiIdLocation = koa.KrookiId.GetStringBeforeAfter("|", false);

                    double ldblKrookiAreaConverted = koa.KrookiArea;

                    // If after Area convert user checked.
                    if (pblnSqMetresConvert)
                    {
                        // Same conversion as the apartment export: 25,000,000 square units becomes
                        // 25 square metres.
                        ldblKrookiAreaConverted = koa.KrookiArea / 1000000;
                    }

                    lstrKrookiData = lstrKrookiData + Environment.NewLine + "i: " + i.ToString() + " | lstrKrookiId: " + lstrKrookiIdName + " | lstrKrookiIdLocation: " + lstrKrookiIdLocation;

                    if (blnDebug)
                    {
                        MessageBox.Show("ldblKrookiAreaConverted: " + ldblKrookiAreaConverted.ToString(), "Error");
                    }

                    for (int iRow = pintExcelRowFirst; iRow <= pintExcelRowLast; iRow++)
                    {
                        string lstrCellAddress = pstrXLSColumnUnitId + iRow.ToString();
                        string lstrCellValue = ExcelTools.GetCellValue(pstrFileName, pstrWorkSheetName, lstrCellAddress, true, out blnIsFormula);

                        if ((lstrCellValue != string.Empty) && (lstrCellValue.ToUpper() == lstrKrookiIdName.ToUpper()))
                        {

                            if (blnDebug)
                            {
                                MessageBox.Show("lstrCellAddress: " + lstrCellAddress + ", lstrCellValue: " + lstrCellValue, "Error");
                            }

                            // Find the first area column, starting at B, that holds no area yet
                            string lstrPlotAreaColumn = "B"; //Plot area
                            string lstrPlotAreaCellAddress = lstrPlotAreaColumn + iRow.ToString();
                            if (blnDebug)
                            {
                                MessageBox.Show("lstrCellAddressSaudiUnitId 1: " + lstrPlotAreaCellAddress, "Error");
                            }
                            string lstrPlotArea = ExcelTools.GetCellValue(pstrFileName, pstrWorkSheetName, lstrPlotAreaCellAddress, true, out blnIsFormula);
                            if (blnDebug)
                            {
                                MessageBox.Show("lstrCellValueSaudiArea 1: " + lstrPlotArea, "Error");
                            }

                            double ldblPlotArea = StringTools.StringToDouble(lstrPlotArea, 0.0);
                            if (blnDebug)
                            {
                                MessageBox.Show("ldblCellValueSaudiArea 2: " + ldblPlotArea.ToString(), "Error");
                            }
                            // Walks right while the cell parses to a positive number, so with
                            // B=500, C=320 and D empty the area goes into D.
                            while (ldblPlotArea > 0)
                            {
                                lstrPlotAreaColumn = ExcelTools.IncrementXLColumnName(lstrPlotAreaColumn);
                                lstrPlotAreaCellAddress = lstrPlotAreaColumn + iRow.ToString();
                                lstrPlotArea = ExcelTools.GetCellValue(pstrFileName, pstrWorkSheetName, lstrPlotAreaCellAddress, true, out blnIsFormula);
                                ldblPlotArea = StringTools.StringToDouble(lstrPlotArea, 0.0);
                            }

                            ExcelTools.PutCellValue(pstrFileName, pstrWorkSheetName, lstrPlotAreaColumn, iRow, ldblKrookiAreaConverted.ToString(), true);

                            //---------------------------------------------------

                            ExcelTools.PutCellValue(pstrFileName, pstrWorkSheetName, "L", iRow, strDwgName, false);
                            // The file name and folder are rewritten on every match, so the last
                            // polyline written to a row leaves its drawing's values there.
                            ExcelTools.PutCellValue(pstrFileName, pstrWorkSheetName, "M", iRow, strDwgPrefix, false);

                            //---------------------------------------------------

                            pintTotalAttributesProcessed = pintTotalAttributesProcessed + 1;
                            // This break leaves the row loop, so only the first matching row is
                            // written for each polyline.
                            break;
                        }//----
                    }
                }

                if (blnDebug)
                {
                    MessageBox.Show("listKrookiData[i]: " + lstrKrookiData);
                }

            }
            //-------------------------------------------------------------
            catch (Autodesk.AutoCAD.Runtime.Exception Ex)
            {
                MessageBox.Show(UtilityLibrary.ErrorMessage(Ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), lstrDWGFileName), "Error");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            //-------------------------------------------------------------
        }
        /// <summary>
        /// Appends one new row per tagged polyline instead of matching existing rows: the ID in A,
        /// the area in B, the drawing name in D and the folder in E. The free row is found by
        /// scanning the pstrXLSColumnUnitId column down from row 1 to its first empty cell.
        /// </summary>
        public static void SaudiExportProcess(
            string pstrXLSFileName,
            string pstrXLSWorkSheetName,
            string pstrXLSColumnUnitId,
            int pintExcelRowFirst,
            int pintExcelRowLast,
            ref int pintTotalAttributesProcessed,
            ref int pintTotalBlocksProcessed,
            bool pblnSqMetresConvert,
            bool pblnAppendNewRows
            )
        {
            Cursor.Current = Cursors.WaitCursor;

            var blnDebug = PropertySets.ExcelDataOptionsProps.DisplayDebugMessages;
            Autodesk.AutoCAD.ApplicationServices.Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;

            string strDwgPrefix = AcApp.GetSystemVariable("DWGPREFIX") as string;
            string strDwgName = AcApp.GetSystemVariable("DWGNAME") as string;

            string strFilePath = Path.Combine(strDwgPrefix, strDwgName);
            string strFileName = Path.GetFileNameWithoutExtension(strDwgName);

            string lstrDWGFileName = db.Filename;
            bool blnIsFormula = false;

            // Fixed output columns for the appended rows; they do not depend on any parameter.
            string lstrColUnitId = "A";
            string lstrColKrookiID = "B";
            string lstrColFileName = "D";
            string lstrColProjectID = "E";


            // Get XData for all entities
            var psr = SelectionTools.SelectEntitiesWithXdata( "LWPOLYLINE", "RTI_KrookiId");
            ObjectId[] obj = psr.Value.GetObjectIds();
            if (blnDebug)
            {
                MessageBox.Show("selSet.GetObjectIds.Length: " + obj.Length.ToString() + " | selSet.GetObjectIds.Count(): " + obj.Count());
            }

            try
            {
                // Create a list with a initial capacity as obj.Length
                //------------------------------------------------------
                var listKrooki = new List<KrookiObjectArea>(obj.Length);
                //------------------------------------------------------
                foreach (ObjectId item in obj)
                {
                    KrookiObjectArea newKOA = new KrookiObjectArea();
                    newKOA.ObjectId = item;
                    newKOA.KrookiId = XDataTools.getXDataValue(item, "RTI_KrookiId");
                    newKOA.KrookiArea = PolylineTools.GetPolylineArea(item, true);
                    newKOA.KrookiCentroid = PolylineTools.GetPolylineCentroid(item);
                    listKrooki.Add(newKOA);
                    // As in the other exports, the block counter here counts polylines read from
                    // the drawing.
                    pintTotalBlocksProcessed = pintTotalBlocksProcessed + 1;
                }

                // Sort List
                var listKrookiSorted = listKrooki.OrderBy(o => o.KrookiId).ToList();

                string lstrKrookiData = string.Empty;
                if (blnDebug)
                {
                    MessageBox.Show("listKrookiData.Count(): " + listKrookiSorted.Count().ToString());
                }

                var listRowIndex = new List<int>(pintExcelRowLast - pintExcelRowFirst + 1);
                for (int iRow = pintExcelRowFirst; iRow <= pintExcelRowLast; iRow++)
                {
                    listRowIndex.Add(iRow);
                }
                if (blnDebug)
                {
                    MessageBox.Show("listRowIndex.Count(): " + listRowIndex.Count().ToString());
                } 


                // Main Loop through Krooki List
                for (int i = 0; i < listKrookiSorted.Count; i++)
                {
                    KrookiObjectArea koa = new KrookiObjectArea();
                    koa = listKrookiSorted[i];

                    string lstrKrookiIdName = koa.KrookiId.GetStringBeforeAfter( "|",  true);
                    string lstrKrookiIdLocation = koa.KrookiId.GetStringBeforeAfter("|", false);

                    double ldblKrookiAreaConverted = koa.KrookiArea;

                    // If after Area convert user checked.
                    if (pblnSqMetresConvert)
                    {
                        ldblKrookiAreaConverted = koa.KrookiArea / 1000000;
                    }

                    lstrKrookiData = lstrKrookiData + Environment.NewLine + "i: " + i.ToString() + " | lstrKrookiId: " + lstrKrookiIdName + " | lstrKrookiIdLocation: " + lstrKrookiIdLocation;

                    if (blnDebug)
                    {
                        MessageBox.Show("ldblKrookiAreaConverted: " + ldblKrookiAreaConverted.ToString(), "Error");
                    }


                    // write each row 1 by 1
                    int RowNumber = 1;

                    string lstrCelladdress = pstrXLSColumnUnitId + RowNumber;

                    string lstrCellValue= ExcelTools.GetCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrCelladdress, true, out blnIsFormula);

                    //Keep looping until an empty row is found
                    while (lstrCellValue != string.Empty)
                    {
                        // Each polyline restarts the scan at row 1, and the first empty cell ends
                        // it, so filled rows 1 to n cost n+1 reads and any gap in the column stops
                        // the scan there.
                        RowNumber++;

                        lstrCelladdress = pstrXLSColumnUnitId + RowNumber.ToString();
                        lstrCellValue = ExcelTools.GetCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrCelladdress, true, out blnIsFormula);
                    }

                    // Writing the ID in column A makes this row non-empty there, so the next
                    // polyline's scan passes over it only when A is also the scanned unit id
                    // column.
                    ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrColUnitId, RowNumber, lstrKrookiIdName, false);
                    ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrColKrookiID, RowNumber, ldblKrookiAreaConverted.ToString(), true);
                    ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrColFileName, RowNumber, strDwgName, false);
                    ExcelTools.PutCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrColProjectID, RowNumber, strDwgPrefix, false);


                    // One attribute is counted per appended row, whatever the cell writes did.
                    pintTotalAttributesProcessed = pintTotalAttributesProcessed + 1;

                    if (blnDebug)
                    {
                        MessageBox.Show("listKrookiData[i]: " + lstrKrookiData);
                    }

                }
            }
            //-------------------------------------------------------------
            catch (Autodesk.AutoCAD.Runtime.Exception Ex)
            {
                MessageBox.Show(UtilityLibrary.ErrorMessage(Ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), lstrDWGFileName), "Error");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            //-------------------------------------------------------------
        }

        /// <summary>
        /// Lets the user pick a viewport, then any number of paper-space points. Each point is
        /// converted to model space through that viewport, marked with an RTI_SiteCoordMarker block
        /// carrying its number, northing and easting, and added to the returned list. Numbering
        /// starts at pintStartValue and rises by one per point, so a start of 5 with three picks
        /// gives 5, 6 and 7.
        /// </summary>
        public static List<KrookiCoords> MarkCoords(int pintStartValue)
        {

            Point3d location1; //--- Local Value
            location1 = new Point3d();
            Point3d location2;
            location2 = new Point3d();

            var ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            var db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

            int i = pintStartValue;
            var ListKrookiCoords = new List<KrookiCoords>();

            var opt1 = new Autodesk.AutoCAD.EditorInput.PromptEntityOptions("\nSelect a viewport: ");
            opt1.SetRejectMessage("Object non valide.");


            var res1 = ed.GetEntity(opt1);

            // A cancelled selection returns null, not an empty list; once the selection succeeds,
            // the braced block after this line always runs.
            if (res1.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK) return null;
            {

                var opt2 = new Autodesk.AutoCAD.EditorInput.PromptPointOptions("\nPick point: ");
                // AllowNone lets the user end the point loop with Enter without picking a point.
                opt2.AllowNone = true;

                var tr = db.TransactionManager.StartTransaction();
                using (tr)
                {
                    var id1 = res1.ObjectId;
                    var id3 = ObjectId.Null;

                    var ent2 = tr.GetObject(id1, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;
                    // A rectangular viewport is used directly; a picked polyline is treated as a
                    // clip boundary and mapped to the non-rectangular viewport it clips, and any
                    // other entity leaves id3 null.
                    if (ent2.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Viewport))
                    {
                        id3 = id1;
                    }
                    else
                    {
                        if (ent2.GetType() == typeof(Autodesk.AutoCAD.DatabaseServices.Polyline))
                        {
                            id3 = Autodesk.AutoCAD.DatabaseServices.LayoutManager.Current.GetNonRectangularViewportIdFromClipId(id1);
                        }
                    }

                    // An invalid pick returns null before any marker is placed, and the using
                    // block disposes the transaction without a commit.
                    if (id3 == ObjectId.Null)
                    {
                        ed.WriteMessage("\nObject non valide.");
                        return null;
                    }
                    var vp = tr.GetObject(id3, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Viewport;

                    while (true)
                    {
                        Autodesk.AutoCAD.EditorInput.PromptPointResult res2 = ed.GetPoint(opt2);

                        if (res2.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                        {
                            // The picked paper-space point positions the marker, while the
                            // converted model-space point supplies the attribute values, with Y as
                            // the northing and X as the easting.
                            location2 = res2.Value;

                            //---- PAPER SPACE TO MODEL SPACE
                            location1 = ViewportTools.GetPointMSFromPS(vp, location2);
                            //----
                            BlockTools.InsertBlockSiteCoord( "RTI_SiteCoordMarker", location2,
                                                            "COORD_NUM", i.ToString(),
                                                            "COORD_NORTHING", location1.Y.ToString(),
                                                            "COORD_EASTING", location1.X.ToString());

                            var koa = new KrookiCoords();
                            koa.KrookiCoordNum = i;
                            koa.KrookiCoordNorthing = location1.Y;
                            koa.KrookiCoordEasting = location1.X;

                            ListKrookiCoords.Add(koa);
                            i = i + 1;

                            continue;
                        }
                        // Any non-OK result, such as Enter or Esc, ends picking, and the markers
                        // already placed are committed below.
                        break;
                    }
                    tr.Commit();
                }
            }

            // If the user ends straight away without picking a point, the list comes back empty
            // rather than null.
            return ListKrookiCoords;

        }
    }

}
