/*
 * Assigns a clash priority letter (A, B or C) and a group code to a Revit element from its
 * discipline code, category, family name and family type. MakeClashPriorityColumnArray builds
 * three tables of [group code, description] rows for one discipline. GetClashInfo normalises the
 * category and passes it to GetClashPriorityCode, which searches the tables in the order A, B, C
 * and takes the first row whose description contains the category text. When that search ends on a
 * discipline's ".1000" fallback group, GetClashInfo tries again with a category that
 * GetQRBGFriendlyCategory derives from the family name, category and type.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Realtime.Common.Toolkit;
using Realtime.Revit.Toolkit;

namespace Realtime.Revit.Toolkit
{
    public class _ClashPriorityStuffQRBG
    {
        /// <summary>
        /// Expects the three tables that MakeClashPriorityColumnArray builds for the same
        /// discipline code. Example: for STR, "Walls" becomes "Wall", then "Bearing Wall", which
        /// row S.50 "Bearing Walls" of column A contains, so the result is A and S.50. For ARC the
        /// same wall matches "Non Bearing Wall" in column B, which gives B and A.240.
        /// </summary>
        public static void GetClashInfo(string pstrClashDisciplineCode, string pstrFamilyCategory, string pstrFamilyName,
            string pstrFamilyType, string[,] parrClashPriorityColumnA, string[,] parrClashPriorityColumnB, string[,] parrClashPriorityColumnC,
            out string pstrClashPriority, out string pstrClashGroup1, out string pstrClashGroup2)
        {
            string strClashPriority = string.Empty;
            string strClashGroup1 = string.Empty;
            string strClashGroup2 = string.Empty;
            string strFamilyCategory = pstrFamilyCategory;

            // The lookup is a substring test of the description against the category, so the
            // trailing 's' is dropped: "Columns" becomes "Column", which still matches "Columns".
            // The same step explains singular switch labels such as "Duct Accessorie" further
            // down. pstrFamilyCategory must not be null.
            if (pstrFamilyCategory.GetLast(1) == "s")
            {
                strFamilyCategory = pstrFamilyCategory.Remove(pstrFamilyCategory.Length - 1);
            }
            // Walls are renamed before the discipline is checked, so this also applies to ARC,
            // whose ceiling and floor renames below are never reached for a wall.
            if (strFamilyCategory == "Wall")
            {
                strFamilyCategory = "Bearing Wall";
            }
            else if (pstrClashDisciplineCode == "ARC")
            {
                // These names follow the ARC table wording: "Back of House Regular Ceiling" is row
                // A.180 and "Regular Floors" is row A.210, both in column B.
                if (strFamilyCategory == "Ceiling")
                {
                    strFamilyCategory = "Back of House Regular Ceiling";
                }
                else if (strFamilyCategory == "Floor")
                {
                    strFamilyCategory = "Regular Floors";
                }
            }

            // First pass with the normalised category. It always sets all three out values,
            // through the fallback if no row matches.
            _ClashPriorityStuffQRBG.GetClashPriorityCode(pstrClashDisciplineCode, strFamilyCategory, pstrFamilyName, parrClashPriorityColumnA, parrClashPriorityColumnB,
                parrClashPriorityColumnC, false, out strClashPriority, out strClashGroup1, out strClashGroup2);

            // Substring(1) compares from the second character on, so "A.1000", "S.1000", "M.1000"
            // and "E.1000" all count as the fallback result. A real row such as "A.100" gives
            // ".100" and does not.
            if (strClashGroup1.Substring(1) == ".1000")
            {
                // The friendly category is derived from the already normalised category, so it is
                // matched against singular names and the renamed wall, ceiling and floor.
                string strFriendlyCategory = _ClashPriorityStuffQRBG.GetQRBGFriendlyCategory(pstrClashDisciplineCode, strFamilyCategory, pstrFamilyName, pstrFamilyType);
                // The lookup runs again only when a mapping was found. Its result replaces all
                // three values, even if it ends on the fallback again. An empty mapping keeps the
                // first pass's fallback.
                if (strFriendlyCategory != string.Empty)
                {
                    _ClashPriorityStuffQRBG.GetClashPriorityCode(pstrClashDisciplineCode, strFriendlyCategory, pstrFamilyName, parrClashPriorityColumnA, parrClashPriorityColumnB,
                        parrClashPriorityColumnC, false, out strClashPriority, out strClashGroup1, out strClashGroup2);
                }
            }

            // Assign out variables.
            pstrClashPriority = strClashPriority;
            pstrClashGroup1 = strClashGroup1;
            pstrClashGroup2 = strClashGroup2;
        }

        /// <summary>
        /// Maps an element to a word found in the discipline tables, in four stages. Family-name
        /// keywords come first, for Generic Model and Specialty Equipment only. Then comes the
        /// exact category, then a category that contains "Duct", and last the family type. A stage
        /// runs only while the result is still empty. The first stage to match decides, and empty
        /// is returned if none does.
        /// </summary>
        private static string GetQRBGFriendlyCategory(string pstrClashDisciplineCode, string pstrFamilyCategory, string pstrFamilyName, string pstrFamilyType)
        {
            string strFriendlyCategory = string.Empty;

            // Inside this chain the first keyword that matches wins. Example: a family named "Fire
            // Escape Stair" reaches the "Stair" test before the "Fire" test, so it becomes
            // Transportation, which matches "Vertical Transportation and Circulation" (ARC A.150,
            // STR S.100).
            if (pstrFamilyCategory == "Generic Model" || pstrFamilyCategory == "Specialty Equipment")
            {
                if (pstrFamilyName.Contains("Escalator", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Transportation";
                }
                else if (pstrFamilyName.Contains("Travelator", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Transportation";
                }
                else if (pstrFamilyName.Contains("Elevator", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Transportation";
                }
                else if (pstrFamilyName.Contains("Stair", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Transportation";
                }
                else if (pstrFamilyName.Contains("Ramp", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Transportation";
                }
                else if (pstrFamilyName.Contains("Lift", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Transportation";
                }
                else if (pstrFamilyName.Contains("Ladder", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Ladder";
                }
                else if (pstrFamilyName.Contains("Fire", StringComparison.CurrentCultureIgnoreCase))
                {
                    // For ELEC, "Sensors" is contained in "Sensors and Detectors", row E.120 of
                    // column C.
                    if (pstrClashDisciplineCode == "ELEC")
                    {
                        strFriendlyCategory = "Sensors";
                    }
                    else
                    {
                        strFriendlyCategory = "Fire";
                    }
                }
                else if (pstrFamilyName.Contains("Opening", StringComparison.CurrentCultureIgnoreCase))
                {
                    // "Door" is contained in ARC's "Doors" row, A.50.
                    strFriendlyCategory = "Door";
                }
                else if (pstrFamilyName.Contains("Wall", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Wall";
                }
                else if (pstrFamilyName.Contains("Floor", StringComparison.CurrentCultureIgnoreCase))
                {
                    // STR gets "Slab", contained in "Slabs" (S.30). ARC gets the wording of its
                    // "Regular Floors" row; any other discipline gets plain "Floor".
                    if (pstrClashDisciplineCode == "STR")
                    {
                        strFriendlyCategory = "Slab";
                    }
                    else
                    {
                        strFriendlyCategory = pstrClashDisciplineCode == "ARC" ? "Regular Floors" : "Floor";
                    }
                }
                else if (pstrFamilyName.Contains("Slab", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (pstrClashDisciplineCode == "STR")
                    {
                        strFriendlyCategory = "Slab";
                    }
                    else
                    {
                        strFriendlyCategory = pstrClashDisciplineCode == "ARC" ? "Regular Floors" : "Floor";
                    }
                }
                else if (pstrFamilyName.Contains("Column", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Column";
                }
                else if (pstrFamilyName.Contains("Roof", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Roof";
                }
                else if (pstrFamilyName.Contains("PSD", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Door";
                }
                else if (pstrFamilyName.Contains("Access", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Door";
                }
                else if (pstrFamilyName.Contains("Duct", StringComparison.CurrentCultureIgnoreCase))
                {
                    strFriendlyCategory = "Duct";
                }
                else if (pstrFamilyName.Contains("Ceiling", StringComparison.CurrentCultureIgnoreCase))
                {
                    // ARC uses its own ceiling wording (A.180); other disciplines get plain
                    // "Ceiling".
                    if (pstrClashDisciplineCode == "ARC")
                    {
                        strFriendlyCategory = "Back of House Regular Ceiling";
                    }
                    else
                    {
                        strFriendlyCategory = "Ceiling";
                    }
                }
            }

            if (strFriendlyCategory == string.Empty)
            {
                // Labels are exact, case-sensitive matches on the category after the trailing 's'
                // has gone. That is why they read "Duct Accessorie", "Pipe Accessorie" and
                // "Structural Trusse". A category not listed here falls through with an empty
                // result.
                switch (pstrFamilyCategory)
                {
                    case "Cable Tray Fitting":
                    case "Cable Tray Run":
                    case "Cable Tray":
                        strFriendlyCategory = "Cable Tray";
                        break;
                    case "Conduit Fitting":
                    case "Conduit Run":
                    case "Conduit":
                        strFriendlyCategory = "Conduit";
                        break;
                    case "Ceiling":
                        if (pstrClashDisciplineCode == "ARC")
                        {
                            strFriendlyCategory = "Back of House Regular Ceiling";
                        }
                        else
                        {
                            strFriendlyCategory = "Ceiling";
                        }
                        break;
                    case "Curtain Panel":
                    case "Curtain Wall Mullion":
                    case "Curtain Wall":
                        strFriendlyCategory = "Curtain Wall";
                        break;
                    case "Duct Accessorie":
                    case "Duct Fitting":
                    case "Duct Insulation":
                    case "Duct Lining":
                    case "Flex Duct":
                        // For MECH, "Vent System" is contained in "Vent Systems", row M.40 of
                        // column A.
                        if (pstrClashDisciplineCode == "MECH")
                        {
                            strFriendlyCategory = "Vent System";
                        }
                        else
                        {
                            strFriendlyCategory = "Duct";
                        }
                        break;
                    case "Floor":
                        // For MECH, "Supports for MEP Services" matches row M.390 of column C, so
                        // MECH floors and roofs get priority C.
                        if (pstrClashDisciplineCode == "STR")
                        {
                            strFriendlyCategory = "Slab";
                        }
                        else if (pstrClashDisciplineCode == "MECH")
                        {
                            strFriendlyCategory = "Supports for MEP Services";
                        }
                        else if (pstrClashDisciplineCode == "ARC")
                        {
                            strFriendlyCategory = "Regular Floors";
                        }
                        else
                        {
                            strFriendlyCategory = "Floor";
                        }
                        break;
                    case "Roof":
                        if (pstrClashDisciplineCode == "STR")
                        {
                            strFriendlyCategory = "Slab";
                        }
                        else if (pstrClashDisciplineCode == "MECH")
                        {
                            strFriendlyCategory = "Supports for MEP Services";
                        }
                        else
                        {
                            strFriendlyCategory = "Roof";
                        }
                        break;
                    case "Lighting Device":
                    case "Lighting Fixture":
                        strFriendlyCategory = "Lighting";
                        break;
                    case "Pipe Accessorie":
                    case "Pipe Fitting":
                    case "Pipe Insulation":
                    case "Pipe Placeholder":
                    case "Pipe":
                        // "Under Pressure System" is contained in MECH's "Under Pressure Systems",
                        // row M.80.
                        strFriendlyCategory = "Under Pressure System";
                        break;
                    case "Flex Pipe":
                        strFriendlyCategory = "Gravity Driven System";
                        break;
                    case "Plumbing Fixture":
                        strFriendlyCategory = "Domestic Water";
                        break;
                    case "Gutter":
                        strFriendlyCategory = "Rainwater";
                        break;
                    case "Ramp":
                    case "Stair":
                        strFriendlyCategory = "Transportation";
                        break;
                    case "Structural Foundation":
                        strFriendlyCategory = "Foundation";
                        break;
                    case "Structural Column":
                        strFriendlyCategory = "Column";
                        break;
                    case "Structural Framing":
                    case "Structural Trusse":
                    case "Structural Connection":
                    case "Structural Stiffener":
                        strFriendlyCategory = "Framing";
                        break;
                    case "Fire Alarm Device":
                        // "Sensor" is a substring of "Sensors and Detectors", so this matches the
                        // same ELEC row as the family-name "Fire" case.
                        if (pstrClashDisciplineCode == "ELEC")
                        {
                            strFriendlyCategory = "Sensor";
                        }
                        else
                        {
                            strFriendlyCategory = "Fire";
                        }
                        break;
                    case "Telephone Device":
                    case "Communication Device":
                    case "Data Device":
                    case "Nurse Call Device":
                    case "Security Device":
                    case "Electrical Equipment":
                    case "Electrical Fixture":
                        // "Distribution" is contained in ELEC's "Distribution Board", row E.40.
                        strFriendlyCategory = "Distribution";
                        break;
                    case "Air Terminal":
                    case "Mechanical Equipment":
                        // "Air Terminal" is contained in MECH's "Air Terminals (Air Diffusers and
                        // Air Grilles)", row M.350 of column B.
                        strFriendlyCategory = "Air Terminal";
                        break;
                    case "Sprinkler":
                        strFriendlyCategory = "Sprinkler";
                        break;
                }
            }

            if (strFriendlyCategory == string.Empty)
            {
                // This catches any category with "Duct" in it, in any case, that the switch did
                // not list. Example: "Ducts", cut to "Duct", is not a switch label, so MECH gets
                // "Vent System" here.
                if (pstrFamilyCategory.Contains("Duct", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (pstrClashDisciplineCode == "MECH")
                    {
                        strFriendlyCategory = "Vent System";
                    }
                    else
                    {
                        strFriendlyCategory = "Duct";
                    }
                }
            }

            if (strFriendlyCategory == string.Empty)
            {
                // Slab is tested before Floor and Roof. Example: a type named "Roof Slab" outside
                // STR therefore becomes "Floor" or "Regular Floors", not "Roof".
                if (pstrFamilyType.Contains("Slab", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (pstrClashDisciplineCode == "STR")
                    {
                        strFriendlyCategory = "Slab";
                    }
                    else
                    {
                        strFriendlyCategory = pstrClashDisciplineCode == "ARC" ? "Regular Floors" : "Floor";
                    }
                }
                else if (pstrFamilyType.Contains("Floor", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (pstrClashDisciplineCode == "STR")
                    {
                        strFriendlyCategory = "Slab";
                    }
                    else
                    {
                        strFriendlyCategory = pstrClashDisciplineCode == "ARC" ? "Regular Floors" : "Floor";
                    }
                }
                else if (pstrFamilyType.Contains("Roof", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (pstrClashDisciplineCode == "STR")
                    {
                        strFriendlyCategory = "Slab";
                    }
                    else
                    {
                        strFriendlyCategory = "Roof";
                    }
                }
            }

            // An empty result tells GetClashInfo to keep its first-pass values.
            return strFriendlyCategory;
        }

        /// <summary>
        /// Searches columns A, then B, then C (C is skipped for STR) for the first row whose
        /// description contains pstrFamilyCategory. The first table to match gives the letter, and
        /// the matched row's code becomes group 1. If nothing matches, a fixed fallback per
        /// discipline is used. Group 2 is always empty.
        /// </summary>
        public static void GetClashPriorityCode(string pstrClashDisciplineCode, string pstrFamilyCategory, string pstrFamilyName, string[,] parrClashPriorityColumnA,
            string[,] parrClashPriorityColumnB, string[,] parrClashPriorityColumnC, bool lblnDisplayDebugMessages,
            out string pstrClashPriority, out string pstrClashGroup1, out string pstrClashGroup2)
        {
            string strClashPriority = string.Empty;
            string strClashGroup1 = string.Empty;
            // In QRBG scheme, Group 2 never changes
            string strClashGroup2 = "";

            // Length counts every cell of the two-column array, so Length / 2 is the number of
            // rows. STR column A, for example, has 12 rows and a Length of 24. Contains is a
            // case-sensitive substring test.
            for (int intCounter = 0; intCounter < parrClashPriorityColumnA.Length / 2; intCounter++)
            {
                // Group 1 is set before the test, so after the break it holds the code of the
                // matching row. When nothing matches, a later column or the fallback below
                // overwrites it.
                strClashGroup1 = parrClashPriorityColumnA[intCounter, 0];
                if (parrClashPriorityColumnA[intCounter, 1].Contains(pstrFamilyCategory))
                {
                    strClashPriority = "A";
                    break;
                }
            }

            if (strClashPriority == string.Empty)
            {
                // Column B is searched only when column A found nothing.
                for (int intCounter = 0; intCounter < parrClashPriorityColumnB.Length / 2; intCounter++)
                {
                    strClashGroup1 = parrClashPriorityColumnB[intCounter, 0];
                    if (parrClashPriorityColumnB[intCounter, 1].Contains(pstrFamilyCategory))
                    {
                        strClashPriority = "B";
                        break;
                    }
                }
            }

            // STR never searches column C; its column C is a single blank row.
            if (pstrClashDisciplineCode != "STR")
            {
                if (strClashPriority == string.Empty)
                {
                    for (int intCounter = 0; intCounter < parrClashPriorityColumnC.Length / 2; intCounter++)
                    {
                        strClashGroup1 = parrClashPriorityColumnC[intCounter, 0];
                        if (parrClashPriorityColumnC[intCounter, 1].Contains(pstrFamilyCategory))
                        {
                            strClashPriority = "C";
                            break;
                        }
                    }
                }
            }

            // Example: an ELEC category that no row contains ends as C with E.1000. STR falls back
            // to B with S.1000, and an unknown discipline falls back as ARC does, to C with
            // A.1000. GetClashInfo detects these ".1000" codes to decide on its retry.
            if (strClashPriority == string.Empty)
            {
                switch (pstrClashDisciplineCode)
                {
                    case "ARC":
                        strClashPriority = "C";
                        strClashGroup1 = "A.1000";
                        break;
                    case "STR":
                        strClashPriority = "B";
                        strClashGroup1 = "S.1000";
                        break;
                    case "MECH":
                        strClashPriority = "C";
                        strClashGroup1 = "M.1000";
                        break;
                    case "ELEC":
                        strClashPriority = "C";
                        strClashGroup1 = "E.1000";
                        break;
                    default:
                        strClashPriority = "C";
                        strClashGroup1 = "A.1000";
                        break;
                }
            }

            // Assign out variables.
            pstrClashPriority = strClashPriority;
            pstrClashGroup1 = strClashGroup1;
            pstrClashGroup2 = strClashGroup2;
        }

        /// <summary>
        /// Builds the three lookup tables for one discipline as [group code, description] rows. Row
        /// order matters, because GetClashPriorityCode takes the first row that contains the
        /// category. An unknown discipline gets one blank row in each column.
        /// </summary>
        public static void MakeClashPriorityColumnArray(string pstrClashDisciplineCode, out string[,] parrClashPriorityColumnA,
            out string[,] parrClashPriorityColumnB, out string[,] parrClashPriorityColumnC)
        {
            // discipline column A =======================================================================
            string[,] arrClashPriorityColumnA;

            switch (pstrClashDisciplineCode)
            {
                case "ARC":
                    // Descriptions are mostly plural, so singular categories match by substring.
                    // Example: "Column" is found in row A.30 "Columns".
                    arrClashPriorityColumnA = new string[,] { { "A.10"  , "Vaulted Ceilings" },
                        { "A.20" , "Front of House Regular Ceilings" },
                        { "A.30" , "Columns" },
                        { "A.40" , "Curtain Walls" },
                        { "A.50" , "Doors" },
                        { "A.60" , "Raised Floors" },
                        { "A.70" , "Fixed Furnishing" },
                        { "A.80" , "Handrails, Ladders and Guardrails" },
                        { "A.90" , "Insulation" },
                        { "A.100", "Louvres" },
                        { "A.120", "Rainwater Products" },
                        { "A.130", "Roofs" },
                        { "A.140", "Supports and Restraints" },
                        { "A.150", "Vertical Transportation and Circulation" },
                        { "A.160", "Windows" } };
                    break;
                case "STR":
                    arrClashPriorityColumnA = new string[,] { { "S.10" , "Foundations" },
                        { "S.20" , "Columns" },
                        { "S.30" , "Slabs" },
                        { "S.40" , "Framing" },
                        { "S.50" , "Bearing Walls" },
                        { "S.60" , "Retaining Walls" },
                        { "S.70" , "Supports and Restraints" },
                        { "S.80" , "Structural Cable Systems" },
                        { "S.100", "Vertical Transportation and Circulation" },
                        { "S.110", "Walkways" },
                        { "S.120", "Underground Stabling Track" },
                        { "S.140", "Manhole, Inspection Chambers and Gullies" } };
                    break;
                case "MECH":
                    arrClashPriorityColumnA = new string[,] { { "M.10" , "Supply" },
                        { "M.20" , "Return" },
                        { "M.30" , "Exhaust" },
                        { "M.40" , "Vent Systems" },
                        { "M.50" , "Chilled Water" },
                        { "M.60" , "Domestic Water" },
                        { "M.70" , "Gravity Driven Systems" },
                        { "M.80" , "Under Pressure Systems" },
                        { "M.90" , "Fire Protection" },
                        { "M.100", "Air Handling Units" },
                        { "M.120", "Boilers" },
                        { "M.140", "Calorifiers and Heat Exchangers" },
                        { "M.160", "Chillers and Cooling Towers" },
                        { "M.180", "Energy Recovery Unit" },
                        { "M.200", "Packaged Units" },
                        { "M.220", "Pumps and Pressurization Unit" },
                        { "M.240", "Louvres" },
                        { "M.260", "Storage Tanks and Cylinders" } };
                    break;
                case "ELEC":
                    arrClashPriorityColumnA = new string[,] { { "E.10", "Cable Trays, Ladders, Raceways" },
                        { "E.20" , "Cable Conduit, Ducting And Trunking" },
                        { "E.30", "Control Panels" },
                        { "E.40" , "Distribution Board" },
                        { "E.50" , "Lighting Fixtures" },
                        { "E.60" , "Motor Control Center" } };
                    break;
                default:
                    // The single blank row keeps the array at one row, so the search loop runs
                    // once. A non-empty category is never contained in "", and the search then
                    // reaches the discipline fallback.
                    arrClashPriorityColumnA = new string[,] { { "", "" } };
                    break;
            }

            // discipline column B =======================================================================
            string[,] arrClashPriorityColumnB;

            switch (pstrClashDisciplineCode)
            {
                case "ARC":
                    // This column holds the targets of GetClashInfo's ARC renames: A.180 for
                    // ceilings, A.210 for floors, and A.240 "Non Bearing Wall", which contains
                    // "Bearing Wall".
                    arrClashPriorityColumnB = new string[,] { { "A.180" , "Back of House Regular Ceiling" },
                        { "A.190" , "Cladding" },
                        { "A.200" , "Fire and Smoke Control Barriers" },
                        { "A.210" , "Regular Floors" },
                        { "A.220" , "Shading System" },
                        { "A.230" , "Signage Products" },
                        { "A.240" , "Non Bearing Wall" } };
                    break;
                case "STR":
                    arrClashPriorityColumnB = new string[,] { { "S.50", "Bearing Walls" },
                        { "S.130", "Curtain Walls" } };
                    break;
                case "MECH":
                    arrClashPriorityColumnB = new string[,] { { "M.10" , "Supply" },
                        { "M.20" , "Return" },
                        { "M.30" , "Exhaust" },
                        { "M.40" , "Vent Systems" },
                        { "M.50" , "Chilled Water" },
                        { "M.60" , "Domestic Water" },
                        { "M.70" , "Gravity Driven Systems" },
                        { "M.80" , "Under Pressure Systems" },
                        { "M.90" , "Fire Protection" },
                        { "M.290", "Air Curtains" },
                        { "M.300", "Fan Coil Units" },
                        { "M.310", "Fans" },
                        { "M.320", "Separators" },
                        { "M.330", "Water Heaters" },
                        { "M.340", "Variable Air Volume Box" },
                        { "M.350", "Air Terminals (Air Diffusers and Air Grilles)" },
                        { "M.370", "Sprinklers and Hydrants" },
                        { "M.380", "Extract Hoods" } };
                    break;
                case "ELEC":
                    arrClashPriorityColumnB = new string[,] { { "E.10" , "Cable Trays, Ladders, Raceways" },
                        { "E.20" , " Cable Conduit, Ducting And Trunking" } };
                    break;
                default:
                    arrClashPriorityColumnB = new string[,] { { "", "" } };
                    break;
            }

            // discipline column C =======================================================================
            string[,] arrClashPriorityColumnC;

            switch (pstrClashDisciplineCode)
            {
                case "ARC":
                    arrClashPriorityColumnC = new string[,] { { "A.250" , "Barriers" },
                        { "A.260" , "Curbs and Pavement" },
                        { "A.270" , "Environment" },
                        { "A.280" , "Railing and Fences" },
                        { "A.290" , "Site Work" },
                        { "A.300" , "Spaces" },
                        { "A.310" , "Partition Walls" } };
                    break;
                case "STR":
                    // GetClashPriorityCode never searches column C for STR, so this blank row is
                    // never read.
                    arrClashPriorityColumnC = new string[,] { { "", "" } };
                    break;
                case "MECH":
                    arrClashPriorityColumnC = new string[,] { { "M.10" , "Supply" },
                        { "M.20" , "Return" },
                        { "M.30" , "Exhaust" },
                        { "M.40" , "Vent Systems" },
                        { "M.50" , "Chilled Water" },
                        { "M.60" , "Domestic Water" },
                        { "M.70" , "Gravity Driven Systems" },
                        { "M.80" , "Under Pressure Systems" },
                        { "M.90" , "Fire Protection" },
                        { "M.390", "Supports for MEP Services" },
                        { "M.400", "Sensors and Detectors" },
                        { "M.410", "Insulation" },
                        { "M.420", "Access Panels" } };
                    break;
                case "ELEC":
                    arrClashPriorityColumnC = new string[,] { { "E.10" , "Cable Trays, Ladders, Raceways" },
                        { "E.20" , " Cable Conduit, Ducting And Trunking" },
                        { "E.110", "Inverters, Battery Unit, UPS" },
                        { "E.120", "Sensors and Detectors" },
                        { "E.130", "Supports for MEP Services" } };
                    break;
                default:
                    arrClashPriorityColumnC = new string[,] { { "", "" } };
                    break;
            }

            // assign out parameters
            parrClashPriorityColumnA = arrClashPriorityColumnA;
            parrClashPriorityColumnB = arrClashPriorityColumnB;
            parrClashPriorityColumnC = arrClashPriorityColumnC;
        }
    }
}
