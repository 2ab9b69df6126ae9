/*
 * Builds the "Realtime" ribbon tab from the rows of RibbonCommands, one button per row. MyRibbon
 * reads the rows in order and starts a new panel each time the panel title changes. Every button
 * shares one handler, which reads the button's command name and sends it to the active drawing.
 * Once a tab with this id exists, later calls change nothing.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Ribbon;
using Autodesk.Windows;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// The Realtime ribbon tab (RTRibbon): one button per main command, each sending its command
    /// name to the active drawing.
    /// </summary>
    public class Ribbon
    {
        /// <summary>
        /// Each row is {panel title, command name sent, button text}. Rows of one panel must be
        /// next to each other: the first five rows make one "Dwg 2 Rvt" panel with five buttons,
        /// and the sixth row starts "Layers". A title that comes back after another title would
        /// make a second panel with the same name.
        /// </summary>
        private static readonly string[,] RibbonCommands = new string[,]
        {
            { "Dwg 2 Rvt", "DDRTADR", "Dwg 2 Rvt Options" },
            { "Dwg 2 Rvt", "RTADR", "Dwg 2 Rvt" },
            { "Dwg 2 Rvt", "RTGSS", "Small Stuff" },
            { "Dwg 2 Rvt", "RT3D2", "Flatten" },
            { "Dwg 2 Rvt", "RTPAC", "Purge All" },
            { "Layers", "RTLPA", "Reset Layers" },
            { "Layers", "RTRLA", "Revit Layers" },
            { "Layers", "RTL2R", "Objects to Revit Layers" },
            { "Explode", "RTXBD", "Explode Blocks Deep" },
            { "Explode", "RTXPG", "Explode Groups" },
            { "Layouts", "RTL2D", "Layouts to Dwgs" },
            { "Layouts", "RTV2M", "Viewports to Model" },
        };

        /// <summary>
        /// Adds the "Realtime" tab to the ribbon, once, and makes it active.
        /// </summary>
        public void MyRibbon()
        {
            RibbonControl rc = RibbonServices.RibbonPaletteSet.RibbonControl;
            // This check is what stops a repeated call from adding the tab and its panels twice.
            if (rc.FindTab("RTI_TAB_ID") != null) return;

            RibbonTab tab = new RibbonTab();
            tab.Title = "Realtime";
            tab.Id = "RTI_TAB_ID";
            rc.Tabs.Add(tab);

            RibbonPanelSource panel = null;
            // A single handler serves all the buttons, because the command to run travels with
            // each button.
            RibbonCommandHandler handler = new RibbonCommandHandler();
            for (int i = 0; i < RibbonCommands.GetLength(0); i++)
            {
                // Compares against the previous row's panel only, not against every panel made so
                // far.
                if (panel == null || panel.Title != RibbonCommands[i, 0])
                {
                    panel = new RibbonPanelSource();
                    panel.Title = RibbonCommands[i, 0];
                    RibbonPanel rp = new RibbonPanel();
                    rp.Source = panel;
                    tab.Panels.Add(rp);
                }

                RibbonButton button = new RibbonButton();
                button.Text = RibbonCommands[i, 2];
                button.ShowText = true;
                // The handler reads this value back and runs it as the command.
                button.CommandParameter = RibbonCommands[i, 1];
                button.CommandHandler = handler;
                panel.Items.Add(button);
            }
            tab.IsActive = true;
        }

        /// <summary>
        /// Runs the button's CommandParameter as a command of the active drawing.
        /// </summary>
        private class RibbonCommandHandler : System.Windows.Input.ICommand
        {
            // The buttons are always available, so the event is never raised.
            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                RibbonButton button = parameter as RibbonButton;
                // The parameter can be the button or a plain string. Anything else gives null, and
                // nothing is run.
                string lstrCommand = button != null ? button.CommandParameter as string : parameter as string;
                Document doc = AcApp.DocumentManager.MdiActiveDocument;
                // The trailing space acts as Enter to finish the command name. The flags activate
                // the document, do not wrap up an inactive one, and echo the command. Nothing is
                // sent when no drawing is open.
                if (doc != null && !string.IsNullOrEmpty(lstrCommand))
                    doc.SendStringToExecute(lstrCommand + " ", true, false, true);
            }
        }
    }
}
