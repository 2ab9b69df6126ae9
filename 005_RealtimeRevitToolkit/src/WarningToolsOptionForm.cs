/*
 * Lets the user choose, check and store the path of a warning HTML file. WarningOptionsShowDialog
 * builds the form from the current RVT's full path, and the constructor preloads a stored path if
 * it is still usable. The browse button runs GetHTMLFile, which opens a file dialog and remembers
 * the last pick in Settings.Default. Save and Import both go through SaveClick, which stores the
 * path only after CheckHTMLFile passes. Import also closes the form with OK, and only that result
 * makes WarningOptionsShowDialog return true.
 */
using Realtime.Common.Resources;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Security.AccessControl;
using System.IO;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;
using Realtime.Revit.Toolkit.Properties;

namespace Realtime.Revit.Toolkit
{
   /// <summary>
   /// Options dialog for selecting the warning HTML file.
   /// </summary>
   public class WarningToolsOptionForm : System.Windows.Forms.Form
   {
      #region FormUserDefined
      /// <summary>
      /// Show the warning options dialog
      /// </summary>
      /// <param name="pstrCurrentFileNameFull">Full file name of the current RVT</param>
      public static bool WarningOptionsShowDialog(string pstrCurrentFileNameFull)
      {
         WarningToolsOptionForm dlg = new WarningToolsOptionForm(pstrCurrentFileNameFull);

         // ShowDialog blocks until the form closes. Close and Escape give Cancel, while Import
         // gives OK only after a successful save.
         DialogResult iResult = dlg.ShowDialog();
         // Only an OK result returns true, and the form is disposed only on this branch.
         if (iResult == DialogResult.OK)
         {
            dlg.Dispose();
            return true;
         }
         else
         {
            return false;
         }
      }
      #endregion

      #region VarFormUserDefined
      /// <summary>
      /// Kept so the browse handlers can pass it to GetHTMLFile as the fallback folder and compare
      /// it against the chosen file.
      /// </summary>
      private string m_strCurrentFileNameFull = string.Empty;
      #endregion

      #region CodeLibrary
      public WarningToolsOptionForm(string pstrCurrentFileNameFull)
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();

         m_strCurrentFileNameFull = pstrCurrentFileNameFull;
         string strVersion = "Version: " + AssemblyInfo.AssemblyVersion + "  Last Build: " + AssemblyInfo.ApplicationDate;
         string strMsg = string.Empty;
         string strWarningFileNameOrg = string.Empty;

         this.Text = AssemblyInfo.GetFormTitle("Pin");

         // The stored path is shown only if the file still exists and the user has modify rights on
         // its folder. Otherwise the text box starts empty.
         SettingsTools.SettingsGetHTML(ref strWarningFileNameOrg);

         bool blnUseStoredSetting = false;
         // An empty or whitespace-only stored value skips the checks, so Path.GetDirectoryName is
         // never handed an empty string here.
         if (!string.IsNullOrWhiteSpace(strWarningFileNameOrg))
         {
            // Both the folder rights and the file's existence must hold. The rights test runs
            // first because of the && order.
            if (FileTools.UserHasDirectoryAccessRights(Path.GetDirectoryName(strWarningFileNameOrg), FileSystemRights.Modify) && File.Exists(strWarningFileNameOrg))
            {
               blnUseStoredSetting = true;
            }
         }
         if (blnUseStoredSetting)
         {
            txtHTMLFileName.Text = strWarningFileNameOrg;
         }
         else
         {
            txtHTMLFileName.Text = string.Empty;
         }

         // The checkbox is set invisible in InitializeComponent, so SaveClick normally receives
         // this unchecked value.
         chkDisplayDebugMessages.Checked = false;
      }

      private void cmdExit_Click(object sender, System.EventArgs e)
      {
         Close();
         // DialogResult is set to Cancel after Close, so ShowDialog still returns Cancel.
         DialogResult = DialogResult.Cancel;
      }

      private void cmdSave_Click(object sender, System.EventArgs e)
      {
         // Passing true shows the "Settings saved" message and leaves the dialog open.
         SaveClick(true);
      }

      private void cmdImportData_Click(object sender, System.EventArgs e)
      {
         // Saves without a success message and closes with OK only if the file passes the checks.
         ProcessWarningsClick();
      }

      private void cmdAbout_Click(object sender, System.EventArgs e)
      {
         AboutBoxShowDialog();
      }

      private void cmdHelp_Click(object sender, System.EventArgs e)
      {
         HelpTools.HelpClick(HelpFileType.HelpFileWarnings);
      }

      private void cmdHTMLFileBrowse_Click(object sender, System.EventArgs e)
      {
         // Same work as cmdHTMLFileBrowse_Click_1, which is the handler the designer wires to the
         // browse button.
         HTMLFileBrowseClick(m_strCurrentFileNameFull);
       }

      private void HTMLFileBrowseClick(string pstrCurrentFileNameFull)
      {
         // An empty result means the dialog was cancelled, so the text box keeps its previous
         // value.
         string strTest = GetHTMLFile(pstrCurrentFileNameFull);
         if (strTest != string.Empty)
         {
            txtHTMLFileName.Text = strTest;
            // The comparison ignores case by upper-casing both sides, so "C:\a\x.html" and
            // "c:\A\X.HTML" count as the same file and skip the check.
            if (strTest.ToUpper() != pstrCurrentFileNameFull.ToUpper())
            {
               HTMLWorksheetCheckClick();
            }
         }
      }

      /// <summary>
      /// If the file selection fails show last successful directory.
      /// If that fails, then current file directory. If not available show special folder personal.
      /// </summary>
      /// <param name="pstrCurrentFileNameFull">Full file name of the current file</param>
      /// <returns>Full file name of the selected file</returns>
      public static string GetHTMLFile(string pstrCurrentFileNameFull)
      {
         OpenFileDialog dlg = new OpenFileDialog();
         // Only a single existing file matching *.HTML can be chosen.
         dlg.CheckFileExists = true;
         dlg.AddExtension = true;
         dlg.DefaultExt = "HTML";
         dlg.Filter = "Warning Files (*.HTML)|*.HTML";
         dlg.Multiselect = false;
         dlg.Title = "Select a Warning HTML file";

         string strLastUsedFileName = string.Empty;
         strLastUsedFileName = Settings.Default.LastUsedHTMLFileName;
         // The start folder falls back in order. First comes the last used file's folder if that
         // file still exists, then the current RVT's folder, then the Personal special folder.
         if (File.Exists(strLastUsedFileName))
         {
            dlg.InitialDirectory = Path.GetDirectoryName(strLastUsedFileName);
            dlg.FileName = strLastUsedFileName;
         }
         else
         {
            string strPreviousDirectory = FileTools.GetDirectoryName(pstrCurrentFileNameFull);
            // An empty folder name, for example from an empty current file path, leads to the
            // Personal folder.
            if (strPreviousDirectory != string.Empty)
            {
               dlg.InitialDirectory = strPreviousDirectory;
            }
            else
            {
               dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            // Clears the name so no stale entry is preselected when the last used file no longer
            // exists.
            dlg.FileName = string.Empty;
         }

         string strFileName = string.Empty;
         DialogResult iResult = dlg.ShowDialog();
         if (iResult == DialogResult.OK)
         {
            try
            {
               strFileName = dlg.FileName;
            }
            catch (Exception ex)
            {
               MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), pstrCurrentFileNameFull), "Error");
            }
            finally
            {
               // Whenever a name was read, it is written to the user settings and saved. The next
               // call then opens in that file's folder.
               if (strFileName != string.Empty)
               {
                  Settings.Default.LastUsedHTMLFileName = strFileName;
                  Settings.Default.Save();
               }
            }
         }
         return (strFileName);
      }

      private void ProcessWarningsClick()
      {
         // Passing false hides only the success message. A failed check still shows its reason
         // from SaveClick.
         bool blnSaved = SaveClick(false);
         if (blnSaved == true)
         {
            this.Close();
            // Setting OK ends ShowDialog with OK, which makes WarningOptionsShowDialog return
            // true.
            DialogResult = DialogResult.OK;
         }
         else
         {
            // The Import button carries DialogResult.OK from the designer. Overwriting it here is
            // what stops a failed save from closing the form.
            DialogResult = DialogResult.None; // Error reported so pass none to keep the form open
         }
      }

      /// <summary>
      /// Validate and save the selected warning file name
      /// </summary>
      /// <param name="pblnShowSaveMsg">True to show a message box stating settings were saved, False show no message</param>
      /// <returns>True or False depending on saving status</returns>
      private bool SaveClick(bool pblnShowSaveMsg)
      {

         string strHTMLFileName = txtHTMLFileName.Text;
         bool blnDisplayDebugMsg = chkDisplayDebugMessages.Checked;

         string strMsg = string.Empty;

         // Passing true skips the open-file test, so a file that is open elsewhere can still be
         // saved as the setting.
         bool blnCheck = CheckHTMLFile(strHTMLFileName, true, ref strMsg);
         if (blnCheck == true)
         {
            // Runs only after validation. The path goes to both SettingsTools calls, and the
            // second also receives the debug flag.
            SettingsTools.SettingsSaveHTML(strHTMLFileName);
            SettingsTools.PropertiesSetHTML(strHTMLFileName, blnDisplayDebugMsg);
            if (pblnShowSaveMsg == true)
            {
               MessageBox.Show("Settings saved");
            }
            return true; 
         }
         else
         {
            MessageBox.Show(strMsg);
            return false;
         }
      }

      public static bool AboutBoxShowDialog()
      {
         return true;
      }

      /// <summary>
      /// Placeholder check run after a new warning HTML file was selected
      /// </summary>
      private void HTMLWorksheetCheckClick()
      {
         string strHTMLFileName = txtHTMLFileName.Text;
         string strMsg = string.Empty;
      }

      /// <summary>
      /// Check that the warning HTML file exists and is accessible
      /// </summary>
      /// <param name="pstrHTMLFileName">Full file name of the warning HTML file</param>
      /// <param name="pblnIgnoreIfInUse">True to skip the check whether the file is already open</param>
      /// <param name="pstrMsg">Reason when the check fails</param>
      /// <returns>True if the file can be used</returns>
      public static bool CheckHTMLFile(string pstrHTMLFileName, bool pblnIgnoreIfInUse, ref string pstrMsg)
      {
         // Checks run in a fixed order: empty name, missing file, file in use (optional), then
         // folder rights. The first failure sets pstrMsg and returns false, and pstrMsg is left
         // untouched on success. A null name is not equal to string.Empty and fails at the
         // File.Exists step.
         if (pstrHTMLFileName == string.Empty)
         {
            pstrMsg = "Warning file name is empty: ";
            return false;
         }
         else if (!File.Exists(pstrHTMLFileName))
         {
            pstrMsg = "Warning file does not exist: " + Environment.NewLine + pstrHTMLFileName;
            return false;
         }

         if (pblnIgnoreIfInUse == false)
         {
            string strIdText = string.Empty;
            // The text returned through strIdText is put at the start of the error message.
            if (FileTools.IsFileOpenOrReadOnly(pstrHTMLFileName, out strIdText) == true)
            {
               pstrMsg = "Error: " + strIdText +  Environment.NewLine + "Warning file is already open: " + Environment.NewLine + pstrHTMLFileName + Environment.NewLine + "Close file and try again";
               return false;
            }
         }

         // Modify rights on the containing folder is required, not just access to the file itself.
         if (!FileTools.UserHasDirectoryAccessRights(Path.GetDirectoryName(pstrHTMLFileName), FileSystemRights.Modify))
         {
            pstrMsg = "You do not have Read-Write access to this file/folder: " + Environment.NewLine + pstrHTMLFileName;
            return false;
         }
         return true;
      }

      #endregion

      #region FormCode
      private void cmdHTMLFileBrowse_Click_1(object sender, System.EventArgs e)
      {
         HTMLFileBrowseClick(m_strCurrentFileNameFull);
      }
      #endregion

      #region FormEvents
      private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
      {
         HelpTools.HelpClick(HelpFileType.HelpFileGeneric);
      }
      #endregion

      #region CodeGenerated
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // With disposing true, the components container is released, which holds toolTip1.
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WarningToolsOptionForm));
         this.grpDataOptions = new System.Windows.Forms.GroupBox();
         this.label1 = new System.Windows.Forms.Label();
         this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
         this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
         this.cmdExit = new System.Windows.Forms.Button();
         this.cmdImportData = new System.Windows.Forms.Button();
         this.grpFileName = new System.Windows.Forms.GroupBox();
         this.cmdHTMLFileBrowse = new System.Windows.Forms.Button();
         this.txtHTMLFileName = new System.Windows.Forms.TextBox();
         this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
         this.cmdSave = new System.Windows.Forms.Button();
         this.cmdAbout = new System.Windows.Forms.Button();
         this.cmdHelp = new System.Windows.Forms.Button();
         this.grpDataOptions.SuspendLayout();
         this.grpFileName.SuspendLayout();
         this.SuspendLayout();
         // 
         // grpDataOptions
         // 
         this.grpDataOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.grpDataOptions.Controls.Add(this.label1);
         this.grpDataOptions.Controls.Add(this.chkCommandLineMessages);
         this.grpDataOptions.Controls.Add(this.chkDisplayDebugMessages);
         this.grpDataOptions.Location = new System.Drawing.Point(12, 12);
         this.grpDataOptions.Name = "grpDataOptions";
         this.grpDataOptions.Size = new System.Drawing.Size(480, 255);
         this.grpDataOptions.TabIndex = 0;
         this.grpDataOptions.TabStop = false;
         this.grpDataOptions.Text = "Data Options";
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.label1.Location = new System.Drawing.Point(6, 30);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(385, 150);
         this.label1.TabIndex = 28;
         this.label1.Text = resources.GetString("label1.Text");
         // 
         // chkCommandLineMessages
         // 
         this.chkCommandLineMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.chkCommandLineMessages.AutoSize = true;
         this.chkCommandLineMessages.Location = new System.Drawing.Point(172, 232);
         this.chkCommandLineMessages.Name = "chkCommandLineMessages";
         this.chkCommandLineMessages.Size = new System.Drawing.Size(147, 17);
         this.chkCommandLineMessages.TabIndex = 27;
         this.chkCommandLineMessages.Text = "Command Line Messages";
         this.chkCommandLineMessages.UseVisualStyleBackColor = true;
         this.chkCommandLineMessages.Visible = false;
         // 
         // chkDisplayDebugMessages
         // 
         this.chkDisplayDebugMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.chkDisplayDebugMessages.AutoSize = true;
         this.chkDisplayDebugMessages.Location = new System.Drawing.Point(9, 232);
         this.chkDisplayDebugMessages.Name = "chkDisplayDebugMessages";
         this.chkDisplayDebugMessages.Size = new System.Drawing.Size(146, 17);
         this.chkDisplayDebugMessages.TabIndex = 25;
         this.chkDisplayDebugMessages.Text = "Display Debug Messages";
         this.chkDisplayDebugMessages.UseVisualStyleBackColor = true;
         this.chkDisplayDebugMessages.Visible = false;
         // 
         // cmdExit
         // 
         this.cmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.cmdExit.Location = new System.Drawing.Point(417, 356);
         this.cmdExit.Name = "cmdExit";
         this.cmdExit.Size = new System.Drawing.Size(75, 23);
         this.cmdExit.TabIndex = 4;
         this.cmdExit.Text = "Close";
         this.toolTip1.SetToolTip(this.cmdExit, "Obvious");
         this.cmdExit.UseVisualStyleBackColor = true;
         this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
         // 
         // cmdImportData
         // 
         this.cmdImportData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.cmdImportData.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.cmdImportData.Location = new System.Drawing.Point(336, 356);
         this.cmdImportData.Name = "cmdImportData";
         this.cmdImportData.Size = new System.Drawing.Size(75, 23);
         this.cmdImportData.TabIndex = 5;
         this.cmdImportData.Text = "Import";
         this.toolTip1.SetToolTip(this.cmdImportData, "Current settings will be saved and the selected\r\nHTML warning file imported to t" +
        "he Revit project");
         this.cmdImportData.UseVisualStyleBackColor = true;
         this.cmdImportData.Click += new System.EventHandler(this.cmdImportData_Click);
         // 
         // grpFileName
         // 
         this.grpFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.grpFileName.Controls.Add(this.cmdHTMLFileBrowse);
         this.grpFileName.Controls.Add(this.txtHTMLFileName);
         this.grpFileName.Location = new System.Drawing.Point(12, 273);
         this.grpFileName.Name = "grpFileName";
         this.grpFileName.Size = new System.Drawing.Size(480, 78);
         this.grpFileName.TabIndex = 6;
         this.grpFileName.TabStop = false;
         this.grpFileName.Text = "Warning File Name/Location";
         // 
         // cmdHTMLFileBrowse
         // 
         this.cmdHTMLFileBrowse.Location = new System.Drawing.Point(451, 16);
         this.cmdHTMLFileBrowse.Name = "cmdHTMLFileBrowse";
         this.cmdHTMLFileBrowse.Size = new System.Drawing.Size(23, 23);
         this.cmdHTMLFileBrowse.TabIndex = 5;
         this.cmdHTMLFileBrowse.Text = "...";
         this.toolTip1.SetToolTip(this.cmdHTMLFileBrowse, "Browse for MDI file");
         this.cmdHTMLFileBrowse.UseVisualStyleBackColor = true;
         this.cmdHTMLFileBrowse.Click += new System.EventHandler(this.cmdHTMLFileBrowse_Click_1);
         // 
         // txtHTMLFileName
         // 
         this.txtHTMLFileName.Location = new System.Drawing.Point(6, 19);
         this.txtHTMLFileName.Name = "txtHTMLFileName";
         this.txtHTMLFileName.Size = new System.Drawing.Size(439, 20);
         this.txtHTMLFileName.TabIndex = 4;
         // 
         // cmdSave
         // 
         this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.cmdSave.Location = new System.Drawing.Point(174, 356);
         this.cmdSave.Name = "cmdSave";
         this.cmdSave.Size = new System.Drawing.Size(75, 23);
         this.cmdSave.TabIndex = 7;
         this.cmdSave.Text = "Save";
         this.toolTip1.SetToolTip(this.cmdSave, "Save settings for subesquent use");
         this.cmdSave.UseVisualStyleBackColor = true;
         this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
         // 
         // cmdAbout
         // 
         this.cmdAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.cmdAbout.Location = new System.Drawing.Point(12, 356);
         this.cmdAbout.Name = "cmdAbout";
         this.cmdAbout.Size = new System.Drawing.Size(75, 23);
         this.cmdAbout.TabIndex = 9;
         this.cmdAbout.Text = "About";
         this.toolTip1.SetToolTip(this.cmdAbout, "Details about this application");
         this.cmdAbout.UseVisualStyleBackColor = true;
         this.cmdAbout.Click += new System.EventHandler(this.cmdAbout_Click);
         // 
         // cmdHelp
         // 
         this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.cmdHelp.Location = new System.Drawing.Point(93, 356);
         this.cmdHelp.Name = "cmdHelp";
         this.cmdHelp.Size = new System.Drawing.Size(75, 23);
         this.cmdHelp.TabIndex = 10;
         this.cmdHelp.Text = "Help!";
         this.toolTip1.SetToolTip(this.cmdHelp, "Instructions for use and comment\r\nabout the underlying structure");
         this.cmdHelp.UseVisualStyleBackColor = true;
         this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
         // 
         // WarningToolsOptionForm
         // 
         this.AcceptButton = this.cmdSave;
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.cmdExit;
         this.ClientSize = new System.Drawing.Size(504, 390);
         this.Controls.Add(this.cmdHelp);
         this.Controls.Add(this.cmdAbout);
         this.Controls.Add(this.cmdSave);
         this.Controls.Add(this.grpFileName);
         this.Controls.Add(this.cmdImportData);
         this.Controls.Add(this.cmdExit);
         this.Controls.Add(this.grpDataOptions);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "WarningToolsOptionForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "Realtime";
         this.toolTip1.SetToolTip(this, "Inspiration: Sam Sample @  http://bim-blog.example");
         this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
         this.grpDataOptions.ResumeLayout(false);
         this.grpDataOptions.PerformLayout();
         this.grpFileName.ResumeLayout(false);
         this.grpFileName.PerformLayout();
         this.ResumeLayout(false);

      }

      /// <summary>
      /// Created in InitializeComponent and handed to the ToolTip constructor, so Dispose releases
      /// the tooltip through it.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.GroupBox grpDataOptions;
      private System.Windows.Forms.Button cmdExit;
      private System.Windows.Forms.Button cmdImportData;
      private System.Windows.Forms.GroupBox grpFileName;
      private System.Windows.Forms.Button cmdHTMLFileBrowse;
      private System.Windows.Forms.TextBox txtHTMLFileName;
      private System.Windows.Forms.ToolTip toolTip1;
      private System.Windows.Forms.Button cmdSave;
      private System.Windows.Forms.Button cmdAbout;
      private System.Windows.Forms.Button cmdHelp;
      private System.Windows.Forms.CheckBox chkDisplayDebugMessages;
      private System.Windows.Forms.CheckBox chkCommandLineMessages;
      private System.Windows.Forms.Label label1;
      #endregion
   }
}
