/*
 * Holds the Revit add-in's command entry points: static methods that run one tool each against the
 * active document, and nested IExternalCommand classes that Revit calls directly. Control flows
 * from a nested command's Execute, through a null check, validation or Yes/No confirmation, into a
 * static method here, which reads uiapp.ActiveUIDocument.Document and hands the real work to a
 * helper class or an option dialog. Most methods end by showing a MessageBox and returning a Revit
 * Result. The DWG, cleanup and space-frame routines share static PropertySets log strings, filled
 * just before each log write. Those routines write a log next to the saved model, so the model
 * must already have a path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.Attributes;
using Realtime.OpenXML.Toolkit;
using Realtime.Common.Toolkit;
using Realtime.Common.Forms;

namespace Realtime.Revit.Toolkit
{
    public partial class CommandExecute
    {
        /// <summary>
        /// Opens the purge-views option dialog modally; the dialog does the work, so this returns
        /// Succeeded whatever the user chose, and the using block disposes the form when it closes.
        /// </summary>
        public static Result PurgeViewsExecute( UIApplication uiapp)
        {
            using (PurgeViewsOptionForm myForm = new PurgeViewsOptionForm(uiapp))
            {
                myForm.ShowDialog();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Shows the pin tools dialog modally and always reports Succeeded; any pinning happens
        /// inside the form.
        /// </summary>
        public static Result PinElementsExecute(UIApplication puiApp)
        {
            using (PinToolsOptionForm _frmPinElements = new PinToolsOptionForm(puiApp))
            {
                _frmPinElements.ShowDialog();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Opens the same PurgeViewsOptionForm as PurgeViewsExecute, modally, and always returns
        /// Succeeded.
        /// </summary>
        public static Result ParameterPushExecute(UIApplication uiapp)
        {
            using (PurgeViewsOptionForm myForm = new PurgeViewsOptionForm(uiapp))
            {
                myForm.ShowDialog();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Maps the bool from HelpTools.ShowAboutDialog onto a Result: true gives Succeeded, false
        /// leaves the starting Failed.
        /// </summary>
        public static Result ShowAboutExecute(UIApplication uiapp)
        {
            Result rc = Result.Failed;
            if (HelpTools.ShowAboutDialog())
            {
                rc = Result.Succeeded;
            }
            return rc;
        }

        /// <summary>
        /// Runs the configuration editor dialog modally; edits are handled by the form, so the
        /// result is always Succeeded.
        /// </summary>
        public static Result ConfigEditExecute(UIApplication uiapp)
        {
            using (ConfigEditOptionForm myForm = new ConfigEditOptionForm(uiapp))
            {
                myForm.ShowDialog();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Unlike the other dialog launchers, this form is built from the active Document rather
        /// than the UIApplication; the _UIDoc and _app locals are not passed on.
        /// </summary>
        public static Result LineStylePurgeExecute(UIApplication puiApp)
        {
            UIDocument _UIDoc = puiApp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application _app = puiApp.Application;
            using (LineStylePurgeOptionsForm _LSPForm = new LineStylePurgeOptionsForm(puiApp.ActiveUIDocument.Document))
            {
                _LSPForm.ShowDialog();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Shows the purge tools dialog modally and returns Succeeded regardless of what the form
        /// did.
        /// </summary>
        public static Result PurgeElementsExecute(UIApplication uiapp)
        {
            using (PurgeToolsOptionForm myForm = new PurgeToolsOptionForm(uiapp))
            {
                myForm.ShowDialog();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Opens the family library dialog modally; the return value does not reflect the dialog
        /// outcome.
        /// </summary>
        public static Result FamilyLibraryExecute(UIApplication uiapp)
        {
            using (FamilyLibraryOptionForm myForm = new FamilyLibraryOptionForm(uiapp))
            {
                myForm.ShowDialog();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Opens the file upgrade dialog modally and always returns Succeeded.
        /// </summary>
        public static Result FileUpgradeExecute(UIApplication uiapp)
        {
            using (FileUpgradeOptionForm myForm = new FileUpgradeOptionForm(uiapp))
            {
                myForm.ShowDialog();
            }
            return Result.Succeeded;
        }


        /// <summary>
        /// Forwards the active document and the case flag to TextTools.ChangeTextCase and returns
        /// its Result unchanged; true requests upper case.
        /// </summary>
        public static Result ChangeTextCaseExecute(UIApplication uiapp, bool pblnUpperCase)
        {
            return TextTools.ChangeTextCase(uiapp.ActiveUIDocument.Document, pblnUpperCase);
        }

        /// <summary>
        /// Passes the active model's PathName to the import dialog along with the application; for
        /// a never-saved document Revit gives an empty PathName, so the form receives an empty
        /// string.
        /// </summary>
        public static Result MDIImportExecute(UIApplication puiApp)
        {
            string _strActiveFileName = puiApp.ActiveUIDocument.Document.PathName;

            using (MDIImportOptionForm myForm = new MDIImportOptionForm(puiApp, _strActiveFileName))
            {
                myForm.ShowDialog();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Runs the duplicate-parameter scan and, only when pblnDisplayMessage is true, shows its
        /// report; callers that pass false get the scan done silently and still see Succeeded.
        /// </summary>
        public static Result ParameterDuplicatesExecute(UIApplication uiapp, bool pblnDisplayMessage)
        {
            string _strResults = ParameterTools.ParameterDuplicatesProcess(uiapp.ActiveUIDocument.Document);
            if (pblnDisplayMessage)
            {
                // A null or whitespace report means nothing was found, so a fixed explanatory text
                // replaces it before display.
                if (string.IsNullOrWhiteSpace(_strResults))
                {
                    _strResults = "This project contains NO duplicate Parameter" + Environment.NewLine +
                                  "names bound to Sheets category:";
                }
                MessageBox.Show(_strResults, "Results");
            }
            return Result.Succeeded;
        }


        /// <summary>
        /// Opens the parameter export dialog with the application only; the path read just above is
        /// not handed to the form.
        /// </summary>
        public static Result ParameterExportExecute(UIApplication puiApp)
        {
            string _strActiveFileName = puiApp.ActiveUIDocument.Document.PathName;

            using (ParameterExportOptionForm myForm = new ParameterExportOptionForm(puiApp))
            {
                myForm.ShowDialog();
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Shows a generic form modelessly with Show, so this method returns while the form stays
        /// open; the result is Cancelled in every case.
        /// </summary>
        public static Result GenericFormShowExecute(UIApplication pUiapp)
        {
            Document doc = pUiapp.ActiveUIDocument.Document;
            Result _Rc = Result.Cancelled;
            string _strErrorMsg = string.Empty;
            Control _Ctrl = new Realtime.Common.Forms._Form1();
            _Ctrl.Text = "Fancy Title";
            _Ctrl.Show();
            return _Rc;
        }

        /// <summary>
        /// Prepares a drafting view, imports a DWG into it, zooms to the import and appends a log
        /// line; the user is then told to explode the import and run the cleanup command, which is
        /// the second half of this two-step workflow.
        /// </summary>
        public static void ImportDwgProcessExecute(UIApplication uiapp, string pstrDWGFileName, int pintViewScale, string pstrViewNamePrefix, bool pblnMetricUnits)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Window handle of the running process, used by StatusbarTools to post progress text
            // to the main window's status bar.
            IntPtr _hwnd = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;

            Document _Doc = uiapp.ActiveUIDocument.Document;
            string _strDocumentPath = _Doc.PathName;
            // A never-saved document has an empty PathName; without a folder there is nowhere to
            // put the log file, so the method stops here.
            if (_strDocumentPath == string.Empty)
            {
                MessageBox.Show("Current file must be saved before proceeding" + _strDocumentPath, "Error");
                return;
            }

            bool _blnIsFamilyEditor = _Doc.IsFamilyDocument;
            // The log sits in the model's folder under a fixed name shared with
            // CleanupDwgProcessExecute and BuildSpaceFrameExecute, so all three write to one file
            // per folder.
            string _strLogFile = Path.GetDirectoryName(_strDocumentPath) + "/rt_Dwg2Rvt_AutoCAD.log";
            // Shared static state: the log line is "model path,dwg path", stored in PropertySets
            // and read back just before the write below.
            PropertySets.CleanupOptionsProps.LogData = _strDocumentPath + "," + pstrDWGFileName;

            //Prepare Views if required
            if (!_blnIsFamilyEditor)
            {
                //Create a Drafting View
                StatusbarTools.SetStatusText(_hwnd, "Create Drafting View");
                // Only project documents get a new drafting view; in the family editor the import
                // goes into whatever view is current.
                ViewDrafting viewDrafting = ViewTools.CreateViewDrafting(uiapp, pintViewScale, pstrViewNamePrefix);

                StatusbarTools.SetStatusText(_hwnd, "Make Drafting View active");
                // The new view is made active so that importDwgToView places the DWG into it.
                ViewTools.setDraftingView(uiapp, viewDrafting, true);
            }

            //Import the Dwg 
            StatusbarTools.SetStatusText(_hwnd, "Import Dwg");
            ElementId elem = null;

            // Metric input maps to millimetres, anything else to inches; a Cancelled result from
            // the import ends the command before the log is written.
            if (DwgTools.importDwgToView(uiapp, pstrDWGFileName, pblnMetricUnits ? ImportUnit.Millimeter : ImportUnit.Inch, out elem) == Result.Cancelled)
            {
                return;
            }

            StatusbarTools.SetStatusText(_hwnd, "Imported Dwg ID: " + elem.ToString());

            //Zoom to the Dwg that was just imported
            StatusbarTools.SetStatusText(_hwnd, "Zoom to imported Dwg");
            // Zooms the active view to the element id returned by the import.
            ViewTools.ZoomFitObject(uiapp, elem);

            // The log line is written only after a successful import, so cancelled imports leave
            // no trace in the file.
            FileTools.WriteTextFile(_strLogFile, true, PropertySets.CleanupOptionsProps.LogData);
            Cursor.Current = Cursors.Default;
            MessageBox.Show("Now Full Explode imported Dwg" + Environment.NewLine + "followed by Cleanup Import addin", "Error");

            return;
        }

        /// <summary>
        /// Second step after ImportDwgProcessExecute: retypes all text to the RTI_ text types,
        /// purges leftover imported text note types and, in projects, groups the view's elements
        /// under the active view's name.
        /// </summary>
        public static Result CleanupDwgProcessExecute(UIApplication uiapp, string pstrDWGFileName, int pintViewScale, string pstrViewNamePrefix, bool pblnMetricUnits)
        {
            
            IntPtr _hwnd = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
            Cursor.Current = Cursors.WaitCursor;

            Document _Doc = uiapp.ActiveUIDocument.Document;
            // Saved state is checked through DocumentInfoTools rather than an empty PathName, and
            // an unsaved model yields Cancelled.
            if (!DocumentInfoTools.IsDocumentSaved(_Doc))
            {
                MessageBox.Show("Revit project must be saved before using this utility", "Error");
                return Result.Cancelled;
            }

            string _strDocumentPath = _Doc.PathName;
            bool _blnIsFamilyEditor = _Doc.IsFamilyDocument;
            string _strLogFile = Path.GetDirectoryName(_strDocumentPath) + "/rt_Dwg2Rvt_AutoCAD.log";
            // Same "model path,dwg path" log line as the import step, stored in the shared
            // CleanupOptionsProps before being appended.
            PropertySets.CleanupOptionsProps.LogData = _strDocumentPath + "," + pstrDWGFileName;

            //Get all Text elements
            StatusbarTools.SetStatusText(_hwnd, "Get all Text elements");
            // Collects every text element in the document; the count is only reported on the
            // status bar.
            IList<Element> _Elements = TextTools.GetAllTextElements(_Doc);
            StatusbarTools.SetStatusText(_hwnd, "Total Text elements found: " + _Elements.Count.ToString());

            //Change element Type to RTI_ version
            StatusbarTools.SetStatusText(_hwnd, "Change Text type to RTI_");
            // Switches the collected text elements to the RTI_ types; this happens before the
            // purge so the imported types are no longer in use when PurgeTextNoteTypes runs.
            TextTools.changeTextType(_Doc, _Elements);

            //Purge left over imported text types (imported Dwgs only)
            StatusbarTools.SetStatusText(_hwnd, "Purge imported Text Types");

            Int32 _intCount = 0;
            Int32 _intSuccessCount = 0;
            String _strFailures = String.Empty;
            // Counts and failure text come back through out and ref parameters but are not used
            // further here.
            PurgeTools.PurgeTextNoteTypes(_Doc, out _intCount, out _intSuccessCount, ref _strFailures);

            //Make Group out of all elements (Project Environment only)
            if (!_blnIsFamilyEditor)
            {
                StatusbarTools.SetStatusText(_hwnd, "Make Group");
                // The group takes its name from the active view, so running this in a view named
                // "Level 1" creates a group called "Level 1".
                string pstrGroupName = _Doc.ActiveView.ViewName;
                Group _Group = GroupTools.MakeGroup(_Doc, pstrGroupName);
                // A null group is the only failure signal from MakeGroup; the command still
                // continues and reports Succeeded.
                if (_Group == null)
                {
                    MessageBox.Show("That didn't work...", "Help Me!");
                }
                StatusbarTools.SetStatusText(_hwnd, "Export Group to Library (coming soon...)");
            }

            FileTools.WriteTextFile(_strLogFile, true, PropertySets.CleanupOptionsProps.LogData);
            Cursor.Current = Cursors.Default;
            return Result.Succeeded;
        }

        /// <summary>
        /// Reads start and end point pairs from an XML file and builds one conduit-based
        /// space-frame member per pair, then appends a log line and reports completion.
        /// </summary>
        public static Result BuildSpaceFrameExecute(UIApplication uiapp, string pstrFileNameXML)
        {
            Cursor.Current = Cursors.WaitCursor;
            IntPtr _hwnd = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;

            Document _Doc = uiapp.ActiveUIDocument.Document;
            string _strDocumentPath = _Doc.PathName;
            // Requires a saved file so the log has a folder, and rejects family documents because
            // conduits are placed in a project.
            if (_strDocumentPath == string.Empty)
            {
                MessageBox.Show("Current file must be saved before proceeding" + _strDocumentPath, "Error");
                return Result.Cancelled;
            }
            if (_Doc.IsFamilyDocument)
            {
                MessageBox.Show("Current file must not be a Family" + _strDocumentPath, "Error");
                return Result.Cancelled;
            }

            // Looks for any loaded ConduitType; FirstElement returns null when none exists, the
            // as-cast keeps it null and the is-test below then fails.
            FilteredElementCollector _Collector = new FilteredElementCollector(_Doc);
            _Collector.OfClass(typeof(ConduitType));
            var conduitType = _Collector.FirstElement() as ConduitType;
            if (!(conduitType is ConduitType))
            {
                MessageBox.Show("Electrical Conduit Family must be loaded" + _strDocumentPath, "Error");
                return Result.Cancelled;
            }

            // Each ObjectPoint in the collection carries a StartPoint and EndPoint; an empty
            // collection simply builds nothing.
            ObjectPoints _ObjectPoints = Realtime.OpenXML.Toolkit.XMLTools.XMLWorkObjectPoints.readXMLCollection(pstrFileNameXML);
            string strErr = string.Empty;
            string strWarn = string.Empty;
            foreach (Common.Toolkit.ObjectPoint _curObjectPoint in _ObjectPoints)
            {
                // strWarn is passed by ref so each call can add to the same warning text across
                // the loop.
                SpaceFrameTools.BuildSpaceFrameFromConduit(_Doc, ref strWarn,
                                                              _curObjectPoint.StartPoint,
                                                              _curObjectPoint.EndPoint);
            }

            string _strLogFile = Path.GetDirectoryName(_strDocumentPath) + "/rt_Dwg2Rvt_AutoCAD.log";
            // Uses the SpaceFrameOptionsProps log slot, but writes to the same
            // rt_Dwg2Rvt_AutoCAD.log file as the DWG commands.
            PropertySets.SpaceFrameOptionsProps.LogData = _strDocumentPath + "," + pstrFileNameXML;
            FileTools.WriteTextFile(_strLogFile, true, PropertySets.SpaceFrameOptionsProps.LogData);
            Cursor.Current = Cursors.Default;
            MessageBox.Show("My work here is done", "Error");
            return Result.Succeeded;
        }

        /// <summary>
        /// Lets the user pick a warnings HTML report for the current model, then marks the elements
        /// it names and points the user at three result 3D views.
        /// </summary>
        public static Result WarningsImportExecute(UIApplication uiapp)
        {
            Result _Rc = Result.Cancelled;
            string _strMsg = string.Empty;
            Document _doc = uiapp.ActiveUIDocument.Document;
            // A null document stops the command with Failed before any dialog appears.
            if (_doc == null)
            {
                MessageBox.Show("Current Revit project must be saved and active" +
                                Environment.NewLine +
                                "Unable to proceed", "Error");
                return Result.Failed;
            }

            String _strRevitFile = _doc.PathName;
            // The dialog returns false on cancel; in that case _strMsg is cleared, nothing is
            // shown and the result stays Cancelled.
            if (WarningToolsOptionForm.WarningOptionsShowDialog(_strRevitFile))
            {
                // The chosen file name is not returned by the dialog call; it is read back from
                // the shared PropertySets after the dialog closes.
                string _strHTMLFile = PropertySets.WarningDataOptionsProps.HTMLFileName;
                // Elements are marked only if the HTML file passes CheckHTMLFile; the completion
                // text assigned next replaces anything the check wrote to _strMsg and is shown
                // either way.
                if (WarningToolsOptionForm.CheckHTMLFile(_strHTMLFile, false, ref _strMsg))
                {
                    WarningTools.ShowWarningElements(uiapp, _strHTMLFile);
                }
                char _chrBullet = '\u2022';
                _strMsg = "Warnings Import process complete" +
                          Environment.NewLine +
                          Environment.NewLine +
                          "Refer to new 3D Views:" +
                          Environment.NewLine +
                          _chrBullet + "  rt_FoundElements_Colour" +
                          Environment.NewLine +
                          _chrBullet + "  rt_FoundElements_Isolate" +
                          Environment.NewLine +
                          _chrBullet + "  rt_FoundElements_IsolateColour";
                // Succeeded follows the dialog's OK, independent of whether the HTML check passed.
                _Rc = Result.Succeeded;
            }
            else
            {
                _strMsg = string.Empty;
            }
            if (_strMsg != string.Empty)
            {
                MessageBox.Show(_strMsg, "Error");
            }
            return _Rc;
        }

        /// <summary>
        /// Undoes the marking made by WarningsImportExecute through WarningTools; only a null
        /// document stops it early.
        /// </summary>
        public static Result WarningsRemoveExecute(UIApplication uiapp)
        {

            Document _doc = uiapp.ActiveUIDocument.Document;
            if (_doc == null)
            {
                MessageBox.Show("Current Revit project must be saved and active" +
                                Environment.NewLine +
                                "Unable to proceed", "Error");
                return Result.Failed;
            }

            WarningTools.RemoveFromWarningElements(uiapp);

            return Result.Succeeded;
        }

        /// <summary>
        /// Collects the family categories, lets the user choose options in a dialog and renames
        /// families with the chosen prefix and suffix.
        /// </summary>
        public static Result RenameFamiliesExecute(UIApplication uiapp)
        {
            Document _doc = uiapp.ActiveUIDocument.Document;
            bool _blnConfirmSelection = true;
            string _strPrefix = string.Empty;
            string _strSuffix = string.Empty;
            List<string> _lstSelectedCategories = FamilyTools.GetFamilyCategories(_doc, false, false);
            // A false return means the dialog was cancelled and yields Cancelled; the confirm flag
            // and the category list are not passed on to RenameFamily.
            if (FamilyRenameOptionsForm.FamilyRenameOptionsShowDialog(_doc, _lstSelectedCategories, out _blnConfirmSelection, out _strPrefix, out _strSuffix))
            {
                FamilyTools.RenameFamily(_doc, _strPrefix, _strSuffix);
            }
            else
            {
                return Result.Cancelled;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Finds walls whose base offset passes a threshold given in millimetres, highlights them
        /// in result views and reports the count and elapsed time.
        /// </summary>
        public static Result WallBaseOffsetCheckerExecute(UIApplication uiapp, double pdblWallBaseOffset)
        {
            Document _doc = uiapp.ActiveUIDocument.Document;
            string _strTest = ">";
            DateTime _dtStart = DateTime.Now;
            // Revit's internal length unit is the foot, and one foot is 304.8 mm, so a 150 mm
            // input becomes 150 / 304.8 ≈ 0.492 ft before the wall query.
            double _dblWallBaseOffset = pdblWallBaseOffset / 304.8;
            // The comparison flips with the sign: a negative threshold searches for offsets below
            // it ("<"), zero or positive for offsets above it (">").
            if (MathTools.IsNegative(_dblWallBaseOffset))
            {
                _strTest = "<";
            }
            IList<ElementId> _ResCol = WallTools.GetWallsWithBaseOffset(_doc, _dblWallBaseOffset, _strTest);
            int intCount = _ResCol.Count();
            if (intCount > 0)
            {
                // Found elements are drawn red, and green is passed as the isolate colour; the
                // view creation itself happens in SelectionTools.
                Color _resultColour = new Color((byte)255, (byte)0, (byte)0);
                Color _isolateColour = new Color((byte)0, (byte)255, (byte)0);
                SelectionTools.ShowSelectedElements(uiapp, _ResCol, _resultColour, _isolateColour);
            }
            TimeSpan _ts = DateTime.Now - _dtStart;
            // The threshold is formatted with "#.00", so 150 shows as "150.00mm" and 0 shows as
            // ".00mm"; the string concatenation is done before Format fills {0} and {1}.
            string _strMessage = string.Format("Walls with Base Offset " + _strTest + " " + pdblWallBaseOffset.ToString("#.00") + "mm" +
                                               Environment.NewLine +
                                               "Found [{0}] in {1} milliseconds", intCount.ToString(), _ts.TotalMilliseconds);
            // The list of result 3D view names is appended only when something was found, since
            // views are only built in that case.
            if (intCount > 0)
            {
                char _chrBullet = '\u2022';
                _strMessage = _strMessage + Environment.NewLine + Environment.NewLine +
                              "Refer to new 3D Views:" + Environment.NewLine +
                              _chrBullet + "  rt_FoundElements_Colour" + Environment.NewLine +
                              _chrBullet + "  rt_FoundElements_Isolate" + Environment.NewLine +
                              _chrBullet + "  rt_FoundElements_IsolateColour";
            }
            MessageBox.Show(_strMessage, "Error");
            return Result.Succeeded;
        }

        /// <summary>
        /// Deletes unused reference planes in the active document through PurgeTools and always
        /// reports Succeeded.
        /// </summary>
        public static Result RefPlaneCleanerExecute(UIApplication uiapp)
        {
            PurgeTools.DeleteUnusedRefPlanes(uiapp.ActiveUIDocument.Document);
            return Result.Succeeded;
        }

        /// <summary>
        /// Hides reference planes across views and reports how many planes were turned off in how
        /// many views; the helper's Result is returned as is.
        /// </summary>
        public static Result HideInViewsExecute(UIApplication uiapp)
        {
            Result _Rc = Result.Failed;
            int _intCount = 0;
            int _intViewCount = 0;
            _Rc = VisibilityTools.HideInViewsRefPlanes(uiapp.ActiveUIDocument.Document, false, out _intCount, out _intViewCount);
            MessageBox.Show("Total Ref Planes turned off [" + _intCount.ToString() + "]" +
                            " in total Views [" + _intViewCount.ToString() + "]", "Error");

            return _Rc;
        }

        /// <summary>
        /// Deletes import instances through DwgTools, shows the deleted count and returns the
        /// helper's Result.
        /// </summary>
        public static Result ImportsDeleteExecute(UIApplication uiapp)
        {
            int _intCount = 0;
            Result _Rc = DwgTools.DeleteImportInstances(uiapp.ActiveUIDocument.Document, out _intCount);
            MessageBox.Show("Total Imports Deleted [" + _intCount.ToString() + "]", "Error");
            return _Rc;
        }

        /// <summary>
        /// Lists the names of import instances found by DwgTools in one message; the result is
        /// Succeeded only when at least one was found.
        /// </summary>
        public static Result ImportsListExecute(UIApplication uiapp)
        {
            Result _Rc = Result.Failed;
            int _intCount = 0;
            string _strImports = string.Empty;
            IList<string> _Imports = DwgTools.ListImportInstances(uiapp.ActiveUIDocument.Document);
            _intCount = _Imports.Count;
            if (_Imports.Count > 0)
            {
                _Rc = Result.Succeeded;
                string _strName = string.Empty;
                foreach (string _curName in _Imports)
                {
                    // Joins the names with newlines without a leading separator: ["a.dwg","b.dwg"]
                    // becomes "a.dwg" then "a.dwg\nb.dwg".
                    if (_strName == string.Empty)
                    {
                        _strName = _curName;
                    }
                    else
                    {
                        _strName = _strName + Environment.NewLine + _curName;
                    }
                }
                string _strMsg = "[" + _intCount.ToString() + "] total Imports found:" + Environment.NewLine +
                                 _strName + Environment.NewLine + Environment.NewLine + " ";
                MessageBox.Show("[" + _intCount.ToString() + "] total Imports found:" + Environment.NewLine +
                                _strName, "Error");
            }
            else
            {
                // With no imports the result remains Failed, so callers can tell an empty model
                // from a listed one.
                System.Windows.Forms.MessageBox.Show("No Imports found", "Help", System.Windows.Forms.MessageBoxButtons.OK);

            }
            return _Rc;
        }

        /// <summary>
        /// Closes every open view before deleting so that the views being removed are not on
        /// screen; the helper returns the number deleted through _intCount.
        /// </summary>
        public static Result SheetsViewsDeleteExecute(UIApplication uiapp)
        {
            int _intCount = 0;
            Document _doc = uiapp.ActiveUIDocument.Document;
            ViewTools.CloseAllOpenViews(uiapp);
            Result _Rc = ViewTools.DeleteAllSheetsAndViews(_doc, out _intCount);
            MessageBox.Show("Total Views/Sheets Deleted [" + _intCount.ToString() + "]", "Error");
            return _Rc;
        }

        /// <summary>
        /// Closes open views, then hands over to ViewTools.SelectViewSheetSet for the
        /// keep-and-delete step; the flag argument is not used here and the result is always
        /// Succeeded.
        /// </summary>
        public static Result SheetsViewsDeleteKeepExecute(UIApplication uiapp, bool pblnSuccess)
        {
            Document _doc = uiapp.ActiveUIDocument.Document;
            ViewTools.CloseAllOpenViews(uiapp);
            ViewTools.SelectViewSheetSet(_doc);
            return Result.Succeeded;
        }

        /// <summary>
        /// Passes the active UIDocument to TopographyTools.AlignTopo and returns Succeeded whatever
        /// happens there.
        /// </summary>
        public static Result TopoTrim2FloorExecute(UIApplication uiapp)
        {
            TopographyTools.AlignTopo(uiapp.ActiveUIDocument);
            return Result.Succeeded;
        }

        /// <summary>
        /// Opens the ray-shooting selection dialog; a false return from it is reported as
        /// Cancelled.
        /// </summary>
        public static Result ShootRayExecute(UIApplication uiapp)
        {
            if (!ShootRaySelection.ShootRaySelectionShowDialog(uiapp))
            {
                return Result.Cancelled;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Saves the document's DWG export settings to .exp files, next to the model when it has a
        /// path and in the user's Documents folder otherwise.
        /// </summary>
        public static Result DWGExportExecute(UIApplication uiapp)
        {
            //Get document
            Document _doc = uiapp.ActiveUIDocument.Document;
            string _strDocumentPath = _doc.PathName;
            string _strExportFolder = string.Empty;
            // An empty PathName marks a never-saved model, so Environment.SpecialFolder.Personal
            // supplies a folder instead.
            if (_strDocumentPath == string.Empty)
            {
                _strExportFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                _strExportFolder = Path.GetDirectoryName(_strDocumentPath);
            }


            // The helper's Result decides both the return value and which message the user sees.
            Result _Rc = DwgTools.GetDWGExportSettings(_doc, _strExportFolder, false);
            string _strMsg = string.Empty;

            if (_Rc == Result.Succeeded)
            {
                _strMsg = "Dwg Export Settings saved to file(s) with extension .exp in: " + Environment.NewLine +
                          _strExportFolder;
            }
            else
            {
                _strMsg = "Dwg Export Settings not saved";
            }
            MessageBox.Show(_strMsg, "Error");
            return _Rc;
        }

        /// <summary>
        /// Opens a fixed web page in the default browser through the shell and reports success
        /// without checking the launch.
        /// </summary>
        public static Result RTIContentURLExecute(UIApplication uiapp)
        {
            Document _Doc = uiapp.ActiveUIDocument.Document;
            Process.Start("https://communities.eu.northwind.example/sites/npb/NorthwindSource/Pages/default.aspx");
            Result _Rc = Result.Succeeded;
            MessageBox.Show("Success! Northwind SharePoint Content URL Loaded", "Error");
            return _Rc;
        }

        /// <summary>
        /// Generates test walls, pinned or unpinned by the flag, and reports how many were made;
        /// the flag also chooses the wording "pinned" or "unpinned".
        /// </summary>
        public static Result ProjectWiseTestExecute(UIApplication uiapp, bool pblnPinOn)
        {
            Result _Rc = Result.Failed;
            Int32 _intWallCount = 0;
            string _strPin = "pinned";
            if (!pblnPinOn)
            {
                _strPin = "unpinned";
            }
            _Rc = _PWTestData.ProjectWiseTestDataProcess(uiapp.ActiveUIDocument.Document, pblnPinOn, out _intWallCount);
            MessageBox.Show("Total Walls generated " + _strPin + " [" + _intWallCount.ToString() + "]", "Error");
            return _Rc;
        }

        /// <summary>
        /// Builds the boardwalk geometry and shows a fixed message; the helper's Result is returned
        /// unchanged.
        /// </summary>
        public static Result BuildBoardwalkExecute(UIApplication uiapp)
        {
            Result _Rc = GeometryTools.BuildBoardWalk(uiapp.ActiveUIDocument.Document);
            MessageBox.Show("Did what you wanted ", "Error");
            return _Rc;
        }

        /// <summary>
        /// Duplicates sheets through ViewTools and reports success as sheets carrying the _RTI
        /// suffix.
        /// </summary>
        public static Result DuplicateSheetsExecute(UIApplication uiapp)
        {
            string _strMsg = string.Empty;
            Result _Rc = ViewTools.DuplicateSheet(uiapp.ActiveUIDocument.Document);
            if (_Rc == Result.Succeeded)
            {
                _strMsg = "Check Sheets suffixed _RTI";
            }
            else
            {
                _strMsg = "Sheets not duplicated for some reason";
            }
            MessageBox.Show(_strMsg, "Error");
            return _Rc;
        }

        /// <summary>
        /// Draws a chain of four 3D model lines in the "&lt;Hidden&gt;" line style: (0,0,0) to
        /// (10,0,10) to (10,10,20) to (0,10,30) to (0,0,40), in Revit internal feet, rising 10 ft
        /// per segment.
        /// </summary>
        public static Result ModelLineExecute(UIApplication pUiapp)
        {
            Document doc = pUiapp.ActiveUIDocument.Document;
            string _strMsg = string.Empty;
            XYZ _ptStart = new XYZ(0, 0, 0);
            XYZ _ptEnd = new XYZ(10, 0, 10);
            string _strLineStyle = "<Hidden>";
            ModelTools.Create3DModelLine(pUiapp, _ptStart, _ptEnd, _strLineStyle, true);
            // Each segment starts where the previous one ended, giving one connected path.
            _ptStart = _ptEnd;
            _ptEnd = new XYZ(10, 10, 20);
            ModelTools.Create3DModelLine(pUiapp, _ptStart, _ptEnd, _strLineStyle, true);
            _ptStart = _ptEnd;
            _ptEnd = new XYZ(0, 10, 30);
            ModelTools.Create3DModelLine(pUiapp, _ptStart, _ptEnd, _strLineStyle, true);
            _ptStart = _ptEnd;
            _ptEnd = new XYZ(0, 0, 40);
            // Only the fourth call's Result is kept, so the success message reflects the last
            // segment alone.
            Result _Rc = ModelTools.Create3DModelLine(pUiapp, _ptStart, _ptEnd, _strLineStyle, true);
            if (_Rc == Result.Succeeded)
            {
                _strMsg = "Success";
            }
            else
            {
                _strMsg = "Fail";
            }
            MessageBox.Show(_strMsg, "Error");
            return _Rc;
        }

        /// <summary>
        /// Builds a sweep from a path and a profile inside one transaction, so either the whole
        /// sweep is committed or, on failure, nothing is kept.
        /// </summary>
        public static Result ModelSweepExecute(UIApplication pUiapp)
        {
            Document doc = pUiapp.ActiveUIDocument.Document;
            string _strMsg = string.Empty;
            using (Transaction txn = new Transaction(doc, "Create3DModelLine"))
            {
                txn.Start();
                try
                {
                    // Path and profile are created first because CreateSweep needs both; all three
                    // steps share the transaction opened above.
                    ReferenceArray _SweepPath = ModelTools.CreateSweepPath(doc);
                    SweepProfile _SweepProfile = ModelTools.CreateSweepProfile(doc);
                    ModelTools.CreateSweep(doc, _SweepPath, _SweepProfile);
                    txn.Commit();
                }
                catch (ExternalApplicationException myerror)
                {
                    // On an ExternalApplicationException Commit is skipped, and disposing a
                    // started but uncommitted Revit transaction rolls it back.
                    MessageBox.Show(myerror.Source + Environment.NewLine + myerror.StackTrace + Environment.NewLine + myerror.Message);
                }
            }
            // _Rc is set to Succeeded unconditionally, so the message below always reads
            // "Success", even after an exception.
            Result _Rc = Result.Succeeded;
            if (_Rc == Result.Succeeded)
            {
                _strMsg = "Success";
            }
            else
            {
                _strMsg = "Fail";
            }
            MessageBox.Show(_strMsg, "Error");
            return _Rc;
        }

        /// <summary>
        /// Deletes rooms inside a "DeleteRooms" transaction and shows the text RoomTools returns;
        /// the result stays Cancelled if an exception stops the call.
        /// </summary>
        public static Result DeleteRoomsExecute(UIApplication pUiapp)
        {
            Document doc = pUiapp.ActiveUIDocument.Document;
            Result _Rc = Result.Cancelled;
            string _strErrorMsg = string.Empty;
            using (Transaction txn = new Transaction(doc, "DeleteRooms"))
            {
                txn.Start();
                try
                {
                    // Commit follows only a call that did not throw; the helper's Result is
                    // returned whether or not it reports success.
                    _Rc = RoomTools.DeleteRooms(doc, out _strErrorMsg);
                    txn.Commit();
                }
                catch (ExternalApplicationException myerror)
                {
                    MessageBox.Show(myerror.Source + Environment.NewLine + myerror.StackTrace + Environment.NewLine + myerror.Message);
                }
            }
            // The helper's message is shown even when it is empty.
            MessageBox.Show(_strErrorMsg, "Error");
            return _Rc;
        }

        /// <summary>
        /// Fetches the latest update text asynchronously and shows it through GetUpdateBuildText;
        /// being async void, callers cannot await it.
        /// </summary>
        public static async void CheckUpdatesExecuteXXXX()
        {
            string _strResult = await WebTools.GetLastUpdateAsync();
            GetUpdateBuildText(_strResult);
        }

        /// <summary>
        /// Synchronous counterpart: blocks on WebTools.GetLastUpdate and shows the returned text.
        /// </summary>
        public static void CheckUpdatesExecute()
        {
            string _strMsg = GetUpdateBuildText(WebTools.GetLastUpdate());
        }

        /// <summary>
        /// Displays the given text in a message box and returns it unchanged.
        /// </summary>
        public static string GetUpdateBuildText(string s)
        {
            string x = s;
            System.Windows.Forms.MessageBox.Show(x);
            return x;
        }

        /// <summary>
        /// Deletes areas inside a "DeleteAreas" transaction; the gap argument passed to AreaTools
        /// is 0.0.
        /// </summary>
        public static Result DeleteAreasExecute(UIApplication pUiapp)
        {
            Document doc = pUiapp.ActiveUIDocument.Document;
            Result _Rc = Result.Cancelled;
            string _strErrorMsg = string.Empty;
            double _dblGap = 0.0;
            using (Transaction txn = new Transaction(doc, "DeleteAreas"))
            {
                txn.Start();
                try
                {
                    // Commit runs only if DeleteAreas did not throw; otherwise the transaction is
                    // disposed uncommitted and rolled back.
                    _Rc = AreaTools.DeleteAreas(doc, _dblGap, out _strErrorMsg);
                    txn.Commit();
                }
                catch (ExternalApplicationException myerror)
                {
                    MessageBox.Show(myerror.Source + Environment.NewLine + myerror.StackTrace + Environment.NewLine + myerror.Message);
                }
            }
            MessageBox.Show(_strErrorMsg, "Error");
            return _Rc;
        }

        /// <summary>
        /// Audits groups inside an "AuditGroups" transaction, with data collected in a custom class
        /// by GroupAuditTools.
        /// </summary>
        public static Result AuditGroupsExecute(UIApplication pUiapp)
        {
            Document doc = pUiapp.ActiveUIDocument.Document;
            Result _Rc = Result.Cancelled;
            string _strErrorMsg = string.Empty;
            using (Transaction txn = new Transaction(doc, "AuditGroups"))
            {
                txn.Start();
                try
                {
                    _Rc = GroupAuditTools.groupAuditUsingCustomClassToStoreData(doc);
                    txn.Commit();
                }
                catch (ExternalApplicationException myerror)
                {
                    MessageBox.Show(myerror.Source + Environment.NewLine + myerror.StackTrace + Environment.NewLine + myerror.Message);
                }
            }
            // _strErrorMsg is never assigned after its initialisation, so this box shows an empty
            // text.
            MessageBox.Show(_strErrorMsg, "Error");
            return _Rc;
        }

        /// <summary>
        /// Calls ViewTools.DuplicateSheet and shows the same messages as DuplicateSheetsExecute.
        /// </summary>
        public static Result RePathLinksExecute(UIApplication uiapp)
        {
            string _strMsg = string.Empty;
            Result _Rc = ViewTools.DuplicateSheet(uiapp.ActiveUIDocument.Document);
            if (_Rc == Result.Succeeded)
            {
                _strMsg = "Check Sheets suffixed _RTI";
            }
            else
            {
                _strMsg = "Sheets not duplicated for some reason";
            }
            MessageBox.Show(_strMsg, "Error");

            return _Rc;
        }

        /// <summary>
        /// Places all tunnel rings through TunnelTools; the flag argument is not used by this
        /// method.
        /// </summary>
        public static Result TunnelBuilderExecute(UIApplication uiapp, bool pblnPinOn)
        {
            Result _Rc = TunnelTools.PlaceRingsAll(uiapp.ActiveUIDocument.Document);
            MessageBox.Show("Tunnels generated ", "Error");
            return _Rc;
        }

        /// <summary>
        /// Fills the QRBG parameters for a delivery stage, then reports the outcome, the count of
        /// uncategorised elements and the time taken, and appends a fuller report to the log file
        /// the helper names.
        /// </summary>
        public static Result QRBGParameterCreateExecute(UIApplication uiapp, string pstrDeliveryStage, bool pblnOverwriteParameters)
        {
            Document _doc = uiapp.ActiveUIDocument.Document;
            Result _Rc = Result.Succeeded;

            string _strRevitFileName = _doc.PathName;

            string _strStatusMessage = string.Empty;
            DateTime _dt1 = DateTime.Now;
            string _strConsoleMsg = string.Empty;
            string _strLogFile = string.Empty;
            int _intCount = 0;
            string _strPW2Rvt = string.Empty;
            string _strParent = "RevitPathName=" + _doc.PathName;

            // All reporting values come back as out parameters: status text, console detail, log
            // path, the count of uncategorised elements and the _strPW2Rvt prefix used for their
            // default value.
            _Rc = _QRBGParameterPop.PutQRBGParameterValues(_doc, pstrDeliveryStage, pblnOverwriteParameters, out _strStatusMessage, out _strConsoleMsg, out _strLogFile, out _intCount, out _strPW2Rvt);

            //output result
            string _strTime = TimeTools.TimeSpanMessage(_dt1, "Total time to process: ");
            string _strUserName = Environment.UserName.ToLower();
            string _strModified = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            // Uncategorised elements get CD_Clash_Group1 = prefix + ".1000"; with a prefix of "A"
            // the note reads "[A.1000]", which is the value QRBGParameterShowDefaultExecute looks
            // for.
            string _strNote = "Note: [" + _intCount.ToString() + "] Elements unable to be categorised have parameter" + Environment.NewLine +
                              "[CD_Clash_Group1] set to [" + _strPW2Rvt + ".1000]" + Environment.NewLine +
                              "These Elements can be isolated using the QRBG Default Show tool" + Environment.NewLine + Environment.NewLine +
                              "Refer Log File: " + _strLogFile;
            string _strMsg = _strStatusMessage + Environment.NewLine + Environment.NewLine + _strNote + Environment.NewLine + Environment.NewLine + _strTime;
            // The log entry adds the model path line and the helper's console detail, which the
            // user-facing message leaves out.
            _strConsoleMsg = _strStatusMessage + Environment.NewLine + Environment.NewLine + _strParent + Environment.NewLine + Environment.NewLine + _strTime + Environment.NewLine + Environment.NewLine + _strConsoleMsg;
            // Appends to the log path chosen by the helper.
            FileTools.WriteTextFile(_strLogFile, true, _strConsoleMsg);
            if (_strMsg != "")
            {
                MessageBox.Show(_strMsg, "Error");
            }
            return _Rc;
        }

        /// <summary>
        /// Finds elements whose parameter holds the default value for one discipline, highlights
        /// them in result views and reports the count and time taken.
        /// </summary>
        public static Result QRBGParameterShowDefaultExecute(UIApplication uiapp, string pstrParameterName, string pstrDisciplineCode)
        {

            Result _Rc = Result.Succeeded;
            string _strMsg = string.Empty;
            int _intSuccess = 0;
            int _intFailure = 0;
            int _intCount = 0;
            DateTime _dtStart = DateTime.Now;
            IList<ElementId> _ResCol = new List<ElementId>();
            Document _doc = uiapp.ActiveUIDocument.Document;
            string _strParameterValue = string.Empty;
            // Discipline codes map to default values: ARC to A.1000, STR to S.1000, MECH to
            // M.1000, ELEC to E.1000; any other code leaves the value empty.
            switch (pstrDisciplineCode)
            {
                case "ARC":
                    _strParameterValue = "A.1000";
                    break;
                case "STR":
                    _strParameterValue = "S.1000";
                    break;
                case "MECH":
                    _strParameterValue = "M.1000";
                    break;
                case "ELEC":
                    _strParameterValue = "E.1000";
                    break;

            }
            // Success and failure counts come back from the lookup but only the returned id list
            // is used.
            _ResCol = SelectionTools.GetElementsByParameter(_doc, pstrParameterName, _strParameterValue, out _intSuccess, out _intFailure);
            _intCount = _intCount + _ResCol.Count;
            if (_ResCol.Count > 0)
            {

                // Same colours as the wall checker: red for the found elements and green passed as
                // the isolate colour.
                Color _resultColour = new Color((byte)255, (byte)0, (byte)0);
                Color _isolateColour = new Color((byte)0, (byte)255, (byte)0);
                SelectionTools.ShowSelectedElements(uiapp, _ResCol, _resultColour, _isolateColour);
            }
            _strMsg = string.Format("Elements with parameter [{0}] and default value [{1}]" +
                                     Environment.NewLine + "Total found [{2}] in {3}",
                                     pstrParameterName, _strParameterValue, _ResCol.Count.ToString(),
                                     TimeTools.TimeSpanMessage(_dtStart,""));
            if (_ResCol.Count > 0)
            {
                char _chrBullet = '\u2022';
                _strMsg = _strMsg + Environment.NewLine + Environment.NewLine +
                          "Refer to new 3D Views:" + Environment.NewLine +
                          _chrBullet + "  rt_FoundElements_Colour" + Environment.NewLine +
                          _chrBullet + "  rt_FoundElements_Isolate" + Environment.NewLine +
                          _chrBullet + "  rt_FoundElements_IsolateColour";
            }

            MessageBox.Show(_strMsg, "Help");
            return _Rc;
        }

        /// <summary>
        /// Crops the active view to the current selection and reports the helper's Result as
        /// Success or Fail.
        /// </summary>
        public static Result CropSelectionExecute(UIApplication uiapp)
        {
            string _strMsg = string.Empty;
            Document _doc = uiapp.ActiveUIDocument.Document;
            Result _Rc = ViewTools.CropViewBySelection(uiapp.ActiveUIDocument);
            if (_Rc == Result.Succeeded)
            {
                _strMsg = "Success";
            }
            else
            {
                _strMsg = "Fail (sad face)";
            }
            MessageBox.Show(_strMsg, "Error");
            return _Rc;
        }

        /// <summary>
        /// Crops the active view to points the user picks; reporting matches CropSelectionExecute.
        /// </summary>
        public static Result CropPickExecute(UIApplication uiapp)
        {
            string _strMsg = string.Empty;
            Document _doc = uiapp.ActiveUIDocument.Document;
            Result _Rc = ViewTools.CropViewByPoints(uiapp.ActiveUIDocument);
            if (_Rc == Result.Succeeded)
            {
                _strMsg = "Success";
            }
            else
            {
                _strMsg = "Fail (sad face)";
            }
            MessageBox.Show(_strMsg, "Error");
            return _Rc;
        }

        /// <summary>
        /// Reads product information and a demo-mode flag; an empty info string gives Failed and an
        /// empty pstrMsg, otherwise the two are joined into pstrMsg.
        /// </summary>
        public static Result GetProductInfoExecute(UIApplication uiapp, out string pstrMsg)
        {
            Result _Rc = Result.Failed;
            string _strMsg = string.Empty;
            bool _blnIsDemoMode = false;

            string _strInfo = ApplicationInfo.GetProductInfo(out _blnIsDemoMode);
            if (_strInfo != string.Empty)
            {
                _Rc = Result.Succeeded;
                _strMsg = "InfoCenterServiceData: " + Environment.NewLine + _strInfo + Environment.NewLine + "Demo Mode: " + _blnIsDemoMode.ToString();
            }
            pstrMsg = _strMsg;
            return _Rc;
        }


        /// <summary>
        /// Calls DocumentInfoTools.GetRevitModelNameTEST on the active document and always returns
        /// Succeeded.
        /// </summary>
        public static Result RevitFileInfoExecuteTEST( UIApplication puiApp)
        {
            Result _Rc = Result.Succeeded;
            DocumentInfoTools.GetRevitModelNameTEST(puiApp.ActiveUIDocument.Document);
            return _Rc;
        }

        /// <summary>
        /// Turns heading paragraphs of a Word document into tab-separated keynote lines (key, text,
        /// parent key) and writes them to the keynote file.
        /// </summary>
        public static void KeynoteBuilderExecute(UIApplication uiapp, string pstrFileNameWord, string pstrFileNameKeynote, bool pblnUpperCase)
        {
            Cursor.Current = Cursors.WaitCursor;
            IntPtr _hwnd = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;

            ArrayList _Results = new ArrayList();

            string _strInputData = string.Empty;
            string _strOutputData = string.Empty;

            string _strLvl0 = string.Empty;
            string _strLvl1 = string.Empty;
            string _strLvl2 = string.Empty;
            string _strLvl3 = string.Empty;
            string _strLvl4 = string.Empty;
            string _strLvl5 = string.Empty;

            string _strKey = string.Empty;
            /*   Setup Category    */
            _strInputData = WordTools.GetHeadingParagraphs(pstrFileNameWord, "KeynoteCategory").Trim();
            // Category heading: the first character is the key and the rest, trimmed, the text; "A
            // Architecture" gives "A\tArchitecture". Strings of two characters or fewer are
            // skipped.
            if (_strInputData.Length > 2)
            {
                
                _strLvl0 = _strInputData.Substring(0,1);
                _strLvl1 = _strInputData.Substring(1).Trim();
                _strOutputData = _strLvl0 + "\t" + _strLvl1;
                if (pblnUpperCase)
                {
                    _strOutputData = _strOutputData.ToUpper();
                }
                // The Contains check drops exact duplicates; it runs after the optional
                // upper-casing, so lines that differ only in case collapse to one.
                if (!string.IsNullOrWhiteSpace(_strOutputData) && !_Results.Contains(_strOutputData))
                {
                    _Results.Add(_strOutputData);
                }
            }

            /*   Setup Section   */
            _strInputData = WordTools.GetHeadingParagraphs(pstrFileNameWord, "KeynoteSection").Trim();
            // Section heading: the first three characters are the key and the rest the text, with
            // the category key as parent; "A10 Walls" gives "A10\tWalls\tA".
            if (_strInputData.Length > 3)
            {
                _strLvl2 = _strInputData.Substring(0, 3).Trim();
                _strLvl3 = _strInputData.Substring(3).Trim();
                // _strLvl0 stays empty when no category heading was found, so the section line
                // then ends in a bare tab.
                _strOutputData = _strLvl2 + "\t" + _strLvl3 + "\t" + _strLvl0;
                if (pblnUpperCase)
                {
                    _strOutputData = _strOutputData.ToUpper();
                }
                if (!string.IsNullOrWhiteSpace(_strOutputData) && !_Results.Contains(_strOutputData))
                {
                    _Results.Add(_strOutputData);
                }
            }

            /*   Setup Clause   */
            string[] _strInputDataArray = WordTools.GetHeadingParagraphsArray(pstrFileNameWord, "KeynoteClause");
            // Every clause heading becomes one line keyed as section/clause: with section "A10",
            // "001Brick" gives "A10/001\tBrick\tA10".
            foreach (string _curData in _strInputDataArray)
            {
                if (_curData.Length > 3)
                {
                    // These two substrings are not trimmed, so "001 Brick" keeps its leading space
                    // in the text column; headings of three characters or fewer are skipped.
                    _strLvl4 = _curData.Substring(0, 3);
                    _strLvl5 = _curData.Substring(3);
                    // The section key _strLvl2 comes from the section step above; if that step
                    // found nothing, clause keys begin with "/" and have an empty parent.
                    _strOutputData = _strLvl2 + "/" + _strLvl4 + "\t" + _strLvl5 + "\t" + _strLvl2;
                    if (pblnUpperCase)
                    {
                        _strOutputData = _strOutputData.ToUpper();
                    }
                    if (!string.IsNullOrWhiteSpace(_strOutputData) && !_Results.Contains(_strOutputData))
                    {
                        _Results.Add(_strOutputData);
                    }
                }
            }

            /*    Get Full Set  */
            string[] _strResults = (string[])_Results.ToArray(typeof(string));
            FileTools.WriteTextFile(pstrFileNameKeynote, true, _strResults);
            Cursor.Current = Cursors.Default;
            MessageBox.Show(pstrFileNameKeynote + " has been updated", "Error");
        }

        /// <summary>
        /// Manual transaction mode means Revit opens no transaction for this command; any model
        /// change must start its own.
        /// </summary>
        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class ListLinksProcess : IExternalCommand
        {
            /// <summary>
            /// Revit's entry point; it unwraps the UIApplication so the second overload can also be
            /// called directly.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                return Execute(_UIApp);
            }
            /// <summary>
            /// Writes the names of the model's linked files into a family parameter, after warning
            /// about links stored in personal folders.
            /// </summary>
            public Result Execute(UIApplication uiapp)
            {
                Document _Doc = uiapp.ActiveUIDocument.Document;
                bool _Confirmed = false;

                if (!DocumentInfoTools.IsDocumentSaved(_Doc))
                {
                    MessageBox.Show("Revit project must be saved before using this utility", "Error");
                    return Result.Failed;
                }
                string _strCurrentFile = _Doc.PathName;

                // The link list is read from the saved file through a ModelPath, so links added
                // since the last save are not included.
                ModelPath _FilePath = ModelPathUtils.ConvertUserVisiblePathToModelPath(_Doc.PathName);
                List<string> _RVTLinks = LinkTools.GetLinksList(_FilePath);
                foreach (var _strFileName in _RVTLinks)
                {
                    // The warning is shown once, for the first personal-folder link found, and
                    // then the scan stops.
                    if (FileTools.IsFolderPersonal(_strFileName, false))
                    {
                        MessageBox.Show("At least one Link is from a USER folder (My Desktop, My Documents, etc):" + Environment.NewLine + _strFileName +
                                        Environment.NewLine + Environment.NewLine + "This is NOT recommended and may be in error, please confirm.", "Error");
                        break;
                    }
                }

                string _strParameterName = string.Empty;

                string _strLinkList = string.Empty;
                if (_RVTLinks != null && 0 < _RVTLinks.Count)
                {
                    foreach (string s in _RVTLinks)
                    {
                        // Each name is preceded by two spaces and CRLF, so the list starts with a
                        // separator: ["x.rvt"] gives "  \r\nx.rvt"; only file names are kept, not
                        // folders.
                        _strLinkList = _strLinkList + "  \r\n" + Path.GetFileName(s);
                    }
                }

                //Update Link List
                _strParameterName = "RTI_LinkedFiles";
                string _strParameterListName = "RTI_LinkedFileList";
                string _strParameterValue = _strLinkList;
                string _strFamilyCellNumber = "A1";
                // The same parameter is written twice, once with cell "A1" and once with "A3";
                // only the second call's returned text is shown.
                ParameterTools.SetFamilyParameter(_Doc, _strParameterName, _strFamilyCellNumber, _strParameterListName, _strParameterValue);
                _strFamilyCellNumber = "A3";
                MessageBox.Show( ParameterTools.SetFamilyParameter(_Doc, _strParameterName, _strFamilyCellNumber, _strParameterListName, _strParameterValue), "Error");

                return Result.Succeeded;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class ListLinksQRCProcess : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                return Execute(_UIApp);
            }
            /// <summary>
            /// After a Yes/No confirmation, writes the linked file names and the model's file name
            /// into project information parameters.
            /// </summary>
            public Result Execute(UIApplication uiapp)
            {
                if (MessageBox.Show("Update Linked File List in title block?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Cancelled;
                }

                Result _Rc = Result.Failed;
                Document _Doc = uiapp.ActiveUIDocument.Document;
                if (!DocumentInfoTools.IsDocumentSaved(_Doc))
                {
                    MessageBox.Show("Revit project must be saved before using this utility", "Error");
                    return _Rc;
                }

                string _strDocumentPath = _Doc.PathName;
                // Links are read from the saved file, hence the saved-document check above.
                ModelPath _FilePath = ModelPathUtils.ConvertUserVisiblePathToModelPath(_Doc.PathName);
                string _strParameterName = string.Empty;
                string _strParameterValue = string.Empty;
                bool _blnAnyPersonalFolders = false;
                string _strToken = string.Empty;
                string _strMsg = string.Empty;
                string _strLinkList = string.Empty;
                List<string> _lstRVTLinks = LinkTools.GetLinksList(_FilePath);
                bool _blnProceed = true;
                if (_lstRVTLinks != null)
                {
                    if (_lstRVTLinks.Count > 0)
                    {
                        foreach (var _strFileName in _lstRVTLinks)
                        {
                            // Names are joined with "  \r\n" between them but not before the
                            // first: ["a.rvt","b.rvt"] gives "a.rvt  \r\nb.rvt".
                            if (_strLinkList == string.Empty)
                            {
                                _strLinkList = Path.GetFileName(_strFileName);
                            }
                            else
                            {
                                _strLinkList = _strLinkList + "  \r\n" + Path.GetFileName(_strFileName);
                            }
                            // Once one personal-folder link is found the flag stays true and
                            // _strToken keeps that first path; later links are not re-checked.
                            if (!_blnAnyPersonalFolders)
                            {
                                _blnAnyPersonalFolders = FileTools.IsFolderPersonal(_strFileName, false);
                                if (_blnAnyPersonalFolders)
                                {
                                    _strToken = "At least one Link is from a USER folder (My Desktop, My Documents, etc):" + Environment.NewLine + _strFileName +
                                                  Environment.NewLine + Environment.NewLine + "This is NOT recommended and may be in error, please confirm";
                                }
                            }
                        }
                        _strParameterName = "QRC_LinkedFileList";
                        _strParameterValue = _strLinkList;
                        // A false return from PutProjectInfoParameters is treated as the shared
                        // parameter not being loaded.
                        if (ParameterTools.PutProjectInfoParameters(_Doc, _strParameterName, _strParameterValue))
                        {
                            _Rc = Result.Succeeded;
                            _strMsg = "All linked files successfully listed" +
                                      Environment.NewLine + "Note: Models linked since last save will not be included in list";

                        }
                        else
                        {
                            _Rc = Result.Failed;
                            _strMsg = "Link List update unsuccessful" +
                                      Environment.NewLine + "Please confirm Shared Parameters are loaded";
                        }
                    }
                    else
                    {
                        _blnProceed = false;
                    }
                }
                else
                {
                    _blnProceed = false;
                }

                // A null or empty link list is reported as a failure, and the parameter is set to
                // a single space so an earlier list does not remain.
                if (_blnProceed == false)
                {
                    _Rc = Result.Failed;
                    _strMsg = "No linked files found to list" +
                              Environment.NewLine + "Please confirm";
                    _strParameterName = "QRC_LinkedFileList";
                    _strParameterValue = " ";
                    ParameterTools.PutProjectInfoParameters(_Doc, _strParameterName, _strParameterValue);
                }

                //Alternative Project File Name 
                _strParameterName = "QRC_FileName";
                _strParameterValue = Path.GetFileName(_strDocumentPath);
                // File names longer than 32 characters are cut to their first 33: a 40-character
                // name keeps 33, one of 32 or fewer is kept whole.
                if (_strParameterValue.Length > 32)
                {
                    _strParameterValue = _strParameterValue.Substring(0, 33);
                }
                // A successful file-name write sets Succeeded even when the link list step above
                // failed, so the final result follows this last write.
                if (ParameterTools.PutProjectInfoParameters(_Doc, _strParameterName, _strParameterValue))
                {
                    _Rc = Result.Succeeded;
                }

                // The personal-folder warning is shown before the summary message.
                if (_blnAnyPersonalFolders)
                {
                    MessageBox.Show(_strToken, "Error");
                }
                MessageBox.Show(_strMsg, "Error");
                return _Rc;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class ListLinksProcessExport : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                return Execute(_UIApp);
            }
            /// <summary>
            /// After confirmation, writes the full paths of all linked files to a companion text
            /// file named after the model with a .path extension.
            /// </summary>
            public Result Execute(UIApplication uiapp)
            {
                if (MessageBox.Show("Create link list companion text file: *.path?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Cancelled;
                }

                Result _Rc = Result.Failed;
                Document _Doc = uiapp.ActiveUIDocument.Document;
                if (!DocumentInfoTools.IsDocumentSaved(_Doc))
                {
                    MessageBox.Show("Revit project must be saved before using this utility", "Error");
                    return _Rc;
                }

                bool _blnProceed = false;
                string _strMsg = "No linked files found to list" +
                          Environment.NewLine + "Please confirm";
                string _strDocumentPath = _Doc.PathName;
                ModelPath _FilePath = ModelPathUtils.ConvertUserVisiblePathToModelPath(_Doc.PathName);
                bool _blnAnyPersonalFolders = false;
                string _strToken = string.Empty;
                string _strLinkList = string.Empty;
                List<string> _lstRVTLinks = LinkTools.GetLinksList(_FilePath);
                // A null or empty link list leaves _blnProceed false, so no file is written, the
                // default "No linked files" message is shown and the result stays Failed.
                if (_lstRVTLinks != null)
                {
                    if (_lstRVTLinks.Count > 0)
                    {
                        foreach (var _strFileName in _lstRVTLinks)
                        {
                            if (_strLinkList == string.Empty)
                            {
                                // Full paths are kept here, one per line, unlike the title-block
                                // lists, which keep file names only.
                                _strLinkList = _strFileName;
                            }
                            else
                            {
                                _strLinkList = _strLinkList + Environment.NewLine + _strFileName;
                            }
                            if (!_blnAnyPersonalFolders)
                            {
                                _blnAnyPersonalFolders = FileTools.IsFolderPersonal(_strFileName, false);
                                if (_blnAnyPersonalFolders)
                                {
                                    _strToken = "At least one Link is from a USER folder (My Desktop, My Documents, etc):" + Environment.NewLine + _strFileName +
                                                  Environment.NewLine + Environment.NewLine + "This is NOT recommended and may be in error, please confirm";
                                }
                            }
                        }
                        _blnProceed = true;
                        _Rc = Result.Succeeded;
                    }
                }
                if (_blnProceed)
                {
                    // ChangeExtension keeps the folder and base name: "C:\\Jobs\\Tower.rvt"
                    // becomes "C:\\Jobs\\Tower.path".
                    string _strPathFileName = Path.ChangeExtension(_strDocumentPath, ".path");
                    FileTools.WriteTextFile(_strPathFileName, false, _strLinkList);
                    _strMsg = "All link file paths successfully listed in companion text file:" + Environment.NewLine + _strPathFileName +
                              Environment.NewLine + "Note:" + Environment.NewLine + "Companion file is same name as the parent Revit model with .path extension" +
                                                   Environment.NewLine + "Models linked since last save will not be included in list";
                }

                if (_blnAnyPersonalFolders)
                {
                    MessageBox.Show(_strToken, "Error");
                }
                MessageBox.Show(_strMsg, "Error");
                return _Rc;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class DoorTagToRoom : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                return Execute(_UIApp);
            }
            /// <summary>
            /// After a Yes/No confirmation, hands over to DoorTools.TagDoorToRoom, whose Result is
            /// returned.
            /// </summary>
            public Result Execute(UIApplication uiapp)
            {
                if (MessageBox.Show("Change all Door Tags to display To-Room parameter?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Cancelled;
                }

                return DoorTools.TagDoorToRoom(uiapp);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class ShowWarningElementsProcess : IExternalCommand
        {
            /// <summary>
            /// Thin entry point that runs WarningsImportExecute; the local message string is not
            /// used.
            /// </summary>
            public Result Execute(ExternalCommandData commandData,ref string message,ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;
                return CommandExecute.WarningsImportExecute(_UIApp);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class RemoveWarningElementsProcess : IExternalCommand
        {
            /// <summary>
            /// Thin entry point that runs WarningsRemoveExecute and returns its Result.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;
                return CommandExecute.WarningsRemoveExecute(_UIApp);
            }
        }

        /// <summary>
        /// NoCommandData journaling tells Revit not to record this command's data in its journal
        /// file.
        /// </summary>
        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class FamilyRenamer : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                Result _Rc = Result.Failed;
                string _strValidate = string.Empty;
                // ValidateBeforeExecute decides whether the command may run; on refusal its
                // explanation is shown and Failed returned.
                if (!ValidateBeforeExecute.ProceedToExecute(commandData, true, out _strValidate))
                {
                    MessageBox.Show(_strValidate, "Error");
                    return _Rc;
                }
                return CommandExecute.RenameFamiliesExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class WallBaseOffsetChecker : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // Guards against a null commandData before reading Application from it.
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkit@support.example", "Error");
                    return Result.Failed;
                }

                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;

                double _dblExaminationValue = 0.0;
                // Asks for a millimetre value with default "0"; cancelling the input gives
                // Cancelled and nothing is searched.
                if (FormTools.CollectDataInput("Wall Base Offset Test Value (mm):", "0", out _dblExaminationValue))
                {
                    return CommandExecute.WallBaseOffsetCheckerExecute(_UIApp, _dblExaminationValue);
                }
                else
                {
                    return Result.Cancelled;
                }

            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class RefPlaneCleaner : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkitt@support.example", "Error");
                    return Result.Failed;
                }

                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;

                // Declining the confirmation returns Failed rather than Cancelled.
                if (MessageBox.Show("Do you wish to delete ALL unnamed Reference Planes?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }

                return CommandExecute.RefPlaneCleanerExecute(_UIApp);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class ImportsDelete : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkit@support.example", "Error");
                    return Result.Failed;
                }

                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;

                // Declining returns Failed, and nothing is deleted.
                if (MessageBox.Show("Do you wish to delete ALL imports (DWG, DGN, etc ) but not Links?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }

                return CommandExecute.ImportsDeleteExecute(_UIApp);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class ImportsList : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkit@support.example", "Error");
                    return Result.Failed;
                }

                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;

                // The question text says "delete"-free listing; declining returns Failed.
                if (MessageBox.Show("Do you wish to list ALL imports (DWG, DGN, etc ) but not Links?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }

                return CommandExecute.ImportsListExecute(_UIApp);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class SheetsViewsDeleteKeep : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkit@support.example", "Error");
                    return Result.Failed;
                }

                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;

                // Confirmation is followed by SheetsViewsDeleteKeepExecute, where the user selects
                // what to keep.
                if (MessageBox.Show("Select the Views/Sheets to keep" + Environment.NewLine + Environment.NewLine +
                    "Do you wish to delete ALL other Views and Sheets?", "Error",
                                    MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }

                return CommandExecute.SheetsViewsDeleteKeepExecute(_UIApp, true);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class SheetsViewsDelete : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkit@support.example", "Error");
                    return Result.Failed;
                }

                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;

                // Two successive confirmations are required before every view and sheet other than
                // the current one is deleted; declining either returns Failed.
                if (MessageBox.Show("Select the Views/Sheets to keep" + Environment.NewLine + Environment.NewLine +
                    "Do you wish to delete ALL other Views and Sheets?", "Error",
                                    MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }

                if (MessageBox.Show("This will REALLY delete ALL Views and Sheets except current" + Environment.NewLine + Environment.NewLine +
                    "Do you REALLY wish to continue?", "Error",
                                    MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }

                return CommandExecute.SheetsViewsDeleteExecute(_UIApp);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class AllViewsVisibility : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkit@support.example", "Error");
                    return Result.Failed;
                }

                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;

                // After confirmation, hides reference planes in all views through
                // HideInViewsExecute.
                if (MessageBox.Show("Do you wish to turn off Reference planes in ALL Views?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }

                return CommandExecute.HideInViewsExecute(_UIApp);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class cmdParameterGetInfoLANVIDOR : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                return Execute(_UIApp);
            }

            /// <summary>
            /// After confirmation, calls ParameterTools.ParameterGetProjectInfoLANVIDOR on the
            /// active document and returns Succeeded.
            /// </summary>
            public Result Execute(UIApplication uiapp)
            {
                if (MessageBox.Show("Parameter Get Info LANVIDOR?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }
                ParameterTools.ParameterGetProjectInfoLANVIDOR(uiapp.ActiveUIDocument.Document);

                return Result.Succeeded;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class ProjectParameterInfo : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                return Execute(_UIApp);
            }

            /// <summary>
            /// After confirmation, collects raw project parameter information and writes it as CSV:
            /// a header line, then the data.
            /// </summary>
            public Result Execute(UIApplication uiapp)
            {
                if (MessageBox.Show("Parameter Get Info LANVIDOR?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }
                List<ParameterTools.RawProjectParameterInfo> _List = ParameterTools.RawGetProjectParametersInfo(uiapp.ActiveUIDocument.Document);

                // StreamWriter with a path creates the file or overwrites an existing one, and
                // fails if the folder is missing.
                using (System.IO.StreamWriter _Writer = new System.IO.StreamWriter(@"D:\temp\ProjectParametersInfo.csv"))
                {
                    string _strCSVHeader = string.Empty;
                    // The header is filled through the ref argument while the data rows are
                    // returned, so the header can only be written after this call.
                    string _strCSSVData = ParameterTools.RawParametersInfoToCSVString(_List, ref _strCSVHeader);
                    _Writer.WriteLine(_strCSVHeader);
                    _Writer.Write(_strCSSVData);
                }
                return Result.Succeeded;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class ParameterGetInfoSheets : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                return Execute(_UIApp);
            }

            /// <summary>
            /// After confirmation, reads sheet parameters through ParameterTools.GetSheetParams
            /// using the QRC_LevelCode parameter name.
            /// </summary>
            public Result Execute(UIApplication uiapp)
            {
                if (MessageBox.Show("Parameter Get Sheets Info?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }
                ParameterTools.GetSheetParams(uiapp.ActiveUIDocument.Document, "QRC_LevelCode");

                return Result.Succeeded;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        public class doLinkElementVisibility : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                UIApplication _UIApp = commandData.Application;
                return Execute(_UIApp);
            }

            /// <summary>
            /// After confirmation, passes the application to
            /// VisibilityTools.ShowLinkElementVisibility.
            /// </summary>
            public Result Execute(UIApplication uiapp)
            {
                if (MessageBox.Show("doLinkElementVisibility?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }

                Document _Doc = uiapp.ActiveUIDocument.Document;
                VisibilityTools.ShowLinkElementVisibility(uiapp);

                return Result.Succeeded;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class ElementIDDeleter : IExternalCommand
        {
            /// <summary>
            /// Deletes one element, with its dependents, by an id the user types after validation
            /// and confirmation.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                Result _Rc = Result.Failed;
                string _strValidate = string.Empty;
                if (!ValidateBeforeExecute.ProceedToExecute(commandData, true, out _strValidate))
                {
                    MessageBox.Show(_strValidate, "Error");
                    return _Rc;
                }

                UIDocument _UIDoc = commandData.Application.ActiveUIDocument;



                string _strUsrInput = string.Empty;
                string _strMsg = "Invalid Input";
                // A cancelled input gives Failed, and the preset "Invalid Input" text is still
                // shown below.
                if (FormTools.CollectDataInput("Element ID:", "000000", out _strUsrInput))
                {
                    // Input must parse as an integer greater than zero; the default "000000"
                    // parses to 0 and is rejected with "Invalid Input".
                    if (StringTools.IsNumeric(_strUsrInput, System.Globalization.NumberStyles.Integer) && (0 < StringTools.StringToInteger(_strUsrInput)))
                    {
                        _strMsg = "Do you wish to delete Element ID = " + _strUsrInput + Environment.NewLine +
                        "along with all dependent Elements?";
                        // Declining returns Failed at once with no further message.
                        if (MessageBox.Show(_strMsg, "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return Result.Failed;
                        }
                        else
                        {
                            _strMsg = string.Empty;
                            // The message is cleared first so that only text returned by
                            // DeleteElementByID is shown afterwards.
                            _Rc = PurgeTools.DeleteElementByID(_UIDoc, _strUsrInput, out _strMsg);
                        }
                    }
                }
                else
                {
                    _Rc = Result.Failed;
                }
                if (_strMsg != string.Empty)
                {
                    MessageBox.Show(_strMsg, "Error");
                }
                return _Rc;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class TunnelBuilder : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkit@support.example", "Error");
                    return Result.Failed;
                }

                UIApplication _UIApp = commandData.Application;
                string _strMsg = string.Empty;

                // After confirmation, passes false to TunnelBuilderExecute.
                if (MessageBox.Show("Do you wish to Build Gold Line Tunnels?", "Error", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return Result.Failed;
                }

                return CommandExecute.TunnelBuilderExecute(_UIApp, false);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class QRBGParameterCreate : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                Result _Rc = Result.Cancelled;
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkit@support.example", "Error");
                    _Rc = Result.Failed;
                    return _Rc;
                }

                UIApplication _UIApp = commandData.Application;
                // The form collects the delivery stage and overwrite choice; anything other than
                // OK leaves the result Cancelled.
                using (_QRBGParameterForm _Form = new _QRBGParameterForm())
                {
                    if (_Form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        bool _blnOverwriteParameters = _Form.ReturnOverwriteParameters;
                        string _strDeliveryStage = _Form.ReturnDeliveryStage;
                        _Rc = CommandExecute.QRBGParameterCreateExecute(_UIApp, _strDeliveryStage, _blnOverwriteParameters);
                    }

                }
                return _Rc;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class QRBGParameterShowDefault : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                Result _Rc = Result.Cancelled;
                // The parameter name is fixed; only the discipline code comes from the form.
                string _strParameterName = "CD_Clash_Group1";
                if (commandData == null)
                {
                    MessageBox.Show("Fundamental error: (null == commandData) in Execute" +
                                    Environment.NewLine + "Unable to proceed, contact toolkit@support.example", "Error");
                    _Rc = Result.Failed;
                    return _Rc;
                }

                UIApplication _UIApp = commandData.Application;
                // OK from the form supplies a discipline code such as "ARC"; any other close
                // leaves the result Cancelled.
                using (_QRBGParameterDefaultForm _Form = new _QRBGParameterDefaultForm())
                {
                    if (_Form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string _strDisciplineCode = _Form.ReturnDisciplineCode;
                        _Rc = CommandExecute.QRBGParameterShowDefaultExecute(_UIApp, _strParameterName, _strDisciplineCode);
                    }

                }

                return _Rc;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdBuildBoardwalk : IExternalCommand
        {
            /// <summary>
            /// Thin entry point; the local string is not used.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
            {
                String _strRtis = string.Empty;
                return CommandExecute.BuildBoardwalkExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdDuplicateSheet : IExternalCommand
        {
            /// <summary>
            /// Thin entry point that runs DuplicateSheetsExecute.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
            {
                String _strRtis = string.Empty;
                return CommandExecute.DuplicateSheetsExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmd3DModelLine : IExternalCommand
        {
            /// <summary>
            /// Thin entry point that draws the fixed four-segment test line chain.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
            {
                String _strRtis = string.Empty;
                return CommandExecute.ModelLineExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmd3DModelSweep : IExternalCommand
        {
            /// <summary>
            /// Thin entry point that builds the test sweep.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
            {
                String _strRtis = string.Empty;
                return CommandExecute.ModelSweepExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdDeleteRooms : IExternalCommand
        {
            /// <summary>
            /// Thin entry point that runs DeleteRoomsExecute, which opens its own transaction as
            /// manual mode requires.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
            {
                String _strRtis = string.Empty;
                return CommandExecute.DeleteRoomsExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdDeleteAreas : IExternalCommand
        {
            /// <summary>
            /// Thin entry point that runs DeleteAreasExecute inside its own transaction.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
            {
                String _strRtis = string.Empty;
                return CommandExecute.DeleteAreasExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdAuditGroups : IExternalCommand
        {
            /// <summary>
            /// Thin entry point that runs the group audit inside its own transaction.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
            {
                String _strRtis = string.Empty;
                return CommandExecute.AuditGroupsExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdGenericFormShow : IExternalCommand
        {
            /// <summary>
            /// Thin entry point; GenericFormShowExecute returns Cancelled while its form stays
            /// open.
            /// </summary>
            public Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
            {
                String _strRtis = string.Empty;
                return CommandExecute.GenericFormShowExecute(commandData.Application);
            }
        }

    }
}
