/*
 * Pins or unpins datum-like elements by category, or finds and selects elements that are already
 * pinned. PinElementsProcess maps the command action to a target pin state. It then walks each
 * requested category inside one transaction with a two-level progress form. It builds a
 * comma-separated log with one row per handled element from ElementTools.GetElementInfo. For Pin
 * it changes nothing: it gathers elements that are already pinned and selects them, while the
 * other actions write the Pinned property. ShowPinnedElements selects and logs every pinned
 * non-type element in the active view. Both return Succeeded and pass the count and log through
 * out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Realtime.Common.Forms;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;


namespace Realtime.Revit.Toolkit
{
  internal class PinTools
  {
    /// <summary>
    /// The out log starts with a header row. The out count is the number of elements written, or
    /// for Pin the number of already-pinned elements found.
    /// </summary>
    public static Result PinElementsProcess(UIApplication uiapp, ProcessScope pProcessScope,
      List<ElementCategory> pElementCategories, CommandAction pCommandAction, out string pstrLogFileText,
      out int pintObjectsProcessed)
    {
      UIDocument uidoc = uiapp.ActiveUIDocument;
      Document doc = uidoc.Document;
      int intObjectsProcessed = 0;
      // MakeFinalState is the value written to Pinned by every action other than Pin. It defaults
      // to true, and only UnPin clears it, so Lock writes true.
      bool MakeFinalState = true;
      // blnLog gates the whole processing block. UnLock clears it, so nothing is opened, changed
      // or selected, and the result is the header-only log with a count of zero.
      bool blnLog = true;

      string fllog = "Element ID,Element Type,Family Category,Family Name,Family Type,Level";
      // These only receive GetElementInfo's split fields; the code uses just the returned row.
      int logint = 0;
      string logstr1 = string.Empty;
      string logstr2 = string.Empty;
      string logstr3 = string.Empty;
      string logstr4 = string.Empty;
      string logstr5 = string.Empty;

      // An action that matches no case keeps both defaults: target state true and processing on.
      switch (pCommandAction)
      {
        case CommandAction.Pin:
        {
          break;
        }
        case CommandAction.UnPin:
        {
          MakeFinalState = false;
          break;
        }
        case CommandAction.Lock:
        {
          MakeFinalState = true;
          break;
        }
        case CommandAction.UnLock:
        {
          blnLog = false;
          break;
        }
      }

      if (blnLog)
      {
        ElementSet PinnedElems = new ElementSet();
        ICollection<ElementId> PinnedElemIds = new List<ElementId>();

        // All categories share this one transaction and are committed together. Exceptions for
        // single elements are caught inside, so one failing element does not roll back the others.
        using (Transaction trans = new Transaction(doc, "PinElementsProcess"))
        {
          trans.Start();

          string OverallPrompt = "Element";
          int ttlOverallCount = pElementCategories.Count;
          // The category count sets the overall bar total. With two or more categories, the prompt
          // word goes through StringTools.PluralString.
          if (ttlOverallCount > 1)
          {
            OverallPrompt = StringTools.PluralString(OverallPrompt);
          }

          // {0} stays as a placeholder for the progress form. For example, with three categories
          // the text is '{0} of 3 ' plus the plural word plus ' Complete'.
          string OverAllPromptText = "{0} of " + ttlOverallCount + " " + OverallPrompt + " Complete";

          string OverallProcessText = "Overall Process: ";
          string CurrentTaskText = "Current Task: ";
          string CurrentPrompt = "Element";
          // The task total is fixed at 1, so the plural branch below never runs and the task text
          // reads '{0} of 1 Element'.
          int ttlCurrentCount = 1;
          if (ttlCurrentCount > 1)
          {
            CurrentPrompt = StringTools.PluralString(CurrentPrompt);
          }

          string CurrentProcessText = "{0} of " + ttlCurrentCount + " " + CurrentPrompt;

          using (ProgressFormMulti frmprog = new ProgressFormMulti(OverallProcessText, OverAllPromptText,
                   ttlOverallCount, CurrentTaskText, CurrentProcessText, ttlCurrentCount))
          {
            frmprog.Text = OverallProcessText;
            // DoEvents lets the form paint before the first category is processed.
            System.Windows.Forms.Application.DoEvents();

            foreach (ElementCategory currentElementCategory in pElementCategories)
            {
              // Abort is checked only between categories, so a category that has started always
              // runs to its end.
              if (frmprog.GetAbortFlag())
              {
                break;
              }


              switch (currentElementCategory)
              {
                // Links covers Revit link instances and then import instances, each collected by
                // class with the same rules.
                case ElementCategory.Links:
                {
                  FilteredElementCollector flcl = new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance));
                  RevitLinkInstance rli = null;
                  foreach (Element e in flcl)
                  {
                    try
                    {
                      rli = e as RevitLinkInstance;
                      // For Pin, pinned elements are recorded in PinnedElems for the selection
                      // made later, and unpinned ones are skipped.
                      if (pCommandAction == CommandAction.Pin)
                      {
                        if (rli.Pinned)
                        {
                          PinnedElems.Insert(e);
                          intObjectsProcessed++;
                          frmprog.IncrementCurrent(CurrentTaskText);
                          fllog = fllog + Environment.NewLine +
                                  ElementTools.GetElementInfo(e, out logint, out logstr1, out logstr2, out logstr3,
                                    out logstr4, out logstr5);
                        }
                      }
                      else
                      {
                        // Every other action writes the target state whether or not it differs
                        // from the current one, and it counts the element either way.
                        rli.Pinned = MakeFinalState;
                        intObjectsProcessed++;
                        frmprog.IncrementCurrent(CurrentTaskText);
                        fllog = fllog + Environment.NewLine +
                                ElementTools.GetElementInfo(e, out logint, out logstr1, out logstr2, out logstr3,
                                  out logstr4, out logstr5);
                      }
                    }
                    catch (Exception ex)
                    {
                      // A failure on one element is logged and the loop moves on to the next
                      // element.
                      SimpleLogger.SimpleLog.Log(ex, true, 0);
                    }
                  }

                  FilteredElementCollector flicl = new FilteredElementCollector(doc).OfClass(typeof(ImportInstance));
                  ImportInstance ii = null;
                  foreach (Element e in flicl)
                  {
                    try
                    {
                      ii = e as ImportInstance;
                      if (pCommandAction == CommandAction.Pin)
                      {
                        if (ii.Pinned)
                        {
                          PinnedElems.Insert(e);
                          intObjectsProcessed++;
                          frmprog.IncrementCurrent(CurrentTaskText);
                          fllog = fllog + Environment.NewLine +
                                  ElementTools.GetElementInfo(e, out logint, out logstr1, out logstr2, out logstr3,
                                    out logstr4, out logstr5);
                        }
                      }
                      else
                      {
                        ii.Pinned = MakeFinalState;
                        intObjectsProcessed++;
                        frmprog.IncrementCurrent(CurrentTaskText);
                        fllog = fllog + Environment.NewLine +
                                ElementTools.GetElementInfo(e, out logint, out logstr1, out logstr2, out logstr3,
                                  out logstr4, out logstr5);
                      }
                    }
                    catch (Exception ex)
                    {
                      SimpleLogger.SimpleLog.Log(ex, true, 0);
                    }
                  }

                  break;
                }
                case ElementCategory.Levels:
                {
                  FilteredElementCollector col = new FilteredElementCollector(doc);
                  col.OfClass(typeof(Level));
                  Level l = null;
                  foreach (Element e in col)
                  {
                    try
                    {
                      l = e as Level;
                      if (pCommandAction == CommandAction.Pin)
                      {
                        if (l.Pinned)
                        {
                          PinnedElems.Insert(e);
                          intObjectsProcessed++;
                          frmprog.IncrementCurrent(CurrentTaskText);
                          fllog = fllog + Environment.NewLine +
                                  ElementTools.GetElementInfo(e, out logint, out logstr1, out logstr2, out logstr3,
                                    out logstr4, out logstr5);
                        }
                      }
                      else
                      {
                        l.Pinned = MakeFinalState;
                        intObjectsProcessed++;
                        frmprog.IncrementCurrent(CurrentTaskText);
                        fllog = fllog + Environment.NewLine +
                                ElementTools.GetElementInfo(e, out logint, out logstr1, out logstr2, out logstr3,
                                  out logstr4, out logstr5);
                      }
                    }
                    catch (Exception ex)
                    {
                      SimpleLogger.SimpleLog.Log(ex, true, 0);
                    }
                  }

                  break;
                }
                case ElementCategory.Grids:
                {
                  FilteredElementCollector col = new FilteredElementCollector(doc);
                  col.OfClass(typeof(Grid));
                  Grid g = null;
                  foreach (Element e in col)
                  {
                    try
                    {
                      g = e as Grid;
                      if (pCommandAction == CommandAction.Pin)
                      {
                        if (g.Pinned)
                        {
                          PinnedElems.Insert(e);
                          intObjectsProcessed++;
                          frmprog.IncrementCurrent(CurrentTaskText);
                          fllog = fllog + Environment.NewLine +
                                  ElementTools.GetElementInfo(e, out logint, out logstr1, out logstr2, out logstr3,
                                    out logstr4, out logstr5);
                        }
                      }
                      else
                      {
                        g.Pinned = MakeFinalState;
                        intObjectsProcessed++;
                        frmprog.IncrementCurrent(CurrentTaskText);
                        fllog = fllog + Environment.NewLine +
                                ElementTools.GetElementInfo(e, out logint, out logstr1, out logstr2, out logstr3,
                                  out logstr4, out logstr5);
                      }
                    }
                    catch (Exception ex)
                    {
                      SimpleLogger.SimpleLog.Log(ex, true, 0);
                    }
                  }

                  break;
                }
                // Sections are collected by the viewer category rather than by class, so every
                // element in that category is handled.
                case ElementCategory.Sections:
                {
                  FilteredElementCollector col = new FilteredElementCollector(doc);
                  col.OfCategory(BuiltInCategory.OST_Viewers);
                  foreach (Element elem in col)
                  {
                    try
                    {
                      if (pCommandAction == CommandAction.Pin)
                      {
                        if (elem.Pinned)
                        {
                          PinnedElems.Insert(elem);
                          intObjectsProcessed++;
                          frmprog.IncrementCurrent(CurrentTaskText);
                          fllog = fllog + Environment.NewLine +
                                  ElementTools.GetElementInfo(elem, out logint, out logstr1, out logstr2, out logstr3,
                                    out logstr4, out logstr5);
                        }
                      }
                      else
                      {
                        elem.Pinned = MakeFinalState;
                        intObjectsProcessed++;
                        frmprog.IncrementCurrent(CurrentTaskText);
                        fllog = fllog + Environment.NewLine +
                                ElementTools.GetElementInfo(elem, out logint, out logstr1, out logstr2, out logstr3,
                                  out logstr4, out logstr5);
                      }
                    }
                    catch (Exception ex)
                    {
                      SimpleLogger.SimpleLog.Log(ex, true, 0);
                    }
                  }

                  break;
                }
                case ElementCategory.ReferencePlanes:
                {
                  FilteredElementCollector col = new FilteredElementCollector(doc);
                  // Both branches apply the same category filter, so project scope and any other
                  // scope reach the same elements.
                  if (pProcessScope == ProcessScope.ProcessScopeTheProject)
                  {
                    col.OfCategory(BuiltInCategory.OST_CLines);
                  }
                  else
                  {
                    col.OfCategory(BuiltInCategory.OST_CLines);
                  }

                  foreach (Element elem in col)
                  {
                    try
                    {
                      if (pCommandAction == CommandAction.Pin)
                      {
                        if (elem.Pinned)
                        {
                          PinnedElems.Insert(elem);
                          intObjectsProcessed++;
                          frmprog.IncrementCurrent(CurrentTaskText);
                          fllog = fllog + Environment.NewLine +
                                  ElementTools.GetElementInfo(elem, out logint, out logstr1, out logstr2, out logstr3,
                                    out logstr4, out logstr5);
                        }
                      }
                      else
                      {
                        elem.Pinned = MakeFinalState;
                        intObjectsProcessed++;
                        frmprog.IncrementCurrent(CurrentTaskText);
                        fllog = fllog + Environment.NewLine +
                                ElementTools.GetElementInfo(elem, out logint, out logstr1, out logstr2, out logstr3,
                                  out logstr4, out logstr5);
                      }
                    }
                    catch (Exception ex)
                    {
                      SimpleLogger.SimpleLog.Log(ex, true, 0);
                    }
                  }

                  break;
                }
                // Scope boxes are reached by category alone, with no filter on element types.
                case ElementCategory.ScopeBoxes:
                {
                  FilteredElementCollector col = new FilteredElementCollector(doc);
                  col.OfCategory(BuiltInCategory.OST_VolumeOfInterest);
                  foreach (Element elem in col)
                  {
                    try
                    {
                      if (pCommandAction == CommandAction.Pin)
                      {
                        if (elem.Pinned)
                        {
                          PinnedElems.Insert(elem);
                          intObjectsProcessed++;
                          frmprog.IncrementCurrent(CurrentTaskText);
                          fllog = fllog + Environment.NewLine +
                                  ElementTools.GetElementInfo(elem, out logint, out logstr1, out logstr2, out logstr3,
                                    out logstr4, out logstr5);
                        }
                      }
                      else
                      {
                        elem.Pinned = MakeFinalState;
                        intObjectsProcessed++;
                        frmprog.IncrementCurrent(CurrentTaskText);
                        fllog = fllog + Environment.NewLine +
                                ElementTools.GetElementInfo(elem, out logint, out logstr1, out logstr2, out logstr3,
                                  out logstr4, out logstr5);
                      }
                    }
                    catch (Exception ex)
                    {
                      SimpleLogger.SimpleLog.Log(ex, true, 0);
                    }
                  }

                  break;
                }
              }

              // The overall bar advances once per category, including a category with no elements.
              frmprog.IncrementOverall(OverallProcessText);
            }

            frmprog.Close();
          }

          // For Pin, the already-pinned elements become the selection. Ids are added one at a
          // time, so a failure only drops that element.
          if (pCommandAction == CommandAction.Pin)
          {
            foreach (Element xElem2 in PinnedElems)
            {
              try
              {
                PinnedElemIds.Add(xElem2.Id);
                fllog = fllog + Environment.NewLine +
                        ElementTools.GetElementInfo(xElem2, out logint, out logstr1, out logstr2, out logstr3,
                          out logstr4, out logstr5);
              }
              catch (Exception ex)
              {
                SimpleLogger.SimpleLog.Log(ex, true, 0);
              }
            }

            // SetElementIds replaces the previous selection, and RefreshActiveView redraws the
            // view so the highlight shows.
            uidoc.Selection.SetElementIds(PinnedElemIds);
            uidoc.RefreshActiveView();
            // The set size replaces the running count. For example, two pinned levels and one
            // pinned grid give 3.
            intObjectsProcessed = PinnedElems.Size;
          }

          trans.Commit();
        }
      }


      // Succeeded is returned on every path; per-element failures show only in the logger.
      Result resMake = Result.Succeeded;
      pintObjectsProcessed = intObjectsProcessed;
      pstrLogFileText = fllog;
      return resMake;
    }


    /// <summary>
    /// The out count is the number of pinned elements selected. The log has no header row, only one
    /// row per element.
    /// </summary>
    public static Result ShowPinnedElements(UIDocument uidoc, out string pstrLogFileText, out int pintObjectsProcessed)
    {
      int cnt = 0;
      string logtext = string.Empty;
      Document doc = uidoc.Document;
      ElementSet ToBePinnedElems = new ElementSet();

      int logint = 0;
      string logstr1 = string.Empty;
      string logstr2 = string.Empty;
      string logstr3 = string.Empty;
      string logstr4 = string.Empty;
      string logstr5 = string.Empty;

      // The view-scoped collector limits the search to elements visible in the active view, and
      // the type filter drops element types.
      FilteredElementCollector col = new FilteredElementCollector(doc, doc.ActiveView.Id);
      col.WhereElementIsNotElementType();

      // Where is evaluated lazily, so the Pinned check runs while the loop below enumerates.
      IEnumerable<Element> pinnedElems = col.Where(q => q.Pinned);

      foreach (Element elem in pinnedElems)
      {
        ToBePinnedElems.Insert(elem);
        // The first row is assigned directly so the log does not begin with a newline.
        if (logtext == string.Empty)
        {
          logtext = ElementTools.GetElementInfo(elem, out logint, out logstr1, out logstr2, out logstr3, out logstr4,
            out logstr5);
        }
        else
        {
          logtext = logtext + Environment.NewLine + ElementTools.GetElementInfo(elem, out logint, out logstr1,
            out logstr2, out logstr3, out logstr4, out logstr5);
        }
      }

      ICollection<ElementId> ToBePinnedElemIds = new List<ElementId>();
      foreach (Element xElem2 in ToBePinnedElems)
      {
        ToBePinnedElemIds.Add(xElem2.Id);
      }

      // If nothing is pinned, this clears the selection and the count is 0.
      uidoc.Selection.SetElementIds(ToBePinnedElemIds);
      uidoc.RefreshActiveView();
      cnt = ToBePinnedElems.Size;

      Result resMake = Result.Succeeded;
      pintObjectsProcessed = cnt;
      pstrLogFileText = logtext;
      return resMake;
    }
  }
}
