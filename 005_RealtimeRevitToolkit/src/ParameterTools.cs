/*
 * Reads, writes, binds and exports Revit parameters through static helpers that take a Document,
 * Element or application object and act on its parameter bindings, view sheets, family types and
 * project information. Several setters open their own Revit transaction, so they must be called
 * while no other transaction is open on that document, whereas RawAttachSharedParameter,
 * AddProjectParameterBinding and SetParameter leave the transaction to the caller. Values are
 * turned into text by a few storage-type switches (GetFamilyParamValueString, GetParameterValue,
 * GetParameterValue2, GetParameterValueString), which the sheet reports and the Excel exports
 * reuse. The two export methods group every element by category name and write one worksheet per
 * category through the workbook helpers. Shared static state is the lazily filled built-in
 * category range, the static FileName on RawProjectParameterInfo and the updater ids held by
 * MyUpdater.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Realtime.Common.Forms;
using Realtime.Common.Toolkit;
using Realtime.OpenXML.Toolkit;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Binding = Autodesk.Revit.DB.Binding;
using View = Autodesk.Revit.DB.View;
using SimpleLogger;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Utility methods for reading, writing, binding and exporting Revit parameters.
    /// </summary>
    class ParameterTools
    {

        /// <summary>
        /// Bounds of the BuiltInCategory enum's integer values, filled on first use by
        /// SetMinAndMaxBuiltInCategory. A value of zero in _min_bic means the range has not been
        /// computed yet, and BuiltInCategoryString reads both bounds to decide whether an integer
        /// can be shown as a category name.
        /// </summary>
        static int _min_bic;
        static int _max_bic; 

        /// <summary>
        /// Bind A List Of Parameter Definitions to A List of Categories
        /// </summary>
        /// <param name="pDoc">DocumentUnderTest</param>
        /// <param name="pDefList">List of Parameter Definitions</param>
        /// <param name="pCatList">List of Categories</param>
        /// <param name="pBipGroup">Property Group for Parameters</param>
        /// <param name="pblnInstance">Instance Parameters: True | False</param> 
        /// <param name="pstrLogFileText">Processing result passed back to caller for logging</param>
        /// <param name="pintObjectsProcessed">Summary number of objects updated</param>
        /// <returns>Autodesk.Revit.UI.Result: Succeeded | Failed | Cancelled</returns>
        public static Autodesk.Revit.UI.Result BindDefinitionsToCategories(Document pDoc, List<Definition> pDefList, List<Category> pCatList, BuiltInParameterGroup pBipGroup, bool pblnInstance,
    out string pstrLogFileText, out int pintObjectsProcessed)
        {
            // The result is overwritten with Succeeded before any work starts and exceptions
            // inside the loop are caught, so every path that reaches the end reports Succeeded; a
            // failed binding only shows up as a missing log row and a lower processed count.
            Autodesk.Revit.UI.Result lpar_Result = Autodesk.Revit.UI.Result.Cancelled;

            int llngCounter = 0;
            string lstrCatsBound = string.Empty;
            string lstrLogFileText = string.Empty;
            // The log text starts with a CSV header line. Each bound definition appends one row,
            // such as Width,Instance,<group label>, where the label is LabelUtils' display text
            // for pBipGroup.
            lstrLogFileText = "Shared Parameter,Bind Type,Parameter Group";

            lpar_Result = Autodesk.Revit.UI.Result.Succeeded;

            // One CategorySet is built up front and reused for every binding, so each definition
            // ends up bound to exactly the same categories. An empty pCatList gives an empty set.
            CategorySet lobjCategorySet_SameForAll = new CategorySet();
            foreach (Category llpar_Cat in pCatList) lobjCategorySet_SameForAll.Insert(llpar_Cat);
            bool lblnAbortFlag;
            lblnAbortFlag = false;

            // The group gathers one transaction per definition. Once assimilated, the whole run
            // shows as a single undo step, while a failure on one definition leaves the
            // definitions committed before it in place.
            using (TransactionGroup transGroup = new TransactionGroup(pDoc, "BindDefinitionsToCategories"))
            {				
				if (transGroup.Start() == TransactionStatus.Started)
				{
					string lstrMessage;
					string lstrCaption;
					string lstrSubMessage;
					string lstrSubCaption;
					int llngSub;
					int llngSubTotal;

					lstrMessage = "Element";
					lstrCaption = "Overall Process: ";
					llngSub = 0;
					// The overall bar has one step per definition. With two or more, the caption
					// word goes through PluralString, so three definitions give the text {0} of 3
					// followed by the plural word and Complete, with {0} left as a placeholder for
					// the running count.
					llngSubTotal = pDefList.Count;

					if (llngSubTotal > 1)
					{
						lstrMessage = StringTools.PluralString(lstrMessage);
					}

					lstrMessage = "{0} of " + llngSubTotal.ToString() + " " + lstrMessage + " Complete";

					lstrSubMessage = "Element";
					lstrSubCaption = "Current Task: ";
					// The sub-task bar is sized for a single step, which matches the one Insert
					// done per definition; ResetCurrent and IncrementCurrent move it through that
					// step for each definition.
					int llngMax = 1;

					if (llngMax > 1)
					{
						lstrSubMessage = StringTools.PluralString(lstrSubMessage);
					}

					lstrSubMessage = "{0} of " + llngMax.ToString() + " " + lstrSubMessage;

					using (ProgressFormMulti progressForm = new ProgressFormMulti(lstrCaption, lstrMessage, llngSubTotal, lstrSubCaption, lstrSubMessage, llngMax))
					{
						progressForm.Text = lstrCaption;
						// DoEvents lets the form paint before the first Revit call blocks the UI
						// thread.
						System.Windows.Forms.Application.DoEvents();

						foreach (Definition ldef in pDefList)
						{
							// Abort is polled once per definition, before its transaction starts.
							// A definition that is already being bound always finishes, and
							// breaking out skips only the remaining ones.
							if (progressForm.GetAbortFlag())
							{
								break;
							}

							// Each definition gets its own transaction, so an exception from
							// Insert or Commit is logged and only that definition is lost.
							// Disposing a started transaction that was not committed rolls it
							// back.
							using (Transaction transaction = new Transaction(pDoc, "BindDefinitionToCategories"))
							{
								if (transaction.Start() == TransactionStatus.Started)
								{
									try
									{
										progressForm.ResetCurrent(lstrSubCaption, "");
										if (pblnInstance)
										{
											// The instance binding is created from the shared
											// category set, and Insert adds the definition to the
											// document's binding map under the requested property
											// group.
											InstanceBinding llobjInstanceBinding = pDoc.Application.Create.NewInstanceBinding(lobjCategorySet_SameForAll);

											pDoc.ParameterBindings.Insert(ldef, llobjInstanceBinding, pBipGroup);
											// The counter and the log row advance whenever Insert
											// returns without throwing, whatever boolean it
											// returns.
											llngCounter += 1;
											lstrLogFileText += Environment.NewLine + ldef.Name + ",Instance,";
											lstrLogFileText += LabelUtils.GetLabelFor(pBipGroup).ToString();
										}
										else
										{
											// The type branch mirrors the instance branch, using a
											// TypeBinding over the same category set, and logs the
											// bind type as Type.
											TypeBinding llobjTypeBinding = pDoc.Application.Create.NewTypeBinding(lobjCategorySet_SameForAll);

											pDoc.ParameterBindings.Insert(ldef, llobjTypeBinding, pBipGroup);
											llngCounter += 1;
											lstrLogFileText += Environment.NewLine + ldef.Name + ",Type,";
											lstrLogFileText += LabelUtils.GetLabelFor(pBipGroup).ToString();
										}
										// Only after Commit does the sub-task bar advance. An
										// exception skips IncrementCurrent, and the catch logs it.
										transaction.Commit();
										progressForm.IncrementCurrent(lstrSubCaption, "");
									}
									catch (Exception ex)
									{
										SimpleLog.Log(ex);
									}
								}
							}

							// The overall bar advances for every definition, including ones whose
							// binding threw, so it reaches the total unless the loop breaks on
							// abort.
							progressForm.IncrementOverall(lstrCaption, "");
						} // foreach (Definition ldef in pDefList)

						progressForm.Close();

					}

					// Assimilate merges the committed per-definition transactions into one undo
					// record. The roll-back branch would discard every definition committed in
					// this run.
					if (!lblnAbortFlag) transGroup.Assimilate();
					else transGroup.RollBack();

				}

            }

            // Step 1.0 Report Results
            pintObjectsProcessed = llngCounter;
            // Both out values are assigned after the transaction group is disposed, so the caller
            // gets the count and log even when the group never started (both then stay at their
            // initial values).
            pstrLogFileText = lstrLogFileText;
            return lpar_Result;

        }

        /// <summary>
        /// Loads Shared Parameters File
        /// </summary>
        /// <param name="puiApp"></param>
        /// <param name="pstrFileName"></param>
        /// <returns></returns>
        public static DefinitionFile LoadSharedParameterFile(UIApplication puiApp, string pstrFileName)
        {

            // Setting SharedParametersFilename changes the application's active shared parameter
            // file for the rest of the session, so later calls to GetSharedParameterFile open this
            // file too. Any exception is logged and null is returned.
            DefinitionFile definitionFile = null;
            try
            {
                puiApp.Application.SharedParametersFilename = pstrFileName;
                definitionFile = puiApp.Application.OpenSharedParameterFile();
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return definitionFile;
        }

        /// <summary>
        /// Returns Currently Loaded Shared Parameters File
        /// </summary>
        /// <param name="puiApp"></param>
        /// <returns></returns>
        public static DefinitionFile GetSharedParameterFile(UIApplication puiApp)
        {
            DefinitionFile definitionFile = null;
            try
            {
                // Opens whatever file the application currently points at, without changing it. An
                // exception is logged and null is returned, so callers must handle a null
                // DefinitionFile.
                definitionFile = puiApp.Application.OpenSharedParameterFile();
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return definitionFile;
        }

        /// <summary>
        /// Returns Fully Qualified Name of Currently Loaded Shared Parameters File
        /// </summary>
        /// <param name="pDefFile"></param>
        /// <returns></returns>
        public static string GetSharedParameterFileName(DefinitionFile pDefFile)
        {
            string lstrFileName = string.Empty;
            try
            {
                // A null pDefFile throws on this read, and after logging the method returns an
                // empty string, so empty means either no name or no file.
                lstrFileName = pDefFile.Filename;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }

            return lstrFileName;

        }

        /// <summary>
        /// Returns Summary of Active Shared Parameters File
        /// </summary>
        /// <param name="_df">Shared Parameters File</param>
        /// <param name="pDefinitionsByGroup">Definitions Sorted By Group Name</param>
        /// <param name="pDefinitionsByType">Definitions Sorted By Parameter Type</param>
        public static void GetParametersSorted(DefinitionFile _df, out SortedDictionary<string, List<Definition>> pDefinitionsByGroup,
            out SortedDictionary<string, List<Definition>> pDefinitionsByType)
        {

            // Each definition goes into both dictionaries once: keyed by its group's name, and
            // keyed by its ParameterType name. For example, group Doors holding Text definitions A
            // and B gives ByGroup[Doors] = [A, B] and ByType[Text] = [A, B]. With a null file both
            // dictionaries come back empty.
            SortedDictionary<string, List<Definition>> lDefinitionsByGroup = new SortedDictionary<string, List<Definition>>();
            SortedDictionary<string, List<Definition>> lDefinitionsByType = new SortedDictionary<string, List<Definition>>();
            if (_df != null)
            {
                try
                {
                    // An exception partway through the walk is logged, and the dictionaries keep
                    // what was added so far; they are still returned rather than discarded.
                    foreach (DefinitionGroup ldefGroup in _df.Groups)
                    {
                        foreach (Definition ldef in ldefGroup.Definitions)
                        {
                            // Add By Group
                            if (!lDefinitionsByGroup.ContainsKey(ldefGroup.Name))
                            {
                                List<Definition> listDefinition = new List<Definition>();
                                listDefinition.Add(ldef);
                                lDefinitionsByGroup.Add(ldefGroup.Name, listDefinition);
                            }
                            else
                            {
                                lDefinitionsByGroup[ldefGroup.Name].Add(ldef);
                            }

                            // Add By Type
                            if (!lDefinitionsByType.ContainsKey(ldef.ParameterType.ToString()))
                            {
                                List<Definition> listDefinition = new List<Definition>();
                                listDefinition.Add(ldef);
                                lDefinitionsByType.Add(ldef.ParameterType.ToString(), listDefinition);
                            }
                            else
                            {
                                lDefinitionsByType[ldef.ParameterType.ToString()].Add(ldef);
                            }

                        }
                    }

                }
                catch (Exception ex)
                {
                    SimpleLog.Log(ex);
                }
            }
            pDefinitionsByGroup = lDefinitionsByGroup;
            pDefinitionsByType = lDefinitionsByType;

        }

        /// <summary>
        /// Retrieves Display Unit Type Of Family Parameter
        /// </summary>
        /// <param name="p">Family Parameter</param>
        /// <returns></returns>
        public static string GetDUTString(FamilyParameter p)
        {
            string dutString = string.Empty;

            try
            {
                // Reading DisplayUnitType throws for parameters that have no measurable unit, such
                // as text or Yes/No. The empty catch turns that into an empty string instead of
                // failing the caller.
                dutString = p.DisplayUnitType.ToString();
            }
            catch { }

            return dutString;
        }

        /// <summary>
        /// Retrieves Display Unit Type Of Parameter
        /// </summary>
        /// <param name="p">Parameter</param>
        /// <returns></returns>
        public static string GetDUTString(Parameter p)
        {
            string dutString = string.Empty;

            try
            {
                // Same rule as the family-parameter overload: an empty string stands for no
                // display unit, or for any read that threw.
                dutString = p.DisplayUnitType.ToString();
            }
            catch { }

            return dutString;
        }


        /// <summary>
        /// Turns the current element's parameters into ParameterInfo objects
        /// Context: Revit
        /// </summary>
        public static List<ParameterInfo> GetParametersInfo(Element pE)
        {

            // Builds one ParameterInfo per parameter in the element's parameter set. Value is the
            // display string from AsValueString. ID is the shared GUID for shared parameters;
            // otherwise it is the BuiltInParameter name of the internal definition, which for
            // non-built-in project parameters reads INVALID.
            return pE.Parameters.Cast<Parameter>().Select(p => new ParameterInfo
            {
                Name = p.Definition.Name,
                Value = p.AsValueString(),
                Group = p.Definition.ParameterGroup,
                Type = p.Definition.ParameterType,
                Storage = p.StorageType,
                Unit = GetDUTString(p),
                Shared = p.IsShared,
                ReadOnly = p.IsReadOnly,
                ID = p.IsShared ? (p.GUID.ToString()) : (p.Definition as InternalDefinition).BuiltInParameter.ToString()
            }).ToList();
        }
        /// <summary>
        /// Gets The Parameters For All View Sheets In The Current Document
        /// </summary>
        public static string GetSheetParameters(Document pDoc)
        {

            // Builds a plain-text report with one block per printable, non-template sheet: six
            // fixed lines labelled with the local variable names, then every sheet parameter as
            // Name: value, then a separator line.
            string lstrData = string.Empty;

            FilteredElementCollector lfeColSheets = new FilteredElementCollector(pDoc);
            // OfClass applies the filter to the collector itself, so the loop below only sees
            // ViewSheet elements.
            lfeColSheets.OfClass(typeof(ViewSheet));

            foreach (ViewSheet lvs in lfeColSheets)
            {
                if (lvs.IsTemplate == false)
                {
                    if (lvs.CanBePrinted == true)
                    {
                        string lstrSheetNumber = string.Empty;
                        string lstrSheetName = string.Empty;
                        int lintScale = 0;
                        string lstrRevisionCurrent = string.Empty;
                        string lstrRevisionDescription = string.Empty;
                        string lstrRevisionDate = string.Empty;

                        lstrSheetNumber = lvs.SheetNumber;
                        lstrSheetName = lvs.Name;
                        lintScale = lvs.Scale;

                        try
                        {
                            // The three revision reads share one try block. If get_Parameter
                            // returns null for the first, the formatter throws and the other two
                            // are skipped, so all three fields stay empty instead of the whole
                            // report failing.
                            lstrRevisionCurrent = GetFamilyParamValueString(lvs.get_Parameter(BuiltInParameter.SHEET_CURRENT_REVISION), pDoc);
                            lstrRevisionDescription = GetFamilyParamValueString(lvs.get_Parameter(BuiltInParameter.SHEET_CURRENT_REVISION_DESCRIPTION), pDoc);
                            lstrRevisionDate = GetFamilyParamValueString(lvs.get_Parameter(BuiltInParameter.SHEET_CURRENT_REVISION_DATE), pDoc);
                        }
                        catch (Exception)
                        {

                        }
                        lstrData += "lstrSheetNumber: " + lstrSheetNumber + Environment.NewLine;
                        lstrData += "lstrSheetName: " + lstrSheetName + Environment.NewLine;
                        lstrData += "lintScale: " + lintScale.ToString() + Environment.NewLine;
                        lstrData += "lstrRevisionCurrent: " + lstrRevisionCurrent + Environment.NewLine;
                        lstrData += "lstrRevisionDescription: " + lstrRevisionDescription + Environment.NewLine;
                        lstrData += "lstrRevisionDate: " + lstrRevisionDate + Environment.NewLine;

                        // This loop sits outside the try, so an exception from formatting any
                        // sheet parameter propagates to the caller and no partial report is
                        // returned.
                        foreach (Parameter lpar2 in lvs.Parameters)
                        {
                            lstrData += lpar2.Definition.Name + ": " + GetFamilyParamValueString(lpar2, pDoc) + Environment.NewLine;
                        }
                        lstrData += "____________________________" + Environment.NewLine;
                    }
                }

            }

            return lstrData;
        }

        /// <summary>
        /// Retrieves Paramneters for Single View Sheet
        /// </summary>
        /// <param name="pDoc"></param>
        /// <param name="pE"></param>
        /// <returns></returns>
        public static string GetSheetParameters(Document pDoc, Element pE)
        {
            string lstrData = string.Empty;

            // Same block format as the document-wide report, but for one element. A template or
            // non-printable sheet gives an empty string.
            ViewSheet lvs = pE as ViewSheet;

            if (lvs.IsTemplate == false)
            {
                if (lvs.CanBePrinted == true)
                {
                    string lstrSheetNumber = string.Empty;
                    string lstrSheetName = string.Empty;
                    int lintScale = 0;
                    string lstrRevisionCurrent = string.Empty;
                    string lstrRevisionDescription = string.Empty;
                    string lstrRevisionDate = string.Empty;

                    lstrSheetNumber = lvs.SheetNumber;
                    lstrSheetName = lvs.Name;
                    lintScale = lvs.Scale;

                    try
                    {
                        lstrRevisionCurrent = GetFamilyParamValueString(lvs.get_Parameter(BuiltInParameter.SHEET_CURRENT_REVISION), pDoc);
                        lstrRevisionDescription = GetFamilyParamValueString(lvs.get_Parameter(BuiltInParameter.SHEET_CURRENT_REVISION_DESCRIPTION), pDoc);
                        lstrRevisionDate = GetFamilyParamValueString(lvs.get_Parameter(BuiltInParameter.SHEET_CURRENT_REVISION_DATE), pDoc);
                    }
                    catch (Exception ex)
                    {
                        // Unlike the document-wide version, a failure while reading the revision
                        // fields is shown in a message box, and the report then continues with
                        // whatever was read before the failure.
                        MessageBox.Show(ex.Message);
                    }
                    lstrData += "lstrSheetNumber: " + lstrSheetNumber + Environment.NewLine;
                    lstrData += "lstrSheetName: " + lstrSheetName + Environment.NewLine;
                    lstrData += "lintScale: " + lintScale.ToString() + Environment.NewLine;
                    lstrData += "lstrRevisionCurrent: " + lstrRevisionCurrent + Environment.NewLine;
                    lstrData += "lstrRevisionDescription: " + lstrRevisionDescription + Environment.NewLine;
                    lstrData += "lstrRevisionDate: " + lstrRevisionDate + Environment.NewLine;

                    foreach (Parameter lpar2 in lvs.Parameters)
                    {
                        lstrData += lpar2.Definition.Name + ": " + GetFamilyParamValueString(lpar2, pDoc) + Environment.NewLine;
                    }
                    lstrData += "____________________________" + Environment.NewLine;
                }
            }

            return lstrData;
        }

        /// <summary>
        /// Builds The Drawing Number Of A Single View Sheet From Its Code Parameters
        /// </summary>
        /// <param name="pDoc"></param>
        /// <param name="pE"></param>
        /// <returns>Code Values Joined By Dashes</returns>
        public static string GetSheetParamDrawingNumber(Document pDoc, Element pE)
        {
            // Joins the values of seven code parameters in a fixed order with dashes, so values A,
            // B, C, D, E, F, G give A-B-C-D-E-F-G. A template or non-printable sheet gives an
            // empty string.
            ViewSheet lvs = pE as ViewSheet;
            string lstrDrawingNumber = string.Empty;

            if (lvs.IsTemplate == false)
            {
                if (lvs.CanBePrinted == true)
                {
                    string[] larrParameterNames = new string[]
                    {
                        "QRC_ProjectCode",
                        "QRC_OrganisationCode",
                        "QRC_DisciplineCode",
                        "QRC_DocumentTypeCode",
                        "QRC_WBSCode",
                        "QRC_LevelCode",
                        "QRC_SequenceNumber"
                    };

                    try
                    {
                        // When a code parameter is missing, LookupParameter returns null and the
                        // formatter throws. The catch keeps what was built so far, so a missing
                        // fourth code gives A-B-C. A text value read as null joins as an empty
                        // segment, as in A--C.
                        for (int lintIndex = 0; lintIndex < larrParameterNames.Length; lintIndex++)
                        {
                            Parameter lpar = pE.LookupParameter(larrParameterNames[lintIndex]);
                            string lstrValue = GetFamilyParamValueString(lpar, pDoc);

                            if (lintIndex == 0)
                            {
                                lstrDrawingNumber = lstrValue;
                            }
                            else
                            {
                                lstrDrawingNumber = lstrDrawingNumber + "-" + lstrValue;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return lstrDrawingNumber;
        }

        /// <summary>
        /// Reports Parameter Names That Are Bound More Than Once To View Sheets
        /// </summary>
        /// <param name="pDoc"></param>
        /// <returns>Warning Text, Or Empty String If No Duplicates Were Found</returns>
        public static string ParameterDuplicatesProcess(Document pDoc)
        {
            // Records each parameter name once and collects the names that turn up again. For
            // example, Title, Drawn By, Title, Title gives a single duplicate, Title.
            string lstrResult = string.Empty;
            List<string> listDuplicateNames = new List<string>();
            List<string> listParameterNames = new List<string>();
            bool lblnSheetChecked = false;

            // Only the first printable, non-template sheet whose parameters can be read is
            // examined, and the loop stops right after it. Project parameter bindings apply per
            // category, so other sheets carry the same names.
            foreach (ViewSheet lvs in GetElementsOfType(pDoc, typeof(ViewSheet)))
            {
                if (lvs.IsTemplate == false && lvs.CanBePrinted == true)
                {
                    try
                    {
                        foreach (Parameter lpar in lvs.GetOrderedParameters())
                        {
                            if (listParameterNames.Contains(lpar.Definition.Name))
                            {
                                if (!listDuplicateNames.Contains(lpar.Definition.Name))
                                {
                                    listDuplicateNames.Add(lpar.Definition.Name);
                                }
                            }
                            else
                            {
                                listParameterNames.Add(lpar.Definition.Name);
                            }
                        }
                        // The flag is set only when the whole parameter walk finishes. If the walk
                        // throws, it stays false and the next sheet is tried.
                        lblnSheetChecked = true;
                    }
                    catch { }
                }

                if (lblnSheetChecked)
                {
                    break;
                }
            }

            // An empty result means either no duplicates or no sheet that could be read, so
            // callers can treat an empty string as nothing to report.
            if (listDuplicateNames.Count > 0)
            {
                lstrResult = "This project contains duplicate" + Environment.NewLine + "Parameter names bound to Sheets:" + Environment.NewLine;
                foreach (string lstrName in listDuplicateNames)
                {
                    lstrResult += Environment.NewLine + "•  " + lstrName;
                }
                lstrResult += Environment.NewLine + Environment.NewLine + "Check Manage>Project Parameters" + Environment.NewLine + Environment.NewLine + "This should be rectified urgently!";
            }

            return lstrResult;
        }

        /// <summary>
        /// Exports The Parameters And Their Values Of The Active Document
        /// </summary>
        /// <param name="puiApp"></param>
        /// <returns></returns>
        public static string ParameterExportProcess(UIApplication puiApp)
        {
            Document ldoc = puiApp.ActiveUIDocument.Document;
            string lstrResult = string.Empty;

            MessageBox.Show("DO THIS NOW>>>>>>>>>>>>>>>");

            bool lblnIncludeValues = true;
            string lstrFileName = string.Empty;
            string lstrMsg = string.Empty;
            // The export writes its summary into lstrMsg, which is not part of the returned
            // string, so this method returns an empty string.
            ExportParametersToExcel(puiApp, ldoc, lblnIncludeValues, lstrFileName, out lstrMsg);

            return lstrResult;
        }

        /// <summary>
        /// Gets The Parameters For A Single View Sheet
        /// </summary>
        public static string GetSheetParameterValue(Document pDoc, Element pEle, string pstrParameterName)
        {
            // Returns an empty string for a null element, a non-sheet, a template or a sheet that
            // can't be printed. When several parameters share the requested name, the last one in
            // the set wins.
            string lstrValue = string.Empty;

            if (pEle != null)
            {

                ViewSheet lvs = pEle as ViewSheet;

                if (lvs != null && lvs.IsTemplate == false)
                {
                    if (lvs.CanBePrinted == true)
                    {
                        // The read runs inside a transaction that is committed after the walk. On
                        // an exception it is rolled back, and whatever value was read before the
                        // failure is still returned.
                        Transaction transaction = new Transaction(pDoc, "GetSheetParameterValue");
                        transaction.Start();
                        try
                        {

                            foreach (Parameter lpar in lvs.Parameters)
                            {
                                if (lpar.Definition.Name == pstrParameterName)
                                {
                                    lstrValue = GetFamilyParamValueString(lpar, pDoc);
                                }
                            }

                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            transaction.RollBack();
                        }
                    }
                }
            }

            return lstrValue;
        }

        /// <summary>
        /// Puts A New Value For Named Parameter Of Specified View Sheet
        /// </summary>
        /// <param name="pDoc">Document Containing Target View Sheet</param>
        /// <param name="pEle">Target View Sheet</param>
        /// <param name="pstrParameterName">Target Parameter</param>
        /// <param name="pstrParameterValue">New Value For Parameter</param>
        /// <param name="pstrParameterValueOld">Old Value For Parameter</param>
        /// <returns></returns>
        public static bool PutSheetParameterValue(Document pDoc, Element pEle, string pstrParameterName, string pstrParameterValue, out string pstrParameterValueOld)
        {
            // Writes the string to every sheet parameter with the matching name.
            // pstrParameterValueOld receives the formatted value of the last match, read just
            // before its Set, or an empty string when nothing matched.
            bool lblnSuccess = false;

            string lstrValue = string.Empty;

            ViewSheet lvs = pEle as ViewSheet;

            if (lvs.IsTemplate == false)
            {
                if (lvs.CanBePrinted == true)
                {

                    using (Transaction transaction = new Transaction(pDoc, "PutSheetParameters"))
                    {
                        transaction.Start();
                        try
                        {
                            foreach (Parameter lpar in lvs.Parameters)
                            {

                                if (lpar.Definition.Name == pstrParameterName)
                                {
                                    lstrValue = GetFamilyParamValueString(lpar, pDoc);
                                    lpar.Set(pstrParameterValue);
                                    // Success means a name matched, not that the value changed;
                                    // the boolean returned by Set is not checked.
                                    lblnSuccess = true;
                                }
                            }

                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            string lstrMessage = "pstrParameterName = [" + pstrParameterName + "]" + Environment.NewLine;
                            lstrMessage += "pstrParameterValue = [" + pstrParameterValue + "]";
                            MessageBox.Show(Common.Toolkit.UtilityLibrary.ErrorMessage(
                                ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), lstrMessage), "Error");
                            // Rolling back undoes every Set done in this call, but the success
                            // flag and the old value keep whatever was reached before the failure,
                            // so true can come back for a change that was undone.
                            transaction.RollBack();
                        }

                        // Both exits assign the out parameter, which C# requires before returning;
                        // this inner path covers sheets that reached the transaction.
                        pstrParameterValueOld = lstrValue;

                        return lblnSuccess;

                    }
                }


            }

            pstrParameterValueOld = lstrValue;

            return lblnSuccess;


        }

        /// <summary>
        /// Attempt To Put New Value For A Named Parameter To Specified View Or Drawing
        /// </summary>
        /// <param name="pDoc">Document Containing Target View Or Drawing</param>
        /// <param name="pEle">Target View Or Drawing</param>
        /// <param name="pstrParameterName">Target Parameter</param>
        /// <param name="pstrParameterValue">New Value For Parameter</param>
        /// <returns>Boolean Flag True If Parameter Was Found, False If Parameter Was Not Found</returns>
        public static bool PutViewParameters(Document pDoc, Element pEle, string pstrParameterName, string pstrParameterValue)
        {

            // Works for any View, sheets included. Every parameter with the matching name gets the
            // new string inside one transaction. A failure rolls all of them back, but the method
            // still returns true if a match was reached before it.
            bool lblnSuccess = false;

            View lvv = pEle as View;

            if (lvv.IsTemplate == false)
            {
                if (lvv.CanBePrinted == true)
                {
                    using (Transaction transaction = new Transaction(pDoc, "ParamImport"))
                    {
                        transaction.Start();
                        try
                        {
                            foreach (Parameter lpar2Para in lvv.Parameters)
                            {
                                // Entries in the parameter set are checked for null before their
                                // definition is read.
                                if (lpar2Para != null)
                                {

                                    if (lpar2Para.Definition.Name == pstrParameterName)
                                    {
                                        lpar2Para.Set(pstrParameterValue);
                                        lblnSuccess = true;
                                    }
                                }
                            }
                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            transaction.RollBack();
                        }
                    }
                }
            }

            return lblnSuccess;

        }

        /// <summary>
        /// Attempt To Put New Value For A Named Parameter To Current Document Project Info Parameters
        /// </summary>
        /// <param name="pDoc">Document Containing Target View Or Drawing</param>
        /// <param name="pstrParameterName">Target Parameter</param>
        /// <param name="pstrParameterValue">New Value For Parameter</param>
        /// <returns>Boolean Flag True If Parameter Was Found, False If Parameter Was Not Found</returns>
        public static bool PutProjectInfoParameters(Document pDoc, string pstrParameterName, string pstrParameterValue)
        {

            // Writes the string to every project information parameter with the matching name in
            // one transaction, and returns true if any name matched.
            bool lblnSuccess = false;

            using (Transaction transaction = new Transaction(pDoc, "PutProjectInfoParameters"))
            {
                transaction.Start();
                try
                {
                    foreach (Parameter lpar2Para in pDoc.ProjectInformation.Parameters)
                    {
                        if (lpar2Para != null)
                        {

                            if (lpar2Para.Definition.Name == pstrParameterName)
                            {
                                lpar2Para.Set(pstrParameterValue);
                                lblnSuccess = true;
                            }
                        }
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // On failure the message is shown and the using block is left with the
                    // transaction still open; disposing it then rolls back every Set made in this
                    // call.
                    MessageBox.Show(ex.Message);
                }
            }

            return lblnSuccess;

        }

        /// <summary>
        /// Retrieves Parameter Value For Given Family Item As A Formatted String
        /// </summary>
        /// <param name="t"></param>
        /// <param name="fp"></param>
        /// <param name="pDoc"></param>
        /// <returns></returns>
        public static string GetFamilyParamValueString(FamilyType t, Autodesk.Revit.DB.FamilyParameter fp, Document pDoc)
        {
            // Formats one family type's value of a family parameter with a storage-type suffix.
            // For example, 3 becomes 3 (int), text abc becomes 'abc' (string), a double passes
            // through Util.RealString with (double) appended, and an element id becomes the number
            // followed by the element's description in brackets. Other storage types keep the
            // AsValueString text.
            string s = t.AsValueString(fp);
            switch (fp.StorageType)
            {
                case StorageType.Double:
                    // On a FamilyType, AsDouble returns a nullable double, and Value reads it
                    // directly before formatting.
                    s = (Util.RealString((double)t.AsDouble(fp).Value) + " (double)");
                    break;
                case StorageType.ElementId:
                    ElementId eid = t.AsElementId(fp);
                    Element e = pDoc.GetElement(eid);
                    s = (eid.IntegerValue.ToString() + " (" + Util.ElementDescription(e) + ")");
                    break;
                case StorageType.Integer:
                    s = (t.AsInteger(fp).ToString() + " (int)");
                    break;
                case StorageType.String:
                    s = ("\'" + t.AsString(fp) + "\' (string)");
                    break;
            }
            return s;
        }

        /// <summary>
        /// Retrieves Parameter Value For Family Instance As A Formatted String
        /// </summary>
        /// <param name="fp"></param>
        /// <param name="pDoc"></param>
        /// <returns></returns>
        public static string GetFamilyParamValueString(Parameter fp, Document pDoc)
        {
            // The counterpart for element parameters returns bare values with no type suffix:
            // element ids become just the integer id, integers their digits, doubles the
            // RealString text and strings the raw AsString value. Callers pass the parameter
            // straight from get_Parameter or LookupParameter, so a null fp throws here.
            string s = fp.AsValueString();
            switch (fp.StorageType)
            {
                case StorageType.Double:
                    s = (Util.RealString((double)fp.AsDouble()));
                    break;
                case StorageType.ElementId:
                    ElementId eid = fp.AsElementId();
                    Element e = pDoc.GetElement(eid);
                    s = (eid.IntegerValue.ToString());
                    break;
                case StorageType.Integer:
                    s = (fp.AsInteger().ToString());
                    break;
                case StorageType.String:
                    s = (fp.AsString());
                    break;
            }
            return s;
        }

        private FilteredElementCollector GetNonElementTypeElements(Document pDoc)
        {
            return new FilteredElementCollector(pDoc).WhereElementIsNotElementType();
        }

        /// <summary>
        /// Each call builds a fresh collector, so filters added by one caller never affect another.
        /// </summary>
        private static FilteredElementCollector GetElementsOfType(Document pDoc, Type type)
        {
            return new FilteredElementCollector(pDoc).OfClass(type);
        }

        private Autodesk.Revit.DB.Element GetFirstElementOfType(Document pDoc, Type type)
        {
            return new FilteredElementCollector(pDoc).OfClass(type).FirstElement();
        }

        /// <summary>
        /// Returns the first element of the given class whose built-in parameter equals name
        /// exactly, compared case-sensitively (the last FilterStringRule argument is true). Returns
        /// null when none match.
        /// </summary>
        Element GetFirstElementOfTypeWithBipString(
            Document pDoc,
            Type type,
            BuiltInParameter bip,
            string name)
        {
            FilteredElementCollector col
              = GetElementsOfType(pDoc, type);
            ParameterValueProvider pvp
              = new ParameterValueProvider(new ElementId(bip));

            // Apply a string rule that equals 'name'

            FilterStringRuleEvaluator fsr
              = new FilterStringEquals();

            ElementParameterFilter epf
              = new ElementParameterFilter(
                new FilterStringRule(pvp, fsr, name, true));

            return col
              .WherePasses(epf)
              .FirstElement();
        }

        /// <summary>
        /// Same lookup as GetFirstElementOfTypeWithBipString, but case-insensitive, since the last
        /// FilterStringRule argument is false. It returns the matching element itself, or null when
        /// nothing passes.
        /// </summary>
        public static Element GetFirstElementIdByTypeParamValue(
            Document pDoc,
            Type pType,
            BuiltInParameter bip,
            string pstrParameterValue)
        {
            FilteredElementCollector col
              = GetElementsOfType(pDoc,pType);
            ParameterValueProvider pvp
              = new ParameterValueProvider(new ElementId(bip));

            // Apply a string rule that equals 'pstrParameterValue'

            FilterStringRuleEvaluator fsr
              = new FilterStringEquals();

            ElementParameterFilter epf
              = new ElementParameterFilter(
                new FilterStringRule(pvp, fsr, pstrParameterValue, false));

            Element foundElement = col.WherePasses(epf).FirstElement();

            return foundElement;
        }

        /// <summary>
        /// Handy string return decoding parameter purpose and value.
        /// Context: Revit
        /// </summary>
        private static string GetParameterValueString(Element e, BuiltInParameter bip)
        {
            // Produces a fragment meant to be appended to a description. An integer value 3 gives
            // ", <bip>=3", with <bip> being the enum name. When the element lacks the parameter,
            // the result is empty, so nothing is appended.
            Parameter p = e.get_Parameter(bip);

            string s = "";

            if (null != p)
            {
                switch (p.StorageType)
                {
                    case StorageType.Integer:
                        s = p.AsInteger().ToString();
                        break;
                    case StorageType.ElementId:
                        s = p.AsElementId().IntegerValue.ToString();
                        break;
                    case StorageType.Double:
                        s = Util.RealString(p.AsDouble());
                        break;
                    case StorageType.String:

                        s = string.Format("{0} ({1})",
                          p.AsValueString(),
                          Util.RealString(p.AsDouble()));
                        break;
                    // Storage types outside the four cases, such as None, still produce the prefix
                    // with an empty value after the equals sign.
                    default:
                        s = "";
                        break;
                }
                s = ", " + bip.ToString() + "=" + s;
            }
            return s;
        }

        /// <summary>
        /// Handy string return of parameter value
        /// Context: Revit
        /// </summary>
        public static ElementId GetParameterValue(Element e, BuiltInParameter bip)
        {
            // Returns the referenced element id only when the parameter exists and stores an
            // ElementId. Every other case, including a missing parameter, gives InvalidElementId,
            // so callers can test against that single value.
            Parameter p = e.get_Parameter(bip);

            ElementId eid = ElementId.InvalidElementId;

            if ((null != p)
              && (StorageType.ElementId == p.StorageType))
            {
                eid = p.AsElementId();
            }
            return eid;
        }

        /// <summary>
        /// Returns Family Instances Of Provided BuiltInCategory and Name With Parameters And Values
        /// </summary>
        /// <param name="pDoc"></param>
        /// <param name="bicFamilyCategory"></param>
        /// <param name="pstrFamilyName"></param>
        /// <param name="pstrParameterName"></param>
        /// <returns></returns>
        public static string GetFamilyParameters(Document pDoc, BuiltInCategory bicFamilyCategory, string pstrFamilyName, string pstrParameterName)
        {
            // Builds a text listing for one category in three parts: every parameter of the
            // instances whose Name (the type name, for a family instance) equals pstrFamilyName;
            // every family type in the category with its id; and, for each instance, the parameter
            // names of its type element.
            FilteredElementCollector fec = new FilteredElementCollector(pDoc).OfCategory(bicFamilyCategory).OfClass(typeof(FamilyInstance));
            string result2 = string.Empty;
            int llngCount = 0;
            result2 = result2 + "Family Instances:" + Environment.NewLine;
            foreach (FamilyInstance fi in fec)
            {
                if (fi.Name == pstrFamilyName)
                {
                    foreach (Parameter lpar in fi.Parameters)
                        result2 = result2 +
                            "Family Name: [" + fi.Name + "]" + Environment.NewLine +
                            "Param Name: [" + lpar.ToString() + "]" + Environment.NewLine +
                            "Param Value [" + lpar.AsValueString() + "]" + Environment.NewLine +
                            Environment.NewLine + "_______________________" + Environment.NewLine;
                }
            }
            result2 = result2 + llngCount.ToString() + " Family Element type(s) retrieved by filtered element collector" + Environment.NewLine;
            foreach (Autodesk.Revit.DB.FamilySymbol ft in new FilteredElementCollector(pDoc).OfCategory(bicFamilyCategory).OfClass(typeof(FamilySymbol)))
            {
                result2 = result2 + "Family Type " + ft.Name + " " + ft.Id.IntegerValue.ToString() + Environment.NewLine;
            }

            fec = new FilteredElementCollector(pDoc).OfCategory(bicFamilyCategory).OfClass(typeof(FamilyInstance));
            result2 = result2 + "Family Instances:" + Environment.NewLine;
            foreach (Element e in fec)
            {
                ElementId elementTypeId = e.GetTypeId();
                ElementType pElementType = pDoc.GetElement(e.GetTypeId()) as ElementType;
                // The type's parameter list is repeated for each instance, so ten instances of one
                // type give ten identical blocks.
                foreach (Parameter lpar in pDoc.GetElement(e.GetTypeId()).Parameters)
                {
                    result2 = result2 + "Family Type {" + pElementType.Name + "} Param Name {" + lpar.ToString() + "} Param Value {";
                    result2 = result2 + "}" + Environment.NewLine + Environment.NewLine + "_______________________";
                }
            }

            return result2;

        }

        /// <summary>
        /// Sets A Parameter In A Given Family
        /// </summary>
        /// <param name="pDoc"></param>
        /// <param name="pstrFamilyName"></param>
        /// <param name="pstrParameterName"></param>
        /// <param name="pstrParameterValue"></param>
        /// <returns></returns>
        public static string SetFamilyParameter(Document pDoc, string pstrFamilyName, string pstrParameterName, string pstrParameterValue)
        {

            // Finds family types whose Name equals pstrFamilyName, sets the named parameter on the
            // type of each placed instance of the first match, and returns a diagnostic text of
            // everything it looked at, also showing message boxes on the way.
            string result = string.Empty;
            FilteredElementCollector collector = new FilteredElementCollector(pDoc);
            List<Element> famSyms = (from element in collector.OfClass(typeof(FamilySymbol)) where element.Name == pstrFamilyName select element).ToList<Element>();
            ElementId symbolId = null;
            if (famSyms.Count > 0)
            {
                // The first matching type's id decides which instances are changed; any further
                // matches only appear in the listing.
                symbolId = famSyms[0].Id;
                System.Windows.Forms.MessageBox.Show(symbolId.ToString());
                result = result + Environment.NewLine + "symbolId = " + symbolId.ToString();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("famSyms.Count = " + famSyms.Count.ToString());
                result = result + Environment.NewLine + "famSyms.Count = " + famSyms.Count.ToString();
                // With no matching type there is no symbol to filter instances by.
                return result;
            }

            foreach (Element f in famSyms)
            {
                foreach (Parameter lpar in f.Parameters)
                {
                    result = result + Environment.NewLine +
                    "Family Name: [" + f.Name + "]" + Environment.NewLine +
                    "Param Name: [" + lpar.ToString() + "]" + Environment.NewLine +
                    "Param Value [" + lpar.AsValueString() + "]" + Environment.NewLine +
                    "param.Definition.Name [" + lpar.Definition.Name + Environment.NewLine +
                    "_______________________";
                }
            }

            // FamilyInstanceFilter selects the instances placed from that exact type, across the
            // whole document.
            FamilyInstanceFilter familyInstanceFilter = new FamilyInstanceFilter(pDoc, symbolId);
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(pDoc);
            ICollection<Element> familyInstances = filteredElementCollector.WherePasses(familyInstanceFilter).ToElements();

            List<string> listParameterNames = new List<string>();

            // This first pass only records the parameter names of each instance, its type and its
            // family for the report; nothing is changed until the transaction below.
            foreach (FamilyInstance lfi in familyInstances)
            {
                FamilySymbol symbol = lfi.Symbol;
                Family family = symbol.Family;

                foreach (Parameter lpar in lfi.Parameters)
                {
                    listParameterNames.Add(lpar.Definition.Name);
                }

                foreach (Parameter lpar in symbol.Parameters)
                {
                    listParameterNames.Add(lpar.Definition.Name);
                }

                foreach (Parameter lpar in family.Parameters)
                {
                    listParameterNames.Add(lpar.Definition.Name);
                }


            }
            // Every instance here shares the same type, so the same type parameter is set once per
            // instance. The break stops each pass at the first name match, and a type parameter's
            // value applies to all instances of that type.
            Transaction transaction = new Transaction(pDoc, "SetFamilyParam");
            transaction.Start();

            foreach (FamilyInstance lfi in familyInstances)
            {
                FamilySymbol symbol = lfi.Symbol;
                Family family = symbol.Family;

                foreach (Parameter lpar in symbol.Parameters)
                {
                    // Names seen during the write pass are added again, so the closing list in the
                    // report contains repeats.
                    listParameterNames.Add(lpar.Definition.Name);
                    if (lpar.Definition.Name == pstrParameterName)
                    {
                        lpar.Set(pstrParameterValue);
                        break;
                    }
                }
            }
            transaction.Commit();

            result = result + Environment.NewLine + "familyInstances.Count = " + familyInstances.Count.ToString();
            // The instances are filtered again by Name, which for a family instance is its type
            // name, before their parameters are listed.
            foreach (FamilyInstance fi in familyInstances)
            {
                if (fi.Name == pstrFamilyName)
                {
                    foreach (Parameter lpar in fi.Parameters)
                        result = result +
                        Environment.NewLine +
                        "Family Name: [" + fi.Name + "]" + Environment.NewLine +
                        "Param Name: [" + lpar.ToString() + "]" + Environment.NewLine +
                        "Param Value [" + lpar.AsValueString() + "]" + Environment.NewLine +
                        Environment.NewLine + "_______________________";
                }
            }

            foreach (FamilySymbol ft in famSyms)
            {
                result = result + Environment.NewLine + "Family Type = " + ft.Name + " " + ft.Id.IntegerValue.ToString();
            }
            result = result + Environment.NewLine + "______________________________________________";
            foreach (string lstr in listParameterNames)
            {
                result = result + Environment.NewLine + lstr;
            }

            return result;

        }



        /// <summary>
        /// Sets A Parameter In A Given Family Type
        /// </summary>
        /// <param name="pDoc"></param>
        /// <param name="pstrFamilyName"></param>
        /// <param name="pstrFamilyTypeName"></param>
        /// <param name="pstrParameterName"></param>
        /// <param name="pstrParameterValue"></param>
        /// <returns></returns>
        public static string SetFamilyParameter(Document pDoc, string pstrFamilyName, string pstrFamilyTypeName, string pstrParameterName, string pstrParameterValue)
        {
            // Refuses to run unless FamilyTools confirms the family, type and parameter exist,
            // returning a message that names all three.
            string lstrResult = string.Empty;

            bool llblnFound = false;
            ElementId lobjElementIdFamilyType = null;

            if (!FamilyTools.FamilyTypeParameterExists(pDoc, pstrFamilyName, pstrFamilyTypeName, pstrParameterName))
            {
                return "Family [" + pstrFamilyName + "]" + System.Environment.NewLine + "and Type [" + pstrFamilyTypeName +
                    "]" + System.Environment.NewLine + "and Parameter [" + pstrParameterName +
                    "]" + System.Environment.NewLine + "must be loaded and referenced to proceed";
            }

            // Only Generic Annotation families are searched. Family and type names are compared
            // case-insensitively, and the double break stops at the first matching type.
            Dictionary<string, List<FamilySymbol>> dict1 = FamilyTools.GetFamilyTypes(pDoc, BuiltInCategory.OST_GenericAnnotation);
            foreach (KeyValuePair<string, List<FamilySymbol>> fam in dict1)
            {
                if (fam.Key.ToUpper() == pstrFamilyName.ToUpper())
                {
                    foreach (FamilySymbol ft in fam.Value)
                    {
                        if (ft.Name.ToUpper() == pstrFamilyTypeName.ToUpper())
                        {
                            lobjElementIdFamilyType = ft.Id;
                            llblnFound = true;
                            break;
                        }
                    }
                }

                if (llblnFound == true)
                {
                    break;
                }

            }

            // FamilyInstanceFilter then selects every instance placed from the found type.
            FamilyInstanceFilter familyInstanceFilter = new FamilyInstanceFilter(pDoc, lobjElementIdFamilyType);
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(pDoc);
            ICollection<Element> familyInstances = filteredElementCollector.WherePasses(familyInstanceFilter).ToElements();
            List<string> listParameterNames = new List<string>();

            Transaction transaction = new Transaction(pDoc, "SetFamilyParam");
            transaction.Start();

            foreach (FamilyInstance lfi in familyInstances)
            {
                FamilySymbol symbol = lfi.Symbol;
                Family family = symbol.Family;

                foreach (Parameter lpar in symbol.Parameters)
                {
                    listParameterNames.Add(lpar.Definition.Name);
                    // The parameter name is also compared case-insensitively. Setting it on the
                    // shared type changes all its instances at once, so later instances repeat the
                    // same Set.
                    if (lpar.Definition.Name.ToUpper() == pstrParameterName.ToUpper())
                    {
                        lpar.Set(pstrParameterValue);
                        break;
                    }
                }
            }
            transaction.Commit();

            lstrResult = "All linked files successfully listed" + Environment.NewLine + "Note: Models linked since last save will not be included in list";
            return lstrResult;

        }


        public void registerUpdater()
        {
        }

        /// <summary>
        /// Removes the binding of an existing Shared Parameter with the given name and type.
        /// </summary>
        public static bool RawEraseSharedParameterBinding2(UIApplication uiapp, string name, ParameterType type)
        {

            // Finds the first binding-map key with the given name and ParameterType and removes
            // its binding from the active UI document. Remove changes the document, so the caller
            // must have a transaction open.
            BindingMap bindingMap = uiapp.ActiveUIDocument.Document.ParameterBindings;
            DefinitionBindingMapIterator iterator = bindingMap.ForwardIterator();

            // Reset places the iterator before the first entry, so the first MoveNext lands on it.
            iterator.Reset();

            // first loop through the bindingMap to find the SP definition


            Definition spDef = null;

            while (iterator.MoveNext())
            {
                // we found the definition we're binding; get it and break out

                if ((iterator.Key != null) && name == iterator.Key.Name && type == (iterator.Key.ParameterType))
                {
                    spDef = iterator.Key;
                    break;
                }
            }

            if (spDef != null) bindingMap.Remove(spDef);

            return false;
        }

        public static bool ParameterGetProjectInfoLANVIDOR(Document pDoc)
        {
            string lstrResult = string.Empty;

            // To tell whether each project parameter is shared, the code needs a real Parameter
            // instance, so it borrows the first wall and the first wall type as carriers. With no
            // wall in the document these are null; the first access throws, the catch swallows it,
            // and an empty message is shown.
            Element lobjElement_Wall = new FilteredElementCollector(pDoc).OfCategory(BuiltInCategory.OST_Walls).WhereElementIsNotElementType().FirstElement();
            Element lobjElement_WallType = new FilteredElementCollector(pDoc).OfCategory(BuiltInCategory.OST_Walls).WhereElementIsElementType().FirstElement();

            CategorySet lobjCategorySet;
            Parameter lparGet = null;
            List<ProjectParameterData> listProjectParameterData;

            listProjectParameterData = GetProjectParameterData(pDoc); ;

            try
            {
                foreach (ProjectParameterData lppd in listProjectParameterData)
                {
                    if (lppd.Definition != null)
                    {
                        lobjCategorySet = lppd.Binding.Categories;

                        // When the binding doesn't reach the wall's category, the category is
                        // added inside a transaction named Temporary. That transaction is rolled
                        // back on this path, so the document keeps its original bindings.
                        if (!lobjCategorySet.Contains(lobjElement_Wall.Category))
                        {
                            using (Transaction transaction = new Transaction(pDoc, "Temporary"))
                            {

                                transaction.Start();

                                // A false return means ReInsert refused the extended binding, and
                                // the entry is recorded as known and not shared.
                                if (AddProjectParameterBinding(pDoc, lppd, lobjElement_Wall.Category))
                                {
                                    lparGet = lobjElement_Wall.get_Parameter(lppd.Definition);
                                    if (lparGet == null)
                                    {
                                        // If the wall instance doesn't expose the parameter, the
                                        // wall type is tried next, binding its category first when
                                        // the original set lacks it.
                                        if (!lobjCategorySet.Contains(lobjElement_WallType.Category))
                                        {
                                            if (AddProjectParameterBinding(pDoc, lppd, lobjElement_WallType.Category))
                                            {
                                                lparGet = lobjElement_WallType.get_Parameter(lppd.Definition);
                                            }
                                        }
                                        else
                                        {
                                            lparGet = lobjElement_WallType.get_Parameter(lppd.Definition);
                                        }

                                        if (lparGet != null)
                                        {
                                            PopulateProjectParameterData(lparGet, lppd);
                                        }
                                        else
                                        {
                                            // IsSharedStatusKnown set to false marks parameters
                                            // that no carrier element exposed, so their IsShared
                                            // value carries no meaning.
                                            lppd.IsSharedStatusKnown = false;
                                        }
                                    }
                                    else
                                    {

                                        PopulateProjectParameterData(lparGet, lppd);
                                    }
                                }
                                else
                                {
                                    lppd.IsShared = false;
                                    lppd.IsSharedStatusKnown = true;
                                }

                                transaction.RollBack();

                            }

                        }
                        else
                        {
                            // When walls are already bound, the parameter is read straight from
                            // the wall instance without any transaction.
                            lparGet = lobjElement_Wall.get_Parameter(lppd.Definition);
                            if (lparGet != null)
                            {
                                PopulateProjectParameterData(lparGet, lppd);
                            }
                            else
                            {
                                lppd.IsSharedStatusKnown = false;
                            }
                        }

                    }

                } // end foreach ProjectParameterData

                // Reports the name, the GUID (blank unless the parameter is shared and was
                // populated) and the shared flag for each entry, all in one message box.
                foreach (ProjectParameterData lppd in listProjectParameterData)
                {
                    lstrResult += "Name: " + lppd.Definition.Name + Environment.NewLine +
                    "GUID: " + lppd.GUID + Environment.NewLine +
                    "IsShared: " + lppd.IsShared.ToString();
                }

            }
            catch
            {
            }

            MessageBox.Show(lstrResult);
            return true;
        }

        //
        // Summary:
        //     Obtains all in-project parameter definitions along with their project-level
        //     data (categories, instance/type, visibility and whether the parameter is shared).
        //     The document parameter is expected to be a project document (i.e. not a family
        //     document).
        //
        // Parameters:
        //   projectDocument:
        //     The project document.
        //
        // Returns:
        //     The list of in-project parameters.
        private static List<ProjectParameterData> GetProjectParameterData(Document projectDocument)
        {
            // Walks the document's binding map once. Each entry becomes a ProjectParameterData
            // holding its definition and binding, and the shared-status fields are left for
            // PopulateProjectParameterData. Binding is null for an entry that isn't an
            // ElementBinding.
            if (projectDocument == null)
            {
                throw new ArgumentNullException("projectDocument");
            }

            if (projectDocument.IsFamilyDocument)
            {
                throw new Exception("projectDocument can not be a family document.");
            }

            List<ProjectParameterData> list = new List<ProjectParameterData>();
            DefinitionBindingMapIterator iterator = projectDocument.ParameterBindings.ForwardIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                ProjectParameterData projectParameterData = new ProjectParameterData();
                projectParameterData.Definition = iterator.Key;
                projectParameterData.Binding = iterator.Current as ElementBinding;
                list.Add(projectParameterData);
            }

            return list;
        }

        //
        // Summary:
        //     Adds a new project category.
        //
        // Parameters:
        //   projectDocument:
        //     The project document.
        //
        //   projectParameterData:
        //     The project parameter to be added to the specified category.
        //
        //   category:
        //     The category to add the specified project parameter to.
        //
        // Returns:
        //     Indicates whether the category was added successfully. True if the category was
        //     added successfully, otherwise False.
        private static bool AddProjectParameterBinding(Document pDoc, ProjectParameterData pParameterData, Category pCategory)
        {
            // Extends an existing project parameter's binding by one category. The category is
            // inserted into the binding's CategorySet, a new binding of the same kind (instance or
            // type) is built from that set, and ReInsert replaces the old binding. The caller must
            // have a transaction open.
            if (pDoc == null)
            {
                throw new ArgumentNullException("projectDocument");
            }

            if (pDoc.IsFamilyDocument)
            {
                throw new Exception("projectDocument can not be a family document.");
            }

            if (pParameterData == null)
            {
                throw new ArgumentNullException("projectParameterData");
            }

            if (pCategory == null)
            {
                throw new ArgumentNullException("category");
            }

            bool blnResult = false;

            CategorySet categories = pParameterData.Binding.Categories;
            // Binding the same category twice is treated as a caller error and throws, rather than
            // returning false.
            if (categories.Contains(pCategory))
            {
                throw new Exception(string.Format("The project parameter '{0}' is already bound to the '{1}' category.", pParameterData.Definition.Name, pCategory.Name));
            }

            categories.Insert(pCategory);

            // Anything that is not an InstanceBinding is rebuilt as a TypeBinding, so the
            // instance/type kind of the original binding is preserved.
            if (pParameterData.Binding is InstanceBinding)
            {
                InstanceBinding instanceBinding = pDoc.Application.Create.NewInstanceBinding(categories);

                if (pDoc.ParameterBindings.ReInsert(pParameterData.Definition, instanceBinding))
                {
                    blnResult = true;
                }

            }
            else
            {
                TypeBinding typeBinding = pDoc.Application.Create.NewTypeBinding(categories);

                if (pDoc.ParameterBindings.ReInsert(pParameterData.Definition, typeBinding))
                {
                    blnResult = true;
                }
            }

            return blnResult;
        }

        //
        // Summary:
        //     Populate project parameter data with data from the specified Autodesk.Revit.DB.Parameter.
        //
        // Parameters:
        //   parameter:
        //     The parameter with data to be extracted.
        //
        //   projectParameterDataToFill:
        //     The project parameter data to be filled.
        private static void PopulateProjectParameterData(Parameter parameter, ProjectParameterData projectParameterDataToFill)
        {
            // Marks the shared status as known and copies IsShared. GUID is filled only for shared
            // parameters; otherwise it keeps whatever it held, which is null for a fresh entry.
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }

            if (projectParameterDataToFill == null)
            {
                throw new ArgumentNullException("projectParameterDataToFill");
            }
            projectParameterDataToFill.IsSharedStatusKnown = true;
            projectParameterDataToFill.IsShared = parameter.IsShared;
            if (parameter.IsShared)
            {
                Guid tempGuidResult = (parameter.GUID);
                projectParameterDataToFill.GUID = parameter.GUID.ToString();
            }
        }





        /// <summary>
        /// Returns The Binding Information Of All Project Parameters In The Document
        /// </summary>
        /// <param name="doc"></param>
        public static List<RawProjectParameterInfo> RawGetProjectParametersInfo(Autodesk.Revit.DB.Document doc)
        {
            // FileName is static, so every RawProjectParameterInfo reports the title of the
            // document most recently passed here.
            RawProjectParameterInfo.FileName = doc.Title;
            List<RawProjectParameterInfo> ListRawProjectParameterInfo = new List<RawProjectParameterInfo>();
            DefinitionBindingMapIterator iter = doc.ParameterBindings.ForwardIterator();
            iter.Reset();
            while (iter.MoveNext())
            {
                ElementBinding binding = iter.Current as ElementBinding;
                // A binding that isn't an InstanceBinding is reported as bound to types
                // (BoundToInstance false).
                InstanceBinding ib = binding as InstanceBinding;
                Definition def = iter.Key;
                if (def != null)
                {
                    // Only definitions that are ExternalDefinition objects count as shared here.
                    // For the rest, GUID and Owner stay empty and Visible is reported as true.
                    // ReadOnly and ElementId are never assigned and keep their default values.
                    ExternalDefinition extParam = def as ExternalDefinition;
                    bool bShared = extParam != null;
                    RawProjectParameterInfo info = new RawProjectParameterInfo()
                    {
                        Name = def.Name,
                        Group = def.ParameterGroup,
                        Type = def.ParameterType,
                        BoundToInstance = ib != null,
                        BoundCategories = RawConvertSetToList<Autodesk.Revit.DB.Category>(binding.Categories).Select(c => c.Name).ToArray(),
                        FromShared = bShared,
                        GUID = bShared ? extParam.GUID.ToString() : string.Empty,
                        Owner = bShared ? extParam.OwnerGroup.Name : string.Empty,
                        Visible = bShared ? extParam.Visible : true,
                    };

                    ListRawProjectParameterInfo.Add(info);
                }
            }
            return ListRawProjectParameterInfo;
        }

        /// <summary>
        /// Converts A Non-Generic Collection To A Typed List
        /// </summary>
        /// <param name="set"></param>
        /// <returns></returns>
        public static List<T> RawConvertSetToList<T>(System.Collections.IEnumerable set)
        {
            // Cast throws InvalidCastException if any item is not a T; the identity Select leaves
            // the sequence unchanged.
            return set.Cast<T>().Select(p => p).ToList();
        }

        /// <summary>
        /// Converts Project Parameter Information To CSV Text, Returning The Column Headers In title
        /// </summary>
        /// <param name="infoList"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static string RawParametersInfoToCSVString(List<RawProjectParameterInfo> infoList, ref string title)
        {
            StringBuilder sb = new StringBuilder();

            // The header and the rows come from the same reflected property array, so each value
            // column lines up with its header whatever order GetProperties returns.
            PropertyInfo[] properties = typeof(RawProjectParameterInfo).GetProperties();

            foreach (PropertyInfo property in properties)
            {
                // title is appended to rather than replaced, so a caller passing a non-empty title
                // gets the property names after it. Only the last trailing comma is then removed.
                title += property.Name + ",";
            }
            title = title.Remove(title.Length - 1);

            foreach (RawProjectParameterInfo info in infoList)
            {
                foreach (PropertyInfo property in properties)
                {
                    object propValue = info.GetType().InvokeMember(property.Name,
                                                            BindingFlags.GetProperty,
                                                            null,
                                                            info,
                                                            null);

                    // Array properties such as BoundCategories become a single cell joined by
                    // semicolons, so Walls and Doors give Walls;Doors. A null value becomes an
                    // empty cell.
                    if (propValue is System.Collections.IList)
                    {
                        string str = string.Empty;

                        foreach (object o in propValue as System.Collections.IList)
                        {
                            str += o.ToString() + ";";
                        }
                        str = str.Remove(str.Length - 1);
                        sb.Append(str + ",");
                    }
                    else
                    {
                        sb.Append((propValue == null ? string.Empty : propValue.ToString()) + ",");
                    }


                }

                // Drops the row's trailing comma before ending the row with a newline.
                sb
                    .Remove(sb.Length - 1, 1)
                    .Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Shows The Value Of A Named Parameter For All View Sheets
        /// </summary>
        public static void GetSheetParams(Document doc, string pstrParameterName)
        {



            string lpText = string.Empty;

            // Only the class is filtered, so templates are included too. Each sheet adds one line
            // with the text value, the sheet's element id and the value read as an element id, and
            // the lines are shown together in a task dialog.
            foreach (Element e in new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)))
            {


                Parameter p = e.LookupParameter(pstrParameterName);
                string strResult = p.AsString() + " Id= " + p.Element.Id + "AsElementId= " + p.AsElementId();

                lpText += strResult + "\n";
            }

            Autodesk.Revit.UI.TaskDialog.Show(pstrParameterName, lpText);

        }

        /// <summary>
        /// Returns Shared for shared parameters, and Project for non-shared parameters whose
        /// internal definition has no built-in id. Built-in parameters, and definitions that are
        /// not internal, give an empty string.
        /// </summary>
        public string GetParameterType(Parameter parameter)
        {
            string s = string.Empty;

            if (parameter.IsShared)
            {
                s = "Shared";
            }
            else
            {
                InternalDefinition internalDefinition = parameter.Definition as InternalDefinition;
                if (internalDefinition != null)
                {
                    if (internalDefinition.BuiltInParameter == BuiltInParameter.INVALID)
                    {
                        s = "Project";
                    }
                }
            }

            return s;
        }

        /// <summary>
        /// Returns Parameter With Provided Name For An Element
        /// </summary>
        /// <param name="pEle"></param>
        /// <param name="pstrParamName"></param>
        /// <returns></returns>
        public static Parameter GetParameter(Element pEle, string pstrParamName)
        {
            // LookupParameter returns the first match when several parameters share the name. Any
            // exception, such as one caused by a null element, gives null.
            Parameter lrpar = null;

            try
            {
                lrpar = pEle.LookupParameter(pstrParamName);
            }
            catch { }

            return lrpar;
        }

        public void SetParamInFamilies(Autodesk.Revit.ApplicationServices.Application app, string pstrFolderName, string pstrParameterName, string pstrParameterValue)
        {

            // Opens each .rfa file that sits directly in the folder (subfolders are not searched),
            // sets the family parameter for every family type, then saves and closes the file
            // without keeping it open.
            foreach (string item in Directory.GetFiles(pstrFolderName, "*.rfa"))
            {
                Document doc = app.OpenDocumentFile(item);
                using (Transaction transaction = new Transaction(doc, "SetParamInFamilies"))
                {
                    transaction.Start();
                    Autodesk.Revit.DB.FamilyParameter lpar = doc.FamilyManager.get_Parameter(pstrParameterName);
                    if (lpar == null)
                    {
                        continue;
                    }

                    foreach (FamilyType item2 in doc.FamilyManager.Types)
                    {
                        // FamilyManager.Set writes to the current type only, so each type is made
                        // current in turn before its value is set.
                        doc.FamilyManager.CurrentType = item2;
                        doc.FamilyManager.Set(lpar, pstrParameterValue);
                    }

                    transaction.Commit();

                    doc.Save();
                    doc.Close(false);
                }
            }

        }

        /// <summary>
        /// Returns false for a null or read-only parameter without writing anything. A writable
        /// parameter with non-double storage throws instead. Otherwise the result is Set's own
        /// success flag, and the caller must have a transaction open.
        /// </summary>
        public bool SetParameter(Parameter parameter, double value)
        {
            bool retVal = false;

            if (null != parameter)
            {
                if (!parameter.IsReadOnly)
                {
                    StorageType storageType = parameter.StorageType;
                    if (storageType != StorageType.Double)
                    {
                        throw new Exception("The storagetypes of value and parameter are different!");
                    }
                    retVal = parameter.Set(value);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds A Shared Parameters To Family
        /// </summary>
        /// <param name="app"></param>
        /// <param name="name"></param>
        /// <param name="cats"></param>
        /// <param name="group"></param>
        /// <param name="inst"></param>
        public static void RawAttachSharedParameter(Autodesk.Revit.ApplicationServices.Application app, string name, CategorySet cats, BuiltInParameterGroup group, bool inst)
        {
            // Get the parameter file.

            DefinitionFile file = app.OpenSharedParameterFile();

            // Without a shared parameter file loaded in the application, nothing can be bound, so
            // this throws instead of returning.
            if (file == null)
            {
                throw new Exception("No SharedParameter File!");
            }

            // Get the parameter name from the file

            IEnumerable<ExternalDefinition> iter =
              from DefinitionGroup dg in file.Groups
              from ExternalDefinition d in dg.Definitions
              where d.Name == name
              select d;

            // The query walks every group and casts each definition to ExternalDefinition; an
            // unknown name throws instead of binding nothing, and with several matches the first
            // across the groups is used.
            if ((null == iter) || (iter.Count() < 1))
            {
                throw new Exception("Invalid Name Input!");
            }

            Definition definition = iter.First();


            // Create the binding.

            Binding bind = app.Create.NewTypeBinding(cats);

            // Check to see whether user wants instance or type parameter.

            if (inst) bind = app.Create.NewInstanceBinding(cats);

            // Get the BindingMap for the file.

            var uiapp2 = new UIApplication(app);

            // The binding goes to the document of the active UI document, not to a document passed
            // in. A type binding is used unless inst replaced it, and Insert needs the caller's
            // open transaction.
            var map = uiapp2.ActiveUIDocument.Document.ParameterBindings;

            // Add the name and binding to the BindingMap.

            map.Insert(definition, bind, group);

        }


        /// <summary>
        /// Retrieves The GUID of A Given Parameter Name In A Given Group Name From A Given DefinitionFile
        /// </summary>
        /// <param name="app">Autodesk.Revit.ApplicationServices.Application</param>
        /// <param name="defGroup">Group Name</param>
        /// <param name="defName">Parameter Name</param>
        /// <param name="file">Autodesk.Revit.DB.DefinitionFile</param>
        /// <returns>GUID</returns>
        private static Guid GetSharedParameterGuid(Autodesk.Revit.ApplicationServices.Application app, string defGroup, string defName, DefinitionFile file)
        {
            Guid tGUID = Guid.Empty;
            try
            {
                // The file argument is overwritten with the application's currently open shared
                // parameter file before the lookup. A missing group or name, or no file, ends in
                // the catch and gives Guid.Empty.
                file = app.OpenSharedParameterFile();
                tGUID = (file.Groups[defGroup].Definitions[defName] as ExternalDefinition).GUID;
            }
            catch (Exception)
            {
            }

            return tGUID;
        }

        private static void DeleteFamilyParameter(Document doc, string pstrParamName)
        {
            string paramName = pstrParamName;
            // Only acts on family documents, and only when the named parameter exists. It opens
            // its own transaction, so it cannot be called while another transaction is open on the
            // document.
            if (doc.IsFamilyDocument)
            {
                // remove custom parameter if exists in family

                FamilyParameter existingFamilyParameter = doc.FamilyManager.get_Parameter(
                  paramName);

                if (existingFamilyParameter != null)
                {

                    Transaction trans = new Transaction(doc,
                      "Erase custom family parameter");

                    trans.Start();

                    doc.Delete(existingFamilyParameter.Id);

                    trans.Commit();
                }
            }

        }

        void GetElementParameterInformation(Document pDoc, Element pElement)
        {
            // Shows every parameter of the element, one line each as formatted by
            // GetParameterInformation, in a message box headed by the element's name and id.
            String paraInfo = "Parameters in Element [" + pElement.Name + " " + pElement.Id + "]";
            StringBuilder sb = new StringBuilder();

            //Get parameters by ParameterSet property of element
            foreach (Parameter para in pElement.Parameters)
            {
                sb.AppendLine(GetParameterInformation(para, pDoc));
            }

            paraInfo += Environment.NewLine + sb.ToString();
            MessageBox.Show(paraInfo, "Results");
        }

        private String GetParameterInformation(Parameter para, Document pDoc)
        {
            //Use different method to get parameter data according to the storagetype

            String paraInfo = para.Definition.Name + "\\t";
            switch (para.StorageType)
            {
                case StorageType.Double:
                    paraInfo += " : " + para.AsValueString();
                    break;
                case StorageType.ElementId:
                    ElementId pid = para.AsElementId();

                    // Ids of zero or more are resolved to the element's name. Negative ids, such
                    // as InvalidElementId (-1) or built-in category ids, are printed as the
                    // number, because GetElement has nothing to look up for them.
                    if (pid.IntegerValue >= 0)
                    {
                        paraInfo += " : " + pDoc.GetElement(pid).Name;
                    }
                    else
                    {
                        paraInfo += " : " + pid.IntegerValue.ToString();
                    }
                    break;
                case StorageType.Integer:
                    // Yes/No parameters store 0 or 1 as an integer; 0 prints False and any other
                    // value prints True.
                    if (ParameterType.YesNo == para.Definition.ParameterType)
                    {
                        if (para.AsInteger() == 0)
                        {
                            paraInfo += " : False";
                        }
                        else
                        {
                            paraInfo += " : True";
                        }
                    }
                    else
                    {
                        paraInfo += " : " + para.AsInteger().ToString();
                    }
                    break;
                case StorageType.String:
                    paraInfo += " : " + para.AsString();
                    break;
                default:
                    // Any other storage type replaces the whole line, so the parameter name is
                    // dropped for it.
                    paraInfo = "Unexposed parameter.";
                    break;
            }

            return paraInfo;
        }

        /// <summary>
        /// Get Parameter's value string on demand
        /// Context: Revit
        /// </summary>
        public string GetParameterValueString(Parameter para, Document doc)
        {
            string paraInfo = string.Empty;// Get Parameter based on storage type

            // Same rules as GetParameterInformation, but only the value is returned. For example,
            // a Yes/No parameter holding 1 gives True, and a reference to a level gives that
            // level's name.
            switch (para.StorageType)
            {
                case StorageType.Double:
                    paraInfo = para.AsValueString();
                    break;
                case StorageType.ElementId:
                    ElementId pid = para.AsElementId();

                    if (pid.IntegerValue >= 0)
                    {
                        paraInfo = doc.GetElement(pid).Name;
                    }
                    else
                    {
                        paraInfo = pid.IntegerValue.ToString();
                    }
                    break;
                case StorageType.Integer:
                    if (ParameterType.YesNo == para.Definition.ParameterType)
                    {
                        if (para.AsInteger() == 0)
                        {
                            paraInfo = "False";
                        }
                        else
                        {
                            paraInfo = "True";
                        }
                    }
                    else
                    {
                        paraInfo = para.AsInteger().ToString();
                    }
                    break;
                case StorageType.String:
                    paraInfo = para.AsString();
                    break;
                default:
                    paraInfo = "Unexposed parameter";
                    break;
            }

            return paraInfo;
        }

        private static List<BuiltInParameter> GetBuiltInParametersByElement(Element element)
        {
            List<BuiltInParameter> bips = new List<BuiltInParameter>();

            // Probes the element with every BuiltInParameter enum value and keeps those for which
            // it returns a parameter. The cost grows with the size of the enum, not with the
            // number of parameters the element has.
            foreach (BuiltInParameter bip in System.Enum.GetValues(typeof(BuiltInParameter)))
            {
                if (element.get_Parameter(bip) != null)
                {
                    bips.Add(bip);
                }
            }
            return bips;
        }

        /// <summary>
        /// Exports The Parameters Of All Elements, One Worksheet Per Category, To An Excel Workbook
        /// </summary>
        /// <param name="pApp"></param>
        /// <param name="pDoc">Saved Project Document</param>
        /// <param name="pblnIncludeValues">True To Export Values Per Element, False To Export Parameter Names And Groups</param>
        /// <param name="pstrFileName">Excel Workbook To Create</param>
        /// <param name="pstrMsg">Processing Summary</param>
        /// <returns></returns>
        public static Autodesk.Revit.UI.Result ExportParametersToExcel(UIApplication pApp, Document pDoc, bool pblnIncludeValues, string pstrFileName, out string pstrMsg)
        {
            pstrMsg = string.Empty;

            // Requires a saved project; otherwise it shows an error and returns Failed before
            // touching any file.
            if (!DocumentInfoTools.IsDocumentSaved(pDoc))
            {
                MessageBox.Show("Revit project must be saved before using this utility", "Error");
                return Autodesk.Revit.UI.Result.Failed;
            }

            Stopwatch lswTimer = Stopwatch.StartNew();

            Dictionary<string, List<Element>> ldictElementsByCategory = new Dictionary<string, List<Element>>();
            // ORing the element-type filter with its inverse passes every element, types and
            // instances alike. A collector needs at least one filter before it can be iterated.
            ElementFilter lfilterAll = new LogicalOrFilter(new ElementIsElementTypeFilter(false), new ElementIsElementTypeFilter(true));

            foreach (Element lele in new FilteredElementCollector(pDoc).WherePasses(lfilterAll))
            {
                // Elements without a category are skipped. The rest are grouped by category name,
                // so two categories sharing a name land on one sheet.
                Category lcat = lele.Category;
                if (lcat != null)
                {
                    if (!ldictElementsByCategory.ContainsKey(lcat.Name))
                    {
                        ldictElementsByCategory.Add(lcat.Name, new List<Element>());
                    }
                    ldictElementsByCategory[lcat.Name].Add(lele);
                }
            }

            string lstrFileName = pstrFileName;
            if (!ExcelTools.CreateWorkbook(lstrFileName, true))
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            List<string> listCategoryNames = new List<string>(ldictElementsByCategory.Keys);
            // Sorting and then reversing gives descending name order, so Walls comes before Doors,
            // which comes before Ceilings.
            listCategoryNames.Sort();
            listCategoryNames.Reverse();

            int lintElements = 0;
            int lintCategories = listCategoryNames.Count;
            // lintParameters starts at the category count. In names-only mode it grows by one per
            // name/group row, and in values mode it stays at the category count.
            int lintParameters = listCategoryNames.Count;

            List<string> listSheetNames = new List<string>();
            foreach (string lstrCategoryName in listCategoryNames)
            {
                // Worksheet names are cut to Excel's 31-character limit, and ':' and '/' are
                // replaced with '_', so A/B becomes A_B.
                string lstrSheet = lstrCategoryName.Length > 31 ? lstrCategoryName.Substring(0, 31) : lstrCategoryName;
                listSheetNames.Add(lstrSheet.Replace(':', '_').Replace('/', '_'));
            }

            MessageBox.Show("ExportParametersToExcel.lstrCatNames.Count() = " + listSheetNames.Count().ToString());
            bool lblnSheetsAdded = ExcelTools.AddWorksheetFromList(lstrFileName, listSheetNames);
            MessageBox.Show("005");
            if (!lblnSheetsAdded)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            FileTools.WriteTextFile("C:\\UserData\\Projects\\Realtime.Toolkit.TestData\\Revit\\2019\\08_MDIImporter\\list.txt", true, listSheetNames);

            foreach (string lstrCategoryName in listCategoryNames)
            {
                List<Element> listElements = ldictElementsByCategory[lstrCategoryName];
                // The sheet name is recomputed with the same rule as the list above, so each
                // category writes to the worksheet created for it.
                string lstrSheetName = lstrCategoryName.Length > 31 ? lstrCategoryName.Substring(0, 31) : lstrCategoryName;
                lstrSheetName = lstrSheetName.Replace(':', '_').Replace('/', '_');

                List<string> listParameterNames = new List<string>();
                List<string[,]> listNameGroups = new List<string[,]>();

                // Gathers the union of parameter names over all elements in the category, along
                // with the distinct name/group-label pairs. A name found in two groups gives two
                // pairs but a single value column.
                foreach (Element lele in listElements)
                {
                    foreach (Parameter lpar in lele.Parameters)
                    {
                        string lstrParameterName = lpar.Definition.Name;
                        if (!listParameterNames.Contains(lstrParameterName))
                        {
                            listParameterNames.Add(lstrParameterName);
                        }

                        string[,] larrNameGroup = new string[,] { { lstrParameterName, LabelUtils.GetLabelFor(lpar.Definition.ParameterGroup) } };
                        // Single-row 2D arrays are compared by flattening each into its two
                        // strings, because arrays otherwise compare by reference and every pair
                        // would look new.
                        if (!listNameGroups.Any(larr => larr.Cast<string>().SequenceEqual(larrNameGroup.Cast<string>())))
                        {
                            listNameGroups.Add(larrNameGroup);
                        }
                    }
                }

                listParameterNames.Sort();

                uint luintColumnFirst = 1;
                uint luintColumnSecond = 2;
                uint luintRow = 1;

                // Values mode writes a header row of ID, IsType and then the sorted parameter
                // names from column 3, followed by one row per element. Names-only mode writes
                // Name and Group rows instead.
                if (pblnIncludeValues)
                {
                    ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnFirst, luintRow, "ID", false, false);
                    ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnSecond, luintRow, "IsType", false, false);

                    uint luintColumn = 3;
                    foreach (string lstrParameterName in listParameterNames)
                    {
                        ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumn, luintRow, lstrParameterName ?? string.Empty, false, false);
                        luintColumn++;
                    }

                    luintRow = 2;
                    foreach (Element lele in listElements)
                    {
                        ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnFirst, luintRow, lele.Id.IntegerValue.ToString(), false, false);
                        // IsType is 1 for element types and 0 for instances, so both kinds can
                        // share one sheet.
                        int lintIsType = lele is ElementType ? 1 : 0;
                        ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnSecond, luintRow, lintIsType.ToString(), false, false);

                        luintColumn = 3;
                        foreach (string lstrParameterName in listParameterNames)
                        {
                            // *NA* marks an element that lacks the column's parameter. The lookup
                            // by name finds the first parameter with that name on the element.
                            string lstrValue = "*NA*";
                            Parameter lpar = lele.LookupParameter(lstrParameterName);
                            if (lpar != null)
                            {
                                try
                                {
                                    lstrValue = GetParameterValue(lpar);
                                    // A numeric Category value is shown as the BuiltInCategory
                                    // name. An integer outside the enum still casts without error,
                                    // and its ToString is then just the number.
                                    if (lstrParameterName == "Category" && StringTools.IsNumeric(lstrValue, NumberStyles.Integer))
                                    {
                                        int lintCategory = StringTools.StringToInteger(lstrValue, 0);
                                        try
                                        {
                                            lstrValue = ((BuiltInCategory)lintCategory).ToString();
                                        }
                                        catch { }
                                    }
                                }
                                catch { }
                            }
                            // The post-increment writes to the current column and then moves to
                            // the next, keeping each value under the header written in the same
                            // position from column 3.
                            ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumn++, luintRow, lstrValue, false, false);
                        }

                        lintElements++;
                        luintRow++;
                    }
                }
                else
                {
                    ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnFirst, luintRow, "Name", false, false);
                    ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnSecond, luintRow, "Group", false, false);

                    luintRow = 2;
                    foreach (string[,] larrNameGroup in listNameGroups)
                    {
                        ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnFirst, luintRow, larrNameGroup[0, 0], false, false);
                        ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnSecond, luintRow, larrNameGroup[0, 1], false, false);
                        lintParameters++;
                        luintRow++;
                    }
                }
            }

            lswTimer.Stop();

            // The summary reports categories, the parameter tally described above, exported
            // element rows, elapsed seconds to two decimals, and the workbook path.
            pstrMsg = string.Format("Processing Total:" + Environment.NewLine + "{0} Categories" + Environment.NewLine + "{1} Parameters" + Environment.NewLine +
                "{2} Elements" + Environment.NewLine + "Exported in {3:F2} seconds" + Environment.NewLine + Environment.NewLine + "Refer Excel file:" + Environment.NewLine + "{4}",
                lintCategories, lintParameters, lintElements, lswTimer.Elapsed.TotalSeconds, lstrFileName);

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Exports The Parameters Of All Elements, One Worksheet Per Category, To An Excel Workbook Named After The Log File
        /// </summary>
        /// <param name="pDoc">Saved Project Document</param>
        /// <param name="pblnIncludeValues">True To Export Values Per Element, False To Export Parameter Names And Groups</param>
        /// <param name="pstrFileName">Excel Workbook Created</param>
        /// <param name="pstrMsg">Processing Summary</param>
        /// <returns></returns>
        public static Autodesk.Revit.UI.Result ExportParametersToExcelATK(Document pDoc, bool pblnIncludeValues, out string pstrFileName, out string pstrMsg)
        {
            pstrFileName = string.Empty;
            pstrMsg = string.Empty;

            if (!DocumentInfoTools.IsDocumentSaved(pDoc))
            {
                MessageBox.Show("Revit project must be saved before using this utility", "Error");
                return Autodesk.Revit.UI.Result.Failed;
            }

            Stopwatch lswTimer = Stopwatch.StartNew();

            Dictionary<string, List<Element>> ldictElementsByCategory = new Dictionary<string, List<Element>>();
            ElementFilter lfilterAll = new LogicalOrFilter(new ElementIsElementTypeFilter(false), new ElementIsElementTypeFilter(true));

            foreach (Element lele in new FilteredElementCollector(pDoc).WherePasses(lfilterAll))
            {
                Category lcat = lele.Category;
                if (lcat != null)
                {
                    if (!ldictElementsByCategory.ContainsKey(lcat.Name))
                    {
                        ldictElementsByCategory.Add(lcat.Name, new List<Element>());
                    }
                    ldictElementsByCategory[lcat.Name].Add(lele);
                }
            }

            // The workbook path comes from the user log file helper with the PARAM tag and the
            // .xlsx extension. It is handed back through pstrFileName only when the export
            // succeeds.
            string lstrFileName = UserLogTools.GetLogFileNameFull(pDoc, true, "PARAM", "_", ".xlsx");
            if (!ExcelTools.CreateWorkbook(lstrFileName, true))
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            List<string> listCategoryNames = new List<string>(ldictElementsByCategory.Keys);
            listCategoryNames.Sort();
            listCategoryNames.Reverse();

            int lintElements = 0;
            int lintCategories = listCategoryNames.Count;
            int lintParameters = listCategoryNames.Count;

            foreach (string lstrCategoryName in listCategoryNames)
            {
                List<Element> listElements = ldictElementsByCategory[lstrCategoryName];
                string lstrSheetName = lstrCategoryName.Length > 31 ? lstrCategoryName.Substring(0, 31) : lstrCategoryName;
                lstrSheetName = lstrSheetName.Replace(':', '_').Replace('/', '_');

                // Each worksheet is added just before it is filled. If adding one fails, the
                // method returns Failed, with the earlier sheets already written to the file.
                if (!ExcelTools.AddWorksheet2(lstrFileName, lstrSheetName))
                {
                    return Autodesk.Revit.UI.Result.Failed;
                }

                List<string> listParameterNames = new List<string>();
                List<string[,]> listNameGroups = new List<string[,]>();
                List<string> listValues = new List<string>();

                foreach (Element lele in listElements)
                {
                    foreach (Parameter lpar in lele.Parameters)
                    {
                        string lstrParameterName = lpar.Definition.Name;
                        if (!listParameterNames.Contains(lstrParameterName))
                        {
                            listParameterNames.Add(lstrParameterName);
                        }

                        string[,] larrNameGroup = new string[,] { { lstrParameterName, LabelUtils.GetLabelFor(lpar.Definition.ParameterGroup) } };
                        if (!listNameGroups.Any(larr => larr.Cast<string>().SequenceEqual(larrNameGroup.Cast<string>())))
                        {
                            listNameGroups.Add(larrNameGroup);
                        }
                    }
                }

                listParameterNames.Sort();

                uint luintColumnFirst = 1;
                uint luintColumnSecond = 2;
                int lintRow = 1;

                if (pblnIncludeValues)
                {
                    // The header row passes the sorted names along with the ID and IsType labels.
                    // Each data row below passes its values in the same name order, along with the
                    // element id and type flag, so the cells line up.
                    ExcelTools.SetCellValueByRow(lstrFileName, lstrSheetName, lintRow, listParameterNames, "ID", "IsType", true);

                    lintRow = 2;
                    foreach (Element lele in listElements)
                    {
                        int lintIsType = lele is ElementType ? 1 : 0;

                        foreach (string lstrParameterName in listParameterNames)
                        {
                            string lstrValue = "*NA*";
                            Parameter lpar = lele.LookupParameter(lstrParameterName);
                            if (lpar != null)
                            {
                                try
                                {
                                    lstrValue = GetParameterValue(lpar);
                                    if (lstrParameterName == "Category" && StringTools.IsNumeric(lstrValue, NumberStyles.Integer))
                                    {
                                        int lintCategory = StringTools.StringToInteger(lstrValue, 0);
                                        try
                                        {
                                            lstrValue = ((BuiltInCategory)lintCategory).ToString();
                                        }
                                        catch { }
                                    }
                                }
                                catch { }
                            }
                            // One value per header, "*NA*" where the element lacks the parameter.
                            listValues.Add(lstrValue);
                        }

                        ExcelTools.SetCellValueByRow(lstrFileName, lstrSheetName, lintRow, listValues, lele.Id.IntegerValue.ToString(), lintIsType.ToString(), true);
                        // listValues is reused for every element, so it is cleared after each row
                        // is written; otherwise the next row would carry the previous values ahead
                        // of its own.
                        listValues.Clear();
                        lintElements++;
                        lintRow++;
                    }
                }
                else
                {
                    uint luintRow = 1;
                    ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnFirst, luintRow, "Name", false, false);
                    ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnSecond, luintRow, "Group", false, false);

                    luintRow = 2;
                    foreach (string[,] larrNameGroup in listNameGroups)
                    {
                        ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnFirst, luintRow, larrNameGroup[0, 0], false, false);
                        ExcelTools.SetCellValueNEW(lstrFileName, lstrSheetName, luintColumnSecond, luintRow, larrNameGroup[0, 1], false, false);
                        lintParameters++;
                        luintRow++;
                    }
                }

                // Clearing here resets the name list before the next category builds its own.
                listParameterNames.Clear();
            }

            lswTimer.Stop();

            pstrFileName = lstrFileName;
            pstrMsg = string.Format("Processing Total:" + Environment.NewLine + "{0} Categories" + Environment.NewLine + "{1} Parameters" + Environment.NewLine +
                "{2} Elements" + Environment.NewLine + "Exported in {3:F2} seconds" + Environment.NewLine + Environment.NewLine + "Refer Excel file:" + Environment.NewLine + "{4}",
                lintCategories, lintParameters, lintElements, lswTimer.Elapsed.TotalSeconds, lstrFileName);

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Returns The Raw Value Of A Parameter As A String According To Its Storage Type
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string GetParameterValue(Parameter param)
        {
            // Returns the raw stored value rather than the display string. Doubles are Revit
            // internal units written with up to two decimals in the current culture, so 3.14159
            // gives 3.14 and 2.0 gives 2. Element ids give their integer value.
            string lstrValue;

            switch (param.StorageType)
            {
                case StorageType.Double:
                    lstrValue = param.AsDouble().ToString("0.##");
                    break;
                case StorageType.Integer:
                    lstrValue = param.AsInteger().ToString();
                    break;
                case StorageType.String:
                    lstrValue = param.AsString();
                    break;
                case StorageType.ElementId:
                    lstrValue = param.AsElementId().IntegerValue.ToString();
                    break;
                case StorageType.None:
                    lstrValue = "?NONE?";
                    break;
                default:
                    lstrValue = "?ELSE?";
                    break;
            }

            return lstrValue;
        }

        private static void SetMinAndMaxBuiltInCategory()
        {
            // Reads every BuiltInCategory value as an int to find the smallest and the largest.
            Array larrValues = Enum.GetValues(typeof(BuiltInCategory));
            _max_bic = larrValues.Cast<int>().Max();
            _min_bic = larrValues.Cast<int>().Min();
        }

        private static string BuiltInCategoryString(int i)
        {
            // Zero doubles as the not-yet-computed marker, so the range is computed on the first
            // call and then reused.
            if (_min_bic == 0)
            {
                SetMinAndMaxBuiltInCategory();
            }

            // The bounds are exclusive, so the smallest and largest enum values themselves give an
            // empty string. A value inside the range gives its name with a leading space, ready to
            // append after the number.
            if (_min_bic < i && i < _max_bic)
            {
                return " " + ((BuiltInCategory)i).ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns The Value Of A Parameter, Describing Referenced Elements And Built-In Categories
        /// </summary>
        /// <param name="param"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static string GetParameterValue2(Parameter param, Document doc)
        {
            string lstrValue;

            // Element-id values get special handling only when a document is given. Negative ids
            // become the number plus the category name when they fall within the enum range. Ids
            // of zero or more are described by ElementTools.ElementDescription. All other cases
            // fall back to GetParameterValue.
            if (StorageType.ElementId == param.StorageType && doc != null)
            {
                ElementId lid = param.AsElementId();
                int lintId = lid.IntegerValue;

                if (lintId < 0)
                {
                    lstrValue = lintId.ToString() + BuiltInCategoryString(lintId);
                }
                else
                {
                    lstrValue = ElementTools.ElementDescription(doc.GetElement(lid), true);
                }
            }
            else
            {
                lstrValue = GetParameterValue(param);
            }

            return lstrValue;
        }

        public class MyUpdater : IUpdater
        {
            /// <summary>
            /// Both fields are static, so constructing a second updater overwrites the ids seen
            /// through every instance.
            /// </summary>
            static AddInId m_appId;
            static UpdaterId m_updaterId;

            public MyUpdater(AddInId id)
            {
                m_appId = id;
                // The updater id pairs the add-in id with a fixed GUID, so the same id is produced
                // every time the updater is constructed with the same add-in.
                m_updaterId = new UpdaterId(m_appId, new Guid("F2FBF6B2-4C06-42d4-97C1-D1B4EB593EFF"));
            }

            /// <summary>
            /// Ignores which elements changed and, on each trigger, rewrites the View parameter of
            /// every detail-component family instance in the document to the name of the view that
            /// owns it.
            /// </summary>
            public void Execute(UpdaterData data)
            {
                Document doc = data.GetDocument();

                foreach (Element e in new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_DetailComponents))//where family instance category = detail component
                {
                    Element elem = doc.GetElement(e.OwnerViewId);
                    e.LookupParameter("View").Set(elem.Name);
                }
            }

            public string GetAdditionalInformation()
            {
                return "Detail View Parameter";
            }

            public ChangePriority GetChangePriority()
            {
                // Reports the Annotations priority, which places this updater among the
                // annotation-related updaters.
                return ChangePriority.Annotations;
            }

            public UpdaterId GetUpdaterId()
            {
                return m_updaterId;
            }

            public string GetUpdaterName()
            {
                return "Detail View Parameter";
            }
        }
        /// <summary>
        /// Temporary class used for storing the project-level data of a project parameter.
        /// </summary>
        internal class ProjectParameterData
        {
            /// <summary>
            /// Definition of the project parameter
            /// </summary>
            public Definition Definition;

            /// <summary>
            /// Binding of parasmeter
            /// </summary>
            public ElementBinding Binding;

            /// <summary>
            /// Flag identifying whether the shared status of the parameter is known.
            /// </summary>
            public bool IsSharedStatusKnown;

            /// <summary>
            /// Identifies whether the parameter is shared
            /// </summary>
            public bool IsShared;

            /// <summary>
            /// Guid for project parameter when applicable (shared)
            /// </summary>
            public string GUID;
        }

        /// <summary>
        /// A flat record of one binding-map entry, filled by RawGetProjectParametersInfo. Its
        /// public properties, found by reflection, become the CSV columns in
        /// RawParametersInfoToCSVString.
        /// </summary>
        public class RawProjectParameterInfo
        {

            /// <summary>
            /// Static and shared by all instances; it is set to the document title each time
            /// RawGetProjectParametersInfo runs.
            /// </summary>
            public static string FileName { get; set; }

            public string Name { get; set; }

            public BuiltInParameterGroup Group { get; set; }

            public ParameterType Type { get; set; }

            public bool ReadOnly { get; set; }

            public bool BoundToInstance { get; set; }

            /// <summary>
            /// Holds category names rather than Category objects, so the CSV writer can join them
            /// with semicolons.
            /// </summary>
            public string[] BoundCategories { get; set; }

            public bool FromShared { get; set; }

            public string GUID { get; set; }

            public string Owner { get; set; }

            public bool Visible { get; set; }

            public int ElementId { get; set; }
        }
    }
}
