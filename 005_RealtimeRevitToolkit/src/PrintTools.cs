/*
 * Sends sheets to a print driver, or saves selected sheets as a named sheet set. printLinked
 * prints every sheet of every open document to file. PrintStuff prints sheets whose number does
 * not start with 'A' on A3 portrait through the in-session setting. SelectSheetsToPrint makes the
 * selected sheets the current view set and saves it under a name the user enters.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Realtime.Common.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Realtime.Revit.Toolkit
{
  class PrintTools
  {
    public void printLinked(UIApplication uiapp)
    {
      DocumentSet docs = uiapp.Application.Documents;
      // Documents holds every document open in the session, not only the active one.
      foreach (Document doc2 in docs)
      {
        PrintManager pm = doc2.PrintManager;
        pm.PrintToFile = true;
        pm.SelectNewPrintDriver("CutePDF Writer");
        foreach (ViewSheet sheet in new FilteredElementCollector(doc2).OfClass(typeof(ViewSheet)).Cast<ViewSheet>())
        {
          pm.PrintToFileName = @"C:\OutputFolder\" + System.IO.Path.GetFileName(doc2.PathName) + " " + sheet.Name + " " + sheet.SheetNumber + ".";

          pm.SubmitPrint(sheet);
        }
      }
    }
    public void PrintStuff(Autodesk.Revit.UI.UIDocument uidoc, Document doc)
    {
      PrintManager pm = doc.PrintManager;
      // The orientation and paper size changes below are made to the in-session setting before
      // Apply.
      pm.PrintSetup.CurrentPrintSetting = pm.PrintSetup.InSession;
      pm.SelectNewPrintDriver("PDF995");
      pm.PrintToFile = true;

      foreach (ViewSheet sheet in new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).Cast<ViewSheet>())
      {
        if (sheet.SheetNumber[0].ToString() != "A")
        {
          // Dropping the last three characters forms the set name, for example 'M-101' gives 'M-'.
          // A number shorter than three characters makes Substring throw.
          String SheetSet = sheet.SheetNumber.Substring(0, sheet.SheetNumber.Length - 3);

          pm.PrintToFileName = @"DistFolder\Department_number.AsString()-" + SheetSet;
          PaperSizeSet availablepapersizes = pm.PaperSizes;

          pm.PrintSetup.CurrentPrintSetting.PrintParameters.PageOrientation = PageOrientationType.Portrait;
          // If no paper size is named exactly 'A3', the current paper size is kept.
          foreach (PaperSize availablepapersize in availablepapersizes)
          {
            if (availablepapersize.Name.ToString() == "A3")
            {
              pm.PrintSetup.CurrentPrintSetting.PrintParameters.PaperSize = availablepapersize;
              break;
            }
          }

          pm.Apply();
          pm.SubmitPrint(sheet);

        }
      }
    }
    public void SelectSheetsToPrint(Autodesk.Revit.UI.UIDocument uidoc, Document doc)
    {
      //Loop through selected sheets and add them to viewset
      
      ICollection<ElementId> selIds = uidoc.Selection.GetElementIds();
      FilteredElementCollector collector = new FilteredElementCollector(doc, selIds);
      ElementClassFilter familyInstanceFilter = new ElementClassFilter(typeof(ViewSheet));
      collector.WherePasses(familyInstanceFilter);
      List<Element> SelSheets = collector.ToElements() as List<Element>;
   
      ViewSet set = new ViewSet();
      foreach (Element item in SelSheets)
      {
        ViewSheet iSht = item as ViewSheet;
        set.Insert(iSht);
      }
      
      PrintManager printManager = doc.PrintManager;
      // Select makes printing use the ViewSheetSetting's view set instead of the current view.
      printManager.PrintRange = PrintRange.Select;
     
      ViewSheetSetting viewSheetSetting = printManager.ViewSheetSetting;

      //Assign the ViewSet to the ViewSheetSetting
      viewSheetSetting.CurrentViewSheetSet.Views = set;

      //If there are no sheets selected, return
      if (set.Size == 0)
      {
        TaskDialog.Show("Error", "No sheets selected");
        return;
      }

      using (Transaction tran = new Transaction(doc, "Create ViewSet"))
      {
        tran.Start();
        string VSN = string.Empty;
        FormTools.CollectDataInput("ViewSet Name", "RTI_ViewSet", out VSN);
        //Save Current ViewSheetSet with a new name. Use unique names, the name can't be edited after set has been saved.
        try
        {
          // SaveAs throws InvalidOperationException for a name already in use. The transaction is
          // then rolled back and nothing is saved.
          viewSheetSetting.SaveAs(VSN);
        }
        catch (Autodesk.Revit.Exceptions.InvalidOperationException)
        {
          Autodesk.Revit.UI.TaskDialog.Show("Error", VSN + " is already in use");
          tran.RollBack();
          return;
        }
        tran.Commit();
      }

      TaskDialog.Show("ViewSet", set.Size + " sheets added to the Set and are ready to Print");
    }
  }
}
