/*
 * Exposes a flat set of static entry points, each of which runs one drawing operation in AutoCAD
 * by calling a tool class in the same namespace. Most wrappers set the Windows Forms wait cursor,
 * make a single call, restore the default cursor and return true whatever the call did.
 * exportSpaceFrameXML, createSpaceFrame and SortAllLayouts instead return the boolean that their
 * tool reports. A few methods do their own work: three set system variables through the AutoCAD
 * Application, and two open a transaction on the active document, call helpers inside it and
 * commit. The class holds no state, so its methods can be called in any order.
 */
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// AutoCAD Functions.
    /// </summary>
    public class AutoCADFunctions
    {
        /// <summary>
        /// Create test Custom UI.
        /// </summary>
        /// <param name="pstrCUIxName">Cust UI Name.</param>
        public static bool DoCreateTestCUIx(string pstrCUIxName)
        {
            // Cursor.Current changes the Windows Forms cursor right away. The tool call between
            // the two cursor lines runs synchronously, so the wait cursor stays visible for its
            // whole run.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // No try/finally surrounds the call. If it throws, the exception propagates and the
            // cursor reset below is skipped, and the same holds for every cursor-wrapped method in
            // this class.
            CUIxTools.CreateCUIxTest(pstrCUIxName);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            // The true returned here only shows that the call returned without throwing. It
            // carries nothing about what the tool achieved.
            return true;
        }

        /// <summary>
        /// Blocks VS Layers.
        /// </summary>
        public static bool setBlockNestedLayers()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            BlockTools.ChangeNestedLayer();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Block Nested Colours to ByBlock (= 0).
        /// </summary>
        public static bool setBlockNestedColours()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            BlockTools.ChangeNestedColor();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Block Nested Colours to ByBlock (= 0) - Block Only (no Layout).
        /// </summary>
        public static bool setBlockNestedColoursAll()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            BlockTools.ChangeNestedColorBlock();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Block Nested Colours to Colour - Block Only (no Layout).
        /// </summary>
        public static bool setBlockNestedColoursAll(short pshtColourIndex)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // This overload of setBlockNestedColoursAll forwards a colour index instead of calling
            // the parameterless tool. The short is passed unchanged, with no range check here.
            BlockTools.ChangeNestedColorBlock(pshtColourIndex);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Explode Nested Blocks - Block Only (no Layout).
        /// </summary>
        public static bool setExplodeNestedBlocks()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            BlockTools.ExplodeNestedBlocks();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Block Nested Colours to Colour - Block Only (no Layout).
        /// </summary>
        public static bool setBlockNestedColoursDeep(short pshtColourIndex)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The only difference from setBlockNestedColoursAll(short) is that this calls
            // ChangeNestedColorBlockDeep. The colour index is forwarded unchanged.
            BlockTools.ChangeNestedColorBlockDeep(pshtColourIndex);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Delete Xdata with Given App Name.
        /// </summary>
        public static bool setDeleteXData(string pstrXDataAppName)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The application name is forwarded as given, with no null or empty check in this
            // method.
            XDataTools.deleteXData(pstrXDataAppName);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Takes no input and calls XDataTools.getXData under the wait cursor. Nothing the call
        /// produces is passed back; the method returns true once the call completes.
        /// </summary>
        public static bool getGetXData()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            XDataTools.getXData();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Save the current Layer State.
        /// </summary>
        /// <param name="pstrLayerStateName">Layer State Name.</param>
        public static bool SaveLayerState(string pstrLayerStateName)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Takes the same kind of layer-state name as setLayerState, which calls the matching
            // SetLayerStateAllProps.
            LayerTools.SaveLayerStateAllProps(pstrLayerStateName);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Layer State.
        /// </summary>
        /// <param name="pstrLayerStateName">Layer State Name.</param>
        public static bool setLayerState(string pstrLayerStateName)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            LayerTools.SetLayerStateAllProps(pstrLayerStateName);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Layer Properties.
        /// </summary>
        public static bool setLayerProperties()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            LayerTools.LayerResetAll();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Viewports Frame Scale to Current Modelspace Scale.
        /// </summary>
        public static bool setVPFrameScaleToModelSpace()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            ViewportTools.Viewport2ModelspaceAll();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Viewport Lock All.
        /// </summary>
        public static bool setVPLockAll()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // VPLockAll takes the lock flag. setVPUnlockAll below calls it with false, so these
            // two wrappers differ only in that argument.
            ViewportTools.VPLockAll(true);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Viewport Unlock All.
        /// </summary>
        public static bool setVPUnlockAll()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            ViewportTools.VPLockAll(false);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set to Model Space Tilemode.
        /// </summary>
        public static bool setToModelSpaceTileMode()
        {
            // TILEMODE set to 1 switches the drawing to the Model tab. The system variable is set
            // directly, with no cursor change or transaction.
            Application.SetSystemVariable("TILEMODE", 1);
            return true;
        }

        /// <summary>
        /// Set OSMODE 0.
        /// </summary>
        public static bool setOSModeOff()
        {
            // OSMODE 0 clears every running object-snap bit, turning running snaps off.
            Application.SetSystemVariable("OSMODE", 0);
            return true;
        }

        /// <summary>
        /// Set OSMODE 95.
        /// </summary>
        public static bool setOSModeOn()
        {
            // OSMODE is a sum of object-snap bit flags. This fixed nonzero value replaces the
            // user's current snap set rather than adding to it.
            Application.SetSystemVariable("OSMODE", 95);
            return true;
        }

        /// <summary>
        /// Set UCS to World.
        /// </summary>
        public static bool setUCSWorld()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            UCSTools.UCS2World();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Regen on.
        /// </summary>
        public static bool setRegenAuto()
        {
            // RegenAuto receives true, and no wait cursor is shown around this call.
            AutoCADUtilities.RegenAuto(true);
            return true;
        }

        /// <summary>
        /// Calls LayerTools.LayerRevitMake under the wait cursor and returns true. It passes no
        /// arguments, so whatever layer set that call works with comes from inside the tool.
        /// </summary>
        public static bool createLayersRevit()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            LayerTools.LayerRevitMake();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Images Detached.
        /// </summary>
        public static bool setImagesDetached()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            Toolkit.ImageTools.RasterRemoveAll();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Bind Xrefs.
        /// </summary>
        public static bool setXrefBind()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            XrefTools.XrefBindAll();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Delete Layouts 2-End.
        /// </summary>
        public static bool setDeleteLayouts()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            LayoutTools.EraseAllLayouts();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set To Zoom Extents.
        /// </summary>
        public static bool setToZoomExtents()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            ZoomTools.ZoomExtents();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set To Zoom Extents All.
        /// </summary>
        public static bool setToZoomExtentsAll()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // ZoomExtentsAll receives false. setToZoomExtents above calls the separate
            // ZoomExtents, which takes no argument.
            ZoomTools.ZoomExtentsAll(false);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Get Origin/WCS Point.
        /// </summary>
        public static bool getOriginLocation()
        {
            return true;
        }

        public static bool getDrawingExtents()
        {
            return true;
        }

        /// <summary>
        /// Explode Blocks Deep.
        /// </summary>
        public static bool setExplodeAllBlocksDeep()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            ExplodeTools.superBurstAll();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Explode Tables.
        /// </summary>
        public static bool setExplodeAllTables()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // ACAD_TABLE is the DXF type name of table entities. ExplodeObjectAll receives the
            // type as a string, as in the explode wrappers that follow.
            ExplodeTools.ExplodeObjectAll("ACAD_TABLE");

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Explode Polylines.
        /// </summary>
        public static bool setExplodeAllPolylines()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Two DXF type names are joined with a comma in one string, so lightweight and
            // old-style polylines are handed over in a single call.
            ExplodeTools.ExplodeObjectAll("LWPOLYLINE,POLYLINE");

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Explode MTEXT.
        /// </summary>
        public static bool setExplodeAllMtext()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            ExplodeTools.ExplodeObjectAll("MTEXT");

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Explode Dimensions.
        /// </summary>
        public static bool setExplodeAllDimensions()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            ExplodeTools.ExplodeObjectAll("DIMENSION");

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Explode Leaders.
        /// </summary>
        public static bool setExplodeAllLeaders()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // This string also names two types, MULTILEADER and LEADER, in one comma-separated
            // call.
            ExplodeTools.ExplodeObjectAll("MULTILEADER,LEADER");

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Explode Blocks.
        /// </summary>
        public static bool setExplodeAllBlocks()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // INSERT is the DXF type name of block references, so the target is placed inserts
            // rather than block definitions.
            ExplodeTools.ExplodeObjectAll("INSERT");

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Explode Groups.
        /// </summary>
        public static bool setExplodeAllGroups()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Groups are dictionary objects rather than an entity type. They therefore go through
            // the separate ExplodeGroups instead of a DXF type string.
            ExplodeTools.ExplodeGroups();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Erase Points.
        /// </summary>
        public static bool setErasePoints()
        {
            // If no drawing is open, MdiActiveDocument is null, and the next line throws before
            // the cursor changes.
            Document MdiActiveDocument = Application.DocumentManager.MdiActiveDocument;

            Database Database = MdiActiveDocument.Database;

            Editor editor = MdiActiveDocument.Editor;

            string strMessage = string.Empty;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Erasures made through this transaction stay pending until Commit. If
            // eraseEntitiesByType throws, disposing the transaction at the end of the using block
            // aborts them and the drawing is left unchanged.
            using (Transaction transaction = MdiActiveDocument.TransactionManager.StartTransaction())
            {

                // Erases every POINT entity.
                Toolkit.SelectionTools.eraseEntitiesByType(Database, transaction, editor, "POINT", "*", true);

                // Commit has to run inside the using block. If it is skipped, disposal rolls back
                // every erase made above.
                transaction.Commit();
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            editor.WriteMessage(strMessage);

            return true;
        }

        /// <summary>
        /// Set Object Colour Bylayer Revit CTB File.
        /// </summary>
        public static bool setObjectColourToRevitLayer(string pstrCTBFileName)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            LayerTools.ObjectColourToRevitLayer(pstrCTBFileName);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Object Properties ByLayer.
        /// </summary>
        public static bool setObjectPropsByLayer()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            LayerTools.ObjectPropsByLayer();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set Purge All.
        /// </summary>
        public static bool SetPurgeAll()
        {
            Document document = Application.DocumentManager.MdiActiveDocument;

            Database database = document.Database;

            Editor editor = document.Editor;

            string strMessage = string.Empty;

            // Unlike most wrappers, this one shows no wait cursor. Both purge steps share this one
            // transaction, so they commit together below, or are both rolled back on disposal if
            // either throws.
            using (Transaction transaction = document.TransactionManager.StartTransaction())
            {

                // strMessage is passed by reference so PurgeDgnLinetypes can fill in the text that
                // is later written to the command line.
                string strPurgeDGNResult = Toolkit.PurgeDGNTools.PurgeDgnLinetypes(database, transaction, ref strMessage);

                // Runs after the DGN linetype step inside the same transaction, so it works on the
                // database with that step's uncommitted changes already applied. Both true flags
                // are forwarded as they are.
                string strPurgeResult = Toolkit.PurgeTools.PurgeAllMaster(database, transaction, true, true);

                transaction.Commit();
            }

            // The message is written after the commit, so it appears only if both purge calls
            // returned without throwing.
            editor.WriteMessage(strMessage);

            return true;
        }

        /// <summary>
        /// Get Small Stuff.
        /// </summary>
        public static bool GetSmallStuff(double pdblMinimumSize, double pdblMinimumAngle, bool pblnDeleteSmallStuff, bool pblnMarkSmallStuff, bool pblnMarkZeroStuff, double pdblMarkerRadiusSmall, double pdblMarkerRadiusZero, bool pblnFixNonOrthoLines)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // All eight arguments are forwarded by position in the same order as this signature.
            // Any parameter that is added or reordered must be matched in getSmallStuffAll.
            SmallStuffTools.getSmallStuffAll(pdblMinimumSize, pdblMinimumAngle, pblnDeleteSmallStuff, pblnMarkSmallStuff, pblnMarkZeroStuff, pdblMarkerRadiusSmall, pdblMarkerRadiusZero, pblnFixNonOrthoLines);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set 3D to 2D.
        /// </summary>
        public static bool Set3D2D()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            Flatten3D2D.set3D2DAll();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set All TextStyles to Font File.
        /// </summary>
        public static bool SetTextStyleFont(string pstrFontFileName)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            TextTools.ChangeTextStyleFontAll(pstrFontFileName);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set All TextStyles to Font File.
        /// </summary>
        public static bool SetTextStyleFontReplace(string pstrFontFileNameOld, string pstrFontFileNameNew)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The old and new font file names are forwarded in that order. Swapping them reverses
            // the direction of the replacement.
            TextTools.ChangeTextStyleFontReplace(pstrFontFileNameOld, pstrFontFileNameNew);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Strip MTEXT Formatting.
        /// </summary>
        public static bool SetMTextFormatStrip()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            TextTools.StripMTextFormattingAll();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set MTEXT to upper case.
        /// </summary>
        public static bool SetMTextCaseUpper()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // ChangeCase takes one flag. SetMTextCaseLower below passes false, so the two wrappers
            // differ only in that argument.
            TextTools.ChangeCase(true);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Set MTEXT to lower case.
        /// </summary>
        public static bool SetMTextCaseLower()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            TextTools.ChangeCase(false);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Erxplode Entities.
        /// </summary>
        public static bool SetExplodeEntities()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // ExplodeEntities lives in TextTools rather than ExplodeTools, so this wrapper does
            // not go through ExplodeObjectAll.
            TextTools.ExplodeEntities();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Add Area Fields in MTEXT Entities.
        /// </summary>
        public static bool GetAddAreaField()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            PolylineTools.AddAreaField();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Add Vertex IDs.
        /// </summary>
        public static bool GetPolylineVertexID()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            PolylineTools.IDPolylineVertices();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Analyse Xref Graph.
        /// </summary>
        public static bool getXrefGraph()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // XrefTools has two separate graph entry points: AnalyseXRefGraphMethod here and
            // XrefGraph in getXrefGraphII below.
            XrefTools.AnalyseXRefGraphMethod();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Xref Graph.
        /// </summary>
        public static bool getXrefGraphII()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            XrefTools.XrefGraph();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Export Blocks.
        /// </summary>
        public static bool setExportAllBlocks()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            BlockTools.ExportAllBlocks();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Export Paper Space Layouts To DWG.
        /// </summary>
        public static bool setExportLayouts2Dwg()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // This export goes through LayoutExportCommands rather than LayoutTools.
            LayoutExportCommands.ExportLayouts2TT();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Split Layouts to Drawings.
        /// </summary>
        /// <param name="pDb">Database.</param>
        public static bool setSplitLayouts2Dwgs(Database pDb)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // This is the only wrapper here that receives a database from its caller. pDb is
            // forwarded unchanged, with no null check in this method.
            LayoutTools.SplitLayouts2Dwgs(pDb);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Krooki Zoom To Duplicates.
        /// </summary>
        public static bool setToKrookiZoomDupes(PromptSelectionResult psr)
        {
            // No wait cursor is shown. The caller's selection result is forwarded unchanged, and
            // its Status is not checked in this method.
            KrookiTools.ZoomHighlightDupePolygons(psr);

            return true;
        }

        /// <summary>
        /// Krooki Set Poly Props.
        /// </summary>
        public static bool setKrookiProps(bool pblnApartments)
        {
            // The apartments flag is forwarded unchanged, with no cursor change.
            KrookiTools.SetKrookiData(pblnApartments);

            return true;
        }

        /// <summary>
        /// Krooki Polygons to Layers.
        /// </summary>
        public static bool setKrookiPolyLayerHatch(PromptSelectionResult psr)
        {
            KrookiTools.PolygonsLayerHatch(psr);

            return true;
        }

        /// <summary>
        /// Set Krooki Layouts.
        /// </summary>
        /// <param name="psr">Selection Collection.</param>
        /// <returns>success.</returns>
        public static bool SetKrookiLayouts(PromptSelectionResult psr)
        {
            // The four steps run in a fixed order, and each is followed by a modal
            // MessageBox.Show. That box blocks until the user dismisses it, so the next step
            // starts only after the user acknowledges the previous one.
            KrookiTools.MakeKrookiLayouts(psr);
            MessageBox.Show("KrookiTools.makeKrookiLayouts: DONE");

            // This runs only after MakeKrookiLayouts has returned, so any layouts that call added
            // already exist here.
            LayoutTools.ActivateAllLayouts();
            MessageBox.Show("LayoutTools.activateAllLayouts: DONE");

            LayoutTools.SetLayoutOrder(true);
            MessageBox.Show("LayoutTools.setLayoutOrder: DONE");

            // The title block name is read from PropertySets.ExcelDataOptionsProps at call time.
            // The second argument is the fixed string 21_PLOTNUM.
            BlockTools.EditLayoutAttributes(PropertySets.ExcelDataOptionsProps.KrookiTitleBlockName, "21_PLOTNUM");
            MessageBox.Show("LayoutTools.EditAttEachLayoutName: DONE");

            return true;
        }

        /// <summary>
        /// Calls SolidsTools.createMobiusStrip under the wait cursor, with no inputs, and returns
        /// true.
        /// </summary>
        public static bool setMobiusStrip()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            SolidsTools.createMobiusStrip();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }

        /// <summary>
        /// Export Space Frame XML.
        /// </summary>
        public static bool exportSpaceFrameXML()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // SpaceFrameExportXML is an instance method, so a SpaceFrameTools object is created
            // just for this call. createSpaceFrame below uses a static method instead.
            Toolkit.SpaceFrameTools sfTools = new Toolkit.SpaceFrameTools();

            // The export result is kept and returned after the cursor is reset, unlike the
            // wrappers that always return true.
            bool blnSpaceFrameExport = sfTools.SpaceFrameExportXML();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return blnSpaceFrameExport;
        }

        /// <summary>
        /// Create Space Frame.
        /// </summary>
        public static bool createSpaceFrame()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The tool's boolean is passed back to the caller rather than replaced with true.
            bool blnSpaceFrameCreate = Toolkit.SpaceFrameTools.SpaceFrameFromLines();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return blnSpaceFrameCreate;
        }

        /// <summary>
        /// Sort Layouts.
        /// </summary>
        /// <returns>blnSort.</returns>
        public static bool SortAllLayouts()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // SortLayoutsByName reports its own outcome, which becomes this method's return value.
            bool blnSort = LayoutTools.SortLayoutsByName();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return blnSort;
        }

        /// <summary>
        /// Rename Layouts.
        /// </summary>
        /// <param name="pstrSearchFor">Old Str.</param>
        /// <param name="pstrReplaceWith">New Str.</param>
        /// <returns>Boolean: Success.</returns>
        public static bool SetLayoutsRename(string pstrSearchFor, string pstrReplaceWith)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The search and replacement strings are forwarded in that order. This method returns
            // true whatever RenameAllLayouts does.
            LayoutTools.RenameAllLayouts(pstrSearchFor, pstrReplaceWith);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            return true;
        }
    }
}
