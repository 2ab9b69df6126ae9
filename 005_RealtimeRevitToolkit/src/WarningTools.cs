/*
 * Highlights, fades or hides elements in the active view. isolateFade lets the user pick one
 * element and fades every other non-type element in the view to halftone with 50% transparency. A
 * cancelled pick resets all of them to plain settings. ShowWarningElements reads a file line by
 * line, collects element ids from lines that contain exactly two "id " markers, and passes them to
 * SelectionTools.ShowSelectedElements with red and green. RemoveFromWarningElements keeps
 * prompting for picks, hiding each picked element and clearing its overrides until a pick throws.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Realtime.Common.Toolkit;
using System.Windows.Forms;
using System;

namespace Realtime.Revit.Toolkit
{
    public class WarningTools
    {
        public static void isolateFade(Document pDoc)
        {
            UIDocument uidoc = new UIDocument(pDoc);
            // The id stays null when the pick is cancelled, and the loop below then gives every
            // element the unfaded settings.
            ElementId eleid = null;
            try
            {
                //NET OPERATION: Allow user to pick the element
                //Handles scripting operation canceled...
                Reference reference = uidoc.Selection.PickObject(ObjectType.Element,
                    "Select element or ESC to reset the view");
                eleid = reference.ElementId;
            }
            catch { }
            // settwo fades the elements that were not picked. setone, with 0 transparency and no
            // halftone, shows the picked element plainly.
            OverrideGraphicSettings settwo = new OverrideGraphicSettings();
            settwo.SetSurfaceTransparency(50);
            settwo.SetHalftone(true);
            OverrideGraphicSettings setone = new OverrideGraphicSettings();
            setone.SetSurfaceTransparency(0);
            setone.SetHalftone(false);

            // SetElementOverrides changes the document, so it needs an open transaction.
            using (Transaction t = new Transaction(pDoc, "Isolate with Fade"))
            {
                t.Start();
                // Only elements in the active view are collected, and element types are excluded.
                FilteredElementCollector viscollector = new FilteredElementCollector(pDoc, pDoc.ActiveView.Id).WhereElementIsNotElementType();
                foreach (Element ele in viscollector)
                {
                    if (ele.Id == eleid || eleid == null)
                    {
                        pDoc.ActiveView.SetElementOverrides(ele.Id, setone);
                    }
                    else
                    {
                        pDoc.ActiveView.SetElementOverrides(ele.Id, settwo);
                    }
                }
                t.Commit();
            }
        }
        public static bool ShowWarningElements(UIApplication uiapp, string pstrHTMLFileName)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            string path = pstrHTMLFileName;
            IList<ElementId> elementIdList = new List<ElementId>();
            // True is returned unchanged when no ids are found and only the message box appears.
            bool blnLaunchNavisworks = true;

            using (StreamReader streamReader = new StreamReader(path))
            {
                string str = "";
                while ((str = streamReader.ReadLine()) != null)
                {
                    // A line with exactly two "id " markers splits into 3 parts, and the text up
                    // to the next space after each marker is taken. For example, "... id 101 x ...
                    // id 202 y" gives "101" and "202". Lines with fewer or more markers are
                    // skipped.
                    string[] strArray = Regex.Split(str, "id ");
                    if (strArray.Length == 3)
                    {
                        string s1 = strArray[1].Split(' ')[0];
                        string s2 = strArray[2].Split(' ')[0];
                        // Tokens that are not integers are skipped, so int.Parse runs only after
                        // the numeric check.
                        if (StringTools.IsNumeric(s1, NumberStyles.Integer))
                            elementIdList.Add(new ElementId(int.Parse(s1)));
                        if (StringTools.IsNumeric(s2, NumberStyles.Integer))
                            elementIdList.Add(new ElementId(int.Parse(s2)));
                    }
                }
            }
            if (elementIdList.Count > 0)
            {
                // Pure red (255,0,0) and pure green (0,255,0) are passed as the two colors.
                Autodesk.Revit.DB.Color color1 = new Autodesk.Revit.DB.Color(byte.MaxValue, (byte)0, (byte)0);
                Autodesk.Revit.DB.Color color2 = new Autodesk.Revit.DB.Color((byte)0, byte.MaxValue, (byte)0);
                blnLaunchNavisworks = SelectionTools.ShowSelectedElements(uiapp, elementIdList, color1, color2);
            }
            else
                MessageBox.Show("No warning element IDs found to display", "Error", MessageBoxButtons.OK);
            return blnLaunchNavisworks;
        }
        public static void RemoveFromWarningElements(UIApplication uiapp)
        {
            UIDocument uidoc=uiapp.ActiveUIDocument;
            Document doc = uiapp.ActiveUIDocument.Document;
            // The loop only ends through the catch, when PickObject or any step in the body
            // throws, for example when the user presses Esc.
            while(true)
            {
                try
                {
                    Reference reference = uidoc.Selection.PickObject(ObjectType.Element,
                        "Select element to remove");

                    Element eleToRemove = doc.GetElement(reference);

                    // A default OverrideGraphicSettings clears any earlier overrides on the
                    // element.
                    OverrideGraphicSettings ogs = new OverrideGraphicSettings();

                    // Each pick commits in its own transaction, so earlier removals are kept when
                    // the loop ends.
                    using (Transaction t = new Transaction(doc,"RemoveFromWarningElements"))
                    {
                        t.Start();
                        Autodesk.Revit.DB.View view = doc.ActiveView;
                        // The hide is temporary for this view.
                        view.HideElementTemporary(eleToRemove.Id);
                        view.SetElementOverrides(eleToRemove.Id, ogs);
                        t.Commit();
                    }
                }
                catch
                {
                    break;
                }
            }
        }
    }
}
