using Autodesk.Revit;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Globalization;
using Realtime.Common.Toolkit;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Helper Tools for the Uniclass Project and Code files.
    /// 1. Check If Uniclass project file needs updating (checks for existence of prefix)
    /// 2. Get Uniclass type code ...
    /// </summary>
    public class UniclassTools
    {
        #region Uniclass Project Check
        /// <summary>
        /// Verifies if a Uniclass Prefix exists in the family name and sets the result in a boolean
        /// and also passes out the prefix it found.
        /// </summary>
        /// <param name="pstrFamilyName"></param>
        /// <param name="pstrUniclassSeparator"></param>
        /// <param name="pstrUniclassPrefix"></param>
        /// <returns></returns>
        public static Boolean IsUniclassPrefix(string pstrFamilyName, string pstrUniclassSeparator, out string pstrUniclassPrefix)
        {
            Boolean lblnResult = false;
            string lstrUniclassPrefix = string.Empty;
            string lstrUC1 = string.Empty;
            string lstrUC2 = string.Empty;
            string lstrUC3 = string.Empty;
            string lstrUCsep = string.Empty;

            // A name needs at least 4 characters, a letter plus two digits plus the separator, and
            // then at least one more character after that, e.g. "G25_Wall".
            if (pstrFamilyName.Length > 3)
            {
                lstrUC1 = pstrFamilyName.Substring(0, 1);
                lstrUC2 = pstrFamilyName.Substring(1, 1);
                lstrUC3 = pstrFamilyName.Substring(2, 1);
                lstrUCsep = pstrFamilyName.Substring(3, 1);
                // The first character must be non-numeric, but it does not have to be a letter;
                // any character that is not a digit passes.
                if (StringTools.IsNumeric(lstrUC1, System.Globalization.NumberStyles.Integer) == false)
                {
                    if (StringTools.IsNumeric(lstrUC2, System.Globalization.NumberStyles.Integer))
                    {
                        if (StringTools.IsNumeric(lstrUC3, System.Globalization.NumberStyles.Integer))
                        {
                            // Only the fourth character is compared, so a separator longer than
                            // one character can never match.
                            if (lstrUCsep == pstrUniclassSeparator)
                            {
                                lblnResult = true;
                                lstrUniclassPrefix = lstrUC1 + lstrUC2 + lstrUC3;
                            }
                        }
                    }
                }
            }
            // On a failed check the prefix comes out as an empty string, never null.
            pstrUniclassPrefix = lstrUniclassPrefix;
            return lblnResult;
        }
        #endregion Uniclass Project Check

        #region Uniclass Code Type
        /// <summary>
        /// Code File: Translates Uniclass Category from Family Category
        /// </summary>
        /// <param name="pstrFamilyCategory"></param>
        /// <param name="parrUniclassColumn"></param>
        /// <param name="lblnDisplayDebugMessages"></param>
        /// <returns></returns>
        public static string GetUniclassCode(string pstrFamilyCategory, string pstrFamilyNameOld, string[,] parrUniclassColumn, string[,] parrUniclassFilterColumn, bool lblnDisplayDebugMessages)
        {
            string lstrUniclassCode = string.Empty;
            string strOUT = "G00";                                                  // general default value
            // Length/2 is the row count because each row has exactly 2 columns, e.g. 10 entries
            // make 5 rows.
            for (int i = 0; i < parrUniclassColumn.Length / 2; i++)
            {
                string lstrTest = parrUniclassColumn[i, 0];                         // get code category name "Air Terminal" 
                lstrUniclassCode = parrUniclassColumn[i, 1];                        // get assoc. uniclass code from array
                // The match is a substring test, so table order decides which entry wins: "Cable
                // Tray Fitting" has to come before "Cable", and "Structural Column" would hit
                // "Column" first.
                if (pstrFamilyCategory.Contains(lstrTest))                          // if category name matches 
                {
                    strOUT = lstrUniclassCode;                                      // then set the out string to that value
                    bool checkFilter = false;
                    // The filter is only checked when the category matches one of these names
                    // exactly, even though the table match above is a substring test.
                    if (pstrFamilyCategory == "Electrical Equipment" || pstrFamilyCategory == "Mechanical Equipment" || pstrFamilyCategory == "Specialty Equipment" || pstrFamilyCategory == "Plumbing Fixture" || pstrFamilyCategory == "Plumbing Fixtures" || pstrFamilyCategory == "Generic Models" || pstrFamilyCategory == "Mass")
                    {
                        checkFilter = true;                                         // check filter column for these categories
                    }
                    else
                    {
                        checkFilter = false;                                        // do not check filter                        
                    }                    

                    if (checkFilter)
                    {
                        // The filter is matched against the old family name, not the category, and
                        // the first filter word found in it wins, e.g. "Air" inside "Chair" gives
                        // G52.
                        for (int j = 0; j < parrUniclassFilterColumn.Length / 2; j++)       // look in the filter column
                        {
                            string strFilter = parrUniclassFilterColumn[j, 0];              // get code category name test words "AHU", "Air",...
                            lstrUniclassCode = parrUniclassFilterColumn[j, 1];              // get assoc. uniclass code from filter array
                            if (pstrFamilyNameOld.Contains(strFilter))                      // if category name matches take uccode from filter column
                            {
                                strOUT = lstrUniclassCode;                                  // then set the out string to that value
                                break;
                            }
                        }
                    }
                    // Only the first category that matches is used; a category that matches
                    // nothing keeps the default G00.
                    break;
                }
            }
            //
            return strOUT;
        }
        /// <summary>
        /// Create Array to Hold Uniclass Code Reference, Primary Category Family
        /// </summary>
        /// <returns></returns>
        public static string[,] MakeUniclassColumnArray()
        {
            //
            // y row [category, code]
            return new string[,] { 
                {"Air Terminal","G52"},{"Baluster","G23"},{"Cable Tray Fitting","G63"},{"Cable Tray","G63"},
                {"Cable","G63"},{"Casework","L83"},{"Ceiling","G33"},{"Column","G26"},
                {"Communication","G55"},{"Conduit","G63"},{"Curtain Panel","G25"},{"Curtain System","G25"},
                {"Curtain Wall","G25"},{"Curtain","G25"},{"Data","G55"},{"Door","G32"},
                {"Duct Accessor","G63"},{"Duct Fitting","G63"},{"Duct","G63"},{"Electrical Fixture","G53"},
                {"Electrical Equipment","G53"},{"Electric","G53"},{"Entourage","Z72"},{"Fascia","G24"},
                {"Fire","G57"},{"Floor","G22"},{"Foundation","G21"},{"Flex Pipe","G63"},
                {"Furniture","L82"},{"Generic","G00"},{"Gutter","JR1"},{"Handrail","G23"},
                {"Landing","G23"},{"Lighting Device","G54"},{"Lighting Fixture","G54"},{"Lighting","G54"},
                {"Mass","G00"},{"Mechanical Equipment","G52"},{"Mechanical","G52"},{"Nurse Call Device","G55"},
                {"Opening","G32"},{"Parking","L21"},{"Pipe Accessor","G63"},{"Pipe Fitting","G63"},
                {"Pipe","G63"},{"Planting","G71"},{"Plumbing Fixture","L72"},{"Plumbing","G50"},
                {"Railing","G23"},{"Ramp","G22"},{"Road","L21"},{"Roof","G24"},
                {"Security","L76"},{"Site","G12"},{"Slab","G22"},{"Specialty Equipment","G49"},
                {"Sprinkler","G57"},{"Stair","G23"},{"Structural Column","G26"},{"Structural Fram","G26"},
                {"Structural","G26"},{"Supports","G26"},{"Switch Systems","G53"},
                {"Telephone","G55"},{"Top Rail","G23"},{"Topography","G12"},{"Wall","G25"},
                {"Window","G32"},{"Wires","JY4"}
            };
        }
        /// <summary>
        /// Create Array to Hold Uniclass Filter Words for the family name and their codes
        /// </summary>
        /// <returns></returns>
        public static string[,] MakeUniclassFilterColumnArray()
        {
            // y row [category filter word, code]
            return new string[,] { 
                {"AHU","G52"},{"Air","G52"},{"Chiller","G52"},{"Condens","G52"}, 
                {"Evaporator","G52"},{"Exchange","G52"},{"Fan Coil","G52"},{"FanCoil","G52"},
                {"Elevator","G56"},{"Escalator","G56"},{"Ladder","G56"},{"Lift","G56"},
                {"Travelator","G56"},{"Ramp","G22"},
                {"Fire","G57"},{"FH","G57"},
                {"Drain","G58"},{"Sewage","G58"},
                {"Ablution","L72"},{"Basin","L72"},{"Cistern","L72"},{"Sink","L72"},
                {"Toilet","L72"},{"Urinal","L72"},{"Vanity","L72"},{"Water Closet","L72"},
                {"WaterCloset","L72"},{"WC","L72"},
                {"Grab rail","L44"},{"GrabRail","L44"},
                {"Hand rail","G23"},{"HandRail","G23"},
                {"Hatch","G32"},{"Gate","G32"}};
        }
        #endregion Uniclass Code Type
    }
}
