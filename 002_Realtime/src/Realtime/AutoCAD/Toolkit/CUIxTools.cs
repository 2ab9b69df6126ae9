/*
 * Builds a customization section in memory with a menu group named RealtimeTest and a ribbon tab
 * holding one panel with one row of two large buttons. It then saves the section as a CUIx file,
 * named by the caller, in the folder of the running assembly. Any exception is written to the
 * command line as its message instead of propagating.
 */
using System;
using System.Windows;
using Xml = System.Xml;

using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;

using System.Linq;
using Realtime;
using Autodesk.AutoCAD.Customization;

namespace Realtime.AutoCAD.Toolkit
{
    class CUIxTools
    {
        public static void CreateCUIxTest(string pstrCUIxName)
        {
            Editor ed =
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            try
            {
                // Folder of the assembly that contains this code, used as the target directory for
                // the file.
                string str = System.IO.Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location
                  );
                // Create a new CUIx file (without variables)
                CustomizationSection cs = new CustomizationSection();
                MenuGroup mg = cs.MenuGroup;
                RibbonTab tab = cs.AddNewTab("RealtimeTestTab", null);
                RibbonPanel panel = tab.AddNewPanel("Panel", null);
                RibbonRow row = panel.AddNewRibbonRow();
                mg.Name = "RealtimeTest";
                // The image arguments are resource names; the button descriptions say the images
                // come from the resource DLL.
                row.AddNewButton(
                    "BMP", "BMP", "SayBMP",
                    "BMP loaded from the resource DLL",
                    "IDB_CIRCLE16", "IDB_CIRCLE32",
                    RibbonButtonStyle.LargeWithText
                  );
                row.AddNewButton(
                    "ICO", "ICO", "SayICO",
                    "ICO loaded from the resource DLL",
                    "IDI_TRIANGLE16", "IDI_TRIANGLE32",
                    RibbonButtonStyle.LargeWithText
                  );
                string fn = System.IO.Path.Combine(str, pstrCUIxName);
                // File.Delete does not throw when the file is absent, so an existing file is
                // replaced and a missing one is simply created.
                System.IO.File.Delete(fn);
                cs.SaveAs(fn);
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(Environment.NewLine + ex.Message);
            }
        }
    }

}
