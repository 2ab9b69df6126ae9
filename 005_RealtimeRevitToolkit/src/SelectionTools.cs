#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Reflection;
using Realtime.Common.Toolkit;
using Realtime.Common.Forms;
using System.Windows.Forms;
using System.Xml.Linq;
using SimpleLogger;
using View = Autodesk.Revit.DB.View;

#endregion

namespace Realtime.Revit.Toolkit
{
  class SelectionTools
  {
    #region Element Selection

    private class JtElementsOfClassSelectionFilter<T> : ISelectionFilter
      where T : Element
    {
      public bool AllowElement(
        Element e)
      {
        return e is T;
      }

      public bool AllowReference(
        Reference r,
        XYZ p)
      {
        return true;
      }
    }


    public void ReferenceViews(Document pDoc)
    {
      View activeView = pDoc.ActiveView;
      FilteredElementCollector templates = new FilteredElementCollector(pDoc);
      templates.OfCategory(BuiltInCategory.OST_Viewers);
      Element currView = null;
      foreach (Element e in templates)
      {
        // Matches the viewer element to the active view by name. If names repeat, the last match
        // wins. If nothing matches, the method shows no dialog at all.
        if (e.Name == activeView.Name)
          currView = e;
      }

      if (currView != null)
      {
        DateTime startTime = DateTime.Now;
        // Passes only views whose name compares greater than the empty string, meaning any view
        // with a non-empty name. It narrows the collector before the class filter is applied.
        ElementParameterFilter templateParamFilter = new ElementParameterFilter(new FilterStringRule(new ParameterValueProvider(new ElementId(BuiltInParameter.VIEW_NAME)), new FilterStringGreater(), string.Empty, false));
        FilteredElementCollector templateFilterCollector = new FilteredElementCollector(pDoc).WherePasses(templateParamFilter);
        templateFilterCollector.OfClass(typeof(View));
        StringBuilder sbTestResults = new StringBuilder();
        foreach (View v in templateFilterCollector)
        {
          // Compares by integer id to leave out the active view. Sheets and panel schedules are
          // also skipped before any per-view collector is built.
          if (v.Id.IntegerValue != activeView.Id.IntegerValue && !v.IsTemplate && v.ViewType != ViewType.DrawingSheet && v.ViewType != ViewType.PanelSchedule)
          {
            // A collector scoped to a view throws for views that cannot host one. The empty catch
            // skips such a view so one failure does not stop the scan.
            try
            {
              //currView is the currently selected element
              if (new FilteredElementCollector(pDoc, v.Id).ToElementIds().Contains(currView.Id))
              {
                sbTestResults.AppendLine("View: " + v.Name);
              }
            }
            catch
            {
            }
          }
        }
        TaskDialog.Show("Test", "Time Elapsed: " + (DateTime.Now - startTime) + "\n" + sbTestResults.ToString());
      }
    }


    /// <summary>
    /// Gathers all elements in the Revit document that are not element types, are view independent,
    /// have a category and have geometry.
    /// </summary>
    /// <param name="pDoc"></param>
    /// <returns></returns>
    public static IEnumerable<Element> GetAllModelElements_Jeremy(Document pDoc)
    {
      // It is required to have a geometry element options for each
      // element's geometry to be properly populated
      var opt = new Options(); 

      // Deferred query. An element is kept only when it has a category and returns geometry for
      // default options.
      return new FilteredElementCollector(pDoc)
        .WhereElementIsNotElementType()
        .WhereElementIsViewIndependent()
        .Where(e =>
          e.Category != null
          && e.get_Geometry(opt) != null);
    }


    /// <summary>
    /// Collects model elements by whether they are geometrical elements 
    /// which have a non-null category name, and have a valid geometry instance,
    /// excluding a number of annotation-like and sub-element categories.
    /// <see cref="GetAllModelElements_Jeremy"/>
    /// </summary>
    /// <param name="pDoc">current revit Document</param>
    /// <returns></returns>
    public static IEnumerable<Element> GetAllModelElements(Document pDoc)
    {
      // It is required to have a geometry element options for each
      // element's geometry to be properly populated
      var opt = new Options(); 

      // The exclusions are case-sensitive substring tests on category display names. They depend
      // on the language of those names, and each word drops every category whose name contains it.
      return new FilteredElementCollector(pDoc)
        .WhereElementIsNotElementType()
        .WhereElementIsViewIndependent()
        .Where(e =>
          e.Category != null
          && e.get_Geometry(opt) != null
          && !e.Category.Name.Contains("Analytic")
          && !e.Category.Name.Contains("Legend")
          && !e.Category.Name.Contains("Camera")
          && !e.Category.Name.Contains("Line")
          && !e.Category.Name.Contains("Room")
          && !e.Category.Name.Contains("Grid")
          && !e.Category.Name.Contains("Scope")
          && !e.Category.Name.Contains("Group")
          && !e.Category.Name.Contains("Sweep")
          && !e.Category.Name.Contains("Opening")
          && !e.Category.Name.Contains("Curtain Wall Mullion")
          && !e.Category.Name.Contains("Curtain Panel")
          && !e.Category.Name.Contains("System")
          && !e.Category.Name.Contains("Runs")
          && !e.Category.Name.Contains("Baluster"));
    }

    /// <summary>
    /// Counts the model lines in the active view
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static int GetModelLinesInView(Document doc)
    {
      ElementId activeViewId = doc.ActiveView.Id;

      // A collector scoped to the view returns only elements visible in the active view.
      FilteredElementCollector collector = new FilteredElementCollector(doc, activeViewId);

      collector.WherePasses(new ElementClassFilter(typeof(CurveElement)));

      int modelLineCount = 0;

      foreach (Element e in collector)
      {
        // The class filter also returns other curve elements, so only model lines are counted
        // here.
        if (e is ModelLine)
        {
          modelLineCount++;
        }
      }
      return modelLineCount;
    }

    /// <summary>
    /// Emulates GetFamilyByTypeId and GetFamilyById by taking a parameter name and a parameter value and
    /// returns elements whose parameter values match
    /// </summary>
    /// <param name="pDoc">current revit Document</param>
    /// <param name="pstrParameterName">shared parameter name</param>
    /// <param name="pstrParameterValue">parameter name value so search</param>
    /// <param name="pintTotalModelElementsFound">summary of Revit Elements</param>
    /// <param name="pintTotalModelElementsInGroups">Summary of Revit Elements that are in groups</param>
    /// <returns></returns>
    public static IList<ElementId> GetElementsByParameter(Document pDoc, string pstrParameterName,
      string pstrParameterValue, out int pintTotalModelElementsFound, out int pintTotalModelElementsInGroups)
    {
      int intTotalModelElementsFound = 0; //keep a count of how many elements we are searching through
      int intTotalModelElementsInGroups = 0; //keep track of how many elements we skip due to being in a group
      int intCurrentRevitId = 0; //Keep the current element so that if you get an exception, you have it for reference
      DateTime OLE_TIME_ZERO1 = DateTime.Now;

      //create list to be returned
      IList<ElementId> elementids = new List<ElementId>();
      try
      {
        IEnumerable<Element> ModelElements = GetAllModelElements(pDoc);


        #region Progress Form

        // ModelElements is a deferred query. Counting it here runs the collector and the geometry
        // test once, and the loop below runs them all again.
        int intOverallProgressMax = 0;
        foreach (Element revitElement in ModelElements)
        {
          intOverallProgressMax += 1;
        }

        #region Progress Form Text Controls
        string strElementText = "Element";
        // The unit is pluralised only above one element. For example, with a maximum of 5 the top
        // label reads "{0} of 5 Elements Complete", and {0} is filled in by the form.
        string strOverallBarMaxNumberUnit = (intOverallProgressMax <= 1) ? strElementText : StringTools.PluralString(strElementText);

        string strOverallBarTopLabelText = "{0} of " + intOverallProgressMax.ToString() + " " + strOverallBarMaxNumberUnit + " Complete";
        string strOverallBarLabelText = "Overall Process: ";



        // The local bar always has a maximum of 1. It is reset and then incremented once for every
        // element.
        int intLocalBarMax = 1;
        string strLocalBarMaxNumberUnit = (intLocalBarMax <= 1) ? strElementText : StringTools.PluralString(strElementText);
        string strLocalBarTopLabelText = "{0} of " + intLocalBarMax.ToString() + " " + strLocalBarMaxNumberUnit;
        string strLocalBarLabelText = "Current Task: ";

        #endregion

        using (ProgressFormMulti frmProgressMulti = new ProgressFormMulti(strOverallBarLabelText, strOverallBarTopLabelText, intOverallProgressMax, strLocalBarLabelText, strLocalBarTopLabelText, intLocalBarMax))
        {
          frmProgressMulti.Text = strOverallBarLabelText;
          // Pumps pending window messages once before the loop so the form can draw and react to
          // its Cancel button.
          Application.DoEvents(); //so that the Cancel button can actually do something 

          foreach (Element revitElement in ModelElements)
          {
            //check for abort flag
            if (frmProgressMulti.GetAbortFlag())
            {
              break;
            }

            #endregion


            //update local ticker
            frmProgressMulti.ResetCurrent(strLocalBarLabelText);



            // Stored before any call that can throw, so the catch message can name the element
            // that failed.
            intCurrentRevitId = revitElement.Id.IntegerValue;

            //get total elements
            intTotalModelElementsFound++;

            // Elements inside a group are counted but are never tested against the parameter
            // value.
            if (GroupTools.IsInGroup(pDoc, revitElement)) //if is in group
            {
              intTotalModelElementsInGroups++; //count the number of elements that are in a group
            }
            else
            {
              if (revitElement != null)
              {
                //get param value based on param name
                Parameter elementParam = ParameterTools.GetParameter(revitElement, pstrParameterName);


                //match param value
                if (elementParam != null)
                {
                  //see if this is what we want and then other tests
                  if ((elementParam.AsString() == pstrParameterValue) && (!elementids.Contains(revitElement.Id)))
                  {
                    elementids.Add(revitElement.Id);
                  }
                }

              }
            }
            //update global ticker
            frmProgressMulti.IncrementCurrent(strLocalBarLabelText);
            frmProgressMulti.IncrementOverall(strOverallBarLabelText);
          }         
          frmProgressMulti.Close();
        }
      }
      catch (Exception ex)
      {
        // After an exception, the ids collected up to that point are still returned and the counts
        // are still set.
        String MethodInfo = "Element.Id = [" + intCurrentRevitId.ToString() + "]";

        MessageBox.Show(UtilityLibrary.ErrorMessage(ex,
            MethodBase.GetCurrentMethod().Name.ToString(),
                MethodInfo), "Error");
      }
      // The out values are assigned after the try block, so they are set on every path, including
      // errors and aborts.
      pintTotalModelElementsFound = intTotalModelElementsFound;
      pintTotalModelElementsInGroups = intTotalModelElementsInGroups;
      return elementids;
    }

    /// <summary>
    /// Allows user to select an element
    /// </summary>
    /// <param name="selection">Database of current open revit project</param>
    /// <returns>selected element (also referred to as reference)</returns>
    public static Reference SelElement(Selection selection)
    {
      Reference r = selection.PickObject(ObjectType.Element, "Please select an element");
      return r;
    }

    /// <summary>
    /// Quickly activates the view from the list of selected ids passed in
    /// </summary>
    /// <param name="uiapp">Given UI instance of open project.</param>
    /// <param name="pIds">Ids of requested Revit elements.</param>
    /// <returns>bool describing if process completed</returns>
    public static bool ShowSelectedElementsx(UIApplication uiapp, IList<ElementId> pIds)
    {
      Document pDoc = uiapp.ActiveUIDocument.Document;
      bool blnStatus = true;


      using (TransactionGroup transGroup = new TransactionGroup(pDoc, "ShowSelectedElements_Group"))
      {
        // If the group fails to start, nothing is created and the method returns true.
        if (transGroup.Start() == TransactionStatus.Started)
        {
          //use a temp view, then apply the category settings to the isolate view

          Autodesk.Revit.DB.View3D v3dCtrlTemp = ViewTools.CreateView3D(uiapp, "rt_DeleteMe_Temp", false);
          // The temporary view is opened before the result views are made, and it is deleted by
          // name once the transaction has committed.
          ViewTools.SetView3D(uiapp, v3dCtrlTemp, true);

          Autodesk.Revit.DB.View3D v3dCtrl = ViewTools.CreateView3D(uiapp, "rt_FoundElements_Isolate", true);

          ElementId id = v3dCtrl.Id;
          if (id != null)
          {
            Element element = pDoc.GetElement(id);
            // blnStatus is overwritten by each call, so only the result for the last view is
            // returned.
            blnStatus = ParameterTools.PutViewParameters(pDoc, element, "rt_ViewGroup", "rt_FoundElements");
          }


          ViewTools.SetView3D(uiapp, v3dCtrl, true);
          // The view is fetched again by name. FirstOrDefault takes the first match if names
          // repeat and gives null if none exists.
          View oView1 = new FilteredElementCollector(pDoc).OfClass(typeof(View)).Cast<View>().Where(e => e.Name == "rt_FoundElements_Isolate").FirstOrDefault();


          // create a new view
          Autodesk.Revit.DB.View3D v3dColor = ViewTools.CreateView3D(uiapp, "rt_FoundElements_Colour", true);
          id = v3dColor.Id;
          if (id != null)
          {
            Element element = pDoc.GetElement(id);
            blnStatus = ParameterTools.PutViewParameters(pDoc, element, "rt_ViewGroup", "rt_FoundElements");
          }

          ViewTools.SetView3D(uiapp, v3dColor, true);

          View oView2 = new FilteredElementCollector(pDoc).OfClass(typeof(View)).Cast<View>().Where(e => e.Name == "rt_FoundElements_Colour").FirstOrDefault();

          Autodesk.Revit.DB.View3D v3dColorIsolate = ViewTools.CreateView3D(uiapp, "rt_FoundElements_IsolateColour", true);
          id = v3dColorIsolate.Id;
          if (id != null)
          {
            Element element = pDoc.GetElement(id);
            blnStatus = ParameterTools.PutViewParameters(pDoc, element, "rt_ViewGroup", "rt_FoundElements");
          }

          ViewTools.SetView3D(uiapp, v3dColorIsolate, true);

          View oView3 = new FilteredElementCollector(pDoc).OfClass(typeof(View)).Cast<View>().Where(e => e.Name == "rt_FoundElements_IsolateColour").FirstOrDefault();







          // create a colour for the isolation
          OverrideGraphicSettings nTestColour = new OverrideGraphicSettings();
          Color pColourEdge = new Color(255, 0, 0);
          Color pColourSurf = new Color(0, 255, 0);

          nTestColour.SetProjectionLineColor(pColourEdge);
          nTestColour.SetProjectionLineWeight(8);
          // Uses the first fill pattern whose name contains "Solid". First throws if there is
          // none, which aborts the rest of the method.
          Element element1 = new FilteredElementCollector(pDoc).OfClass(typeof(FillPatternElement)).Where(q => q.Name.Contains("Solid")).First();
          //select fill
          nTestColour.SetProjectionFillPatternId(element1.Id);
          nTestColour.SetProjectionFillColor(pColourSurf);

          //isolate the elements for the view
          OverrideGraphicSettings nIsolatePreviousOverrides = new OverrideGraphicSettings();


          using (Transaction TransSetGrid = new Transaction(pDoc, MethodBase.GetCurrentMethod().Name.ToString()))
          {
            TransSetGrid.Start();

            // This isolation stays temporary. Only the third view has its isolation made
            // permanent.
            oView1.IsolateElementsTemporary(pIds);

            #region operations on view2

            foreach (var pId in pIds)
            {
              //apply colour to the colour view
              oView2.SetElementOverrides(pId, nTestColour);
            }


            int intOperationCount = 0;

            //apply the visibility of the other categories
            VisibilityTools.LinkVisibility(uiapp, TransSetGrid, oView2, false, out intOperationCount);
            // Grids are hidden in the colour view, along with links and imports.
            VisibilityTools.CategoryVisibilityByView(pDoc.Settings.Categories.get_Item(BuiltInCategory.OST_GridChains), oView2, false);
            VisibilityTools.ImportVisibility(uiapp, TransSetGrid, oView2, false, out intOperationCount);

            oView2.DisplayStyle = DisplayStyle.Wireframe;
            #endregion

            #region operations on view3
            //isolate and colour in view 3
            oView3.IsolateElementsTemporary(pIds);
            foreach (ElementId pId in pIds)
            {
              oView3.SetElementOverrides(pId, nTestColour);
            }

            // Makes the temporary isolation and its hiding permanent in this view, so it persists
            // after the temporary display mode is reset.
            oView3.ConvertTemporaryHideIsolateToPermanent();
            #endregion


            TransSetGrid.Commit();
          }

          //Delete the view
          ViewTools.DeleteView3D(pDoc, "rt_DeleteMe_Temp");

          // Merges the view creation, the overrides and the deletion into a single undo step.
          transGroup.Assimilate();
        }
      }
      return blnStatus;
    }

    /// <summary>
    /// Quickly activates the view from the selected id passed in
    /// </summary>
    /// <param name="uiapp"></param>
    /// <param name="pId"></param>
    /// <returns></returns>
    public static bool ShowSelectedElement(UIApplication uiapp, ElementId pId)
    {
      Autodesk.Revit.DB.Document pDoc = uiapp.ActiveUIDocument.Document;
      UIDocument uiDoc = uiapp.ActiveUIDocument;
      bool blnStatus = true;

      using (TransactionGroup transGroup = new TransactionGroup(pDoc, "ShowSelectedElement_Group"))
      {
        if (transGroup.Start() == TransactionStatus.Started)
        {

          //create a colour
          OverrideGraphicSettings nTestColour = new OverrideGraphicSettings();
          Color pColourEdge = new Color(255, 0, 0);
          Color pColourSurf = new Color(0, 255, 0);

          nTestColour.SetProjectionLineColor(pColourEdge);
          nTestColour.SetProjectionLineWeight(8);
          Element element1 = new FilteredElementCollector(pDoc).OfClass(typeof(FillPatternElement)).Where(q => q.Name.Contains("Solid")).First();
          //select fill
          nTestColour.SetProjectionFillPatternId(element1.Id);
          nTestColour.SetProjectionFillColor(pColourSurf);

          //isolate the elements for the view
          OverrideGraphicSettings nIsolatePreviousOverrides = new OverrideGraphicSettings();


          using (Transaction TransSetIsolate1 = new Transaction(pDoc, MethodBase.GetCurrentMethod().Name.ToString()))
          {
            TransSetIsolate1.Start();

            //isolate the element
            uiDoc.ActiveView.IsolateElementTemporary(pId);
            // The override is applied to whatever view is active, after isolating the element in
            // that same view.
            uiDoc.ActiveView.SetElementOverrides(pId, nTestColour);

            TransSetIsolate1.Commit();
          }


          // Merges the isolate and the colour change into a single undo step.
          transGroup.Assimilate();
        }
      }
      return blnStatus;
    }

    /// <summary>
    /// Quickly isolates the selection in the view from the list of selected ids passed in
    /// </summary>
    /// <param name="uiapp">Given UI instance of open project.</param>
    /// <param name="pIds">Ids of requested Revit elements.</param>
    /// <param name="pColourEdge">Given desired color of element.</param>
    /// <param name="pColourSurface">Given desired color of element.</param>
    /// <returns>bool describing if process completed</returns>
    public static bool ShowSelectedElements(UIApplication uiapp, IList<ElementId> pIds, Color pColourEdge, Color pColourSurface)
    {
      Autodesk.Revit.DB.Document pDoc = uiapp.ActiveUIDocument.Document;
      bool blnStatus = true;


      using (TransactionGroup transGroup = new TransactionGroup(pDoc, "ShowSelectedElements_Group"))
      {
        if (transGroup.Start() == TransactionStatus.Started)
        {
          //use a temp view, then apply the category settings to the isolate view

          Autodesk.Revit.DB.View3D v3dCtrlTemp = ViewTools.CreateView3D(uiapp, "rt_DeleteMe_Temp", false); //create a temp view                                                                                            
          ViewTools.SetView3D(uiapp, v3dCtrlTemp, true); //apply open the view


          Autodesk.Revit.DB.View3D v3dCtrl = ViewTools.CreateView3D(uiapp, "rt_FoundElements_Isolate", true); //create a new view

          ElementId id = v3dCtrl.Id;
          if (id != null)
          {
            Element element = pDoc.GetElement(id);
            blnStatus = ParameterTools.PutViewParameters(pDoc, element, "rt_ViewGroup", "rt_FoundElements");
          }

          ViewTools.SetView3D(uiapp, v3dCtrl, true); // apply open the view

          // The view is fetched again by name. FirstOrDefault takes the first match if names
          // repeat and gives null if none exists.
          View element2 = new FilteredElementCollector(pDoc).OfClass(typeof(View)).Cast<View>().Where(q => q.Name == "rt_FoundElements_Isolate").FirstOrDefault();


          //create the colour view
          Autodesk.Revit.DB.View3D v3dColor = ViewTools.CreateView3D(uiapp, "rt_FoundElements_Colour", true);
          id = v3dColor.Id;
          if (id != null)
          {
            Element element = pDoc.GetElement(id);
            blnStatus = ParameterTools.PutViewParameters(pDoc, element, "rt_ViewGroup", "rt_FoundElements");
          }

          ViewTools.SetView3D(uiapp, v3dColor, true);

          View element3 = new FilteredElementCollector(pDoc).OfClass(typeof(View)).Cast<View>().Where(q => q.Name == "rt_FoundElements_Colour").FirstOrDefault();

          Autodesk.Revit.DB.View3D v3dColorIsolate = ViewTools.CreateView3D(uiapp, "rt_FoundElements_IsolateColour", true);
          id = v3dColorIsolate.Id;
          if (id != null)
          {
            Element element = pDoc.GetElement(id);
            blnStatus = ParameterTools.PutViewParameters(pDoc, element, "rt_ViewGroup", "rt_FoundElements");
          }

          ViewTools.SetView3D(uiapp, v3dColorIsolate, true);

          View element4 = new FilteredElementCollector(pDoc).OfClass(typeof(View)).Cast<View>().Where(q => q.Name == "rt_FoundElements_IsolateColour").FirstOrDefault();





          //create a colour for the isolation
          OverrideGraphicSettings nTestColour = new OverrideGraphicSettings();

          nTestColour.SetProjectionLineColor(pColourEdge);
          nTestColour.SetProjectionLineWeight(8);
          // Uses the first fill pattern whose name contains "Solid". First throws if there is
          // none.
          Element element1 = new FilteredElementCollector(pDoc).OfClass(typeof(FillPatternElement)).Where(q => q.Name.Contains("Solid")).First();
          //select fill
          nTestColour.SetProjectionFillPatternId(element1.Id);
          nTestColour.SetProjectionFillColor(pColourSurface);

          //isolate the elements for the view
          OverrideGraphicSettings nIsolatePreviousOverrides = new OverrideGraphicSettings();


          using (Transaction trans = new Transaction(pDoc, MethodBase.GetCurrentMethod().Name.ToString()))
          {
            trans.Start();

            // The isolation in this view stays temporary, unlike the one in element4.
            element2.IsolateElementsTemporary(pIds);

            #region operations on view3
            foreach (var pId in pIds)
            {
              //apply colour to the colour view
              element3.SetElementOverrides(pId, nTestColour);
            }


            int intPreviousOveridesCount = 0;

            //apply the visibility of the other categories
            VisibilityTools.LinkVisibility(uiapp, trans, element3, false, out intPreviousOveridesCount);
            // Grids are hidden in the colour view, along with links and imports.
            VisibilityTools.CategoryVisibilityByView(pDoc.Settings.Categories.get_Item(BuiltInCategory.OST_GridChains), element3, false);
            VisibilityTools.ImportVisibility(uiapp, trans, element3, false, out intPreviousOveridesCount);
            element3.DisplayStyle = DisplayStyle.Wireframe;

            #endregion

            #region operations on view4

            element4.IsolateElementsTemporary(pIds);
            foreach (ElementId pId in pIds)
            {
              element4.SetElementOverrides(pId, nTestColour);
            }

            // Makes the temporary isolation permanent for this view.
            element4.ConvertTemporaryHideIsolateToPermanent();
            #endregion



            trans.Commit();
          }

          //Delete the view
          ViewTools.DeleteView3D(pDoc, "rt_DeleteMe_Temp");

          // Merges all of the steps into a single undo step.
          transGroup.Assimilate();
        }

      }



      return blnStatus;
    }


    public static ElementId GetElementIdFromString(string pstrId)
    {
      ElementId id = ElementId.InvalidElementId;

      try
      {
        // int.Parse throws on null, on non-numeric text and on values outside the int range. Each
        // case is logged and yields InvalidElementId.
        int intID = int.Parse(pstrId);

        return new ElementId(intID);
      }
      catch (Exception ex)
      {
        SimpleLog.Log(ex);
      }

      return id;
    }



    private FilteredElementCollector GetStructuralElements(Document pDoc)
    {
      BuiltInCategory[] structuralCategories = new BuiltInCategory[]
      {
        BuiltInCategory.OST_StructuralColumns,
        BuiltInCategory.OST_StructuralFraming,
        BuiltInCategory.OST_StructuralFoundation,
        BuiltInCategory.OST_Floors,
        BuiltInCategory.OST_Ramps
      };

      IList<ElementFilter> elementFilters = new List<ElementFilter>(structuralCategories.Length);
      foreach (var item in structuralCategories)
      {
        elementFilters.Add(new ElementCategoryFilter(item));
      }

      LogicalOrFilter CategoryFilters = new LogicalOrFilter(elementFilters);
      // Accepts only concrete or "other" structural material, and only for family instances in the
      // listed categories.
      LogicalOrFilter StructuralMaterialTypeFilters = new LogicalOrFilter(new List<ElementFilter>(2) { new StructuralMaterialTypeFilter(StructuralMaterialType.Concrete), new StructuralMaterialTypeFilter(StructuralMaterialType.Other) });

      LogicalAndFilter StructuralFilters = new LogicalAndFilter(new List<ElementFilter>(3) { new ElementClassFilter(typeof(Autodesk.Revit.DB.FamilyInstance)), StructuralMaterialTypeFilters, CategoryFilters });

      List<ElementFilter> ModelElementFilterItems = new List<ElementFilter>(6);
      ModelElementFilterItems.Add(new ElementClassFilter(typeof(Wall)));
      ModelElementFilterItems.Add(new ElementClassFilter(typeof(Floor)));
      // Walls and floors pass by class alone. Structural family instances must pass the class,
      // material and category tests together.
      ModelElementFilterItems.Add(StructuralFilters);

      LogicalOrFilter ModelElementFilters = new LogicalOrFilter(ModelElementFilterItems);

      FilteredElementCollector collector = new FilteredElementCollector(pDoc).WhereElementIsNotElementType().WherePasses(ModelElementFilters);

      return collector;
    }


    /// <summary>
    /// Filters structural framing instances whose reference level id is greater than the given level's id.
    /// </summary>
    /// <param name="pDoc"></param>
    /// <param name="pLevel"></param>
    /// <param name="pdblWallBaseOffset"></param>
    /// <param name="pblnOperator"></param>
    public static void GetWallsByBaseOffset(Document pDoc, Level pLevel, double pdblWallBaseOffset, bool pblnOperator)
    {
      var collector = new FilteredElementCollector(pDoc);

      collector.OfCategory(BuiltInCategory.OST_StructuralFraming)
        .OfClass(typeof(FamilyInstance));
      var p = new ParameterValueProvider(new ElementId(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM));
      var r = new FilterNumericGreater();
      var v = pLevel.Id;
      // Compares reference level id values numerically against the given level's id, not level
      // elevations.
      var f = new FilterElementIdRule(p, r, v);
      var filter = new ElementParameterFilter(f);

      collector.WherePasses(filter);
    }


    public XElement findNearbyWalls(Document pDoc, IEnumerable<Wall> walls)
    {
      XElement wallElement = new XElement("Walls", new XAttribute("Name", "Walls"));
      try
      {
        foreach (Wall wall in walls)
        {
          XElement wallByName = new XElement("Wall", new XAttribute("Name", wall.Name));

          XElement wallStart = new XElement("Start", new XAttribute("Name", "Start"));
          // The cast assumes the wall has a location curve. If that or the height lookup fails,
          // the catch appends an Error element, and the walls already written are kept.
          XYZ wallLevelPoint = (wall.Location as LocationCurve).Curve.GetEndPoint(0);
          // The unconnected height sets how far the search cylinder is extruded upward from the
          // endpoint.
          double wallHeight = wall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble();
          //get all the walls within a radius of 10 at the wall location: 
          FilteredElementCollector nearbyWallsStart = nearbyWallsFilter(pDoc, wallLevelPoint, wallHeight, 10);
          // Excluding acts on this collector, so the wall itself is dropped from its own results.
          nearbyWallsStart.Excluding(new List<ElementId>() { wall.Id });
          IEnumerable<Autodesk.Revit.DB.Wall> nearByWallsStart = nearbyWallsStart.OfType<Autodesk.Revit.DB.Wall>();
          // Count enumerates the collector, and the loop enumerates it again, so the intersection
          // test runs twice.
          XElement nearByWallStartArray = new XElement("near_by_walls", new XAttribute("Count", nearByWallsStart.Count().ToString()));
          foreach (Autodesk.Revit.DB.Wall currentWall in nearByWallsStart)
          {
            nearByWallStartArray.Add(new XElement("near_by_wall", new XAttribute("Name", currentWall.Name)));
          }
          wallStart.Add(nearByWallStartArray);
          wallByName.Add(wallStart);



          // The variable is reused for the End node, which holds the walls near endpoint 1.
          wallStart = new XElement("End", new XAttribute("Name", "End"));
          wallLevelPoint = (wall.Location as LocationCurve).Curve.GetEndPoint(1);
          // The radius of 10 is in Revit internal length units, which are feet.
          FilteredElementCollector nearbyWallsEnd = nearbyWallsFilter(pDoc, wallLevelPoint, wallHeight, 10);
          nearbyWallsEnd.Excluding(new List<ElementId>() { wall.Id });
          IEnumerable<Autodesk.Revit.DB.Wall> nearByWallsEnd = nearbyWallsEnd.OfType<Autodesk.Revit.DB.Wall>();
          XElement nearByWallEndArray = new XElement("near_by_walls", new XAttribute("Count", nearByWallsEnd.Count().ToString()));
          foreach (Autodesk.Revit.DB.Wall currentWall in nearByWallsEnd)
          {
            nearByWallEndArray.Add(new XElement("near_by_wall", new XAttribute("Name", currentWall.Name)));
          }
          wallStart.Add(nearByWallEndArray);
          wallByName.Add(wallStart);

          wallElement.Add(wallByName);
        }
      }
      catch (Exception ex)
      {
        wallElement.Add(new XElement("Error", new XAttribute("Exception", ex.ToString())));
      }
      return wallElement;
    }

    private FilteredElementCollector nearbyWallsFilter(Document pDoc, XYZ point, double height, double radius)
    {
      List<CurveLoop> loops = new List<CurveLoop>();
      CurveLoop loop = new CurveLoop();
      // Two half arcs make a closed circle in the XY plane at the point's height. A single arc
      // cannot span a full turn.
      loop.Append(Autodesk.Revit.DB.Arc.Create(point, radius, 0, Math.PI, Autodesk.Revit.DB.XYZ.BasisX, Autodesk.Revit.DB.XYZ.BasisY));
      loop.Append(Autodesk.Revit.DB.Arc.Create(point, radius, Math.PI, 2 * Math.PI, Autodesk.Revit.DB.XYZ.BasisX, Autodesk.Revit.DB.XYZ.BasisY));
      loops.Add(loop);
      // Extruded along positive Z, so only walls that reach between the point's height and height
      // units above it are found.
      Autodesk.Revit.DB.Solid solid = GeometryCreationUtilities.CreateExtrusionGeometry(loops, Autodesk.Revit.DB.XYZ.BasisZ, height);


      FilteredElementCollector collector = new FilteredElementCollector(pDoc);
      collector.OfCategory(BuiltInCategory.OST_Walls);

      // Uses the actual geometry intersection with the cylinder, not a bounding-box test.
      ElementIntersectsSolidFilter intersectsSolid = new ElementIntersectsSolidFilter(solid);
      collector.WherePasses(intersectsSolid);

      return collector;
    }

    static public IOrderedEnumerable<Level> FindAndSortLevels(Document pDoc)
    {
      // The false argument keeps the filter non-inverted, so only Level instances are returned.
      IEnumerable<Level> levels = new FilteredElementCollector(pDoc).WherePasses(new ElementClassFilter(typeof(Level), false)).Cast<Level>();
      // Sorted by ascending elevation. OrderBy is stable, so equal elevations keep the collector's
      // order.
      return levels.OrderBy(e => e.Elevation);
    }

    static public IOrderedEnumerable<Wall> FindAndSortLevels(Document pDoc, double pdblWallBaseOffset, bool pblnOperator)
    {
      IEnumerable<Wall> levels = new FilteredElementCollector(pDoc).WherePasses(new ElementClassFilter(typeof(Wall), false)).Cast<Wall>();
      // Walls are sorted by ascending width, with ties kept in collector order.
      return levels.OrderBy(e => e.Width);
    }

    static public void GetWallTypes(Document pDoc)
    {
      // OfClass returns wall types only, not wall instances.
      var collector = new FilteredElementCollector(pDoc).OfClass(typeof(WallType));

      foreach (var item in collector)
      {
        WallType type = (WallType)item;
      }
    }

    #endregion
  }
}
