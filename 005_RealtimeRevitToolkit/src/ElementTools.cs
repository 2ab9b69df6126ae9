/*
 * Gathers identifying text about Revit elements. GetElementInfo fills the id, class name,
 * category, family name, type name and level through out parameters and also returns them joined
 * by commas. GetElementIdFromString turns text into an ElementId. The two ElementDescription
 * overloads build a readable label, and the second one adds the numeric id to the first one's
 * result.
 */
using Autodesk.Revit.DB;
using Realtime.Common.Toolkit;
using SimpleLogger;
using System;

namespace Realtime.Revit.Toolkit
{
    internal class ElementTools
    {
        public static string GetElementInfo(
          Element e,
          out int pintElementId,
          out string pstrElementTypeName,
          out string pstrFamilyCategory,
          out string pstrFamilyName,
          out string pstrFamilyType,
          out string pstrElementLevel)
        {
            // Locals start as 0 or empty so every out parameter is still assigned, with whatever
            // was gathered before a failure, if a later step throws.
            int id = 0;
            string typeName = string.Empty;
            string familyCategory = string.Empty;
            string familyName = string.Empty;
            string familyType = string.Empty;
            string elementLevel = string.Empty;
            try
            {
                id = e.Id.IntegerValue;
                double elevation = 0.0;
                // The level name is read before the other fields, so a throw here leaves every
                // field after the id empty.
                LevelTools.GetLevelData(e, out elementLevel, out elevation);
                typeName = e.GetType().Name;
                FamilyInstance familyInstance = e as FamilyInstance;
                familyCategory = e.Category == null ? string.Empty : e.Category.Name;
                // A wall with a non-null CurtainGrid is reported under the category "Curtain
                // Walls" instead of "Walls".
                if (familyCategory == "Walls" && e is Wall && (object)(e as Wall).CurtainGrid != null)
                    familyCategory = "Curtain Walls";
                // Only family instances get a family name; walls and other system elements give an
                // empty field.
                familyName = familyInstance == null ? string.Empty : ((Element)familyInstance.Symbol.Family).Name;
                familyType = e.Name;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the partial values are still
                // returned.
                SimpleLog.Log(ex, true, 0);
            }
            pintElementId = id;
            pstrElementTypeName = typeName;
            pstrFamilyCategory = familyCategory;
            pstrFamilyName = familyName;
            pstrFamilyType = familyType;
            pstrElementLevel = elementLevel;
            // For example, id 4521 on a basic wall on level L gives "4521,Wall,Walls,,Generic
            // 200,L", and the empty family field is kept as an empty slot.
            return id.ToString() + "," + typeName + "," + familyCategory + "," + familyName + "," + familyType + "," + elementLevel;
        }
        public static ElementId GetElementIdFromString(string pstrElementId)
        {
            // If building the id throws, InvalidElementId is returned. The 0 passed to
            // StringToInteger is that call's second argument.
            ElementId elementId = ElementId.InvalidElementId;
            try
            {
                elementId = new ElementId(StringTools.StringToInteger(pstrElementId, 0));
            }
            catch
            {
            }
            return elementId;
        }
        /// <summary>
        /// The label starts with the category name, or with the class name when there is no
        /// category. It then adds the quoted family name for family instances and the quoted
        /// element name, for example "Doors 'Single' 'Type A'".
        /// </summary>
        public static string ElementDescription(Element e)
        {
            //Fam Category
            string s = e.Category == null ? e.GetType().Name : e.Category.Name;
            FamilyInstance elemet = e as FamilyInstance;
            if (elemet != null)
                s = s + " '" + elemet.Symbol.Family.Name + "'"; //Fam And Type
            if (e.Name != null)
                s = s + " '" + e.Name + "'";
            return s;
        }
        //Fam Category FamName TypeName, ElementIDs
        //Uses ElementDescription
        public static string ElementDescription(Element e, bool pblnIncludeId)
        {
            string s = ElementTools.ElementDescription(e);
            // The id follows after a space, for example "Walls 'Generic 200' 4521".
            if (pblnIncludeId)
                s = s + " " + e.Id.IntegerValue.ToString();
            return s;
        }
    }
}
