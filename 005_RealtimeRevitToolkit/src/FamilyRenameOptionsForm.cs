/*
 * Drives a Revit dialog that renames families to a Uniclass-coded naming scheme and keeps a
 * pipe-delimited .RFN log of each rename. The static FamilyRenameOptionsShowDialog stores the
 * document in the static m_Doc before it builds the form, because the constructor and every loader
 * read it. The category combo feeds the family name combo, either directly for component families
 * or through the system family combo for system families. Each selection proposes a new name
 * through GetFamilyNameNew, and Rename applies it through FamilyTools and appends Category|Old|New
 * to the log file named in txtFileName. Import replays a log file line by line inside one
 * transaction group, and hidden maintenance buttons, revealed by double-clicking the form, rewrite
 * a log file in place.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;

namespace Realtime.Revit.Toolkit
{
    public partial class FamilyRenameOptionsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The document that every loader, rename and import works on. It is static so that the
        /// static ImportDataRFN can reach it, and FamilyRenameOptionsShowDialog sets it before any
        /// form instance exists.
        /// </summary>
        public static Autodesk.Revit.DB.Document m_Doc;

        /// <summary>
        /// Opens the dialog modally and hands back the last rename's old and new names from the
        /// static fields that RenameFamilyClick fills. The out values keep their defaults
        /// (overwrite true, names empty) and the method returns false unless the dialog closes with
        /// OK, which the Import button's DialogResult produces.
        /// </summary>
        public static bool FamilyRenameOptionsShowDialog(Autodesk.Revit.DB.Document pDoc, List<string> pAllFamilyCategoryNames, out bool pblnOverwriteExisting, out string pstrFamilyNameOld, out string pstrFamilyNameNew)
        {
            bool blnRes = false;
            pblnOverwriteExisting = true;
            pstrFamilyNameOld = string.Empty;
            pstrFamilyNameNew = string.Empty;

            // This has to come before the constructor call, because the constructor fills the log
            // path and the category combo from m_Doc.
            m_Doc = pDoc;

            FamilyRenameOptionsForm TheForm = new FamilyRenameOptionsForm(pAllFamilyCategoryNames);
            if (TheForm.ShowDialog() == DialogResult.OK)
            {
                // These statics outlive the form, so after several renames they hold only the last
                // pair attempted.
                pblnOverwriteExisting = m_OverwriteExisting;
                pstrFamilyNameOld = m_strFamilyNameOld;
                pstrFamilyNameNew = m_strFamilyNameNew;

                TheForm.Dispose();
                blnRes = true;
            }
            return blnRes;
        }

        /// <summary>
        /// The designer leaves optAppendLogFile checked, so the path box opens with the saved RFN
        /// path, and optComponent checked, so the first categories loaded are component categories.
        /// </summary>
        public FamilyRenameOptionsForm(List<string> pAllFamilyCategoryNames)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            this.Text = AssemblyInfo.GetFormTitle("Family Uniclass Renamer");

            string strCaption = String.Empty;

            txtFamilyNameNew.Text = string.Empty;

            SetTextboxFolderNameUI(m_Doc, optAppendLogFile.Checked);

            LoadComboFamilyCategory(chkExcludeAnnotation.Checked, false, chkMainSystemFamilies.Checked);
        }

        /// <summary>
        /// Fills the path box for the current log-file mode. Append mode reads the saved RFN path
        /// from settings and blanks it when FileTools.IsFileAvailable reports a problem. New mode
        /// picks a folder and builds a dated file name in it through GetLogFileNameFull. The folder
        /// is the document folder when the document is saved and the Personal folder otherwise, and
        /// text already in the box overrides either.
        /// </summary>
        private void SetTextboxFolderNameUI(Document pDoc, bool pblnAppendLogFile)
        {
            string strFileName = string.Empty;
            string strFolderName = string.Empty;
            string strMsg = string.Empty;

            if (pblnAppendLogFile == true)
            {
                SettingsTools.SettingsGetRFN(ref strFileName);

                if (FileTools.IsFileAvailable(strFileName, false, out strMsg) == false)
                {
                    strFileName = string.Empty;
                }
            }
            else
            {
                //by default we are at the document path
                if (DocumentInfoTools.IsDocumentSaved(pDoc) == false)
                {
                    strFolderName = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    strFolderName = FileTools.GetDirectoryName(pDoc.PathName);
                }
                                     
                // Text already in the box wins over the document folder: a folder path is used as
                // it is and a file path gives its directory, so switching modes keeps the user's
                // location.
                if (txtFileName.Text != string.Empty)
                {
                    if (FileTools.IsFolder(txtFileName.Text) == true)
                    {
                        strFolderName = txtFileName.Text;
                    }
                    else
                    {
                        strFolderName = System.IO.Path.GetDirectoryName(txtFileName.Text);
                    }
                }
                // The out argument overwrites strFolderName with the bare file name; only the
                // returned full path is used.
                strFileName = GetLogFileNameFull(pDoc, strFolderName, out strFolderName);
            }
            
            txtFileName.Text = strFileName;
        }

        /// <summary>
        /// Copies a jagged array into a rectangular one whose size is the row count by the longest
        /// row's length. Every row is read for that many columns, so the rows are expected to be of
        /// equal length. Example: {{a,b},{c,d},{e,f}} gives a 3 by 2 array.
        /// </summary>
        public T[,] JaggedToMultidimensional<T>(T[][] jaggedArray)
        {
            int rows = jaggedArray.Length;
            int cols = jaggedArray.Max(subArray => subArray.Length);
            T[,] array = new T[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    array[i, j] = jaggedArray[i][j];
                }
            }
            return array;
        }

        /// <summary>
        /// Replays an RFN log against m_Doc. Each line is Category|OldName|NewName, the category
        /// picks the system-family or component-family rename, and only renames that FamilyTools
        /// reports as done are counted. The return value is an error flag: false when the whole
        /// file is read, true when any exception is raised, including one from a line with fewer
        /// than three fields. Reading stops at that point. Transactions are left to the caller.
        /// </summary>
        private static bool ImportDataRFN(string pstrLogFileName, out int pintTotalFamiliesProcessed)
        {
            string strInput = string.Empty;
            pintTotalFamiliesProcessed = 0;
            bool blnRes = false;

            StreamReader SR = null;
            try
            {
                SR = new StreamReader(pstrLogFileName);

                while ((strInput = SR.ReadLine()) != null)
                {
                    //it's too much code to break out an array into an array then run through it all
                    //so we cut to the chase and catch all the parameters from the .Split and use that array here.
                    string[] arrOutput = strInput.Split('|');
                    string strFamilyCategory = arrOutput[0];
                    string strFamilyNameOld = arrOutput[1];
                    string strFamilyNameNew = arrOutput[2];

                    // This branches on the logged category rather than on the form's
                    // System/Component option, so one log can mix both kinds.
                    if (FamilyTools.IsSystemFamily(strFamilyCategory) == true)
                    {
                        if (FamilyTools.RenameFamily_System(m_Doc, strFamilyNameOld, strFamilyNameNew, strFamilyCategory))
                        {
                            pintTotalFamiliesProcessed += 1;
                        }
                    }
                    else
                    {
                        if (FamilyTools.RenameFamily(m_Doc, strFamilyNameOld, strFamilyNameNew))
                        {
                            pintTotalFamiliesProcessed += 1;
                        }
                    }
                    
                }
            }
            catch
            {
                blnRes = true;
            }
            finally
            {
                if (SR != null)
                {
                    // Disposing in finally releases the file handle on the error path as well.
                    SR.Dispose();
                }
            }
            return blnRes;
        }

        /// <summary>
        /// Sets DialogResult to Cancel so that FamilyRenameOptionsShowDialog returns false and
        /// hands back no names.
        /// </summary>
        private void cmdExit_Click(object sender, System.EventArgs e)
        {
            Close();
            DialogResult = DialogResult.Cancel;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveClick(true);
        }

        /// <summary>
        /// The designer gives this button DialogResult.OK, so once the import finishes the modal
        /// dialog closes and the caller receives OK.
        /// </summary>
        private void cmdImportData_Click(object sender, EventArgs e)
        {
            ImportDataClick(txtFileName.Text);
        }

        /// <summary>
        /// The path is saved first. SaveClick(false) also checks that the file exists, so a missing
        /// file stops here before any rename. The timer starts before saving, so the reported time
        /// covers saving as well as renaming.
        /// </summary>
        private void ImportDataClick(string pstrFileName)
        {
            int intTotalFamiliesProcessed = 0;
            string strMsg = string.Empty;
            DateTime dtmTime1 = System.DateTime.Now;

            if (SaveClick(false) == true)
            {
                if (System.IO.File.Exists(pstrFileName))
                {
                    // The per-family renames are wrapped in one transaction group, so when it is
                    // assimilated the whole import shows as a single undo step. When the import
                    // fails, the group is rolled back and the message says so.
                    using (TransactionGroup transGroup = new TransactionGroup(m_Doc, "Import Family Rename File (RFN)"))
                    {
                        if (transGroup.Start() == TransactionStatus.Started)
                        {
                            // ImportDataRFN returns true on failure, so false here means the group
                            // is kept.
                            bool blnError = ImportDataRFN(pstrFileName, out intTotalFamiliesProcessed);
                            // The message is built before the branch so that the success text
                            // carries the count and the elapsed time; the failure branch replaces
                            // it.
                            strMsg = "Total Families Renamed: [" + intTotalFamiliesProcessed.ToString() + "]" + System.Environment.NewLine + System.Environment.NewLine + TimeTools.TimeSpanMessage(dtmTime1, "Total time to process: ");
                            if (blnError == false)
                            {
                                transGroup.Assimilate();
                            }
                            else
                            {
                                transGroup.RollBack();
                                strMsg = "Import failed: [" + pstrFileName + "]" + System.Environment.NewLine + "No families were renamed";
                            }
                        }
                    }
                }
                else
                {
                    strMsg = "File not found: [" + pstrFileName + "]" + System.Environment.NewLine + "Please select a valid .RFN file to import";
                }
            }
            // One message box reports every outcome, and its text stays empty when SaveClick fails
            // or the group does not start.
            MessageBox.Show(strMsg, "Error");
        }

        private void cmdAbout_Click(object sender, EventArgs e)
        {
            HelpTools.ShowAboutDialog();
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            HelpTools.HelpClick("rt_Revit2014_FamilyRenamer_20140910.pdf");
        }

        /// <summary>
        /// Lets the user pick a folder for a new log. Cancelling yields an empty folder, which
        /// GetLogFileNameFull treats as the document folder. Only the full path is kept; the bare
        /// name from the out value is discarded.
        /// </summary>
        private void cmdRFAFolderBrowse_Click(object sender, EventArgs e)
        {
            string strInitialDirectory = System.IO.Path.GetDirectoryName(txtFileName.Text);
            string strFolderName = FolderBrowseClick(strInitialDirectory);

            string strTempFolderName;
            txtFileName.Text = GetLogFileNameFull(m_Doc, strFolderName, out strTempFolderName);
        }

        /// <summary>
        /// Starts in the Personal folder when no directory is given, and returns an empty string
        /// when the folder dialog is not confirmed.
        /// </summary>
        private string FolderBrowseClick(string pstrInitialDirectory)
        {
            string strRes = string.Empty;
            string strInitialDirectory = pstrInitialDirectory;

            if (strInitialDirectory == string.Empty)
            {
                strInitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            Realtime.Common.Toolkit.FolderSelectDialog TheForm = new Realtime.Common.Toolkit.FolderSelectDialog();
            TheForm.Title = "Browse for Folder";
            TheForm.InitialDirectory = strInitialDirectory;

            if (TheForm.ShowDialog(System.IntPtr.Zero))
            {
                strRes = TheForm.FileName;
            }
            return strRes;
        }

        /// <summary>
        /// Asks for an existing .RFN file. The start folder is the given path when it is a folder,
        /// its directory when it is a file, or the MyComputer special folder when the path is
        /// empty. Returns an empty string on cancel, which RFNFileBrowseClick reads as keeping the
        /// current path.
        /// </summary>
        public static string GetRFNFileName(string pstrInitialDirectory)
        {
            OpenFileDialog TheForm = new OpenFileDialog();
            TheForm.CheckFileExists = true;
            TheForm.AddExtension = true;
            TheForm.DefaultExt = "RFN";
            TheForm.Filter = "Revit Family Rename (*.RFN)|*.RFN";
            TheForm.Multiselect = false;
            TheForm.Title = "Select an .RFN file";

            string strInitialDirectory = string.Empty;
            if (pstrInitialDirectory != string.Empty)
            {
                if (FileTools.IsFolder(pstrInitialDirectory) == true)
                {
                    strInitialDirectory = pstrInitialDirectory;
                }
                else
                {
                    strInitialDirectory = System.IO.Path.GetDirectoryName(pstrInitialDirectory);
                }
            }
            else
            {
                strInitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            }

            TheForm.InitialDirectory = strInitialDirectory;
            TheForm.FileName = string.Empty;

            string strRes = string.Empty;
            if (TheForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    strRes = TheForm.FileName;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"), "Error");
                }
            }
            return strRes;
        }

        private void cmdExportData_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Not Yet Implemented", "Error");
        }

        /// <summary>
        /// Each new selection writes a fresh proposal, overwriting any manual edit in the new-name
        /// box.
        /// </summary>
        private void cboFamilyName_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtFamilyNameNew.Text = GetFamilyNameNew(cboFamilyName.Text, cboFamilyCategory.Text);
        }

        /// <summary>
        /// Passes the System option, so the category's names load either into the system family
        /// combo or straight into the family name combo.
        /// </summary>
        private void cboFamilyCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            FamilyCategoryComboChange(optSystem.Checked);
        }

        /// <summary>
        /// The Rename button has two halves: a click right of the middle renames and then moves to
        /// the next family, and a click on the left half only renames. Example: at the designer
        /// width of 75, 75 / 2 is 37 in integer arithmetic, so clicks at X 38 and above advance.
        /// </summary>
        private void cmdRename_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (UtilityLibrary.GetMousePositionInControl(cmdRename).X > cmdRename.Width / 2)
            {
                RenameFamilyClick();
                // Passing false suppresses the single-item message when the list cannot advance.
                NextFamilyClick(false);
            }
            else
            {
                RenameFamilyClick();
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Renames the selected family to the text in the new-name box. The statics are set before
        /// the attempt, so they hold the last attempted pair even when the rename fails. On
        /// success, one Category|Old|New line is appended to the log named in txtFileName, the
        /// format ImportDataRFN reads back. The combo entry is then replaced with the new name so
        /// the list matches the document.
        /// </summary>
        private void RenameFamilyClick()
        {
            m_strFamilyNameNew = txtFamilyNameNew.Text;
            m_strFamilyNameOld = cboFamilyName.Text;

            string strFamilyCategory = cboFamilyCategory.Text;
            string strFamilyNameOld = cboFamilyName.Text;
            string strFamilyNameNew = txtFamilyNameNew.Text;

            bool blnRes = false;

            //System or Component Family?
            if (optSystem.Checked == true)
            {
                // Only the system-family call receives the category as well as the two names.
                blnRes = FamilyTools.RenameFamily_System(m_Doc, strFamilyNameOld, strFamilyNameNew, cboFamilyCategory.Text);
            }
            else
            {
                blnRes = FamilyTools.RenameFamily(m_Doc, strFamilyNameOld, strFamilyNameNew);
            }

            if (blnRes == true)
            {
                string strMsg = string.Empty;
                FileTools.WriteTextFile(txtFileName.Text, true, strFamilyCategory + "|" + strFamilyNameOld + "|" + strFamilyNameNew);
                cboFamilyName.Items[cboFamilyName.SelectedIndex] = strFamilyNameNew;
            }
            else
            {
                MessageBox.Show("Invalid new Family name : [" + strFamilyNameNew + "]" + System.Environment.NewLine + "Name may already be in use", "Error");
            }
        }

        /// <summary>
        /// Proposes a name of the form Code-Category-Name. An empty name or category gives an empty
        /// result. A name that already carries a '-' separated Uniclass prefix is returned
        /// unchanged, and one that uses '_' has every underscore turned into a hyphen. Otherwise
        /// the code comes from the static Uniclass tables, the category is made singular and the
        /// old name is compacted. The three parts are then joined with hyphens, and every capital X
        /// becomes a lower-case x.
        /// </summary>
        public static string GetFamilyNameNew(string pstrFamilyNameOld, string pstrFamilyCategory)
        {
            string strFamilyCategory = pstrFamilyCategory.Trim();
            string strFamilyNameOld = pstrFamilyNameOld.Trim();
            string strRes = string.Empty;
            string strMsg = string.Empty;

            //Do nothing conditions
            if (strFamilyNameOld == string.Empty | strFamilyCategory == string.Empty)
            {
                return string.Empty;
            }

            if (UniclassTools.IsUniclassPrefix(strFamilyNameOld, "-", out strMsg) == true)
            {
                return strFamilyNameOld;
            }

            if (UniclassTools.IsUniclassPrefix(strFamilyNameOld, "_", out strMsg) == true)
            {
                return strFamilyNameOld.Replace("_", "-");
            }

            string strUniclassCode = UniclassTools.GetUniclassCode(strFamilyCategory, strFamilyNameOld, m_arrUniclassColumn, m_arrUniclassFilterColumn, false);

            string strFamilyCategoryNew = strFamilyCategory;
            // The last character of the category; an "s" marks a plural that is made singular
            // below.
            string strFamilyCategoryPlural = StringToolsExtensions.GetLast(strFamilyCategory, 1);

            // The first two characters of the old name; an "M_" prefix is removed from the name.
            string strFamilyCategoryMetric = StringToolsExtensions.GetFirst(strFamilyNameOld, 2);
            string strFamilyNameOldNew = strFamilyNameOld;
            if (strFamilyCategoryMetric == "M_")
            {
                strFamilyNameOldNew = strFamilyNameOldNew.Remove(0, 2);
            }

            //remove mm
            strFamilyNameOldNew = strFamilyNameOldNew.Replace("mm", null);
            strFamilyNameOldNew = strFamilyNameOldNew.Replace("MM", null);

            // Title casing runs before the separators are stripped, so if SetToTitleCase
            // capitalises each word, "single flush" ends up as "SingleFlush" once the spaces go.
            strFamilyNameOldNew = StringTools.SetToTitleCase(strFamilyNameOldNew);
            strFamilyNameOldNew = strFamilyNameOldNew.Replace(" ", null);
            strFamilyNameOldNew = strFamilyNameOldNew.Replace("_", null);
            strFamilyNameOldNew = strFamilyNameOldNew.Replace("-", null);
            strFamilyNameOldNew = strFamilyNameOldNew.Replace(",", null);
            strFamilyNameOldNew = strFamilyNameOldNew.Replace("'", null);

            // Makes the category singular: "ies" becomes "y" (for example "Assemblies" to
            // "Assembly"), and any other trailing "s" is dropped ("Doors" to "Door"). A category
            // not ending in "s" keeps its form.
            if (strFamilyCategoryPlural == "s")
            {
                if (StringToolsExtensions.GetLast(strFamilyCategory, 3) == "ies")
                {
                    strFamilyCategoryNew = strFamilyCategory.Remove(strFamilyCategory.Length - 3);
                    strFamilyCategoryNew += "y";
                }
                else
                {
                    strFamilyCategoryNew = strFamilyCategory.Remove(strFamilyCategory.Length - 1);
                }
            }

            //remove the category words from the name if they are there too
            foreach (string strCategory in strFamilyCategory.Split(' '))
            {
                // Removes each word of the plural category from the name, so a name that repeats
                // its category does not say it twice. Replace is case-sensitive, so only words in
                // the exact case are removed.
                strFamilyNameOldNew = strFamilyNameOldNew.Replace(strCategory, null);
            }

            foreach (string strFromOld in strFamilyCategoryNew.Split(' '))
            {
                // The singular words come next; under "Doors" they catch a name like "DoorSingle"
                // that the plural did not match.
                strFamilyNameOldNew = strFamilyNameOldNew.Replace(strFromOld, null);
            }

            // Example: category "Doors" and old name "M_Single-Flush 900mm". The M_ and the mm go,
            // and the separators are stripped, giving "SingleFlush900" if title casing leaves the
            // words as they are. "Doors" becomes "Door", which does not occur in the name, so the
            // result is the looked-up code followed by "-Door-SingleFlush900".
            return (strUniclassCode + "-" + strFamilyCategoryNew + "-" + strFamilyNameOldNew).Trim().Replace(" ", null).Replace("X", "x");
        }

        /// <summary>
        /// Builds the default log path from a folder, the document's file name ("Unamed" for an
        /// unsaved document), an underscore, today's date as yyyyMMdd and the .RFN extension. A
        /// non-empty pstrFolderName replaces the document folder, and the bare file name comes back
        /// through pstrFileName. Example: a saved document Tower.rvt with folder D:\Logs gives
        /// D:\Logs\Tower_yyyyMMdd.RFN, with the date filled in.
        /// </summary>
        public string GetLogFileNameFull(Document pDoc, string pstrFolderName, out string pstrFileName)
        {
            string strRes = string.Empty;

            string strFileName = string.Empty;
            string strFolderName = string.Empty;

            //by default we are at the document path

            if (DocumentInfoTools.IsDocumentSaved(pDoc) == false)
            {
                strFolderName = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                strFileName = "Unamed";
            }
            else
            {
                string strDocumentPath = pDoc.PathName;
                strFolderName = FileTools.GetDirectoryName(strDocumentPath);
                strFileName = System.IO.Path.GetFileNameWithoutExtension(strDocumentPath);
            }

            //if we are passed in a folder use that preferentially
            if (pstrFolderName != string.Empty)
            {
                strFolderName = pstrFolderName;
            }

            pstrFileName = strFileName + "_" + System.DateTime.Now.ToString("yyyyMMdd") + ".RFN";
            strRes = strFolderName + @"\" + pstrFileName;

            return strRes;
        }

        /// <summary>
        /// Reloads the family names for the selected category and refreshes the proposal. System
        /// family names go into the system family combo, and cboFamilyName is filled later by
        /// FamilyNameSystemComboChange. Component names, filtered by Exclude Uniclass, go straight
        /// into cboFamilyName. A category with no names clears both name combos and the proposal.
        /// </summary>
        private void FamilyCategoryComboChange(bool pblnSystemFamily)
        {
            //This predated the idea of having the uniclass in the actual family name, so there are some slight vagaries here (as opposed to)
            //the alternative import from excel option.
            string strMsg = string.Empty;
            bool blnExcludeUniclass = chkExcludeUniclass.Checked;
            List<string> strFamilyNames = new List<string>();

            if (pblnSystemFamily == true)
            {
                strFamilyNames = FamilyTools.GetFamilyNamesByCategory_System(m_Doc, cboFamilyCategory.Text);
                if (strFamilyNames.Count > 0)
                {
                    if (UtilityLibrary.ComboLoadFromList(cboFamilyNameSystem, strFamilyNames, "Walls", true, ref strMsg) == false)
                    {
                        MessageBox.Show(strMsg, "Error");
                    }
                    else
                    {
                        txtFamilyNameNew.Text = GetFamilyNameNew(cboFamilyName.Text, cboFamilyCategory.Text);
                    }
                }
                else
                {
                    cboFamilyNameSystem.Items.Clear();
                    cboFamilyNameSystem.ResetText();
                    cboFamilyName.Items.Clear();
                    cboFamilyName.ResetText();
                    txtFamilyNameNew.Text = string.Empty;
                }
            }
            else
            {
                strFamilyNames = FamilyTools.GetFamilyNamesByCategory(m_Doc, cboFamilyCategory.Text, blnExcludeUniclass);
                if (strFamilyNames.Count > 0)
                {
                    if (UtilityLibrary.ComboLoadFromList(cboFamilyName, strFamilyNames, "Door", true, ref strMsg) == false)
                    {
                        MessageBox.Show(strMsg, "Error");
                    }
                    else
                    {
                        txtFamilyNameNew.Text = GetFamilyNameNew(cboFamilyName.Text, cboFamilyCategory.Text);
                    }
                }
                else
                {
                    cboFamilyNameSystem.Items.Clear();
                    cboFamilyNameSystem.ResetText();
                    cboFamilyName.Items.Clear();
                    cboFamilyName.ResetText();
                    txtFamilyNameNew.Text = string.Empty;
                }
            }

            // Next is disabled only when the list holds exactly one item. An empty list leaves it
            // enabled, and NextFamilyClick then does nothing because it only moves when there are
            // items.
            if (cboFamilyName.Items.Count == 1)
            {
                cmdNextFamily.Enabled = false;
            }
            else
            {
                cmdNextFamily.Enabled = true;
            }
        }

        /// <summary>
        /// Second stage for system families: loads the types of the chosen system family in the
        /// chosen category into cboFamilyName, filtered by Exclude Uniclass, and proposes a new
        /// name. With the Component option set it leaves the lists alone but still refreshes the
        /// Next button.
        /// </summary>
        private void FamilyNameSystemComboChange(bool pblnSystemFamily)
        {
            bool blnExcludeUniclass = chkExcludeUniclass.Checked;
            string strMsg = string.Empty;
            List<string> strFamilyTypes = new List<string>();
            List<string> strFamilyNameTypes = new List<string>();

            if (pblnSystemFamily == true)
            {
                strFamilyTypes = FamilyTools.GetFamilyTypesByNameAndCategory_System(m_Doc, cboFamilyCategory.Text, cboFamilyNameSystem.Text, blnExcludeUniclass);
                if (strFamilyTypes.Count > 0)
                {
                    if (UtilityLibrary.ComboLoadFromList(cboFamilyName, strFamilyTypes, "Walls", true, ref strMsg) == false)
                    {
                        MessageBox.Show(strMsg, "Error");
                    }
                    else
                    {
                        txtFamilyNameNew.Text = GetFamilyNameNew(cboFamilyName.Text, cboFamilyCategory.Text);
                    }
                }
                else
                {
                    cboFamilyName.Items.Clear();
                    cboFamilyName.ResetText();
                    txtFamilyNameNew.Text = string.Empty;
                }
            }

            if (cboFamilyName.Items.Count == 1)
            {
                cmdNextFamily.Enabled = false;
            }
            else
            {
                cmdNextFamily.Enabled = true;
            }
        }

        /// <summary>
        /// Stores the path in txtFileName through both SettingsSaveRFN and PropertiesSetRFN, but
        /// only when that file exists; this lets the next dialog open in append mode with the same
        /// log. A missing file returns false, which also stops an import, and the message box shown
        /// then has empty text. The confirmation appears only when the Save button asks for it.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            string strFileName = txtFileName.Text;
            string strMsg = string.Empty;

            if (System.IO.File.Exists(strFileName))
            {
                SettingsTools.SettingsSaveRFN(strFileName);
                SettingsTools.PropertiesSetRFN(strFileName);

                if (pblnShowSaveMsg == true)
                {
                    MessageBox.Show("Settings saved", "Error");
                }

                return true;
            }
            else
            {
                MessageBox.Show(strMsg, "Error");
                return false;
            }
        }

        /// <summary>
        /// Each filter checkbox reloads the category list with the current states of all three
        /// filters.
        /// </summary>
        private void chkExcludeAnnotation_CheckedChanged(object sender, EventArgs e)
        {
            LoadComboFamilyCategory(chkExcludeAnnotation.Checked, optSystem.Checked, chkMainSystemFamilies.Checked);
        }

        private void chkMainSystemFamilies_CheckedChanged(object sender, EventArgs e)
        {
            LoadComboFamilyCategory(chkExcludeAnnotation.Checked, optSystem.Checked, chkMainSystemFamilies.Checked);
        }

        /// <summary>
        /// Fills the category combo in three stages. FamilyTools supplies the categories for the
        /// chosen kind, and an optional substring filter drops annotation and other listed
        /// categories. For component families, only categories that hold at least one family
        /// (honouring Exclude Uniclass) are then kept, while system categories skip that check.
        /// Every checkbox and option handler leads here, so any change reloads the list from m_Doc.
        /// </summary>
        private void LoadComboFamilyCategory(bool pblnExcludeAnnotation, bool pblnSystemFamilies, bool pblnMainSystemFamilies)
        {
            List<string> strFilterFamilyCategoryNames = FamilyTools.GetFamilyCategories(m_Doc, pblnSystemFamilies, pblnMainSystemFamilies);
            List<string> strFilterFamilyCategoryNames2 = new List<string>();
            string strMsg = string.Empty;

            if (pblnExcludeAnnotation == true)
            {
                foreach (string strFamilyCategory in strFilterFamilyCategoryNames)
                {
                    // The substring tests are case-sensitive and match anywhere in the name, so
                    // "Generic Annotations" is dropped by "Annotation" and "Structural Area
                    // Reinforcement" by "Area".
                    if ((strFamilyCategory.Contains("Annotation") == false) && (strFamilyCategory.Contains("Analytical") == false) && (strFamilyCategory.Contains("Area") == false) && (strFamilyCategory.Contains("Assembl") == false) && (strFamilyCategory.Contains("Boundary") == false) && (strFamilyCategory.Contains("Detail") == false) && (strFamilyCategory.Contains("Grid") == false) && (strFamilyCategory.Contains("Head") == false) && (strFamilyCategory.Contains("Import") == false) && (strFamilyCategory.Contains("Link") == false) && (strFamilyCategory.Contains("Level") == false) && (strFamilyCategory.Contains("Load") == false) && (strFamilyCategory.Contains("Mark") == false) && (strFamilyCategory.Contains("Material") == false) && (strFamilyCategory.Contains("Mark") == false) && (strFamilyCategory.Contains("Profile") == false) && (strFamilyCategory.Contains("Pad") == false) && (strFamilyCategory.Contains("Point") == false) && (strFamilyCategory.Contains("Project") == false) && (strFamilyCategory.Contains("Property") == false) && (strFamilyCategory.Contains("Part") == false) && (strFamilyCategory.Contains("Revision") == false) && (strFamilyCategory.Contains ("Room") == false) && (strFamilyCategory.Contains("Symbol") == false) && (strFamilyCategory.Contains("Shape") == false) && (strFamilyCategory.Contains("Sheet") == false) && (strFamilyCategory.Contains("Space") == false) && (strFamilyCategory.Contains("Sweep") == false) && (strFamilyCategory.Contains("Tag") == false) && (strFamilyCategory.Contains("Text") == false) && (strFamilyCategory.Contains("Title") == false) && (strFamilyCategory.Contains("View") == false) && (strFamilyCategory.Contains("Zone") == false))
                    {
                        strFilterFamilyCategoryNames2.Add(strFamilyCategory);
                    }
                }
            }
            else
            {
                // Without the filter the same list object is used, not a copy.
                strFilterFamilyCategoryNames2 = strFilterFamilyCategoryNames;
            }

            List<string> strFilterFamilyCategoryNamesFinal = new List<string>();
            if (pblnSystemFamilies == false)
            {
                foreach (string strFilterFamilyCategory in strFilterFamilyCategoryNames2)
                {
                    if (FamilyTools.FindFamilyByCategory(m_Doc, strFilterFamilyCategory, chkExcludeUniclass.Checked) == true)
                    {
                        strFilterFamilyCategoryNamesFinal.Add(strFilterFamilyCategory);
                    }
                }
            }
            else
            {
                strFilterFamilyCategoryNamesFinal = strFilterFamilyCategoryNames2;
            }

            if (UtilityLibrary.ComboLoadFromList(cboFamilyCategory, strFilterFamilyCategoryNamesFinal, string.Empty, true, ref strMsg) == false)
            {
                MessageBox.Show(strMsg, "Error");
            }
        }

        private void cmdNextFamily_Click(object sender, EventArgs e)
        {
            NextFamilyClick(true);
        }

        /// <summary>
        /// Selects the next name in cboFamilyName, wrapping from the last back to the first; with
        /// nothing selected the index is -1, so the move goes to 0. Example: with 3 items at index
        /// 2, the next index is 0. The message for a disabled Next button does not stop the move,
        /// so a single-item list reselects its only item, and an empty list is left alone.
        /// </summary>
        private void NextFamilyClick(bool pblnMsg)
        {
            if (cmdNextFamily.Enabled == false)
            {
                if (pblnMsg == true)
                {
                    MessageBox.Show("Can't go next as only one family item in list" + System.Environment.NewLine + "It was worth a try though", "Error");
                }
            }

            int intCboCount = cboFamilyName.Items.Count;
            int intCboCurrentIndex = cboFamilyName.SelectedIndex;
            int intCboNextIndex = 0;
            if (intCboCurrentIndex + 1 >= intCboCount)
            {
                intCboNextIndex = 0;
            }
            else
            {
                intCboNextIndex = intCboCurrentIndex + 1;
            }
            if (intCboCount > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged when the index actually
                // changes, which writes the proposal for the new family into the new-name box.
                cboFamilyName.SelectedIndex = intCboNextIndex;
            }
        }

        private void txtFolderName_TextChanged(object sender, EventArgs e)
        {
            string strMsg = string.Empty;
        }

        private void cmdRFNFileNameBrowse_Click(object sender, EventArgs e)
        {
            RFNFileBrowseClick();
        }

        /// <summary>
        /// An empty result from a cancelled dialog keeps the current path.
        /// </summary>
        private void RFNFileBrowseClick()
        {
            //Just browse for file function
            string strFileName = GetRFNFileName(txtFileName.Text);
            if (strFileName != string.Empty)
            {
                txtFileName.Text = strFileName;
            }
        }

        /// <summary>
        /// Both radio handlers fire when the choice flips, one for the button that clears and one
        /// for the button that sets, so ComponentOptionChange runs twice with the same value.
        /// </summary>
        private void optSystem_CheckedChanged(object sender, EventArgs e)
        {
            ComponentOptionChange(optSystem.Checked);
        }

        private void optComponent_CheckedChanged(object sender, EventArgs e)
        {
            ComponentOptionChange(optSystem.Checked);
        }

        /// <summary>
        /// Shows the system family combo and its label only for system families, and relabels the
        /// name boxes to refer to types. It then reloads the categories for the chosen kind; the
        /// name lists refill when the category selection changes.
        /// </summary>
        private void ComponentOptionChange(bool pblnOptSystemChecked)
        {
            cboFamilyNameSystem.Visible = pblnOptSystemChecked;
            lblFamilyNameSystem.Visible = pblnOptSystemChecked;

            if (pblnOptSystemChecked == true)
            {
                lblFamilyNameOld.Text = "Old System Family Name (Type)";
                lblFamilyNameNew.Text = "New System Family Name (Type)";
            }
            else
            {
                lblFamilyNameOld.Text = "Old Family Name";
                lblFamilyNameNew.Text = "New Family Name";
            }
            LoadComboFamilyCategory(chkExcludeAnnotation.Checked, pblnOptSystemChecked, chkMainSystemFamilies.Checked);
        }

        /// <summary>
        /// Choosing a system family loads its types into the family name combo.
        /// </summary>
        private void cboFamilyNameSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            FamilyNameSystemComboChange(optSystem.Checked);
        }

        private void chkExcludeUniclass_CheckedChanged(object sender, EventArgs e)
        {
            LoadComboFamilyCategory(chkExcludeAnnotation.Checked, optSystem.Checked, chkMainSystemFamilies.Checked);
        }

        /// <summary>
        /// As with the family type options, both handlers fire on a switch, so SetOptionsFileUI
        /// runs twice.
        /// </summary>
        private void optNewLogFile_CheckedChanged(object sender, EventArgs e)
        {
            SetOptionsFileUI(optAppendLogFile.Checked);
        }

        private void optAppendLogFile_CheckedChanged(object sender, EventArgs e)
        {
            SetOptionsFileUI(optAppendLogFile.Checked);
        }

        /// <summary>
        /// Append mode shows the file browse and Import buttons, and new mode shows the folder
        /// browse button. The two browse buttons share one spot in the designer, so only one shows
        /// at a time. The path box is then rebuilt for the mode, so append mode replaces a typed
        /// path with the saved one.
        /// </summary>
        private void SetOptionsFileUI(bool pblnAppend)
        {
            cmdFolderBrowse.Visible = UtilityLibrary.BooleanReverse(pblnAppend);
            cmdRFNFileNameBrowse.Visible = pblnAppend;
            cmdImportData.Visible = pblnAppend;
            SetTextboxFolderNameUI(m_Doc, pblnAppend);
        }

        /// <summary>
        /// De-duplication is left to FileTools, and any message it reports is shown.
        /// </summary>
        private void cmdCheckDupes_Click(object sender, EventArgs e)
        {
            string strMsg = string.Empty;
            FileTools.RemoveDuplicateLines(txtFileName.Text, out strMsg);
            string strFormattedError = strMsg;
            if (strFormattedError != string.Empty)
            {
                MessageBox.Show(strFormattedError, "Error");
            }
        }

        /// <summary>
        /// Rewrites an RFN log, dropping lines whose old and new names match exactly and whose old
        /// name already starts with a '-' separated Uniclass prefix, since those lines would rename
        /// nothing. A line is kept when either test fails, and lines with fewer than three fields
        /// are dropped. The file is backed up with FileTools.MakeBackup first and is read and
        /// written in the system default encoding. Exceptions are swallowed, and blnRes starts true
        /// with nothing setting it false, so the message reports the outcome.
        /// </summary>
        public bool RemoveLinesNameUnchanged(string pstrFileNameFull, out string pstrMsg)
        {
            string strMsg = string.Empty;
            bool blnRes = true;
            int intLinesTotal = 0;
            int intLinesLeft = 0;
            List<string> strLinesFinal = new List<string>();

            if (FileTools.IsFileAvailable(pstrFileNameFull, true, out strMsg) == true)
            {
                try
                {
                    FileTools.MakeBackup(pstrFileNameFull, 5);
                    string[] arrLines = System.IO.File.ReadAllLines(pstrFileNameFull, System.Text.Encoding.Default);

                    foreach (string strLine in arrLines)
                    {
                        string[] arrLine = strLine.Split('|');

                        // Field 0 is the category, which is not used here; fields 1 and 2 are the
                        // names.
                        if (arrLine.Count() >= 3)
                        {
                            string strOldName = arrLine[1];
                            string strNewName = arrLine[2];
                            string strUniclass = string.Empty;
                            if (StringTools.ExactMatch(strOldName, strNewName) == false || Realtime.Revit.Toolkit.UniclassTools.IsUniclassPrefix(strOldName, "-", out strUniclass) == false)
                            {
                                strLinesFinal.Add(strLine);
                            }
                        }
                    }

                    //Save All now
                    string[] arrLines1 = strLinesFinal.ToArray();
                    System.IO.File.WriteAllLines(pstrFileNameFull, arrLines1, System.Text.Encoding.Default);

                    // The counts come from the arrays before and after filtering. Example: 40
                    // lines read and 31 kept report 9 removed.
                    intLinesTotal = arrLines.Count();
                    intLinesLeft = arrLines1.Count();

                    //Show message
                    strMsg = "Total lines BEFORE: [" + intLinesTotal.ToString() + "]" + System.Environment.NewLine + "Total lines AFTER: [" + intLinesLeft.ToString() + "]" + System.Environment.NewLine + System.Environment.NewLine + "Removed unchanged name entries: [" + (intLinesTotal - intLinesLeft).ToString() + "]";
                    blnRes = true;
                }
                catch
                { }
            }
            pstrMsg = strMsg;
            return blnRes;
        }

        /// <summary>
        /// Rewrites the log with one trailing '|' removed from each line that has one, so
        /// "Doors|Old|New|" becomes "Doors|Old|New" and ImportDataRFN sees three clean fields. The
        /// backup, the encoding, the swallowed exceptions and the message-based result work as in
        /// RemoveLinesNameUnchanged.
        /// </summary>
        public bool DeleteLastChar(string pstrFileNameFull, string pstrLastChar, out string pstrMsg)
        {
            string strMsg = string.Empty;
            bool blnRes = true;

            int intLinesTotal = 0;
            int intLinesFixed = 0;
            List<string> strLinesFinal = new List<string>();

            if (FileTools.IsFileAvailable(pstrFileNameFull, true, out strMsg) == true)
            {
                try
                {
                    FileTools.MakeBackup(pstrFileNameFull, 5);
                    string[] arrLines = System.IO.File.ReadAllLines(pstrFileNameFull, System.Text.Encoding.Default);

                    foreach (string strLine in arrLines)
                    {
                        string strLast = StringToolsExtensions.GetLast(strLine, 1);

                        string strFixed = string.Empty;
                        if (strLast == "|")
                        {
                            // Only one character is removed, so a line ending in "||" keeps one
                            // bar.
                            strFixed = strLine.Remove(strLine.Length - 1);
                            intLinesFixed += 1;
                        }
                        else
                        {
                            strFixed = strLine;
                        }
                        strLinesFinal.Add(strFixed);
                    }

                    //Save All now
                    string[] arrLines1 = strLinesFinal.ToArray();
                    System.IO.File.WriteAllLines(pstrFileNameFull, arrLines1, System.Text.Encoding.Default);

                    intLinesTotal = arrLines.Count();

                    strMsg = "Total lines READ: [" + intLinesTotal.ToString() + "]" + System.Environment.NewLine + "Total lines FIXED end |: [" + intLinesFixed.ToString() + "]";
                    blnRes = true;
                }
                catch
                { }
            }
            pstrMsg = strMsg;
            return blnRes;
        }

        private void cmdMakeRFN_Click(object sender, EventArgs e)
        {
            int intTotalProcessed = 0;
            string strFolderName = string.Empty;
            string strFileName = string.Empty;

            if (DocumentInfoTools.IsDocumentSaved(m_Doc) == false)
            {
                strFolderName = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                strFileName = "Unnamed";
            }
            else
            {
                strFolderName = FileTools.GetDirectoryName(m_Doc.PathName);
                strFileName = System.IO.Path.GetFileNameWithoutExtension(m_Doc.PathName);
            }

            if (txtFileName.Text != string.Empty)
            {
                if (FileTools.IsFolder(txtFileName.Text) == true)
                {
                    strFolderName = txtFileName.Text;
                }
                else
                {
                    strFolderName = System.IO.Path.GetDirectoryName(txtFileName.Text);
                }
            }

            string strExportFileNameFull = System.IO.Path.Combine(strFolderName, "FamilyExport_" + strFileName + "_" + System.DateTime.Now.ToString("yyyyMMdd_HHmm") + ".RFN");
            FamilyTools.ExportFamiliesToText(m_Doc, strExportFileNameFull, out intTotalProcessed);

            MessageBox.Show("Processed Families [" + intTotalProcessed.ToString() + "]" + System.Environment.NewLine + "Refer to exported RFN file : " + strExportFileNameFull, "Error");
        }

        /// <summary>
        /// Double-clicking the form background shows the five controls that the designer hides,
        /// including the three log-maintenance buttons; another double-click toggles them back.
        /// </summary>
        private void FamilyRenameOptionsForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            UtilityLibrary.ToggleVisibility(chkDisplayDebugMessages);
            UtilityLibrary.ToggleVisibility(chkCommandLineMessages);
            UtilityLibrary.ToggleVisibility(cmdMakeRFN);
            UtilityLibrary.ToggleVisibility(cmdDeleteSameNames);
            UtilityLibrary.ToggleVisibility(cmdDeleteEndChar);
        }

        private void cmdDeleteSameNames_Click(object sender, EventArgs e)
        {
            string strMsg = string.Empty;
            RemoveLinesNameUnchanged(txtFileName.Text, out strMsg);
            string strFormattedError = strMsg;
            if (strFormattedError != string.Empty)
            {
                MessageBox.Show(strFormattedError, "Error");
            }
        }

        private void cmdDeleteEndChar_Click(object sender, EventArgs e)
        {
            string strMsg = string.Empty;
            DeleteLastChar(txtFileName.Text, "|", out strMsg);
            string strFormattedError = strMsg;
            if (strFormattedError != string.Empty)
            {
                MessageBox.Show(strFormattedError, "Error");
            }
        }

        /// <summary>
        /// F1 opens the search help instead of the PDF used by the Help button.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(HelpFileType.Search);
        }
    }
}
