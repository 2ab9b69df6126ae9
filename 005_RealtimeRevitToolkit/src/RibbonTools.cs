/*
 * Builds the add-in's Revit ribbon from one static method that takes the UIControlledApplication
 * and the login type. It wraps the application in a single Ribbon builder and adds panels and push
 * buttons, each bound to a command type and given small, large and tooltip images, a tooltip and
 * sometimes a CHM help link. The Realtime tab always gets the About, Config, Tools, Families,
 * Parameters and Sheets panels. A Test login is asked whether to load an extended ribbon, and a
 * Yes adds extra panels to the Realtime tab between Config and Tools and fills two more tabs,
 * RealtimeJunk and Realtime Beta. Any exception thrown while building is logged and turns the
 * returned Result into Failed.
 */
using System;
using Autodesk.Revit.UI;
using Realtime.Common.Resources.Enums;
using VChekalin.Revit.Ribbon;
using static Realtime.Revit.Toolkit.CommandExecute;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// All members are static, so the ribbon is built by calling CreateRibbonPanel_RTI without
    /// creating a RibbonTools object.
    /// </summary>
    public class RibbonTools
    {
        /// <summary>
        /// Full path of the assembly file this class was loaded from, read once when the type is
        /// first initialised.
        /// </summary>
        private static string AddInPath = typeof(RibbonTools).Assembly.Location;
        /// <summary>
        /// GetDirectoryName drops the file name from AddInPath, leaving the folder that holds the
        /// add-in assembly. The buttons below take their images from properties of the shared
        /// Resources class rather than from files in this folder.
        /// </summary>
        private static string ButtonIconsFolder = System.IO.Path.GetDirectoryName(AddInPath);

        /// <summary>
        /// Adds every tab, panel and button in one pass and returns Result.Succeeded, or
        /// Result.Failed if anything inside the try block throws. pLoginType decides only whether
        /// the extended ribbon is offered. Nothing here removes items, so any items added before a
        /// failure stay on the ribbon.
        /// </summary>
        public static Result CreateRibbonPanel_RTI(UIControlledApplication pUica,
            LoginType pLoginType)
        {
            // One builder serves all three tabs. Each panel is reached by calling Tab with the
            // current tabString on this same object, so every block below depends on this
            // instance.
            var ribbon = new Ribbon(pUica);
            // Starts as Succeeded, and only the catch block changes it.
            var _Result = Result.Succeeded;

            try
            {

                // Name of the first tab. The variable is reassigned to RealtimeJunk and later to
                // Realtime Beta, so each Tab call uses whichever name was assigned most recently.
                // Moving a block across those assignments moves its panel to another tab.
                String tabString = @"Realtime";

                // Stays false for every login except Test, and for Test only a Yes answer sets it.
                // It gates both experimental blocks further down.
                bool bExperimental = false;
                if (pLoginType == LoginType.Test)
                {
                    // The prompt names the login through the enum's ToString, so LoginType.Test
                    // shows "Special Ribbon Login: Test", then a blank line made by the two
                    // NewLines, then the question. Any result other than DialogResult.Yes, No
                    // included, leaves bExperimental false.
                    if (Common.Forms.MessageBoxEx.Show(
                        "Special Ribbon Login: " + pLoginType.ToString() + Environment.NewLine +
                        Environment.NewLine +
                        "Load Extended Ribbon?", "Information",
                        System.Windows.Forms.MessageBoxButtons.YesNo, 10000) ==
                        System.Windows.Forms.DialogResult.Yes)
                        bExperimental = true;
                }

                // About panel, the first panel created on the tab, with one button bound to
                // ShowAboutCommand. In each CreateButton call the first argument is the button's
                // internal name, the second its visible label and the third the command type. The
                // lambda then configures the new button.
                ribbon.Tab(tabString).
                    Panel("About").
                    CreateButton("ShowAboutPush", "Realtime", typeof(ShowAboutCommand),
                        (btn) =>
                        {
                            // Icons follow the pattern used across the file: a 16px small image, a
                            // 32px large image and a bigger tooltip image, which is 256px here and
                            // 96px on most of the buttons built for every login. SetContextualHelp
                            // links the button to the CHM file named by Globals.HelpFile. Only
                            // buttons built outside the experimental blocks get this call.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("About Realtime Toolkit")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        });

                // Config panel, also added for every login, with one Edit button bound to
                // ConfigEditCommand.
                ribbon.Tab(tabString).
                    Panel("Config").
                    CreateButton("ConfigEditPush", "Edit", typeof(ConfigEditCommand),
                        (btn) =>
                        {
                            // Same configuration chain as About, but with the Edit icon set and
                            // its 96px tooltip image.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.Edit_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.Edit_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.Edit_96px)
                            .SetToolTip("Edit Configuration File")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        });

                // Runs only for a Test login whose user answered Yes. Panels created here land on
                // the Realtime tab after Config and before Tools, because they are created between
                // those calls.
                if (bExperimental)
                {

                    if (pLoginType == LoginType.Beta)
                    {
                        ribbon.Tab(tabString).
                        Panel("Text");
                    }
                    else
                    {
                        // Stacks the Keynoter and Case buttons in one column of the Text panel.
                        // Every stack in this file holds two or three buttons, which are the
                        // counts Revit's own stacked-item call accepts, so keep to that when
                        // adding to a stack.
                        ribbon.Tab(tabString).
                        Panel("Text").
                        CreateStackedItems((si) =>
                        {
                            // The internal name KeynoteNBSPush is also used in two RealtimeJunk
                            // panels. Names repeat across panels and tabs in this file, but within
                            // any single panel every button name differs.
                            si.CreateButton("KeynoteNBSPush", "Keynoter", typeof(cmdKeynoteBuilder),
                                (btn) =>
                                {
                                    btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                    .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                    .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                    .SetToolTip("Keynote Builder from NBS specification (.docx)");
                                });
                            // The short label Case suits a stacked row. The RealtimeJunk Text
                            // Tools panel binds the same cmdChangeTextCase command under the label
                            // Text Case.
                            si.CreateButton("TextCasePush", "Case", typeof(cmdChangeTextCase),
                                (btn) =>
                                {
                                    btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                    .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                    .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                    .SetToolTip("Change case of selected text");
                                });
                        });
                    }

                    // Modify is created on the tab with no buttons added to it.
                    ribbon.Tab(tabString).
                    Panel("Modify");

                    if (pLoginType == LoginType.Beta)
                    {
                        ribbon.Tab(tabString).
                        Panel("Layout");
                    }
                    else
                    {
                        // This panel holds the wall base checker button, then a separator and the
                        // stacked warning isolate and remove pair.
                        ribbon.Tab(tabString).
                        Panel("Layout").
                        CreateButton("WallBasePush", "Wall Base", typeof(WallBaseOffsetChecker),
                            (btn) =>
                            {
                                // The Layout panel chain is a large Wall Base button, then a
                                // separator, then a stack of two. The same three commands are
                                // built again in the RealtimeJunk Model QA Tools panel, under the
                                // same internal names.
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Find walls with large base offset - note add result where effectively top is blow bottom with reversed offsets");
                            }).
                        CreateSeparator().
                        CreateStackedItems((si) =>
                        {
                            // This Isolate and Solved pair uses the View and Remove_Image icon
                            // sets. Their RealtimeJunk copies use the ROnly3D set and a slightly
                            // different Isolate tooltip, so a change to one copy is not reflected
                            // in the other.
                            si.CreateButton("ShowWarningElementsPush", "Isolate", typeof(ShowWarningElementsProcess),
                                (btn) =>
                                {
                                    btn.SetSmallImage(Common.Resources.Properties.Resources.View_16px)
                                    .SetLargeImage(Common.Resources.Properties.Resources.View_32px)
                                    .SetToolTipImage(Common.Resources.Properties.Resources.View_96px)
                                    .SetToolTip("Create Element Isolation 3D views (rt_WarningElements_Isolate etc)");
                                });
                            // RemoveWarningElementsProcess sits in the same stack as Isolate, so
                            // the two are shown one above the other.
                            si.CreateButton("RemoveWarningElementsPush", "Solved", typeof(RemoveWarningElementsProcess),
                                (btn) =>
                                {
                                    btn.SetSmallImage(Common.Resources.Properties.Resources.Remove_Image_16px)
                                    .SetLargeImage(Common.Resources.Properties.Resources.Remove_Image_32px)
                                    .SetToolTipImage(Common.Resources.Properties.Resources.Remove_Image_96px)
                                    .SetToolTip("Remove Elements from isolated warning display");
                                });

                        });
                    }

                    if (pLoginType == LoginType.Beta)
                    {
                        ribbon.Tab(tabString).
                        Panel("Create");
                    }
                    else
                    {
                        // Create panel, stacking the two sheet and view deletion commands
                        // SheetsViewsDeleteKeep and SheetsViewsDelete. The RealtimeJunk Clean
                        // Project panel builds the same two commands under the names
                        // SheetsViewsDeleteKeepPush and SheetsViewsDeletePush.
                        ribbon.Tab(tabString).
                        Panel("Create").
                        CreateStackedItems((si) =>
                        {
                            si.CreateButton("DDDD", "X V/Sheet", typeof(SheetsViewsDeleteKeep),
                                (btn) =>
                                {
                                    btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                    .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                    .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                    .SetToolTip("Delete Sheets & Views except Keepers");
                                });
                            // The tilde in the label is the only visible difference from the
                            // button above, and the tooltip tells the two apart: this one keeps
                            // only the current sheet or view, while the other keeps the keepers.
                            si.CreateButton("EEEE", "X V/Sheet~", typeof(SheetsViewsDelete),
                                (btn) =>
                                {
                                    btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                    .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                    .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                    .SetToolTip("Delete all Sheets & Views except Current - sam replace this one with optioned version only");
                                });
                        });
                    }

                    // Dimension is the last experimental panel on the Realtime tab, and no buttons
                    // are added to it.
                    ribbon.Tab(tabString).
                    Panel("Dimension");

                }
                // Tools panel, added for every login. When the experimental block ran, it follows
                // Dimension; otherwise it follows Config. Purge, Pin and Line Styles sit side by
                // side, and CreateSeparator puts a divider between each pair as the chain
                // continues.
                ribbon.Tab(tabString).
                    Panel("Tools").
                    CreateButton("PurgeElementsPush", "Purge", typeof(PurgeElementsCommand),
                        (btn) =>
                        {
                            // PurgeElementsCommand uses the Disposal icon set, with the 96px
                            // tooltip image shared by all buttons in this panel.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.Disposal_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.Disposal_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.Disposal_96px)
                            .SetToolTip("Purge elements")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        }).
                    CreateSeparator().
                    CreateButton("PinElementsPush", "Pin", typeof(PinElementsCommand),
                        (btn) =>
                        {
                            // PinElementsCommand comes after the first separator and gets the same
                            // CHM help link as its neighbours.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.Pin_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.Pin_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.Pin_96px)
                            .SetToolTip("Pin/Unpin element categories")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        }).
                    CreateSeparator().
                    CreateButton("LineStylePurgePush", "Line Styles", typeof(LineStylePurgeCommand),
                        (btn) =>
                        {
                            // LineStylePurgeCommand closes the Tools chain. Its tooltip says it
                            // works on both projects and families.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.Line_Width_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.Line_Width_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.Line_Width_96px)
                            .SetToolTip("Purge Line Styles/Patterns from projects and families")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        });

                // Families panel, added for every login: FamilyLibraryCommand and
                // FileUpgradeCommand, with a separator between them.
                ribbon.Tab(tabString).
                    Panel("Families").
                    CreateButton("FamilyLibraryPush", "Library", typeof(FamilyLibraryCommand),
                        (btn) =>
                        {
                            // The Mother icon set serves the library button, with the usual 16, 32
                            // and 96px sizes.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.Mother_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.Mother_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.Mother_96px)
                            .SetToolTip("Import/Export Families")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        }).
                    CreateSeparator().
                    CreateButton("FileUpgradePush", "Upgrade", typeof(FileUpgradeCommand),
                        (btn) =>
                        {
                            // FileUpgradeCommand uses the Versions icon set and keeps the CHM help
                            // link, like every button built for every login.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.Versions_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.Versions_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.Versions_96px)
                            .SetToolTip("Upgrade File Versions")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        });
                // Parameters panel. The internal name ParametersPushPush is used exactly as
                // written and occurs only once in this file.
                ribbon.Tab(tabString).
                    Panel("Parameters").
                    CreateButton("ParametersPushPush", "Param Bind", typeof(ParameterPushCommand),
                        (btn) =>
                        {
                            // Scout_Knot icons, in the 16, 32 and 96px sizes, for the
                            // shared-parameter binding command.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.Scout_Knot_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.Scout_Knot_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.Scout_Knot_96px)
                            .SetToolTip("Push Shared Parameters to element categories")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        }).
                    CreateSeparator().
                    CreateButton("ParameterDuplicatesPush", "Duplicates", typeof(ParameterDuplicatesCommand),
                        (btn) =>
                        {
                            // ParameterDuplicatesCommand follows a separator. Its tooltip limits
                            // the check to sheets.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.clone_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.clone_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.clone_96px)
                            .SetToolTip("Check for duplicate (Shared) Parameters in Sheets")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        });
                // Sheets panel with a single MDIImportCommand button. For a login without the
                // extended ribbon this is the last panel built, and the method then returns
                // Succeeded.
                ribbon.Tab(tabString).
                    Panel("Sheets").
                    CreateButton("MDIImportPush", "MDI Import", typeof(MDIImportCommand),
                        (btn) =>
                        {
                            // The wipes icon set, which no other button uses, marks this one.
                            btn.SetSmallImage(Common.Resources.Properties.Resources.wipes_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.wipes_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.wipes_96px)
                            .SetToolTip("Import Master Document Index (MDI) sheet parameters")
                            .SetContextualHelp(ContextualHelpType.ChmFile, Common.Resources.Globals.HelpFile);
                        });

                // Second experimental block, gated by the same flag as the first. From here on
                // nothing more is added to the Realtime tab.
                if (bExperimental)
                {
                    // Reassigning tabString sends every following Tab call to a new tab named
                    // RealtimeJunk.
                    tabString = @"RealtimeJunk";

                    // Clean models
                    ribbon.Tab(tabString).
                    Panel("Clean Project").
                    CreateStackedItems((si) =>
                    {
                        // Here the second button is chained onto the result of the first
                        // CreateButton call instead of being a separate call on si, which is the
                        // only stack built that way in this file.
                        si.CreateButton("SheetsViewsDeleteKeepPush", "X V/Sheet", typeof(SheetsViewsDeleteKeep),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Delete Sheets & Views except Keepers");
                            }).
                        CreateButton("SheetsViewsDeletePush", "X V/Sheet~", typeof(SheetsViewsDelete),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Delete all Sheets & Views except Current - sam replace this one with optioned version only");
                            });
                    });

                    // AutoCAD Tools stacks three buttons, the largest stack size used here:
                    // import, clean and DWG export settings.
                    ribbon.Tab(tabString).
                    Panel("AutoCAD Tools").
                    CreateStackedItems((si) =>
                    {
                        si.CreateButton("ImportDwgPush", "Import DWG", typeof(cmdImportDwgProcess),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Import processed AutoCAD DWG into Revit Drafting View");
                            });
                        // cmdCleanupDwgProcess sits in the middle of the stack. Its tooltip pairs
                        // it with the import button above.
                        si.CreateButton("CleanDwgPush", "Clean DWG", typeof(cmdCleanupDwgProcess),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Clean and Group imported AutoCAD DWG for use in Revit details");
                            });
                        // DWGExport is bound under the label DWG Settings. It is the third and
                        // last item in this stack.
                        si.CreateButton("DWGExportPush", "DWG Settings", typeof(DWGExport),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Output DWG Export Settings");
                            });
                    });

                    // Link Tools holds two stacks of three buttons with a separator between them,
                    // six buttons in all.
                    ribbon.Tab(tabString).
                    Panel("Link Tools").
                    CreateStackedItems((si) =>
                    {
                        // Environment.NewLine splits this tooltip, and the next one, onto two
                        // lines.
                        si.CreateButton("ListLinkPush", "List Links A", typeof(ListLinksProcess),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("List all External Links in this file" + Environment.NewLine + "and update RTI_LinkedFileList family");
                            });
                        // Same layout as List Links A, but bound to ListLinksQRCProcess. Its
                        // tooltip names a parameter rather than a family as the target it updates.
                        si.CreateButton("ListLinkQRCPush", "List Links Q", typeof(ListLinksQRCProcess),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("List all QRC External Links in this file" + Environment.NewLine + "and update QRC_LinkedFileList parameter");
                            });
                        // ListLinksProcessExport completes the first stack of three.
                        si.CreateButton("ListLinkExportPush", "Export Links", typeof(ListLinksProcessExport),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Export list of all External Links in this file");
                            });
                    }).
                    CreateSeparator().
                    CreateStackedItems((si) =>
                    {
                        si.CreateButton("doRePathLinksPush", "Repath", typeof(cmdDuplicateSheet),
                            (btn) =>
                            {
                               btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("RePath Links...");
                            });
                        // This is the only command type here written with a FamilyTools qualifier.
                        // The other command types are used by their bare names.
                        si.CreateButton("doCopyFromLink", "Copy From", typeof(FamilyTools.CopyPasteFamilys),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Copy From Link");
                            });
                        // CmdLinkedFileElements closes the second stack. Its tooltip repeats the
                        // button's internal name.
                        si.CreateButton("doLinkElementVisibilityPush", "Elem Vis", typeof(CmdLinkedFileElements),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("doLinkElementVisibility...");
                            });
                    });

                    // Model QA Tools repeats the Wall Base button and the Isolate and Solved stack
                    // from the Realtime Layout panel. The internal names are the same, but this is
                    // a different tab, and all three buttons here use ROnly3D icons.
                    ribbon.Tab(tabString).
                    Panel("Model QA Tools").
                    CreateButton("WallBasePush", "Wall Base", typeof(WallBaseOffsetChecker),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Find walls with large base offset - note add result where effectively top is blow bottom with reversed offsets");
                        }).
                    CreateSeparator().
                    CreateStackedItems((si) =>
                    {
                        si.CreateButton("ShowWarningElementsPush", "Isolate", typeof(ShowWarningElementsProcess),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Display Elements having warnings in 3D views (rtWarningElements_Isolate etc)");
                            });
                        // Same internal name, label and command as the Solved button on the
                        // Realtime tab. Only the icons differ.
                        si.CreateButton("RemoveWarningElementsPush", "Solved", typeof(RemoveWarningElementsProcess),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Remove Elements from isolated warning display");
                            });

                    });

                    // Space Frame, To-Room, Keynote NBS and Do All each hold a single button.
                    ribbon.Tab(tabString).
                    Panel("Space Frame").
                    CreateButton("SpaceFramePush", "Build Truss", typeof(cmdBuildSpaceFrame),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Build space frame from imported AutoCAD geometry");
                        });

                    // DoorTagToRoom is bound under the label Door Tag. No other panel in this file
                    // binds it.
                    ribbon.Tab(tabString).
                    Panel("To-Room").
                    CreateButton("DoorTagToRoomPush", "Door Tag", typeof(DoorTagToRoom),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Edit all Door Tags to show To-Room number");
                        });


                    // Keynote NBS and the following Text Tools panel both add a button named
                    // KeynoteNBSPush with the label Word Export for cmdKeynoteBuilder. Each name
                    // occurs only once per panel.
                    ribbon.Tab(tabString).
                    Panel("Keynote NBS").
                    CreateButton("KeynoteNBSPush", "Word Export", typeof(cmdKeynoteBuilder),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Keynote Builder from NBS specification (.docx)");
                        });

                    // The Text Tools stack pairs the keynote builder with cmdChangeTextCase,
                    // mirroring the Text panel on the Realtime tab but with longer labels.
                    ribbon.Tab(tabString).
                    Panel("Text Tools").
                    CreateStackedItems((si) =>
                    {
                        si.CreateButton("KeynoteNBSPush", "Word Export", typeof(cmdKeynoteBuilder),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Keynote Builder from NBS specification (.docx)");
                            });
                        si.CreateButton("TextCasePush", "Text Case", typeof(cmdChangeTextCase),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Change case of selected text");
                            });
                    });



                    // Do All panel with one AllViewsVisibility button. Its label is On/Off All,
                    // and its tooltip speaks only of reference planes.
                    ribbon.Tab(tabString).
                    Panel("Do All").
                    CreateButton("AllViewsVisibilityPush", "On/Off All", typeof(AllViewsVisibility),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Turn off Ref Planes in all views");
                        });



                    // Second reassignment: the remaining panels go onto a third tab, Realtime
                    // Beta. All nineteen panels there hold one button each, except Crop Selection,
                    // which stacks two.
                    tabString = @"Realtime Beta";

                    // RevitFileInfoCommandTEST is bound exactly as named, under the label
                    // RevitFileInfo.
                    ribbon.Tab(tabString).
                    Panel("Info").
                    CreateButton("RevitFileInfoPush", "RevitFileInfo", typeof(RevitFileInfoCommandTEST),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Revit File Info");
                        });

                    // The internal name doGenericFormShow and the command cmdGenericFormShow are
                    // both used only in this panel.
                    ribbon.Tab(tabString).
                    Panel("Forms").
                    CreateButton("doGenericFormShow", "GenericForm", typeof(cmdGenericFormShow),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Generic Forms");
                        });

                    ribbon.Tab(tabString).
                    Panel("Shoot Ray").
                    CreateButton("ShootRayPush", "Shoot", typeof(ShootRay),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Shoot Ray");
                        });

                    // TunnelBuilder is bound under the label Tunneller. Its tooltip ties it to
                    // building a tunnel from an alignment.
                    ribbon.Tab(tabString).
                    Panel("Tunneller").
                    CreateButton("TunnellerPush", "Tunneller", typeof(TunnelBuilder),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Build Gold Line Tunnel from Alignment");
                        });

                    // TopoTrim2Floor is bound under the label Topo to Floor. Its tooltip describes
                    // trimming topography to the underside of a floor.
                    ribbon.Tab(tabString).
                    Panel("Topo Trim").
                    CreateButton("TopoTrim2FloorPush", "Topo to Floor", typeof(TopoTrim2Floor),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Trim topography to underside of floor");
                        });

                    // URL Library and URL Update add one button each. Only their labels and
                    // tooltips mention web content, and nothing in this method makes a network
                    // call.
                    ribbon.Tab(tabString).
                    Panel("URL Library").
                    CreateButton("ContentLibraryPush", "URL Library", typeof(cmdRTIContentURL),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("SharePoint Content Library ");
                        });

                    ribbon.Tab(tabString).
                    Panel("URL Update").
                    CreateButton("pushCheckUpdateCommand", "Check Update", typeof(CheckUpdateCommand),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Check URL for update text");
                        });

                    // cmdGetProductInfo is bound under the label Product Info.
                    ribbon.Tab(tabString).
                    Panel("Product Info").
                    CreateButton("RevitProductInfoPush", "Product Info", typeof(cmdGetProductInfo),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Revit Product Info DBA");
                        });

                    ribbon.Tab(tabString).
                    Panel("ProjectWise").
                    CreateButton("ProjectWise", "ProjectWise", typeof(ProjectWiseTest),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("ProjectWise...");
                        });

                    // LANVIDOR is kept as written in the internal name, the label and the command
                    // type.
                    ribbon.Tab(tabString).
                    Panel("Parameter GetInfo").
                    CreateButton("ParameterGetInfoLANVIDOR", "Parameter Get Info LANVIDOR", typeof(cmdParameterGetInfoLANVIDOR),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("ParameterGetInfoLANVIDOR...");
                        });

                    ribbon.Tab(tabString).
                    Panel("Project Parameter Info").
                    CreateButton("ProjectParameterInfo", "Project Parameter Info", typeof(ProjectParameterInfo),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("ParameterGetInfoLANVIDOR...");
                        });

                    // ExtDbApp serves as the panel name, the internal button name and the bound
                    // type.
                    ribbon.Tab(tabString).
                    Panel("ExtDbApp").
                    CreateButton("ExtDbApp", "Ext Db App", typeof(ExtDbApp),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("ExtDbApp...");
                        });

                    ribbon.Tab(tabString).
                    Panel("ParameterGetInfoSheets").
                    CreateButton("ParameterGetInfoSheets", "Parameter Get Info Sheets", typeof(ParameterGetInfoSheets),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("ParameterGetInfoSheets...");
                        });

                    // Duplicate Sheets has one button bound to cmdDuplicateSheet.
                    ribbon.Tab(tabString).
                    Panel("Duplicate Sheets").
                    CreateButton("doDuplicateSheetPush", "Duplicate", typeof(cmdDuplicateSheet),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Duplicate Sheet and Views...");
                        });

                    ribbon.Tab(tabString).
                    Panel("RePath Links").
                    CreateButton("doRePathLinksPush", "RePath", typeof(cmdDuplicateSheet),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("RePath Links...");
                        });

                    // 3D Line and 3D Sweep are separate single-button panels, bound to
                    // cmd3DModelLine and cmd3DModelSweep.
                    ribbon.Tab(tabString).
                    Panel("3D Line").
                    CreateButton("do3DLinePush", "3DLine", typeof(cmd3DModelLine),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Draw 3D Line...");
                        });

                    ribbon.Tab(tabString).
                    Panel("3D Sweep").
                    CreateButton("do3DSweepPush", "3DSweep", typeof(cmd3DModelSweep),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Draw 3D Sweep...");
                        });

                    // Crop Selection is the only stacked panel on Realtime Beta, holding
                    // cmdCropSelection above cmdCropPick.
                    ribbon.Tab(tabString).
                    Panel("Crop Selection").
                    CreateStackedItems((si) =>
                    {
                        si.CreateButton("doCropSelectionPush", "CropSelection", typeof(cmdCropSelection),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Crop Selection...");
                            });
                        si.CreateButton("doCropPickPush", "CropPick", typeof(cmdCropPick),
                            (btn) =>
                            {
                                btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                                .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                                .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                                .SetToolTip("Crop Pick Points...");
                            });
                    });

                    // Audit Groups is the final panel. After it the try block ends, and the method
                    // returns Succeeded unless something above threw.
                    ribbon.Tab(tabString).
                    Panel("Audit Groups").
                    CreateButton("doAuditGroups", "AuditGroups", typeof(cmdAuditGroups),
                        (btn) =>
                        {
                            btn.SetSmallImage(Common.Resources.Properties.Resources.ROnly3D_16px)
                            .SetLargeImage(Common.Resources.Properties.Resources.ROnly3D_32px)
                            .SetToolTipImage(Common.Resources.Properties.Resources.ROnly3D_256px)
                            .SetToolTip("Audit Groups");
                        });


                }
            }
            catch (Exception ex)
            {
                // Logs the caught exception through SimpleLog, passing the two further arguments
                // as given. Panels and buttons created before the throw remain on the ribbon,
                // because no cleanup follows.
                SimpleLogger.SimpleLog.Log(ex, true, 0);
                // Failed tells the caller that the ribbon may be only partly built.
                _Result = Result.Failed;
            }
            // Single exit point for both the success and the failure path.
            return _Result;
        }
    }
}
