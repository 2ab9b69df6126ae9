/*
 * Level helpers for Revit. They collect level ids, read the level an element is based on, rename
 * or create a level inside their own transaction, and remap elements from a picked level to the
 * next lower one. They also find the windows whose schedule level is a given level. The methods
 * share no state and each is called on its own. LevelRemap, RenameLevelAndViews and
 * CreateLevelAndViews each start a Transaction on the document. Several helpers swallow exceptions
 * and return a default, so callers see a fallback value instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using SimpleLogger;


namespace Realtime.Revit.Toolkit
{
	class LevelTools
	{
		/// <summary>
		/// Returns null, after logging, when collecting throws, so callers must handle a null
		/// collection.
		/// </summary>
		public static ICollection<ElementId> GetLevelIds(Document pDoc)
		{
			ICollection<ElementId> idArray = null;
			try
			{
				idArray = new FilteredElementCollector(pDoc).OfClass(typeof(Level)).ToElementIds();
			}
			catch (Exception exc)
			{
				SimpleLog.Log(exc);
			}
			return idArray;
		}
		/// <summary>
		/// The dialog for a level-based element always shows, whatever pblnDisplayMessage is. The
		/// flag only silences the message for elements not based on a level. Elevation is printed
		/// as the raw double Revit stores.
		/// </summary>
		public static void GetLevelInfo(Element pElement, Boolean pblnDisplayMessage)
		{

			if (pElement.LevelId.Equals(ElementId.InvalidElementId))
			{
				// Element is not hosted on level.
				if (pblnDisplayMessage)
				{
					TaskDialog.Show("Revit", "The element isn't based on a level");
				}
			}
			else
			{
				// Element is hosted on a level.  Access the level data.
				Level level = pElement.Document.GetElement(pElement.LevelId) as Level;
				String message = ("The element is based on a level.");
				message += "\nThe level name is:  " + level.Name;
				message += "\nThe level elevation is:  " + level.Elevation;
				TaskDialog.Show("Revit", message);
			}
		}
		/// <summary>
		/// Defaults are InvalidElementId, "Not Level Hosted" and 0.0. If reading the level throws
		/// after levelId is set, for example when GetElement does not yield a Level, the real level
		/// id is returned with the default name and elevation.
		/// </summary>
		public static ElementId GetLevelData(Element pElement, out String pstrLevelName, out Double pdblLevelElevation)
		{
			ElementId levelId = ElementId.InvalidElementId;
			String strLevelName = "Not Level Hosted";
			Double dblLevelElevation = 0.0;
			try
			{
				if (!pElement.LevelId.Equals(ElementId.InvalidElementId))
				{
					// Element is hosted on a level.  Access the level data.
					levelId = pElement.LevelId;
					Level level = pElement.Document.GetElement(levelId) as Level;
					strLevelName = level.Name;
					dblLevelElevation = level.Elevation;
				}
			}
			catch
			{
			}
			pstrLevelName = strLevelName;
			pdblLevelElevation = dblLevelElevation;
			return levelId;
		}
		/// <summary>
		/// Returns an empty string when the element has no level or when reading it throws.
		/// </summary>
		public static String GetLevelName_DELETE(Element pElement, Boolean pblnDisplayMessage)
		{
			String strLevelName = String.Empty;
			try
			{
				if (pElement.LevelId.Equals(ElementId.InvalidElementId))
				{
					// Element is not hosted on level.
					if (pblnDisplayMessage)
					{
						TaskDialog.Show("Revit", "The element isn't based on a level");
					}
				}
				else
				{
					// Element is hosted on a level.  Access the level data.
					Level level = pElement.Document.GetElement(pElement.LevelId) as Level;
					strLevelName = level.Name;
				}
			}
			catch
			{
			}
			return strLevelName;
		}
		/// <summary>
		/// OfClass narrows the collector in place, so the discarded ToElements result doesn't
		/// matter. Indexing [0] throws when no level has that name. The second filter passes true,
		/// which inverts it, so the room query keeps rooms not on that level.
		/// </summary>
		private void GetElementsOnLevel(Autodesk.Revit.DB.Document document, string pstrLevelName)
        {
            FilteredElementCollector collector = new FilteredElementCollector(document);
            // This call narrows the collector to levels for the Where that follows.
            collector.OfClass(typeof(Level)).ToElements();
            ElementId levelId = collector
              .Where(element => element.Name == pstrLevelName)
              .ToList()[0].Id;
            ElementLevelFilter lvlfilter = new ElementLevelFilter(levelId);
            var wallTopLvlCollector = new FilteredElementCollector(document);
            var collection= wallTopLvlCollector.OfClass(typeof(Wall))
              .WherePasses(lvlfilter).ToElements();

            ElementLevelFilter levelFilter =
              new ElementLevelFilter(levelId,true);

            FilteredElementCollector roomCollector = new FilteredElementCollector(document);
            IList<Element> rooms = roomCollector.WherePasses(new RoomFilter())
              .WherePasses(levelFilter).ToElements();


        }
		/// <summary>
		/// Repeats the steps of GetElementsOnLevel above.
		/// </summary>
		private void GetElementsOnLevel1(Autodesk.Revit.DB.Document document, string pstrLevelName)
        {
            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(Level)).ToElements();
            ElementId levelId = collector
              .Where(element => element.Name == pstrLevelName)
              .ToList()[0].Id;
            ElementLevelFilter lvlfilter = new ElementLevelFilter(levelId);
            var wallTopLvlCollector = new FilteredElementCollector(document);
            var collection = wallTopLvlCollector.OfClass(typeof(Wall))
              .WherePasses(lvlfilter).ToElements();

            ElementLevelFilter levelFilter =
              new ElementLevelFilter(levelId, true);

            FilteredElementCollector roomCollector = new FilteredElementCollector(document);
            IList<Element> rooms = roomCollector.WherePasses(new RoomFilter())
              .WherePasses(levelFilter).ToElements();


        }
		public static Autodesk.Revit.UI.Result RenameLevelAndViews(Autodesk.Revit.DB.Document pDoc, String pstrOldName, String pstrNewName)
		{
			Autodesk.Revit.UI.Result returnValue = Autodesk.Revit.UI.Result.Succeeded;
			// Commits whether or not a level with the old name was found; a rename that throws (a
			// name already in use) is rolled back and reports Failed. Only the first level with the
			// old name is renamed.
			using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "RenameLevelAndViews"))
			{
				t.Start();
				try
				{
					FilteredElementCollector collector = new FilteredElementCollector(pDoc);
					collector.OfClass(typeof(Level));
					Autodesk.Revit.DB.Level theLevel = null;
					foreach (Autodesk.Revit.DB.Element element in collector)
					{
						theLevel = element as Autodesk.Revit.DB.Level;
						// The collector holds only levels, so this cast never yields null here.
						if (theLevel.Name == pstrOldName)
						{
							// break stops at the first level with the old name.
							theLevel.Name = pstrNewName; break;
						}
					}
				}
				catch
				{
					t.RollBack();
					return Autodesk.Revit.UI.Result.Failed;
				}
				// Also reached when no level matched, so Succeeded doesn't prove a rename
				// happened.
				t.Commit();
				returnValue = Autodesk.Revit.UI.Result.Succeeded;
			}
			return returnValue;
		}
		public static Autodesk.Revit.UI.Result CreateLevelAndViews(Autodesk.Revit.DB.Document pDoc, String pstrName, Double pdblElevation)
		{
			Autodesk.Revit.UI.Result returnValue = Autodesk.Revit.UI.Result.Succeeded;
			// A failure in NewLevel or the rename (a name already in use) rolls the transaction back
			// and returns Failed.
			using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "CreateLevelAndViews"))
			{
				t.Start();
				try
				{
					// The new level gets pstrName only after creation; if that rename throws, the
					// level is rolled back too.
					Autodesk.Revit.DB.Level newLevel = pDoc.Create.NewLevel(pdblElevation);
					newLevel.Name = pstrName;

				}
				catch
				{
					t.RollBack();
					return Autodesk.Revit.UI.Result.Failed;
				}
				t.Commit();
				returnValue = Autodesk.Revit.UI.Result.Succeeded;
			}
			return returnValue;
		}

		public void LevelRemap(Document doc)
		{
			// The document is wrapped in a new UIDocument so the user can pick in it.
			UIDocument uiDoc = new UIDocument(doc);
			// The as cast gives null when the picked element is not a level, and the method then
			// returns silently.
			Level lowLevel = (doc.GetElement(uiDoc.Selection.PickObject(ObjectType.Element, "Select level")) as Level);
			if (lowLevel == null)
			{
				return;
			}

			// Descending order with FirstOrDefault picks the highest of all levels below the picked
			// one, the next one down.
			Level newLevel = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>()
										    .OrderByDescending(q=>q.Elevation)
										    .Where(q=>q.Elevation < lowLevel.Elevation)
											.FirstOrDefault();
			if (newLevel == null)
			{
				TaskDialog.Show("Error", "No level below " + lowLevel.Elevation.ToString());
				return;
			}

			// Offset parameters moved by the elevation gap so remapped elements keep their height.
			List<String> offsets = new List<String>(){"Base Offset", "Sill Height", "Top Offset" };

			
			// Elements whose level is the picked level.
			List<Element> elems = new FilteredElementCollector(doc)
									  .WherePasses(new ElementLevelFilter(lowLevel.Id))
									  .ToList();
			// All parameter changes for all elements commit together in this single transaction.
			using (Transaction t = new Transaction(doc, "Level Remap"))
			{
				t.Start();

				foreach (Element elem in elems) 
				{
					foreach (Parameter param in elem.Parameters) 
					{

                        // Only writable ElementId parameters that point at the picked level are
                        // repointed.
                        if (param.StorageType == StorageType.ElementId && !param.IsReadOnly)
                        {
                            if (!param.AsElementId().Equals(lowLevel.Id))
                                continue;

                            // For example, with the picked level at 10 and the next lower one at
                            // 0, dif is 10. Each matching offset rises by 10, so the element stays
                            // at the same absolute height.
                            double dif = lowLevel.Elevation - newLevel.Elevation;

                            param.Set(newLevel.Id);
                            // A parameter whose name starts with "Top" only adjusts "Top Offset".
                            // Any other matching parameter adjusts "Base Offset" and "Sill
                            // Height".
                            bool isTop = param.Definition.Name.StartsWith("Top");

                            foreach (String offset in offsets)
                            {
                                if ((offset == "Top Offset") != isTop)
                                    continue;
                                Parameter oP = elem.LookupParameter(offset);
                                // Elements lacking the offset, or holding it as read-only, are
                                // left unchanged.
                                if (oP != null && !oP.IsReadOnly)
                                {
                                    oP.Set(oP.AsDouble() + dif);
                                }

                            }
                        }
                    }
				}

				t.Commit();
			}
		}

		/// <summary>
		/// Matches window instances whose INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM equals the level id,
		/// through an equals rule on that parameter. The result is a new list the caller owns.
		/// </summary>
		public static List<Element> GetWindowsByLevel(Document pDoc, Level level)
		{
			List<Element> listElementsToReturn = new List<Element> { };
			FilteredElementCollector lcCollector = new FilteredElementCollector(pDoc).OfCategory(BuiltInCategory.OST_Windows);
			ParameterValueProvider lpvpLevelId = new ParameterValueProvider(new ElementId(BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM));
			FilterNumericRuleEvaluator lfnreEquals = new FilterNumericEquals();
            ElementId levelId = level.Id;
			FilterRule lfrLevelRule = new FilterElementIdRule(lpvpLevelId, lfnreEquals, levelId);
			ElementParameterFilter lepfLevelFilter = new ElementParameterFilter(lfrLevelRule);
			listElementsToReturn.AddRange(lcCollector.WherePasses(lepfLevelFilter).ToElements());
			return listElementsToReturn;
		}
	}
}
