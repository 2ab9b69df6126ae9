using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Fills the QRBG clash parameters (CD_Clash_Priority, CD_Clash_Group1, CD_Clash_Group2) of
    /// the model elements from the discipline tables of _ClashPriorityStuffQRBG.
    /// </summary>
    public static class _QRBGParameterPop
    {
        private static readonly string[] m_strParameterNames = { "CD_Clash_Priority", "CD_Clash_Group1", "CD_Clash_Group2" };

        /// <summary>
        /// The discipline of the model, read from the parts of its file name ("...-S-..." or
        /// "..._STR_..." is structural); architectural when none is named.
        /// </summary>
        private static string GetDisciplineCode(Document pDoc)
        {
            // Parts are whole tokens, so "STRAND" is not structural. Example: "PRJ-M-L01" splits
            // into PRJ, M, L01 and gives MECH.
            string[] lstrParts = Path.GetFileNameWithoutExtension(pDoc.PathName ?? string.Empty).ToUpper().Split('-', '_', ' ', '.');
            // Checked in order S, M, E: a name with both an S and an M part is STR.
            if (lstrParts.Contains("S") || lstrParts.Contains("STR")) return "STR";
            if (lstrParts.Contains("M") || lstrParts.Contains("MECH")) return "MECH";
            if (lstrParts.Contains("E") || lstrParts.Contains("ELEC")) return "ELEC";
            return "ARC";
        }

        /// <summary>
        /// Sets the clash parameters of every model element that has them (only empty ones unless
        /// overwriting). Count is the number of elements left in the discipline's ".1000" default
        /// group, prefix the discipline letter, console one CSV line per element set.
        /// </summary>
        public static Result PutQRBGParameterValues(Document pDoc, string pstrDeliveryStage, bool pblnOverwriteParameters,
            out string pstrStatusMessage, out string pstrConsoleMsg, out string pstrLogFile, out int pintCount, out string pstrPW2Rvt)
        {
            string lstrDiscipline = GetDisciplineCode(pDoc);
            // One letter: A, S, M or E; with ".1000" it names the default group, e.g. "S.1000".
            string lstrPrefix = lstrDiscipline.Substring(0, 1);
            string[,] arrA, arrB, arrC;
            _ClashPriorityStuffQRBG.MakeClashPriorityColumnArray(lstrDiscipline, out arrA, out arrB, out arrC);

            // The header is always the first line, so the console text is never empty even when
            // nothing is set.
            List<string> lstLines = new List<string> { "ElementId,Category,Family,Type,ClashPriority,ClashGroup1,ClashGroup2" };
            int lintElements = 0;
            int lintDefault = 0;

            // One transaction for every element: if anything throws before Commit, disposing it
            // rolls all changes back.
            using (Transaction t = new Transaction(pDoc, "QRBG Parameters"))
            {
                t.Start();
                foreach (Element e in new FilteredElementCollector(pDoc).WhereElementIsNotElementType())
                {
                    // Elements without a category or without CD_Clash_Group1 are skipped, even if
                    // they carry the other two parameters.
                    if (e.Category == null || e.LookupParameter(m_strParameterNames[1]) == null)
                        continue;

                    string lstrFamilyName;
                    string lstrFamilyType;
                    FamilyInstance fi = e as FamilyInstance;
                    if (fi != null)
                    {
                        lstrFamilyName = fi.Symbol.Family.Name;
                        lstrFamilyType = fi.Symbol.Name;
                    }
                    else
                    {
                        // Elements that are not family instances take names from their type; with
                        // no type both names are empty.
                        ElementType et = pDoc.GetElement(e.GetTypeId()) as ElementType;
                        lstrFamilyName = et == null ? string.Empty : et.FamilyName;
                        lstrFamilyType = et == null ? string.Empty : et.Name;
                    }

                    string lstrPriority, lstrGroup1, lstrGroup2;
                    _ClashPriorityStuffQRBG.GetClashInfo(lstrDiscipline, e.Category.Name, lstrFamilyName, lstrFamilyType,
                        arrA, arrB, arrC, out lstrPriority, out lstrGroup1, out lstrGroup2);

                    string[] lstrValues = { lstrPriority, lstrGroup1, lstrGroup2 };
                    bool lblnSet = false;
                    for (int i = 0; i < m_strParameterNames.Length; i++)
                    {
                        Parameter p = e.LookupParameter(m_strParameterNames[i]);
                        // Read-only parameters are skipped, and filled ones too unless
                        // overwriting.
                        if (p == null || p.IsReadOnly)
                            continue;
                        if (!pblnOverwriteParameters && !string.IsNullOrEmpty(p.AsString()))
                            continue;
                        p.Set(lstrValues[i]);
                        lblnSet = true;
                    }
                    // An element is counted and logged only when at least one of its parameters
                    // was written.
                    if (!lblnSet)
                        continue;

                    lintElements += 1;
                    if (lstrGroup1 == lstrPrefix + ".1000")
                        lintDefault += 1;
                    lstLines.Add(string.Join(",", e.Id.ToString(), e.Category.Name, lstrFamilyName, lstrFamilyType, lstrPriority, lstrGroup1, lstrGroup2));
                }
                t.Commit();
            }

            pstrStatusMessage = "QRBG Parameters set on [" + lintElements.ToString() + "] Elements" + Environment.NewLine +
                                "Discipline: " + lstrDiscipline + "   Delivery Stage: " + pstrDeliveryStage;
            pstrConsoleMsg = string.Join(Environment.NewLine, lstLines);
            // Only the name is returned; the CSV lines travel in pstrConsoleMsg.
            pstrLogFile = UserLogTools.GetLogFileNameFull(pDoc, true, "QRBG", "_", ".csv");
            pintCount = lintDefault;
            pstrPW2Rvt = lstrPrefix;
            return Result.Succeeded;
        }
    }
}
