/*
 * Reads AutoCAD plot style (CTB) files. getCTBFileName asks the user for a .ctb file and remembers
 * the choice in application settings, while the other two methods take a CTB path and parse its
 * rows through CTBReader.Output.getCTBList. Both parsers read each row the same way: the colour
 * number comes from row[0] after its first six characters, and the lineweight text comes from
 * row[9]. getCTBACILayer builds a table from colour index to layer name, and
 * CTBColourByObjectLineWeight checks whether one colour's row uses the object lineweight.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop;
using Realtime.Common.Toolkit;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Realtime.AutoCAD.Toolkit
{
    public class CTBTools
    {
        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is cancelled. A chosen path
        /// is saved as LastUsedCTBFileName so the next call opens on it.
        /// </summary>
        public static string getCTBFileName()
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // db is used only to name the drawing in an error message.
            Database db = doc.Database;
            Editor ed = doc.Editor;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.AddExtension = true;
            ofd.DefaultExt = "ctb";
            ofd.Filter = "CTB Plot Style Files (*.ctb)|*.ctb";
            ofd.Multiselect = false;
            ofd.Title = "Select a CTB file";

            string myCTBFileName = Properties.Settings.Default.LastUsedCTBFileName;
            // A saved path is reused only while the file still exists. Otherwise the dialog starts
            // in AutoCAD's printer style sheet folder with no file preselected.
            if (File.Exists(myCTBFileName))
            {
                // use last previously used filename
                ofd.InitialDirectory = Path.GetDirectoryName(myCTBFileName);
                ofd.FileName = myCTBFileName;
            }
            else
            {
                // use default filepath
                var acadPref = (AcadPreferences)Autodesk.AutoCAD.ApplicationServices.Application.Preferences;
                // PrinterStyleSheetPath is read from the COM preferences object, which is why the
                // cast to AcadPreferences is needed.
                string myCTBPath = acadPref.Files.PrinterStyleSheetPath;

                ofd.InitialDirectory = myCTBPath;
                ofd.FileName = string.Empty;
            }

            string chosenCTBFile = string.Empty;

            var result = ofd.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    chosenCTBFile = ofd.FileName;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(ex, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    // Saving inside finally leaves the stored setting unchanged when no file name
                    // was obtained.
                    if (chosenCTBFile != string.Empty)
                    {
                        // update my last used CTB file name.
                        Properties.Settings.Default.LastUsedCTBFileName = chosenCTBFile;
                        Properties.Settings.Default.Save();
                    }
                }
            }

            return chosenCTBFile;
        }

        public static string[] getCTBACILayer(string pstrCTBFileName)
        {
            // Returns an array of ACI Colors to Layername
            var objOutput = new CTBReader.Output();
            var ctbData = new List<string[]>();
            // The 256 slots cover ACI indices 0 to 255. Rows are written straight to their index,
            // so a later row with the same index overwrites an earlier one, and colours with no
            // row stay null.
            var arrRetVal = new string[255 + 1];

            arrRetVal[0] = "Not Used";

            try
            {
                ctbData = objOutput.getCTBList(pstrCTBFileName);

                for (int i = 0, loopTo = ctbData.Count - 1; i <= loopTo; i++)
                {
                    var row = ctbData[i];
                    // The text after the first six characters is the colour number, so "12" puts
                    // the row into arrRetVal[12]. Non-numeric text falls back to key 0, which
                    // overwrites the "Not Used" entry.
                    string styleName = row[0].Substring(6);
                    if (!int.TryParse(styleName, out int key))
                    {
                        key = default;
                    }

                    string lwText = row[9];
                    double penWeight = default;
                    // Lineweight text ending in "mm" loses its unit, so "0.35mm" becomes 0.35. The
                    // object-lineweight marker is treated as 0.25.
                    if (lwText.Substring(lwText.Length - 2, 2) == "mm")
                    {
                        lwText = lwText.Substring(0, lwText.Length - 2);
                    }
                    else if ((lwText ?? "") == "CTB_USE_OBJ_LW")
                    {
                        lwText = "0.25";
                    }

                    // Invariant culture keeps "." as the decimal point whatever the system locale.
                    // Text that still fails to parse also becomes 0.25.
                    if (double.TryParse(lwText, NumberStyles.Float, CultureInfo.InvariantCulture, out double pw))
                    {
                        penWeight = pw;
                    }
                    else
                    {
                        penWeight = 0.25d;
                    }

                    // Only the pen weight is passed, so the layer picked for a colour depends on
                    // its lineweight and not on the colour number.
                    arrRetVal[key] = LayerTools.GetRevitLayerFromPenWeight(penWeight);
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime exceptions are caught here, and the array filled up to that
                // point is still returned.
                System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(ex, MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"), "Error");
            }

            return arrRetVal;
        }

        /// <summary>
        /// Scans the rows in order and returns true at the first row whose colour number equals
        /// pintObjectColourACI and whose lineweight text is the object-lineweight marker. On an
        /// AutoCAD runtime exception it shows the error and returns false.
        /// </summary>
        public static bool CTBColourByObjectLineWeight(string pstrCTBFileName, int pintObjectColourACI)
        {
            var objOutput = new CTBReader.Output();
            var ctbData = new List<string[]>();

            try
            {
                ctbData = objOutput.getCTBList(pstrCTBFileName);

                for (int i = 0, loopTo = ctbData.Count - 1; i <= loopTo; i++)
                {
                    var row = ctbData[i];
                    string styleName = row[0].Substring(6);
                    // A non-numeric colour number leaves key at 0, so that row is compared as
                    // colour 0.
                    int.TryParse(styleName, out int key);
                    string lwText = row[9];
                    // True when the row of this colour is set to use the object lineweight;
                    // otherwise false, including when the file has no row for it.
                    if (key == pintObjectColourACI && !(lwText.Substring(lwText.Length - 2, 2) == "mm"))
                    {
                        if (lwText == "CTB_USE_OBJ_LW")
                        {
                            // Use object lineweight
                            return true;
                        }
                    }
                }

            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(ex, MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"), "Error");
            }

            return false;
        }
    }
}
