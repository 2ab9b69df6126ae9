/*
 * Adapts each Revit external command entry point to a static CommandExecute method. Revit calls
 * Execute with the command data, and the class hands on commandData.Application, the running
 * UIApplication, plus any extra arguments. Most classes return the called method's Result
 * unchanged, so Revit sees Succeeded, Cancelled or Failed from the work itself. A few first gather
 * input: a Yes/No/Cancel box for text case, two file dialogs for keynotes, or an options form that
 * fills static option properties which the call then reads. Every class uses manual transactions,
 * so the called code must open its own transactions to change the model.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using Realtime.Revit.Toolkit.PropertySets;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The ribbon's command classes that run a CommandExecute method of the same name
    /// (CmdLinkedFileElements runs the doLinkElementVisibility command).
    /// </summary>
    public partial class CommandExecute
    {
        /// <summary>
        /// In manual transaction mode Revit opens no transaction around the command, so the called
        /// method must start its own before editing the document. NoCommandData keeps the command's
        /// data map out of Revit's journal. Every class below carries the same three attributes.
        /// </summary>
        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class ShowAboutCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // The message and elements arguments are not used here, so when the called method
                // fails, Revit receives no text from this class.
                return CommandExecute.ShowAboutExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class ConfigEditCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // The only input is the UIApplication, and whatever Result the configuration
                // editor gives goes straight back to Revit.
                return CommandExecute.ConfigEditExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class PurgeElementsCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // No selection or options are gathered here; the purge method receives just the
                // UIApplication and decides the outcome itself.
                return CommandExecute.PurgeElementsExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class PinElementsCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through: the pin method's Result, including Cancelled, reaches
                // Revit unchanged.
                return CommandExecute.PinElementsExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class LineStylePurgeCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the line style purge; nothing is prompted before the
                // call.
                return CommandExecute.LineStylePurgeExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class FamilyLibraryCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the family library method, which gets only the
                // UIApplication.
                return CommandExecute.FamilyLibraryExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class FileUpgradeCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the file upgrade method, whose Result is returned as
                // is.
                return CommandExecute.FileUpgradeExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class ParameterPushCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the parameter push method.
                return CommandExecute.ParameterPushExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class ParameterDuplicatesCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // The second argument is fixed at true here, and nothing in this command lets the
                // user change it.
                return CommandExecute.ParameterDuplicatesExecute(commandData.Application, true);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class MDIImportCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the MDI import method, which gets only the
                // UIApplication.
                return CommandExecute.MDIImportExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdChangeTextCase : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // Yes gives upper case, No lower case.
                DialogResult _Answer = MessageBox.Show("Change selected text to UPPER case?" + Environment.NewLine +
                                                       "(No = lower case)", "Text Case", MessageBoxButtons.YesNoCancel);
                // Cancel, or closing the box, which a message box with a Cancel button reports as
                // Cancel, ends the command before the text method is called.
                if (_Answer == DialogResult.Cancel)
                {
                    return Result.Cancelled;
                }
                // Only Yes and No reach this line, so the flag is true exactly when the answer was
                // Yes.
                return CommandExecute.ChangeTextCaseExecute(commandData.Application, _Answer == DialogResult.Yes);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdKeynoteBuilder : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // Both paths start empty and are passed by reference so the settings read can fill
                // them with the last files used; these then seed the two dialogs.
                string _strFileNameWord = string.Empty;
                string _strFileNameKeynote = string.Empty;
                SettingsTools.SettingsGetKeynote(ref _strFileNameWord, ref _strFileNameKeynote);

                using (OpenFileDialog _Dlg = new OpenFileDialog())
                {
                    _Dlg.Title = "Select the NBS specification (.docx)";
                    _Dlg.Filter = "Word Files (*.docx)|*.docx";
                    _Dlg.FileName = _strFileNameWord;
                    // Cancelling here returns before anything is saved, so the stored paths are
                    // left as they were.
                    if (_Dlg.ShowDialog() != DialogResult.OK)
                    {
                        return Result.Cancelled;
                    }
                    // The chosen file replaces the remembered path and is what the keynote build
                    // receives.
                    _strFileNameWord = _Dlg.FileName;
                }
                // The keynote file is appended to, so an existing file may be chosen.
                using (SaveFileDialog _Dlg = new SaveFileDialog())
                {
                    _Dlg.Title = "Select the Keynote file to append to";
                    _Dlg.Filter = "Keynote Files (*.txt)|*.txt";
                    // With the default of true, picking an existing .txt file would show a replace
                    // warning.
                    _Dlg.OverwritePrompt = false;
                    _Dlg.FileName = _strFileNameKeynote;
                    if (_Dlg.ShowDialog() != DialogResult.OK)
                    {
                        // Cancelling the second dialog also discards the Word file just chosen,
                        // because saving happens only after both dialogs succeed.
                        return Result.Cancelled;
                    }
                    _strFileNameKeynote = _Dlg.FileName;
                }
                // Storing the paths here lets the next run open both dialogs at the same files;
                // the same pair is then given to the property set with a false flag.
                SettingsTools.SettingsSaveKeynote(_strFileNameWord, _strFileNameKeynote);
                SettingsTools.PropertiesSetKeynote(_strFileNameWord, _strFileNameKeynote, false);

                // Any outcome of the build is not passed back: the command reports Succeeded once
                // this call returns.
                CommandExecute.KeynoteBuilderExecute(commandData.Application, _strFileNameWord, _strFileNameKeynote, false);
                return Result.Succeeded;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdImportDwgProcess : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // The options form fills CleanupOptionsProps when Process is pressed.
                using (DwgCleanupOptionsForm _Form = new DwgCleanupOptionsForm())
                {
                    // Any dialog result other than OK returns Cancelled. The using block disposes
                    // the form before the options are read, which works because they are read
                    // through the CleanupOptionsProps type and not from the form instance.
                    if (_Form.ShowDialog() != DialogResult.OK)
                    {
                        return Result.Cancelled;
                    }
                }
                // The four option values are passed as they stood when the form closed. The
                // import's own outcome is not returned; Succeeded is reported once the call
                // returns, unlike the cleanup command below.
                CommandExecute.ImportDwgProcessExecute(commandData.Application, CleanupOptionsProps.DWGFileName, CleanupOptionsProps.ViewScale,
                                                       CleanupOptionsProps.ViewNamePrefix, CleanupOptionsProps.MetricUnits);
                return Result.Succeeded;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdCleanupDwgProcess : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // Uses the same options form and reads the same four static options as the import
                // command.
                using (DwgCleanupOptionsForm _Form = new DwgCleanupOptionsForm())
                {
                    if (_Form.ShowDialog() != DialogResult.OK)
                    {
                        return Result.Cancelled;
                    }
                }
                // Unlike the import command, this returns the cleanup method's Result, so a
                // failure or cancel there reaches Revit.
                return CommandExecute.CleanupDwgProcessExecute(commandData.Application, CleanupOptionsProps.DWGFileName, CleanupOptionsProps.ViewScale,
                                                               CleanupOptionsProps.ViewNamePrefix, CleanupOptionsProps.MetricUnits);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class DWGExport : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // No input is gathered here; the export method gets only the UIApplication and
                // decides the outcome.
                return CommandExecute.DWGExportExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdBuildSpaceFrame : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // The options form fills SpaceFrameOptionsProps when Process is pressed.
                using (SpaceFrameOptionsForm _Form = new SpaceFrameOptionsForm())
                {
                    // Closing or cancelling the options form returns Cancelled, so
                    // SpaceFrameOptionsProps is read only after OK, once the form has been
                    // disposed.
                    if (_Form.ShowDialog() != DialogResult.OK)
                    {
                        return Result.Cancelled;
                    }
                }
                // Only the XML file name from the options is passed on, and the space frame
                // method's Result is returned as is.
                return CommandExecute.BuildSpaceFrameExecute(commandData.Application, SpaceFrameOptionsProps.XMLFileName);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class TopoTrim2Floor : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the topography trim method.
                return CommandExecute.TopoTrim2FloorExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class ShootRay : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the ray method, which gets only the UIApplication.
                return CommandExecute.ShootRayExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdRTIContentURL : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the content method, whose Result is returned
                // unchanged.
                return CommandExecute.RTIContentURLExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class CheckUpdateCommand : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // The update check receives no Revit input, and the command reports Succeeded once
                // it returns.
                CommandExecute.CheckUpdatesExecute();
                return Result.Succeeded;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdGetProductInfo : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                string _strMsg = string.Empty;
                // Because the text comes back through an out parameter, it is assigned whether or
                // not the call succeeds.
                Result _Rc = CommandExecute.GetProductInfoExecute(commandData.Application, out _strMsg);
                if (_Rc == Result.Succeeded)
                {
                    // The text is shown in a box only on success; on any other result the user
                    // sees no box from this class.
                    MessageBox.Show(_strMsg, "Product Info");
                }
                // Copied to Revit's message either way; Revit shows this text to the user when the
                // command returns Failed.
                message = _strMsg;
                return _Rc;
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class RevitFileInfoCommandTEST : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the file information method.
                return CommandExecute.RevitFileInfoExecuteTEST(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class ProjectWiseTest : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // The second argument is fixed at false here, and nothing in this command asks the
                // user for it.
                return CommandExecute.ProjectWiseTestExecute(commandData.Application, false);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdCropSelection : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the crop-by-selection method.
                return CommandExecute.CropSelectionExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class cmdCropPick : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // A straight pass-through to the crop-by-pick method, whose Result is returned
                // unchanged.
                return CommandExecute.CropPickExecute(commandData.Application);
            }
        }

        [TransactionAttribute(TransactionMode.Manual)]
        [RegenerationAttribute(RegenerationOption.Manual)]
        [JournalingAttribute(JournalingMode.NoCommandData)]
        public class CmdLinkedFileElements : IExternalCommand
        {
            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // Unlike the other classes, this builds a new doLinkElementVisibility object on
                // each run and returns that object's Execute result, so nothing held by the
                // instance carries over from one run to the next.
                return new doLinkElementVisibility().Execute(commandData.Application);
            }
        }
    }
}
