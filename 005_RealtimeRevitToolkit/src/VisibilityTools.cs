using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;

namespace Realtime.Revit.Toolkit
{
   /// <summary>
   /// Visibility helpers for linked models, imported drawings, categories and reference planes,
   /// plus a check for whether an element is effectively hidden in a view.
   /// </summary>
   class VisibilityTools
   {
      /// <summary>
      /// Toggles all link instances in the active view inside one transaction. The hidden state of
      /// the first link decides what happens, and every call acts on the whole collection, not just
      /// the current link.
      /// </summary>
      public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
      {
         Document doc = commandData.Application.ActiveUIDocument.Document;

         FilteredElementCollector collector = new FilteredElementCollector(doc);
         // Filtering by both the link category and the RevitLinkInstance class keeps link types
         // out, so only placed instances are collected.
         ICollection<ElementId> collection = collector.OfCategory(BuiltInCategory.OST_RvtLinks).OfClass(typeof(RevitLinkInstance)).ToElementIds();

         using (Transaction t = new Transaction(doc, "LinkedFileVisibility"))
         {
            t.Start();

            foreach (var link in collection)
            {
               if (link != null)
               {
                  // A hidden link leads to unhiding everything. A visible link leads to hiding
                  // everything. Only the first link is examined, so all links end in the same
                  // state.
                  if (doc.GetElement(link).IsHidden(doc.ActiveView))
                  {
                     // Unhiding is only attempted when the element reports that it can be hidden
                     // in this view.
                     if (doc.GetElement(link).CanBeHidden(doc.ActiveView))
                     {
                        doc.ActiveView.UnhideElements(collection);
                     }
                  }
                  else
                  {
                     doc.ActiveView.HideElements(collection);
                  }
                  break;
               }
            }
            t.Commit();
         }

         return Result.Succeeded;
      }

      /// <summary>
      /// Determine or set Current View visibility of RevitLinkInstances
      /// </summary>
      /// <param name="uiapp">Incoming UIApplication</param>
      /// <param name="pblnTurnOn">If true then turn ON visibility else if false then turn OFF visibility</param>
      /// <param name="pintElements">Number of elements where visibility was modified</param>
      public static Result LinkVisCurrentView(UIApplication uiapp, bool pblnTurnOn, out int pintElements)
      {
         // This uses the active view of the active document, so it needs an open project with an
         // active view.
         Document doc = uiapp.ActiveUIDocument.Document;
         int intElements = 0;

         FilteredElementCollector collector = new FilteredElementCollector(doc);
         ICollection<ElementId> collection = collector.OfCategory(BuiltInCategory.OST_RvtLinks).OfClass(typeof(RevitLinkInstance)).ToElementIds();

         using (Transaction t = new Transaction(doc, "LinkedFileVisibility"))
         {
            t.Start();

            foreach (ElementId link in collection)
            {
               // Only links that can be hidden in the active view are counted. Each such link
               // triggers a Hide or Unhide call on the full collection.
               if (link != null && doc.GetElement(link).CanBeHidden(doc.ActiveView))
               {
                  if (pblnTurnOn)
                  {
                     doc.ActiveView.UnhideElements(collection);
                  }
                  else
                  {
                     doc.ActiveView.HideElements(collection);
                  }
                  // This counts links that passed the CanBeHidden check, not the number of
                  // distinct elements whose state changed. With no links it stays 0.
                  intElements = intElements + 1;
               }
            }
            t.Commit();
         }
         // The out value is assigned only after the transaction commits.
         pintElements = intElements;
         return Result.Succeeded;
      }

      /// <summary>
      /// Determine or set specific View visibility of RevitLinkInstances
      /// </summary>
      /// <param name="uiapp">Incoming UIApplication</param>
      /// <param name="view">The View to modify visibility</param>
      /// <param name="pblnTurnOn">If true then turn ON visibility else if false then turn OFF visibility</param>
      /// <param name="pintElements">Number of elements where visibility was modified</param>
      public static Result LinkVisibility(UIApplication uiapp, View view, bool pblnTurnOn, out int pintElements)
      {
         // The element ids come from the active document, while the changes go to the view that is
         // passed in. The view is assumed to belong to that same document.
         Document doc = uiapp.ActiveUIDocument.Document;
         int intElements = 0;

         FilteredElementCollector collector = new FilteredElementCollector(doc);
         ICollection<ElementId> collection = collector.OfCategory(BuiltInCategory.OST_RvtLinks).OfClass(typeof(RevitLinkInstance)).ToElementIds();

         // This opens its own transaction, so it must not be called while another transaction on
         // the document is already open.
         using (Transaction t = new Transaction(doc, "LinkVisibility"))
         {
            t.Start();

            foreach (ElementId link in collection)
            {
               if (link != null && doc.GetElement(link).CanBeHidden(view))
               {
                  if (pblnTurnOn)
                  {
                     view.UnhideElements(collection);
                  }
                  else
                  {
                     view.HideElements(collection);
                  }
                  intElements = intElements + 1;
               }
            }
            t.Commit();
         }
         pintElements = intElements;
         return Result.Succeeded;
      }

      /// <summary>
      /// Determine or set specific View visibility of RevitLinkInstances within an already started transaction
      /// </summary>
      /// <param name="uiapp">Incoming UIApplication</param>
      /// <param name="pTr">The running transaction</param>
      /// <param name="pView">The View to modify visibility</param>
      /// <param name="pblnVisible">If true then turn ON visibility else if false then turn OFF visibility</param>
      /// <param name="pintElements">Number of elements where visibility was modified</param>
      public static Result LinkVisibility(UIApplication uiapp, Transaction pTr, View pView, bool pblnVisible, out int pintElements)
      {
         // This does not start or commit a transaction. The caller must already have one running
         // on the document. pTr is not used in the body.
         Document doc = uiapp.ActiveUIDocument.Document;
         int intElements = 0;

         FilteredElementCollector collector = new FilteredElementCollector(doc);
         ICollection<ElementId> collection = collector.OfCategory(BuiltInCategory.OST_RvtLinks).OfClass(typeof(RevitLinkInstance)).ToElementIds();

         foreach (ElementId link in collection)
         {
            // The same counting rule applies as in the other overloads: one count per link that
            // can be hidden in pView.
            if (link != null && doc.GetElement(link).CanBeHidden(pView))
            {
               if (pblnVisible)
               {
                  pView.UnhideElements(collection);
               }
               else
               {
                  pView.HideElements(collection);
               }
               intElements = intElements + 1;
            }
         }
         pintElements = intElements;
         return Result.Succeeded;
      }

      /// <summary>
      /// Determine or set specific View visibility of ImportInstances within an already started transaction
      /// </summary>
      /// <param name="uiapp">Incoming UIApplication</param>
      /// <param name="pTr">The running transaction</param>
      /// <param name="pView">The View to modify visibility</param>
      /// <param name="pblnVisible">If true then turn ON visibility else if false then turn OFF visibility</param>
      /// <param name="pintElements">Number of elements where visibility was modified</param>
      public static Result ImportVisibility(UIApplication uiapp, Transaction pTr, View pView, bool pblnVisible, out int pintElements)
      {
         // This has the same contract as the in-transaction LinkVisibility, but it applies to
         // ImportInstance elements, which are collected by class only, without a category filter.
         Document doc = uiapp.ActiveUIDocument.Document;
         int intElements = 0;

         FilteredElementCollector collector = new FilteredElementCollector(doc);
         ICollection<ElementId> collection = collector.OfClass(typeof(ImportInstance)).ToElementIds();

         foreach (ElementId link in collection)
         {
            if (link != null && doc.GetElement(link).CanBeHidden(pView))
            {
               if (pblnVisible)
               {
                  pView.UnhideElements(collection);
               }
               else
               {
                  pView.HideElements(collection);
               }
               intElements = intElements + 1;
            }
         }
         pintElements = intElements;
         return Result.Succeeded;
      }

      /// <summary>
      /// Make visible all categories in the given view
      /// </summary>
      /// <param name="view">The View to show</param>
      public static void TurnOnAllGraphics(View view)
      {
         // iterate document categories.
         // visible and if the category can be hidden
         foreach (Category myCat in view.Document.Settings.Categories)
         {
            // Categories that do not allow visibility control in this view are skipped, so
            // set_Visible is only called where it is permitted. No transaction is started here, so
            // the caller must provide one.
            if (myCat.get_AllowsVisibilityControl(view))
            { 
               myCat.set_Visible(view, true); // enable the category
            }
         }
      }

      /// <summary>
      /// This acts on the active view and inherits the transaction requirement of
      /// TurnOnAllGraphics.
      /// </summary>
      public static void TurnOnAllGraphicsInActiveView(Document doc)
      {
         TurnOnAllGraphics(doc.ActiveView);
      }

      /// <summary>
      /// Errors from the API are shown to the user and then swallowed, so callers get no failure
      /// signal. A transaction must already be open.
      /// </summary>
      public static void CategoryVisibilityByView(Category pCat, View pView, bool pblnVisible)
      {
         try
         {
            if (pCat.get_AllowsVisibilityControl(pView))
            {
               pCat.set_Visible(pView, pblnVisible);
            }
         }
         catch (System.Exception e)
         {
            System.Windows.Forms.MessageBox.Show(e.Message);
         }
      }

      public static void CategoryVisibilityByView(Document pDoc, BuiltInCategory pCat, View pView, bool pblnVisible)
      {
         try
         {
            // The category is looked up by its built-in enum value. Any exception from the lookup
            // or the visibility call ends up in the message box below.
            Category myCat = pDoc.Settings.Categories.get_Item(pCat);
            if (myCat.get_AllowsVisibilityControl(pView))
            {
               myCat.set_Visible(pView, pblnVisible);
            }
         }
         catch (System.Exception e)
         {
            MessageBox.Show(e.Message);
         }
      }

      /// <summary>
      /// Hides or shows every reference plane in every view of the document inside one transaction.
      /// Returns Cancelled with both counts at 0 when the document has no reference planes.
      /// </summary>
      public static Result HideInViewsRefPlanes(Document pDoc, bool pblnVisible, out int pintElements, out int pintViews)
      {
         Result iRet = Result.Cancelled;
         int intViews = 0;
         int intElements = 0;

         FilteredElementCollector collector = new FilteredElementCollector(pDoc);
         ICollection<ElementId> issueMarkerCollection = collector.OfClass(typeof(ReferencePlane)).ToElementIds();
         // The element count is the number of reference planes found, whether or not any view
         // changed.
         intElements = issueMarkerCollection.Count();
         if (intElements > 0)
         {
            using (Transaction t = new Transaction(pDoc, "HideInViewsRefPlanes"))
            {
               t.Start();
               // Views that do not support hiding cause an ArgumentException. The catch sits
               // inside the loop, so such a view is skipped, and intViews counts only the views
               // that were processed.
               foreach (View view in new FilteredElementCollector(pDoc).OfClass(typeof(View)))
               {
                  try
                  {
                     if (pblnVisible)
                     {
                        view.UnhideElements(issueMarkerCollection);
                     }
                     else
                     {
                        view.HideElements(issueMarkerCollection);
                     }
                     intViews = intViews + 1;
                  }
                  catch (Autodesk.Revit.Exceptions.ArgumentException)
                  {
                     // This exception occurs if you set an Element to be unhideable
                     // but then you never unhide it.  Time passes, and then you run
                     // this command, in which case you're trying to unhide an Element
                     // that was never hidden in the first place, and everything crashes.
                  }
               }
               // The commit keeps the changes made to views, and the result is reported as
               // Succeeded even if some views were skipped.
               t.Commit();
               iRet = Result.Succeeded;
            }
         }
         pintViews = intViews;
         pintElements = intElements;
         return iRet;
      }

      /// <summary>
      /// Walks the link instances and the walls in each linked document, but it reads nothing from
      /// them and changes nothing. It always returns Succeeded.
      /// </summary>
      public static Result ShowLinkElementVisibility(UIApplication uiapp)
      {
         Autodesk.Revit.UI.UIDocument uidoc = uiapp.ActiveUIDocument;
         Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;

         FilteredElementCollector collectorSrc = new FilteredElementCollector(uidoc.Document);
         foreach (Element elem in collectorSrc.OfCategory(BuiltInCategory.OST_RvtLinks))
         {
            RevitLinkInstance linkInstance = elem as RevitLinkInstance;
         }

         // app.Documents includes the host document, so the IsLinked test limits the walk to
         // linked documents.
         foreach (Document linkDoc in app.Documents)
         {
            if (linkDoc.IsLinked)
            {
               FilteredElementCollector collectorLink = new FilteredElementCollector(linkDoc);
               foreach (Wall wall in collectorLink.OfClass(typeof(Wall)))
               {
               }
            }
         }
         return Result.Succeeded;
      }

      /// <summary>
      /// An element counts as hidden when any of these holds: the view crop box excludes it, less
      /// than a quarter of its box area falls inside the crop box, it is hidden directly, or it or
      /// one of its parent categories is turned off.
      /// </summary>
      bool IsElementHiddenInView(Element e, View pView)
      {
         bool isHidden;
         if (pView.CropBoxActive == true && e.get_BoundingBox(pView) != null)
         {
            BoundingBoxXYZ voc = pView.CropBox;
            // Only an element with a bounding box in this view gets here. The comparison takes
            // place in crop-box coordinates.
            BoundingBoxXYZ boc = e.get_BoundingBox(pView);
            // The inverse transform brings model points into the crop box's own coordinate system,
            // where its Min and Max are expressed.
            Transform trf = pView.CropBox.Transform.Inverse;

            boc.Max = trf.OfPoint(boc.Max);
            boc.Min = trf.OfPoint(boc.Min);

            if (boc.Min.X > boc.Max.X) // swap X so that Min is below Max
            {
               XYZ crazyTemp= boc.Min;
               // Z is dropped to 0 because only the X/Y extent in the crop plane is compared.
               boc.Min = new XYZ(boc.Max.X, boc.Min.Y, 0);
               boc.Max = new XYZ(crazyTemp.X, boc.Max.Y, 0);
            }

            if (boc.Min.Y > boc.Max.Y) // swap Y as well
            {
               XYZ crazyTemp = boc.Min;
               boc.Min = new XYZ(boc.Min.X, boc.Max.Y, 0);
               boc.Max = new XYZ(boc.Max.X, crazyTemp.Y, 0);
            }

            // Check if BoundingBox is visible at all
            if (boc.Min.X > voc.Max.X ||
                 boc.Max.X < voc.Min.X ||
                 boc.Min.Y > voc.Max.Y ||
                 boc.Max.Y < voc.Min.Y)
            {
               // Here the box lies entirely outside the crop box on at least one axis.
               return true; // entirely outside the crop box
            }

            // Calculate overlap box - clipping overlapping box for crop box outside of view port
            BoundingBoxXYZ bocNew = new BoundingBoxXYZ();
            // The box is clipped to the crop box on each side to get the visible part.
            double x = 0;
            double y = 0;

            // MAX 
            x = boc.Max.X;
            if (boc.Max.X > voc.Max.X)
            {
               x = voc.Max.X;
            }
            y = boc.Max.Y;
            if (boc.Max.Y > voc.Max.Y)
            {
               y = voc.Max.Y;
            }

            bocNew.Max = new XYZ(x, y, 0);

            // MIN
            x = boc.Min.X;
            if (boc.Min.X < voc.Min.X)
            {
               x = voc.Min.X;
            }
            y = boc.Min.Y;
            if (boc.Min.Y < voc.Min.Y)
            {
               y = voc.Min.Y;
            }

            bocNew.Min = new XYZ(x, y, 0);

            // Compare visible area against total BoundingBox area.
            double dTotalArea = (boc.Max.X - boc.Min.X) * (boc.Max.Y - boc.Min.Y);
            if (((bocNew.Max.X - bocNew.Min.X) * (bocNew.Max.Y - bocNew.Min.Y) / dTotalArea) < 0.25)
            {
               return true;  // if its only a small portion showing, then don't show it either (0.25 is semi-arbitrary 'least amount seen' standard)
            }
         }

         // Only elements not already ruled out by cropping reach the direct hidden test.
         isHidden = e.IsHidden(pView);

         // check category
         if (isHidden == false)
         {
            // The loop climbs to parent categories, so a hidden parent category also hides the
            // subcategories below it. It stops at the first category found hidden.
            for (Category myCat = e.Category; myCat != null && isHidden == false; myCat = myCat.Parent)
            {
               isHidden = !myCat.get_Visible(pView);
            }
         }
         return isHidden;
      }
   }
}
