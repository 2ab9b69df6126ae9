/*
 * Registers the toolkit's AutoCAD commands. Each [CommandMethod] handler is a thin entry point: it
 * passes the login gate, usually asks the user to confirm in an OK/Cancel box, and then hands the
 * work to static helpers such as AutoCADFunctions, LayerTools, BlockTools, ViewportTools or
 * KrookiTools. The shared gate is doCommand, and every handler that calls it returns at once when
 * it gives false. The Dwg2Rvt cleanup has three entry points that differ mainly in where their
 * options come from: command-line prompts, previously saved settings, or the options dialog. All
 * three end in Dwg2RvtTools.AutoCAD_QAProcess. A few handlers skip the gate and run directly, and
 * a few open their own transaction on the active document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Autodesk;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.BoundaryRepresentation;
using Autodesk.AutoCAD.Colors;
using Realtime.AutoCAD.Toolkit;
using Realtime.AutoCAD.GeometryExtensions;

using Realtime.Common.Toolkit;
using Realtime.Common.Resources;
using Realtime.OpenXML.Toolkit;
using Realtime.AutoCAD.CTBReader;
using Realtime.Common.Resources.Enums;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Implementing IExtensionApplication lets AutoCAD call Initialize when the assembly loads and
    /// Terminate when it unloads. Commands are found through their CommandMethod attributes, not
    /// through these two methods. Some handlers are instance methods and others are static, but the
    /// class declares no fields, so none of them shares state through the instance. Shared values
    /// live in PropertySets instead.
    /// </summary>
    public class AutoCADCommands : Autodesk.AutoCAD.Runtime.IExtensionApplication
    {
        #region Extension Methods
        /// <summary>
        /// Once confirmed, this builds a test customization file under the fixed name
        /// "RealtimeTest.cuix". The name is passed straight to AutoCADFunctions.DoCreateTestCUIx,
        /// and nothing here checks whether such a file already exists.
        /// </summary>
        [CommandMethod("RtiCuixTest")]
        public static void TestRtiCuixTest()
        {
            if (doCommand("Create test CUI?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.DoCreateTestCUIx("RealtimeTest.cuix");
        }

        /// <summary>
        /// SayBMP, SayICO and SayPNG never call doCommand, so they run for any login. Each one only
        /// shows a message box naming its image format.
        /// </summary>
        [CommandMethod("SayBMP")]
        public static void SayBMP()
        {
            MessageBox.Show("BMP");
        }

        [CommandMethod("SayICO")]
        public static void SayICO()
        {
            MessageBox.Show("ICO");
        }

        [CommandMethod("SayPNG")]
        public static void SayPNG()
        {
            MessageBox.Show("PNG");
        }

        /// <summary>
        /// Left empty, so loading the assembly sets nothing up. Every command must gather its own
        /// document, database and editor, or read PropertySets, at the time it runs.
        /// </summary>
        public void Initialize()
        {

        }

        /// <summary>
        /// Empty as well. The class holds no state or event subscriptions of its own, so there is
        /// nothing here to release on unload.
        /// </summary>
        public void Terminate()
        {

        }

        /// <summary>
        /// This is the common gate for most commands, and its order matters. The login check runs
        /// first and fails with a fixed "Error" box; the confirmation box comes second and uses the
        /// caller's title. Passing string.Empty as the message skips the box, which is how the
        /// dialog-driven commands run without a second question. Example: doCommand("Purge all?",
        /// "Realtime Toolkit") gives false if the login fails or the user picks Cancel, and true
        /// only after OK.
        /// </summary>
        private static bool doCommand(string pstrCommandMessage, string pstrCommandTitle)
        {
            // The check uses the current user's login name from A_SecurityTools. When it fails, no
            // confirmation is ever shown, and the caller gets false before touching the drawing.
            if (A_SecurityTools.is4x4Login(A_SecurityTools.UserLoginName()) == false)
            {
                System.Windows.Forms.MessageBox.Show("This application is only valid within Realtime", "Error");
                return false;
            }

            // The empty-string test comes first, so with an empty message the right side of && is
            // never evaluated and no box appears. On an OK/Cancel message box, pressing Esc or the
            // close button also returns Cancel, so only an explicit OK lets the command go on.
            if (pstrCommandMessage != string.Empty && System.Windows.Forms.MessageBox.Show(pstrCommandMessage, pstrCommandTitle, System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel) return false;

            return true;
        }


        /// <summary>
        /// Conversion process to Revit via AutoCAD.
        /// </summary>
        [CommandMethod("-RTADR")]
        public void AutoCAD_QAProcess_CommandLine()
        {
            // The hyphen-prefixed name is the command-line variant of RTADR. The gate is called
            // with an empty message, so it checks only the login and asks no confirmation
            // question.
            if (doCommand(string.Empty, "Realtime Toolkit") == false) return;

            // Nothing in this method assigns strCBTFilePath. AutoCAD_QAProcess and the error
            // message therefore both receive an empty string here, just like the string.Empty that
            // RTADR and DDRTADR pass in the same position.
            string strCBTFilePath = string.Empty;
            string strCTBFilePath = string.Empty;
            // These defaults stand until getCommandLineInput overwrites them by ref. The values
            // are a minimum size of 1.0, a minimum angle of 0.11, and marker radii of 500 for
            // small items and 400 for zero-length items. Unlike RTADR, bolSkipRevitLayers starts
            // true here.
            double dblMinimumSize = 1.0;
            double dblMinimumAngle = 0.11;
            bool bolDeleteSmallStuff = false;
            bool bolMarkSmallStuff = false;
            bool bolMarkZeroStuff = false;
            bool bolSkipRevitLayers = true;
            double dblMarkerRadiusSmall = 500;
            double dblMarkerRadiusZero = 400;
            bool bolUpdateList = false;
            bool bolMarkVPFrameScale = false;

            // Only Autodesk.AutoCAD.Runtime.Exception is caught and reported. Any other exception
            // type thrown by the prompts or the process leaves this method uncaught.
            try
            {
                // Every option is passed by ref. Any value the prompts do not change keeps the
                // default set above, and the CTB path starts as an empty string.
                Dwg2RvtTools.getCommandLineInput(ref strCTBFilePath,
                                      ref dblMinimumSize,
                                      ref dblMinimumAngle,
                                      ref bolDeleteSmallStuff,
                                      ref bolMarkSmallStuff,
                                      ref bolMarkZeroStuff,
                                      ref bolSkipRevitLayers,
                                      ref dblMarkerRadiusSmall,
                                      ref dblMarkerRadiusZero,
                                      ref bolUpdateList,
                                      ref bolMarkVPFrameScale);

                // The command line asks no FixNonOrthoLines value, so lines are left as drawn.
                Dwg2RvtTools.AutoCAD_QAProcess(strCBTFilePath,
                                    strCTBFilePath,
                                    dblMinimumSize,
                                    dblMinimumAngle,
                                    bolDeleteSmallStuff,
                                    bolMarkSmallStuff,
                                    bolMarkZeroStuff,
                                    bolSkipRevitLayers,
                                    dblMarkerRadiusSmall,
                                    dblMarkerRadiusZero,
                                    bolMarkVPFrameScale,
                                    false);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // The message text comes from UtilityLibrary.ErrorMessage. It combines the
                // exception, this method's name taken by reflection, and the (empty)
                // strCBTFilePath.
                System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodInfo.GetCurrentMethod().Name.ToString(), strCBTFilePath), "Error");
            }
        }

        /// <summary>
        /// Conversion process to Revit via AutoCAD.
        /// </summary>
        [CommandMethod("RTADR")]
        public static void AutoCAD_QAProcessStart_NoUI()
        {
            // This path shows a dialog only when no usable saved options exist. In every other
            // case it runs with the options kept from an earlier session.
            if (doCommand(string.Empty, "Realtime Toolkit") == false) return;

            // These are the fallback values when SettingsGet supplies nothing. They differ from
            // -RTADR in three places: p_bUpdateList and p_bFixNonOrthoLines start true, and
            // p_bSkipRevitLayers starts false.
            string p_sCTBFilePath = string.Empty;
            double p_dMinimumSize = 1.0;
            double p_dMinimumAngle = 0.11;
            bool p_bDeleteSmallStuff = false;
            bool p_bMarkSmallStuff = false;
            bool p_bMarkZeroStuff = false;
            bool p_bUpdateList = true;
            double p_dMarkerRadiusSmall = 500;
            double p_dMarkerRadiusZero = 400;
            bool p_bSkipRevitLayers = false;
            bool p_bMarkVPFrameScale = false;
            bool p_bFixNonOrthoLines = true;

            // SettingsGet loads the previously stored options over the defaults, by ref, into the
            // twelve locals.
            CleanupOptionsForm.SettingsGet(ref p_sCTBFilePath,
                                           ref p_dMinimumSize,
                                           ref p_dMinimumAngle,
                                           ref p_bDeleteSmallStuff,
                                           ref p_bMarkSmallStuff,
                                           ref p_bMarkZeroStuff,
                                           ref p_bUpdateList,
                                           ref p_dMarkerRadiusSmall,
                                           ref p_dMarkerRadiusZero,
                                           ref p_bSkipRevitLayers,
                                           ref p_bMarkVPFrameScale,
                                           ref p_bFixNonOrthoLines);

            // The existence of the CTB file is the only test that the saved options are usable;
            // the other saved values are not checked. File.Exists returns false for an empty path,
            // so a first run with no saved CTB always falls to the dialog branch.
            if (File.Exists(p_sCTBFilePath))
            {
                // PropertiesSet copies the locals into PropertySets.CleanupOptionsProps. It must
                // run before AutoCAD_QAProcess, because the call below reads the shared store, not
                // these locals.
                CleanupOptionsForm.PropertiesSet(p_sCTBFilePath,
                                                 p_dMinimumSize,
                                                 p_dMinimumAngle,
                                                 p_bDeleteSmallStuff,
                                                 p_bMarkSmallStuff,
                                                 p_bMarkZeroStuff,
                                                 p_bUpdateList,
                                                 p_dMarkerRadiusSmall,
                                                 p_dMarkerRadiusZero,
                                                 p_bSkipRevitLayers,
                                                 p_bMarkVPFrameScale,
                                                 p_bFixNonOrthoLines);


                // The first argument is string.Empty and the rest come from the shared options
                // store that PropertiesSet has just filled.
                Dwg2RvtTools.AutoCAD_QAProcess(string.Empty,
                                    PropertySets.CleanupOptionsProps.CTBFileName,
                                    PropertySets.CleanupOptionsProps.MinimumSize,
                                    PropertySets.CleanupOptionsProps.MinimumAngle,
                                    PropertySets.CleanupOptionsProps.DeleteSmallStuff,
                                    PropertySets.CleanupOptionsProps.MarkSmallStuff,
                                    PropertySets.CleanupOptionsProps.MarkZeroStuff,
                                    PropertySets.CleanupOptionsProps.SkipRevitLayers,
                                    PropertySets.CleanupOptionsProps.MarkerRadiusSmall,
                                    PropertySets.CleanupOptionsProps.MarkerRadiusZero,
                                    PropertySets.CleanupOptionsProps.MarkVPFrameScale,
                                    PropertySets.CleanupOptionsProps.FixNonOrthoLines);
            }
            else
            {
                // The message warns that the dialog's values apply to this run. The run then
                // depends on CleanupOptionsShowDialog returning true.
                MessageBox.Show("Valid Options not previously set. This is a one-off entry");
                // A true result is taken as permission to run with whatever CleanupOptionsProps
                // now holds. This is the same call that DDRTADR makes.
                if (Dwg2RvtTools.CleanupOptionsShowDialog())
                {
                    Dwg2RvtTools.AutoCAD_QAProcess(string.Empty,
                                        PropertySets.CleanupOptionsProps.CTBFileName,
                                        PropertySets.CleanupOptionsProps.MinimumSize,
                                        PropertySets.CleanupOptionsProps.MinimumAngle,
                                        PropertySets.CleanupOptionsProps.DeleteSmallStuff,
                                        PropertySets.CleanupOptionsProps.MarkSmallStuff,
                                        PropertySets.CleanupOptionsProps.MarkZeroStuff,
                                        PropertySets.CleanupOptionsProps.SkipRevitLayers,
                                        PropertySets.CleanupOptionsProps.MarkerRadiusSmall,
                                        PropertySets.CleanupOptionsProps.MarkerRadiusZero,
                                        PropertySets.CleanupOptionsProps.MarkVPFrameScale,
                                        PropertySets.CleanupOptionsProps.FixNonOrthoLines);
                }
                else
                {
                    // On a false dialog result nothing is processed and the command simply ends.
                    return;
                }
            }
        }

        /// <summary>
        /// Conversion process to Revit via AutoCAD.
        /// </summary>
        [CommandMethod("DDRTADR")]
        public void AutoCAD_QAProcessStart()
        {
            // DDRTADR always shows the options dialog, even when valid settings were saved
            // earlier. Use RTADR to skip the dialog.
            if (doCommand(string.Empty, "Realtime Toolkit") == false) return;

            // The process runs only when the dialog returns true, and it reads its options from
            // PropertySets.CleanupOptionsProps rather than from any local copy.
            if (Dwg2RvtTools.CleanupOptionsShowDialog())
            {
                Dwg2RvtTools.AutoCAD_QAProcess(string.Empty,
                                    PropertySets.CleanupOptionsProps.CTBFileName,
                                    PropertySets.CleanupOptionsProps.MinimumSize,
                                    PropertySets.CleanupOptionsProps.MinimumAngle,
                                    PropertySets.CleanupOptionsProps.DeleteSmallStuff,
                                    PropertySets.CleanupOptionsProps.MarkSmallStuff,
                                    PropertySets.CleanupOptionsProps.MarkZeroStuff,
                                    PropertySets.CleanupOptionsProps.SkipRevitLayers,
                                    PropertySets.CleanupOptionsProps.MarkerRadiusSmall,
                                    PropertySets.CleanupOptionsProps.MarkerRadiusZero,
                                    PropertySets.CleanupOptionsProps.MarkVPFrameScale,
                                    PropertySets.CleanupOptionsProps.FixNonOrthoLines);

                // This completion message appears only on this path. RTADR and -RTADR report
                // nothing when AutoCAD_QAProcess returns.
                System.Windows.Forms.MessageBox.Show("Dwg 2 Rvt Process Complete", "Error");
            }
        }

        /// <summary>
        /// The command name comes from the attribute, not the method name. Here RTLPA runs
        /// setLayerProperties once the user accepts the layer reset described in the prompt.
        /// </summary>
        [CommandMethod("RTLPA")]
        public static void TestRTLPA()
        {
            if (doCommand("Reset ALL layers to On/Thaw/Unlock/0/etc?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setLayerProperties();
        }

        /// <summary>
        /// Once confirmed, this calls AutoCADFunctions.setUCSWorld with no arguments, so it acts on
        /// whatever drawing AutoCADFunctions works against.
        /// </summary>
        [CommandMethod("RTUCW")]
        public static void TestRTUCW()
        {
            if (doCommand("Reset UCS to World?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setUCSWorld();
        }

        /// <summary>
        /// RTSOF and RTSON form a pair. The first calls setOSModeOff and the second setOSModeOn,
        /// each behind its own confirmation.
        /// </summary>
        [CommandMethod("RTSOF")]
        public static void TestRTSOF()
        {
            if (doCommand("Set Object Snap mode OFF?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setOSModeOff();
        }

        [CommandMethod("RTSON")]
        public static void TestRTSON()
        {
            if (doCommand("Set Object Snap modes ON for all good ones?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setOSModeOn();
        }

        /// <summary>
        /// RTVLA and RTVUA are the lock and unlock counterparts over every layout's viewports. Only
        /// the helper called differs between them.
        /// </summary>
        [CommandMethod("RTVLA")]
        public static void TestRTVLA()
        {
            if (doCommand("Lock all viewports in all layouts?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setVPLockAll();
        }

        [CommandMethod("RTVUA")]
        public static void TestRTVUA()
        {
            if (doCommand("Unlock all viewports in all layouts?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setVPUnlockAll();
        }

        /// <summary>
        /// Once confirmed, this calls setVPFrameScaleToModelSpace. The cleanup process receives the
        /// same kind of request through its MarkVPFrameScale option.
        /// </summary>
        [CommandMethod("RTV2M")]
        public void TestRTV2M()
        {
            if (doCommand("Draw all paperspace viewports and scale in modelspace?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setVPFrameScaleToModelSpace();
        }

        /// <summary>
        /// Once confirmed, this calls createLayersRevit. Unlike RTL2R, it reads no CTB setting from
        /// the shared options.
        /// </summary>
        [CommandMethod("RTRLA")]
        public void TestRTRLA()
        {
            if (doCommand("Convert all layers to suit Revit template BIM Standards?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.createLayersRevit();
        }

        /// <summary>
        /// RTRRA and RTXBA each make one drawing-wide change behind a confirmation: detaching
        /// images or binding Xrefs.
        /// </summary>
        [CommandMethod("RTRRA")]
        public void TestRTRRA()
        {
            if (doCommand("Detach all raster images?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setImagesDetached();
        }

        [CommandMethod("RTXBA")]
        public void TestRTXBA()
        {
            if (doCommand("Bind all Xrefs (BIND)?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setXrefBind();
        }

        /// <summary>
        /// This is one of the most sweeping commands. Once confirmed, it calls setDeleteLayouts
        /// with no further prompt or selection.
        /// </summary>
        [CommandMethod("RTDLA")]
        public void TestRTDLA()
        {
            if (doCommand("Delete all Layouts and paperspace content?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setDeleteLayouts();
        }

        /// <summary>
        /// Once confirmed, this calls setToZoomExtentsAll with no arguments.
        /// </summary>
        [CommandMethod("RTZEA")]
        public void TestRTZEA()
        {
            if (doCommand("Zoom extents all Layouts?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setToZoomExtentsAll();
        }

        /// <summary>
        /// RTXBD handles the deep, nested case, while RTXPB and RTBXA are the separate commands for
        /// the single-level and nested-only cases.
        /// </summary>
        [CommandMethod("RTXBD")]
        public void TestRTXBD()
        {
            if (doCommand("Super explode all nested Blocks (Attributes to Text)?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setExplodeAllBlocksDeep();
        }

        /// <summary>
        /// RTXPP, RTXPT, RTXPD and RTXPL follow one pattern: a confirmation box, then one
        /// parameterless AutoCADFunctions explode helper per entity family.
        /// </summary>
        [CommandMethod("RTXPP")]
        public void TestRTXPP()
        {
            if (doCommand("Explode all Polylines?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setExplodeAllPolylines();
        }

        [CommandMethod("RTXPT")]
        public void TestRTXPT()
        {
            if (doCommand("Explode all Mtext to Dtext?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setExplodeAllMtext();
        }

        [CommandMethod("RTXPD")]
        public void TestRTXPD()
        {
            if (doCommand("Explode all Dimensions?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setExplodeAllDimensions();
        }

        [CommandMethod("RTXPL")]
        public void TestRTXPL()
        {
            if (doCommand("Explode all MLeaders and Leaders?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setExplodeAllLeaders();
        }

        [CommandMethod("RTXPB")]
        public void TestRTXPB()
        {
            if (doCommand("Explode all Blocks (not nested)?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setExplodeAllBlocks();
        }

        /// <summary>
        /// The CTB name is read from PropertySets.CleanupOptionsProps. It holds whatever the
        /// cleanup options last stored there, for example through RTADR's PropertiesSet or the
        /// options dialog, and not a value chosen in this command.
        /// </summary>
        [CommandMethod("RTL2R")]
        public void TestRTL2R()
        {
            if (doCommand("Change all entities' layer for Revit based on CTB?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setObjectColourToRevitLayer(PropertySets.CleanupOptionsProps.CTBFileName);
        }

        /// <summary>
        /// Once confirmed, this calls setExplodeAllGroups with no selection; the prompt speaks of
        /// both exploding and purging.
        /// </summary>
        [CommandMethod("RTXPG")]
        public void TestRTXPG()        //Explode all Groups
        {
            if (doCommand("Explode and purge all Groups?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setExplodeAllGroups();
        }

        /// <summary>
        /// Once confirmed, this calls setObjectPropsByLayer across the drawing with no selection.
        /// </summary>
        [CommandMethod("RTOPL")]
        public void TestRTOPL() //Set all Objects' properties by layer
        {
            if (doCommand("Set all entity properties (linetype, colour, lineweight) by layer?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setObjectPropsByLayer();
        }

        /// <summary>
        /// The attribute registers RTPAC, while the method is named TestRTPUA. Users type the
        /// attribute name.
        /// </summary>
        [CommandMethod("RTPAC")] //Purge All Items
        public void TestRTPUA()
        {
            if (doCommand("Purge all?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.SetPurgeAll();
        }

        /// <summary>
        /// The literal arguments repeat the Dwg2Rvt defaults (1.0, 0.11, 500, 400) but are fixed
        /// here. Changing the defaults in the QA entry points does not change this command.
        /// </summary>
        [CommandMethod("RTGSS")]
        public void TestRTGSS()
        {
            if (doCommand("Find small lines, non-ortho (fixed), zeros?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.GetSmallStuff(1.0,
                                            0.11,
                                            false,
                                            true,
                                            true,
                                            500,
                                            400,
                                            true);
        }

        /// <summary>
        /// Once confirmed, this calls Set3D2D with no arguments; the prompt describes flattening
        /// every 3D entity.
        /// </summary>
        [CommandMethod("RT3D2")]
        public void TestRT3D2()
        {
            if (doCommand("Flatten all 3D entities (Elevation, Z, Thickness)?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.Set3D2D();
        }

        /// <summary>
        /// RTCTU and RTCTL are a pair registered under names that differ from their method names
        /// (TestRTTCU and TestRTTCL).
        /// </summary>
        [CommandMethod("RTCTU")]
        public void TestRTTCU()
        {
            if (doCommand("All MText to upper case?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.SetMTextCaseUpper();
        }

        [CommandMethod("RTCTL")]
        public void TestRTTCL()
        {
            if (doCommand("All MText to lower case?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.SetMTextCaseLower();
        }

        /// <summary>
        /// RTSLS and RTRLS share the literal layer-state name "RTI_PurgeAll". A restore finds the
        /// state only if a save used exactly the same string, so change both together.
        /// </summary>
        [CommandMethod("RTSLS")]
        public static void TestRTSLS()
        {
            if (doCommand("Save current layer state as [RTI_PurgeAll]?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.SaveLayerState("RTI_PurgeAll");
        }

        [CommandMethod("RTRLS")]
        public static void TestRTRLS()
        {
            if (doCommand("Restore [RTI_PurgeAll] layer state?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setLayerState("RTI_PurgeAll");
        }

        /// <summary>
        /// RTBLN and RTBCN work on a user selection, as their prompts say. RTBCA, RTBCD and
        /// RTBCA251 work on the whole drawing.
        /// </summary>
        [CommandMethod("RTBLN")]
        public static void TestRTBLN()
        {
            if (doCommand("Change nested block layers (select)?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setBlockNestedLayers();
        }

        [CommandMethod("RTBCN")]
        public static void TestRTBCN()
        {
            if (doCommand("Change nested block colours (select)?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setBlockNestedColours();
        }

        /// <summary>
        /// This calls the parameterless overload of setBlockNestedColoursAll. RTBCA251 calls
        /// another overload that takes the fixed value 251.
        /// </summary>
        [CommandMethod("RTBCA")]
        public static void TestRTBCA()
        {
            if (doCommand("Change nested block colours (all)?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setBlockNestedColoursAll();
        }

        /// <summary>
        /// No gate is called, so this runs without a login check or confirmation. It passes the
        /// same literal 251 that RTBCD uses.
        /// </summary>
        [CommandMethod("RTBCA251")]
        public static void TestRTBCA251()
        {
            AutoCADFunctions.setBlockNestedColoursAll(251);
        }

        [CommandMethod("RTBXA")]
        public static void TestRTBXA()
        {
            if (doCommand("Explode all nested Blocks?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setExplodeNestedBlocks();
        }

        [CommandMethod("RTBCD")]
        public static void TestRTBCD()
        {
            if (doCommand("Change nested block colours (iterate) to 251?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setBlockNestedColoursDeep(251);
        }

        /// <summary>
        /// RTXRG and RTXRH call two separate helpers, getXrefGraph and getXrefGraphII, and differ
        /// only in which one runs.
        /// </summary>
        [CommandMethod("RTXRG")]
        public static void TestRTXRG()
        {
            if (doCommand("Get Xref nesting graph?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.getXrefGraph();
        }

        [CommandMethod("RTXRH")]
        public static void TestRTXRH()
        {
            if (doCommand("Get Xref nesting graph hierarchy?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.getXrefGraphII();
        }

        /// <summary>
        /// The layout prefix "Krooki Unit " (with a trailing space) and the empty second argument
        /// are fixed literals, so renaming with other text needs a code change.
        /// </summary>
        [CommandMethod("RTKRL")] //Krooki Rename Layout
        public void TestRTKRL()
        {
            if (doCommand("Rename Krooki Layouts? SK - text is hard-coded - FIX IT UP!", "Realtime Toolkit") == false) return;
            AutoCADFunctions.SetLayoutsRename("Krooki Unit ", string.Empty);
        }

        /// <summary>
        /// No gate. A new ExtApp is created on every run and the LUNITS ribbon combo is built from
        /// it.
        /// </summary>
        [CommandMethod("RTUnitRibbon")]
        public void TestRTRIB()
        {
            ExtApp objExtApp = new ExtApp();
            objExtApp.createLUNITSRibbonCombo();
        }

        /// <summary>
        /// Once confirmed, this calls setMobiusStrip with no further input.
        /// </summary>
        [CommandMethod("RTCMS")]
        public void TestRTCMS()
        {
            if (doCommand("Create Mobius Strip?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setMobiusStrip();
        }

        /// <summary>
        /// RTLSF and RTSXL both act on all Lines. The first builds geometry through
        /// createSpaceFrame, and the second writes XML through exportSpaceFrameXML.
        /// </summary>
        [CommandMethod("RTLSF")]
        public void TestRTLSF()
        {
            if (doCommand("Convert all Lines to spaceframe?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.createSpaceFrame();
        }

        [CommandMethod("RTSXL")]
        public void TestRTSXL()
        {
            if (doCommand("Export all Lines to spaceframe XML?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.exportSpaceFrameXML();
        }

        /// <summary>
        /// No gate is called, so setExportAllBlocks runs for any login without confirmation.
        /// </summary>
        [CommandMethod("RTBXP")]
        public void TestRTBXP()
        {
            AutoCADFunctions.setExportAllBlocks();
        }

        /// <summary>
        /// Both font commands pass fixed file-name literals. Keep the prompt text in step with the
        /// literal if either changes, because users decide from the prompt alone.
        /// </summary>
        [CommandMethod("RTTSF")]
        public void TestRTTSF()
        {
            if (doCommand("Set all Text fonts to Arial?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.SetTextStyleFont("ARIALN.TTF");
        }

        [CommandMethod("RTTFR")]
        public void TestRTTFR()
        {
            if (doCommand("Replace ROMANS.SHX with ARIAL.TTF?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.SetTextStyleFontReplace("ROMANS.SHX", "ARIAL.TTF");
        }

        /// <summary>
        /// Once confirmed, this calls SetMTextFormatStrip on the drawing's MText with no selection.
        /// </summary>
        [CommandMethod("RTSMF")]
        public void TestRTSMF()
        {
            if (doCommand("Remove formatting from Mtext?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.SetMTextFormatStrip();
        }

        /// <summary>
        /// Once confirmed, this calls SetExplodeEntities with no arguments.
        /// </summary>
        [CommandMethod("RTEXP")]
        public void TestRTEXP()
        {
            if (doCommand("Explode all Text entities?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.SetExplodeEntities();
        }

        [CommandMethod("RTXXX")]
        public void TestRTXXX()
        {
            if (doCommand("Get MyDLLs?", "Realtime Toolkit") == false) return;
            // This SystemTools instance is constructed and not kept. Only its construction takes
            // effect before the folder from AssemblyInfo.GetDLLFolder is shown.
            new SystemTools();
            MessageBox.Show(AssemblyInfo.GetDLLFolder());
        }

        [CommandMethod("RTPFA")]
        public static void TestRTPFA()
        {
            // The confirmation text is shared word for word with TSM and RTKK, so the prompt alone
            // does not tell a user which of those commands is about to run.
            if (doCommand("Add Area Field - (Sam, which would mean what exactly)?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.GetAddAreaField();
        }

        [CommandMethod("RTVID")]
        public static void TestRTVID()
        {
            // Once confirmed, this calls GetPolylineVertexID with no arguments.
            if (doCommand("ID all Polyline vertices?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.GetPolylineVertexID();
        }

        /// <summary>
        /// No gate. Unlike RTL2R, this passes the fixed CTB name "RTI_Mono.ctb" and ignores the
        /// saved cleanup options.
        /// </summary>
        [CommandMethod("TOC")]
        public static void TestObjectColour()
        {
            LayerTools.ObjectColourToRevitLayer("RTI_Mono.ctb");
        }

        /// <summary>
        /// No gate. This shows an entity's lineweight three ways. Trace for LineWeight015: ToString
        /// gives "LineWeight015", the last three characters give "015", StringToDouble gives 15,
        /// and 15 / 1000 shows 0.015.
        /// </summary>
        [CommandMethod("AAA")]
        public static void ListLineweight()
        {
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;

            // The transaction only reads. If the prompt fails, the early return disposes it
            // without Commit, which aborts it and leaves the drawing unchanged.
            using (Transaction acTrans = myWorkingDatabase.TransactionManager.StartTransaction())
            {
                // AllowNone is false, so pressing Enter on an empty prompt does not count as a
                // valid answer.
                PromptEntityOptions promptEntityOptions1 = new PromptEntityOptions("\nSelect entity: ");
                promptEntityOptions1.AllowNone = false;
                PromptEntityResult acSSPrompt = myEditor.GetEntity(promptEntityOptions1);

                if (acSSPrompt.Status != PromptStatus.OK) return;

                Entity entity = acTrans.GetObject(acSSPrompt.ObjectId, OpenMode.ForRead) as Entity;
                MessageBox.Show("ent.LineWeight: " + entity.LineWeight.ToString());
                MessageBox.Show("LineWeight.LineWeight015.ToString: " + LineWeight.LineWeight015.ToString());
                string sLWT = entity.LineWeight.ToString();
                // Math.Min keeps Substring in range for names shorter than three characters, which
                // are then used whole.
                string sLWT2 = sLWT.Substring(sLWT.Length - Math.Min(3, sLWT.Length));
                MessageBox.Show("sLWT: " + sLWT2);
                // The second argument to StringTools.StringToDouble is 25. Non-numeric tails such
                // as the "yer" from "ByLayer" depend on how that helper treats them.
                double dLWT = StringTools.StringToDouble(sLWT2, 25);
                dLWT = dLWT / 1000;
                MessageBox.Show("dLWT: " + dLWT.ToString());

                acTrans.Commit();
            }
        }

        [CommandMethod("TSM")] //Test Single Method
        public void LANVIDORTextStyleMake()
        {
            if (doCommand("Add Area Field - (Sam, which would mean what exactly)?", "Realtime Toolkit") == false) return;

            // This creates or fetches the text style "RTI-VPScale" with the given arguments and
            // shows the returned ObjectId, so a maintainer can see whether a valid id came back.
            ObjectId oidText = TextTools.CreateTextStyle("RTI-VPScale", "ARIALN.TTF", false, 0, true);

            MessageBox.Show("oidText After Create: " + oidText.ToString());
        }

        [CommandMethod("RTKK")]
        public static void processKrookiPolygons()
        {
            if (doCommand("Add Area Field - (Sam, which would mean what exactly)?", "Realtime Toolkit") == false) return;

            MessageBox.Show("Get all polylines with xdata");
            // The selection is filtered to LWPOLYLINE entities that carry xdata registered under
            // "RTI_KrookiId". The messages that follow only show text.
            SelectionTools.SelectEntitiesWithXdata("LWPOLYLINE", "RTI_KrookiId");

            MessageBox.Show("Change all polygon layers");
            MessageBox.Show("VP Freeze new layers");
            MessageBox.Show("Hatch all polygons");
            MessageBox.Show("Change all hatch layers");
        }

        [CommandMethod("RTKZD")]
        public static void TestRTKZD()
        {
            if (doCommand("Zoom, highlight polygons with duplicate Krooki ID?", "Realtime Toolkit") == false) return;
            // RTKZD and RTKCP make exactly the same call, so either command name reaches the same
            // duplicate-ID zoom on the same xdata selection.
            AutoCADFunctions.setToKrookiZoomDupes(SelectionTools.SelectEntitiesWithXdata("LWPOLYLINE", "RTI_KrookiId"));
        }

        [CommandMethod("RTKPS")]
        public static void TestRTKPS()
        {
            // The login check is repeated inline instead of calling doCommand, so this command
            // asks no confirmation question.
            if (A_SecurityTools.is4x4Login(A_SecurityTools.UserLoginName()) == false)
            {
                System.Windows.Forms.MessageBox.Show("This application is only valid within Realtime", "Error");
                return;
            }
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;
            bool bolIsApartment = false;
            // The keyword prompt accepts A or T, defaults to A and allows an empty answer.
            PromptKeywordOptions promptKeywordOptions1 = new PromptKeywordOptions("\nApartment or Townhouse? ");
            promptKeywordOptions1.Keywords.Add("A");
            promptKeywordOptions1.Keywords.Add("T");
            promptKeywordOptions1.Keywords.Default = "A";
            promptKeywordOptions1.AllowNone = true;

            PromptResult pr = myEditor.GetKeywords(promptKeywordOptions1);
            // Status is not checked. Only a StringResult of exactly "A" sets apartment mode, and
            // "T", Esc or any other result still calls setKrookiProps with false.
            if (pr.StringResult == "A") bolIsApartment = true;

            AutoCADFunctions.setKrookiProps(bolIsApartment);
        }

        [CommandMethod("RTKXG")]
        public void TestRTKXG()
        {
            if (doCommand("Get Xdata?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.getGetXData();
        }

        [CommandMethod("RTKXD")]
        public void TestRTKXD()
        {
            if (doCommand("Delete Xdata?", "Realtime Toolkit") == false) return;
            // This removes xdata registered under the application name "RTI_KrookiId", the same
            // name the Krooki selection filters use.
            AutoCADFunctions.setDeleteXData(@"RTI_KrookiId");
        }

        /// <summary>
        /// ID Krooki Polgons with duplicate ids
        /// </summary>
        [CommandMethod("RTKCP")]
        public static void TestRTKCP()
        {
            if (doCommand("Find Krooki polylines with duplicate IDs?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setToKrookiZoomDupes(SelectionTools.SelectEntitiesWithXdata("LWPOLYLINE", "RTI_KrookiId"));
        }

        [CommandMethod("RTKPL")]
        public static void TestRTKPL()
        {
            if (doCommand("Process Krooki polylines and hatch?", "Realtime Toolkit") == false) return;
            // This passes the whole PromptSelectionResult rather than its ids, so
            // setKrookiPolyLayerHatch receives the selection status along with the set.
            AutoCADFunctions.setKrookiPolyLayerHatch(SelectionTools.SelectEntitiesWithXdata("LWPOLYLINE", "RTI_KrookiId"));
        }

        [CommandMethod("RTKLO")]
        public static void TestRTKLO()
        {
            if (doCommand("Process Krooki Layouts?", "Realtime Toolkit") == false) return;
            // As in RTKPL, the filtered selection result is handed whole to SetKrookiLayouts.
            PromptSelectionResult selRes = SelectionTools.SelectEntitiesWithXdata("LWPOLYLINE", "RTI_KrookiId");
            string sBlockName = string.Empty;
            string sPreffix = string.Empty;
            string sSuffix = string.Empty;
            AutoCADFunctions.SetKrookiLayouts(selRes);
        }

        [CommandMethod("RTKXA")]
        public void KrookiId_All()
        {
            if (doCommand("Get all Krooki data?", "Realtime Toolkit") == false) return;
            PromptSelectionResult selRes = SelectionTools.SelectEntitiesWithXdata("LWPOLYLINE", "RTI_KrookiId");
            // The areas dialog opens only when the xdata selection returned at least one polyline.
            if (selRes.Value.Count > 0)
                KrookiTools.KrookiAreasShowDialog();
        }

        [CommandMethod("DDRTKK")]
        public void KrookiExport_ProcessStart()
        {
            if (doCommand(string.Empty, "Realtime Toolkit") == false) return;
            // The dialog runs in "Krooki" mode. Its out flag, lblnSqMetresConvert, reaches only
            // the export branch, and a false result ends the command before any counter is used.
            if (ExcelDataOptionsForm.ExcelDataOptionsShowDialog("Krooki", out bool lblnSqMetresConvert) == false) return;
            // The comparison is an exact, case-sensitive match on "Apartment". Any other building
            // type string, including an empty one, is treated as non-apartment.
            bool lblnApartment = PropertySets.ExcelDataOptionsProps.KrookiBuildingType == "Apartment";
            // Both counters start at zero and are filled by ref by whichever Krooki process runs,
            // then reported below.
            int lintTotalAttributesProcessed = 0;
            int lintTotalBlocksProcessed = 0;
            // KrookiDataImport picks the direction. Import and export take the same workbook,
            // worksheet, key column and row-range settings, and only export takes the square-metre
            // flag.
            if (PropertySets.ExcelDataOptionsProps.KrookiDataImport)
                KrookiTools.KrookiImportProcess(lblnApartment, PropertySets.ExcelDataOptionsProps.KrookiTitleBlockName, PropertySets.ExcelDataOptionsProps.KrookiXLSFileName, PropertySets.ExcelDataOptionsProps.KrookiXLSWorksheetName, PropertySets.ExcelDataOptionsProps.KrookiXLSColumnPriKey,
                    PropertySets.ExcelDataOptionsProps.KrookiXLSRowFirst, PropertySets.ExcelDataOptionsProps.KrookiXLSRowLast, PropertySets.ExcelDataOptionsProps.KrookiXLSRowCommon, ref lintTotalAttributesProcessed, ref lintTotalBlocksProcessed);
            else
                KrookiTools.KrookiExportProcess(lblnApartment, PropertySets.ExcelDataOptionsProps.KrookiTitleBlockName, PropertySets.ExcelDataOptionsProps.KrookiXLSFileName, PropertySets.ExcelDataOptionsProps.KrookiXLSWorksheetName, PropertySets.ExcelDataOptionsProps.KrookiXLSColumnPriKey,
                    PropertySets.ExcelDataOptionsProps.KrookiXLSRowFirst, PropertySets.ExcelDataOptionsProps.KrookiXLSRowLast, PropertySets.ExcelDataOptionsProps.KrookiXLSRowCommon, ref lintTotalAttributesProcessed, ref lintTotalBlocksProcessed, lblnSqMetresConvert);
            // The totals go to the command line, not to a message box, so the user sees them in
            // the command history.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nAttributes processed: {0}, blocks processed: {1}", lintTotalAttributesProcessed, lintTotalBlocksProcessed);
        }

        [CommandMethod("DDRTLX")]
        public void LayerImport_ProcessStart()
        {
            if (doCommand(string.Empty, "Realtime Toolkit") == false) return;
            // Layer mode needs no conversion flag, so the out value is discarded with _.
            if (ExcelDataOptionsForm.ExcelDataOptionsShowDialog("Layer", out _) == false) return;
            int lintTotalLayersProcessed = 0;
            // The row range comes from the Layer* settings that the dialog stored, and the layer
            // total comes back by ref for the message below.
            LayerTools.LayerImportProcess(PropertySets.ExcelDataOptionsProps.LayerXLSFileName, PropertySets.ExcelDataOptionsProps.LayerXLSWorksheetName, PropertySets.ExcelDataOptionsProps.LayerXLSRowFirst, PropertySets.ExcelDataOptionsProps.LayerXLSRowLast, ref lintTotalLayersProcessed);
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nLayers processed: {0}", lintTotalLayersProcessed);
        }

        [CommandMethod("DDRTRLS")]
        public void MDIImportProcess_Start_RLS()
        {
            // DDRTRLS, DDRTGLU and DDRTBPI repeat the login check inline, ask no confirmation, and
            // differ only in the ExcelDataOptionsFormType value they pass on.
            if (A_SecurityTools.is4x4Login(A_SecurityTools.UserLoginName()) == false)
            {
                System.Windows.Forms.MessageBox.Show("This application is only valid within Realtime", "Error");
                return;
            }
            MDIImportProcess_Start(ExcelDataOptionsFormType.Russia);
        }

        [CommandMethod("DDRTGLU")]
        public void MDIImportProcess_Start_GLU()
        {
            if (A_SecurityTools.is4x4Login(A_SecurityTools.UserLoginName()) == false)
            {
                System.Windows.Forms.MessageBox.Show("This application is only valid within Realtime", "Error");
                return;
            }
            MDIImportProcess_Start(ExcelDataOptionsFormType.BLevels);
        }

        [CommandMethod("DDRTBPI")]
        public void MDIImportProcess_Start_BP()
        {
            if (A_SecurityTools.is4x4Login(A_SecurityTools.UserLoginName()) == false)
            {
                System.Windows.Forms.MessageBox.Show("This application is only valid within Realtime", "Error");
                return;
            }
            MDIImportProcess_Start(ExcelDataOptionsFormType.Philippines);
        }

        public void MDIImportProcess_Start(ExcelDataOptionsFormType pnumFormType)
        {
        }

        [CommandMethod("DDRTSA")]
        public void SaudiExport_ProcessStart()
        {
            if (doCommand(string.Empty, "Realtime Toolkit") == false) return;
            // "Saudi" mode reuses the Krooki* workbook settings from ExcelDataOptionsProps. No
            // building type or title block name is passed, unlike DDRTKK.
            if (ExcelDataOptionsForm.ExcelDataOptionsShowDialog("Saudi", out bool lblnSqMetresConvert) == false) return;
            int lintTotalAttributesProcessed = 0;
            int lintTotalBlocksProcessed = 0;
            KrookiTools.SaudiExportProcess(PropertySets.ExcelDataOptionsProps.KrookiXLSFileName, PropertySets.ExcelDataOptionsProps.KrookiXLSWorksheetName, PropertySets.ExcelDataOptionsProps.KrookiXLSColumnPriKey, PropertySets.ExcelDataOptionsProps.KrookiXLSRowFirst, PropertySets.ExcelDataOptionsProps.KrookiXLSRowLast,
                ref lintTotalAttributesProcessed, ref lintTotalBlocksProcessed, lblnSqMetresConvert);
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nAttributes processed: {0}, blocks processed: {1}", lintTotalAttributesProcessed, lintTotalBlocksProcessed);
        }

        [CommandMethod("XXGET")]
        public static void TestXXGET()
        {
            // No gate. This calls EntityTools.getType directly.
            EntityTools.getType();
        }

        [CommandMethod("RTLSO")]
        public void TestRTLSO()
        {
            if (doCommand("Sort all Layouts?", "Realtime Toolkit") == false) return;
            // Once confirmed, this calls SortAllLayouts with no arguments.
            AutoCADFunctions.SortAllLayouts();
        }

        [CommandMethod("RTP2T")]
        public void TestRTP2T()
        {
            // RTP2T and RTP2T_G share one flow and differ only in these settings. Here the prefix
            // is "Krooki_CoordinateTable", the scale 1.0 and text scaling on. RTP2T_G uses prefix
            // "0", scale 100.0 and text scaling off.
            string strPreffix = "Krooki_CoordinateTable"; //kept confusing myself
            double dblScale = 1.0;
            bool bolTextScale = true;

            // The pick is limited to Polyline. ObjectId.Null signals a failed or wrong pick and
            // ends the command with a message box.
            ObjectId oidPoly = SelectionTools.GetObjectId("Select polyline to ID", "Must be a polyline", typeof(Polyline));
            if (oidPoly == ObjectId.Null)
            { MessageBox.Show("Invalid selection"); return; }

            // Vertices and area are read before anything is drawn. The table and the vertex labels
            // are then built from the same Point2dCollection, so their numbering matches.
            Point2dCollection prPts2D = PolylineTools.GetPolylineVertices(oidPoly);
            double dblArea = PolylineTools.GetPolylineArea(oidPoly, true);

            // The table scale literal here (1.0) mirrors dblScale, but it is written separately,
            // so both must be changed together.
            TableTools.CreateTableFromPolylineCoords(prPts2D, dblArea, "RTI_NorthingEasting", 1.0);
            PolylineTools.TextPolylineVertices(prPts2D, 0.001, strPreffix, bolTextScale, dblScale);
        }

        [CommandMethod("RTP2T_G")]
        public void TestRTP2T_G() //Generic Numbers
        {
            string strPreffix = "0"; //kept confusing myself
            double dblScale = 100.0;
            bool bolTextScale = false;

            ObjectId oidPoly = SelectionTools.GetObjectId("Select polyline to ID", "Must be a polyline", typeof(Polyline));
            if (oidPoly == ObjectId.Null)
            { MessageBox.Show("Invalid selection"); return; }

            Point2dCollection prPts2D = PolylineTools.GetPolylineVertices(oidPoly);
            double dblArea = PolylineTools.GetPolylineArea(oidPoly, true);

            // The table scale 100.0 again repeats dblScale as a separate literal.
            TableTools.CreateTableFromPolylineCoords(prPts2D, dblArea, "RTI_NorthingEasting", 100.0);
            PolylineTools.TextPolylineVertices(prPts2D, 0.001, strPreffix, bolTextScale, dblScale);
        }

        [CommandMethod("RTAT1")]
        public static void cmdRTAT1()
        {
            // RTAT1 removes one attribute chosen inside BlockTools. RTATS removes every attribute
            // from a picked block reference.
            if (doCommand("Delete 1 attribute?", "Realtime Toolkit") == false) return;
            BlockTools.EraseAttributeSingle();
        }

        [CommandMethod("RTATD")]
        public static void cmdRTATD()
        {
            if (doCommand("Add 1 attribute test?", "Realtime Toolkit") == false) return;
            // This adds a test attribute with fixed tag, prompt and value literals to the block
            // definition named "GRID-SYMB-500".
            BlockTools.AddAttribute("GRID-SYMB-500", "TestAttTag", "TestAttPrompt", "TestAttValue");
        }

        [CommandMethod("RTATS")]
        public static void cmdRTATS()
        {
            // No gate. The pick accepts only block references; with exactMatch false, classes
            // derived from BlockReference are accepted too.
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;

            PromptEntityOptions poEntity = new PromptEntityOptions("\nSelect block to delete all attributes");
            poEntity.SetRejectMessage("\nSelect only block reference");
            poEntity.AddAllowedClass(typeof(BlockReference), false);

            PromptEntityResult prRes = myEditor.GetEntity(poEntity);
            // A cancelled pick returns before the transaction opens, so nothing is touched.
            if (prRes.Status != PromptStatus.OK) return;

            {
                using (Transaction myTrans = myWorkingDatabase.TransactionManager.StartTransaction())
                {
                    // The reference is opened ForWrite because DeleteAttributesToBlock works
                    // inside this same transaction. Its changes are kept only when Commit runs.
                    Entity ent = myTrans.GetObject(prRes.ObjectId, OpenMode.ForWrite) as Entity;

                    BlockTools.DeleteAttributesToBlock(myWorkingDatabase, myTrans, ent);

                    myTrans.Commit();
                }
            }
        }

        [CommandMethod("RTLAF")]
        public void TestRTLAF()
        {
            if (doCommand("List All Files?", "Realtime Toolkit") == false) return;
            // Both paths are fixed literals, so this only works on a machine where that source
            // folder exists and the output folder can be written.
            string [] sFiles = FileTools.ListAllFiles(@"C:\SamData\Projects\Realtime.CADBIM.Content\", "*.dwg", true);
            FileTools.WriteTextFile(@"D:\SamData\_Temp\Test.txt", true, sFiles);
        }

        [CommandMethod("RTRibbon")]
        public void TestRTRibbon()
        {
            if (doCommand("Load Realtime Ribbon?", "Realtime Toolkit") == false) return;
            // A new Ribbon is built on every run, and MyRibbon is called on that fresh instance.
            Ribbon mr = new Ribbon();
            mr.MyRibbon();
        }

        [CommandMethod("RTMTD")]
        public void TestRTMTD()
        {
            if (doCommand("Get Metadata?", "Realtime Toolkit") == false) return;
            // The metadata of one fixed image path is read and written to a fixed text file path.
            string sMTD = new SystemTools().GetMetadata(@"C:\SamData\Projects\Realtime.Common.Resources\Images\Realtime130x260.jpg");
            FileTools.WriteTextFile(@"D:\SamData\_Temp\TestMTD.txt", true, sMTD);
        }

        /// <summary>
        /// With CommandFlags.NoTileMode, AutoCAD accepts this command only while a paper-space
        /// layout is active (TILEMODE 0). RTP2M, RTP2MG and RTKMC carry the same flag.
        /// </summary>
        [CommandMethod("RTVPC", CommandFlags.NoTileMode)]
        public void TestRTVPC()
        {
            if (doCommand("Copy Viewport Objects?", "Realtime Toolkit") == false) return;
            ViewportTools.selectMsFromPs();
        }

        [CommandMethod("RTL2M", CommandFlags.Session)]
        public void TestRTL2M()
        {
            if (doCommand("Export All Layouts to Model Space?", "Realtime Toolkit") == false) return;
            MessageBox.Show("NOT DONE YET");
        }

        /// <summary>
        /// CommandFlags.Session runs the command in the application context rather than a single
        /// document's. Commands that create or switch drawings, such as these layout exports, need
        /// that.
        /// </summary>
        [CommandMethod("RTL2D", CommandFlags.Session)]
        public void TestRTL2D()
        {
            if (doCommand("Export All Layouts to separate Dwgs?", "Realtime Toolkit") == false) return;
            AutoCADFunctions.setExportLayouts2Dwg();
        }

        [CommandMethod("RTLEA", CommandFlags.Session)]
        public void TestRTLEA()
        {
            if (doCommand("Erase All Layouts except...?", "Realtime Toolkit") == false) return;
            // The only argument is the literal "Layout1", passed to LayoutsRemoveAll.
            LayoutTools.LayoutsRemoveAll("Layout1");
        }

        [CommandMethod("RTL2D2", CommandFlags.Session)]
        public void TestRTL2DSplit()
        {
            if (doCommand("Export All Layouts to separate Dwgs?", "Realtime Toolkit") == false) return;
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;
            // The active document's database is passed explicitly, so setSplitLayouts2Dwgs works
            // on the drawing that was current when the command started.
            AutoCADFunctions.setSplitLayouts2Dwgs(myWorkingDatabase);
        }

        [CommandMethod("RTRAL", CommandFlags.Session)]
        public void TestRTRAL()
        {
            if (doCommand("Rename all Layers using Search and Replace?", "Realtime Toolkit") == false) return;
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;
            string strSearch = string.Empty;
            string strReplace = string.Empty;

            // Both prompts allow spaces, so multi-word search and replacement text can be entered.
            // A cancel at either prompt ends the command before any layer is renamed.
            PromptStringOptions optSearch = new PromptStringOptions("\nSearch text: ");
            optSearch.AllowSpaces = true;
            PromptResult promptNameRes = myEditor.GetString(optSearch);
            if (promptNameRes.Status != PromptStatus.OK) return;

            PromptStringOptions optReplace = new PromptStringOptions("\nReplacement text: ");
            optReplace.AllowSpaces = true;
            PromptResult promptReplaceRes = myEditor.GetString(optReplace);
            if (promptReplaceRes.Status != PromptStatus.OK) return;

            // The strings are taken only after both prompts succeed, and they are passed
            // untrimmed, so leading or trailing spaces take part in the match.
            strSearch = promptNameRes.StringResult;
            strReplace = promptReplaceRes.StringResult;

            LayerTools.RenameAllLayers(strSearch, strReplace);
        }

        [CommandMethod("RTP2M", CommandFlags.NoTileMode)]
        public void TestRTP2M()
        {
            if (doCommand("Get point in PS and transfer to MS?", "Realtime Toolkit") == false) return;
            ViewportTools.ps2ms();
        }

        [CommandMethod("RTP2MG", CommandFlags.NoTileMode)]
        public void TestRT2MG()
        {
            if (doCommand("Get point in PS and MS?", "Realtime Toolkit") == false) return;
            // Both points start at the origin and are filled by ref. The false third argument is
            // passed unchanged to GetPointPS2MS.
            Point3d lpntMS = new Point3d();
            Point3d lpntPS = new Point3d();

            ViewportTools.GetPointPS2MS(ref lpntMS, ref lpntPS, false);
            MessageBox.Show("lpntMS: " + lpntMS.ToString() + " - lpntPS: " + lpntPS.ToString());
        }

        [CommandMethod("RTKMC", CommandFlags.NoTileMode)]
        public void TestRTKMC()
        {
            if (doCommand("Krooki mark point?", "Realtime Toolkit") == false) return;
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;

            // The integer entered becomes the start value for KrookiTools.MarkCoords. A cancelled
            // prompt returns before any table is made.
            PromptIntegerOptions optInteger = new PromptIntegerOptions("\nStart Value: ");
            PromptIntegerResult resInteger = myEditor.GetInteger(optInteger);

            if (resInteger.Status != PromptStatus.OK) return;
            // The style or layer literal here is "RTI-NorthingEasting" with a hyphen, whereas
            // RTP2T uses "RTI_NorthingEasting" with an underscore, so the two are different names.
            // The fixed 99999999.0 is passed where RTP2T passes a measured area.
            TableTools.CreateTableFromKrookiCoords(KrookiTools.MarkCoords(resInteger.Value), 99999999.0, "RTI-NorthingEasting", 1.0);
        }

        [CommandMethod("GGO")]
        public void TestGGO() //Override Group Grips
        {
            if (doCommand("Override Groups Grips - Sampler?", "Realtime Toolkit") == false) return;
            // Once confirmed, this calls GroupGripOverrule with no arguments.
            GroupTools.GroupGripOverrule();
        }

        [CommandMethod("RTAPS")] //add prefix and suffix
        public void TestAPS()
        {
            // No gate. This calls AddPrefixSuffix directly.
            TextTools.AddPrefixSuffix();
        }

        [CommandMethod("RTLCP")]
        public void TestRTLCP()
        {
            if (doCommand("Make new layer from copy properties?", "Realtime Toolkit") == false) return;

            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;
            string strName = string.Empty;

            PromptStringOptions prmtOptions = new PromptStringOptions("\nNew layer name: ");
            prmtOptions.AllowSpaces = true;

            PromptResult promptNameRes = myEditor.GetString(prmtOptions);
            if (promptNameRes.Status != PromptStatus.OK) return;

            // The name is trimmed before use, so stray spaces around it never reach CreateLayer.
            // An empty answer still reaches CreateLayer as an empty string.
            strName = promptNameRes.StringResult.Trim();
            LayerTools.CreateLayer(myWorkingDatabase, myEditor, strName, true);
        }

        [CommandMethod("RTPLP")]
        public void TestRTPLP()
        {
            //a simple application to plot all layouts to a multi-sheet pdf
            if (doCommand("Plot all layouts to multi-sheet PDF?", "Realtime Toolkit") == false) return;

            // The whole active database is passed, so every layout in the current drawing goes to
            // PlotLayoutsToPdfMultiSheet.
            MultiSheetsPdf.PlotLayoutsToPdfMultiSheet(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database);
        }

        [CommandMethod("RTIBL")]
        public void TestRTIBL()
        {
            if (doCommand("Insert Block to all Layouts?", "Realtime Toolkit") == false) return;
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;

            // The block name and insertion point (13.5, 46, 0) are fixed, so the block lands at
            // the same coordinates in every layout.
            string strBlockName = "Krooki_GeneralNote_Arabic";
            Point3d pnt3dInsItem = new Point3d(13.5, 46, 0);
            BlockTools.InsertBlockToAllLayouts(myWorkingDatabase, strBlockName, pnt3dInsItem);
        }

        [CommandMethod("RTVPL")] //Set VP Frozen layers (current model space viewport)
        public void TestRTVPL()
        {
            if (doCommand("VP Layer Freeze Thaw?", "Realtime Toolkit") == false) return;
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;

            // The layer comes from a nested pick. The true argument is passed to LayerVPFreezeThaw
            // along with the database and editor.
            string strLayerName = LayerTools.GetLayerNameNested();
            LayerTools.LayerVPFreezeThaw(myWorkingDatabase, myEditor, strLayerName, true);
        }

        [CommandMethod("XXATTR")]
        public void TestXXATTR()
        {
            if (doCommand("Rotate all attributes?", "Realtime Toolkit") == false) return;
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;

            // The fixed value 4.8848 is passed to RotateAttributesAll for every attribute in the
            // database.
            double resValue = 4.8848;
            BlockTools.RotateAttributesAll(myWorkingDatabase, resValue);
        }

        [CommandMethod("EDU")]
        public void TestEDU()
        {
            if (doCommand("Check for Education Stamp?", "Realtime Toolkit") == false) return;
            Document myDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database myWorkingDatabase = myDoc.Database;
            Editor myEditor = myDoc.Editor;
            string strMessage = string.Empty;

            // The returned bool only chooses between the two message texts. The drawing itself is
            // not changed.
            if (EducationTools.GetEducationStampStatus(myWorkingDatabase) == true)
                strMessage = "Education Stamp FOUND";
            else
                strMessage = "Education Stamp NOT found";

            MessageBox.Show(strMessage, "Help");
        }
        #endregion

        [CommandMethod("Atomic")]
        public void TestATOM()
        {
            // No gate. This shows the value of TimeTools.Now.
            MessageBox.Show(TimeTools.Now.ToString());
        }

        [CommandMethod("Free")]
        public void TestFree()
        {
            // No gate. This shows the text from PostDemoMessage, then calls PostDemoExtension with
            // the local DateTime.Now.
            MessageBox.Show(SecurityTools.PostDemoMessage());
            SecurityTools.PostDemoExtension(DateTime.Now);
        }
    }
}
