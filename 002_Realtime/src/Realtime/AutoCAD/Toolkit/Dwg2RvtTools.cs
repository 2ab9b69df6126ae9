using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// The DWG-to-Revit clean-up behind -RTADR, RTADR and DDRTADR: the options come from the
    /// command line or from CleanupOptionsForm, and AutoCAD_QAProcess runs the single-purpose
    /// steps of the other commands in turn on the active drawing.
    /// </summary>
    public class Dwg2RvtTools
    {
        /// <summary>
        /// Asks each option on the command line, offering the incoming value as the default
        /// (Enter keeps it). Cancelling any prompt empties the CTB file name, which stops the
        /// process that follows.
        /// </summary>
        public static void getCommandLineInput(ref string pstrCTBFileName,
                                               ref double pdblMinimumSize,
                                               ref double pdblMinimumAngle,
                                               ref bool pblnDeleteSmallStuff,
                                               ref bool pblnMarkSmallStuff,
                                               ref bool pblnMarkZeroStuff,
                                               ref bool pblnSkipRevitLayers,
                                               ref double pdblMarkerRadiusSmall,
                                               ref double pdblMarkerRadiusZero,
                                               ref bool pblnUpdateList,
                                               ref bool pblnMarkVPFrameScale)
        {
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            string lstrCTBFileName = pstrCTBFileName;
            if (lstrCTBFileName == string.Empty) lstrCTBFileName = Properties.Settings.Default.LastUsedCTBFileName;

            PromptStringOptions pso = new PromptStringOptions("\nCTB file name: ");
            pso.AllowSpaces = true;
            pso.DefaultValue = lstrCTBFileName;
            pso.UseDefaultValue = lstrCTBFileName != string.Empty;
            PromptResult pr = ed.GetString(pso);
            bool lblnOK = pr.Status == PromptStatus.OK;
            if (lblnOK && pr.StringResult != string.Empty) lstrCTBFileName = pr.StringResult;

            lblnOK = lblnOK && GetDouble(ed, "\nMinimum object size: ", ref pdblMinimumSize);
            lblnOK = lblnOK && GetDouble(ed, "\nMinimum line angle: ", ref pdblMinimumAngle);
            lblnOK = lblnOK && GetYesNo(ed, "\nDelete minimum size objects?", ref pblnDeleteSmallStuff);
            lblnOK = lblnOK && GetYesNo(ed, "\nMark minimum size objects?", ref pblnMarkSmallStuff);
            lblnOK = lblnOK && GetYesNo(ed, "\nMark deleted zero size objects?", ref pblnMarkZeroStuff);
            lblnOK = lblnOK && GetYesNo(ed, "\nSkip Revit layer make?", ref pblnSkipRevitLayers);
            lblnOK = lblnOK && GetDouble(ed, "\nMarker circle radius (small): ", ref pdblMarkerRadiusSmall);
            lblnOK = lblnOK && GetDouble(ed, "\nMarker circle radius (zero): ", ref pdblMarkerRadiusZero);
            lblnOK = lblnOK && GetYesNo(ed, "\nUpdate list?", ref pblnUpdateList);
            lblnOK = lblnOK && GetYesNo(ed, "\nMark viewport frame/scale in modelspace?", ref pblnMarkVPFrameScale);

            pstrCTBFileName = lblnOK ? lstrCTBFileName : string.Empty;
        }

        private static bool GetDouble(Editor ped, string pstrMessage, ref double pdblValue)
        {
            PromptDoubleOptions pdo = new PromptDoubleOptions(pstrMessage);
            pdo.AllowNone = true;
            pdo.DefaultValue = pdblValue;
            pdo.UseDefaultValue = true;
            PromptDoubleResult pdr = ped.GetDouble(pdo);
            if (pdr.Status == PromptStatus.OK) pdblValue = pdr.Value;
            return pdr.Status == PromptStatus.OK || pdr.Status == PromptStatus.None;
        }

        private static bool GetYesNo(Editor ped, string pstrMessage, ref bool pblnValue)
        {
            PromptKeywordOptions pko = new PromptKeywordOptions(pstrMessage);
            pko.Keywords.Add("Yes");
            pko.Keywords.Add("No");
            pko.Keywords.Default = pblnValue ? "Yes" : "No";
            pko.AllowNone = true;
            PromptResult pr = ped.GetKeywords(pko);
            if (pr.Status == PromptStatus.OK && !string.IsNullOrEmpty(pr.StringResult)) pblnValue = pr.StringResult == "Yes";
            return pr.Status == PromptStatus.OK || pr.Status == PromptStatus.None;
        }

        /// <summary>
        /// Shows CleanupOptionsForm, which starts from the LastUsed* settings. On Process it saves
        /// the settings and fills PropertySets.CleanupOptionsProps, and this returns true.
        /// </summary>
        public static bool CleanupOptionsShowDialog()
        {
            using (CleanupOptionsForm frmOptions = new CleanupOptionsForm())
            {
                return AcApp.ShowModalDialog(frmOptions) == DialogResult.OK;
            }
        }

        /// <summary>
        /// Prepares the active drawing for Revit: layers reset, groups, blocks (attributes to
        /// text), dimensions and leaders exploded, objects moved to the Revit pen layers of the CTB
        /// file (unless pblnSkipRevitLayers), small, zero-size and near-orthogonal objects found,
        /// 3D flattened, viewport frames drawn in model space (with pblnMarkVPFrameScale), then
        /// everything unused purged. Each step's counts go to CleanupOptionsProps.LogData, which is
        /// written to the command line and, when pstrLogFileName is given, to that file. Returns
        /// false without changing anything when the CTB file does not exist.
        /// </summary>
        public static bool AutoCAD_QAProcess(string pstrLogFileName,
                                             string pstrCTBFileName,
                                             double pdblMinimumSize,
                                             double pdblMinimumAngle,
                                             bool pblnDeleteSmallStuff,
                                             bool pblnMarkSmallStuff,
                                             bool pblnMarkZeroStuff,
                                             bool pblnSkipRevitLayers,
                                             double pdblMarkerRadiusSmall,
                                             double pdblMarkerRadiusZero,
                                             bool pblnMarkVPFrameScale,
                                             bool pblnFixNonOrthoLines)
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            if (string.IsNullOrEmpty(pstrCTBFileName) || !File.Exists(pstrCTBFileName))
            {
                ed.WriteMessage("\nCTB file not found: [" + pstrCTBFileName + "]");
                return false;
            }
            PropertySets.CleanupOptionsProps.CTBFileName = pstrCTBFileName;
            PropertySets.CleanupOptionsProps.LogData = "Drawing: " + doc.Name + ",CTB: " + pstrCTBFileName;

            AutoCADFunctions.setLayerProperties();

            AutoCADFunctions.setExplodeAllGroups();
            AutoCADFunctions.setExplodeAllBlocksDeep();
            AutoCADFunctions.setExplodeAllDimensions();
            AutoCADFunctions.setExplodeAllLeaders();
            PropertySets.CleanupOptionsProps.LogData += ",Exploded: groups/blocks/dimensions/leaders";

            if (!pblnSkipRevitLayers)
            {
                AutoCADFunctions.createLayersRevit();
                AutoCADFunctions.setObjectColourToRevitLayer(pstrCTBFileName);
                PropertySets.CleanupOptionsProps.LogData += ",Revit layers: made from CTB";
            }

            AutoCADFunctions.GetSmallStuff(pdblMinimumSize, pdblMinimumAngle, pblnDeleteSmallStuff, pblnMarkSmallStuff, pblnMarkZeroStuff, pdblMarkerRadiusSmall, pdblMarkerRadiusZero, pblnFixNonOrthoLines);
            AutoCADFunctions.Set3D2D();

            if (pblnMarkVPFrameScale)
            {
                AutoCADFunctions.setVPFrameScaleToModelSpace();
                PropertySets.CleanupOptionsProps.LogData += ",Viewport frames: drawn in modelspace";
            }

            AutoCADFunctions.SetPurgeAll();
            PropertySets.CleanupOptionsProps.LogData += ",Purged";

            ed.WriteMessage("\n" + PropertySets.CleanupOptionsProps.LogData.Replace(",", Environment.NewLine));
            if (!string.IsNullOrEmpty(pstrLogFileName))
            {
                File.AppendAllText(pstrLogFileName, PropertySets.CleanupOptionsProps.LogData + Environment.NewLine);
            }
            return true;
        }
    }
}
