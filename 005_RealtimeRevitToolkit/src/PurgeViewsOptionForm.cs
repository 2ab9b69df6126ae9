/*
 * Lets the user tick shared parameter definitions and target nodes, then binds the chosen
 * definitions under a chosen parameter group through ParameterTools.BindDefinitionsToCategories.
 * The constructor runs SetupForm, which reads the active document, loads the shared parameter file
 * into two sorted dictionaries and fills the combo of built-in parameter groups. LoadTreeViews
 * turns the dictionaries into the left tree (grouped by group or by data type, filtered by name)
 * and also refills tvSheets with every view element of the document. Filter, option and browse
 * events rebuild the trees from the shared fields, and m_eventsEnabled lets CheckNode change a
 * checkbox without TreeViewParameters_AfterCheck reacting to it. Process runs ProcessClick, then
 * GetFormData, then ParameterPushProcess, then shows the result and optionally logs it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Realtime.Common.Resources;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;
using SimpleLogger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
    public partial class PurgeViewsOptionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the view templates and view elements that LoadViews reads.
        /// </summary>
        private clsSettings _s;
        private UIApplication m_uiApp;
        /// <summary>
        /// Document of the active UI document, captured in SetupForm; LoadTreeViews collects views
        /// from it and Process passes it to the binding.
        /// </summary>
        private Document m_doc;

        /// <summary>
        /// Definitions keyed by group name. ParameterTools.GetParametersSorted assigns this and
        /// m_DefinitionsByType through out parameters, so each call replaces both fields rather
        /// than merging into them.
        /// </summary>
        private SortedDictionary<string, List<Definition>> m_DefinitionsByGroup = new SortedDictionary<string, List<Definition>>();
        private SortedDictionary<string, List<Definition>> m_DefinitionsByType = new SortedDictionary<string, List<Definition>>();
        /// <summary>
        /// Shared parameter file in use. It is null when SetupForm finds none, and it is replaced
        /// on browse. The Match Case handler re-sorts from it.
        /// </summary>
        private DefinitionFile m_df;
        /// <summary>
        /// Set to false only while CheckNode changes a node, so AfterCheck ignores that change.
        /// </summary>
        private bool m_eventsEnabled = true;

        /// <summary>
        /// InitializeComponent must run first because SetupForm writes into the controls it
        /// creates.
        /// </summary>
        public PurgeViewsOptionForm(UIApplication puiApp)
        {
            this.InitializeComponent();
            m_uiApp = puiApp;
            this.SetupForm(puiApp);
           
            MessageBox.Show("NOT CLOSE TO FINISHED. OLD CODE");

        }

        /// <summary>
        /// F1 help goes to the same HelpClick as the Help button.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpClick();
        }

        /// <summary>
        /// Returns false after logging if any step throws. Later steps, such as filling the combo
        /// and the title, are then skipped.
        /// </summary>
        private Boolean SetupForm(UIApplication puiApp)
        {
            bool returnValue = true;
            Document doc = puiApp.ActiveUIDocument.Document;
            m_doc = doc;

            try
            {
                // Clears tvSheets. It is refilled only by LoadTreeViews below, so without a shared
                // parameter file both trees stay empty.
                LoadTreeSheets(doc);

                DefinitionFile df;
                df = ParameterTools.GetSharedParameterFile(puiApp);
                m_df = df;

                // Stays empty when no shared parameter file is configured, so the file box starts
                // blank.
                string fileName = string.Empty;
                if (df != null)
                {
                    fileName = df.Filename;
                    ParameterTools.LoadSharedParameterFile(puiApp, fileName);

                    ParameterTools.GetParametersSorted(df, out m_DefinitionsByGroup, out m_DefinitionsByType);
                    LoadTreeViews();
                }

                txtFileName.Text = fileName;

                // Keyed by display name. When two enum values share a display name, Add throws,
                // the empty catch drops the later one, and only the first one enumerated reaches
                // the combo.
                SortedDictionary<string, BuiltInParameterGroupHelper> sdBips = new SortedDictionary<string, BuiltInParameterGroupHelper>();

                foreach (BuiltInParameterGroup bipg in Enum.GetValues(typeof(BuiltInParameterGroup)))
                {
                    BuiltInParameterGroupHelper bipgh = new BuiltInParameterGroupHelper(bipg);
                    try
                    {
                        sdBips.Add(bipgh.DisplayName, bipgh);
                    }
                    catch
                    {
                        //may be able to resolve the duplicate PARAM_GROUPS but not exact
                    }
                }

                // A SortedDictionary enumerates its values in key order, so the combo lists groups
                // alphabetically by display name.
                List<BuiltInParameterGroupHelper> bipsFinal = sdBips.Values.ToList<BuiltInParameterGroupHelper>();
                cboParamGroup.DataSource = bipsFinal;
                cboParamGroup.DisplayMember = "DisplayName";
                // Defaults to the alphabetically first group.
                cboParamGroup.SelectedIndex = 0;

                // Assigning an empty string to an already empty box raises no TextChanged, so the
                // tooltip is set here as well as in txtFileName_TextChanged.
                toolTip1.SetToolTip(this.txtFileName, txtFileName.Text);

                this.Text = AssemblyInfo.GetFormTitle("Toolkit");
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Clears the sheet tree and resets its All/None selection
        /// </summary>
        /// <param name="doc">The revit document</param>
        private void LoadTreeSheets(Document doc)
        {
            tvSheets.Nodes.Clear();
            // Raises chkSelectAllNoneCats_CheckedChanged only if the box was ticked. That handler
            // then loops over the now empty tree and changes nothing.
            chkSelectAllNoneCats.Checked = false;
        }

        /// <summary>
        /// Sets whether a treenode is checked without raising the check handling for it
        /// </summary>
        /// <param name="ptn">the treenode we are interested in (either parent or child)</param>
        /// <param name="pblnIsChecked">true if we check this treenote otherwise false</param>
        private void CheckNode(TreeNode ptn, bool pblnIsChecked)
        {
            m_eventsEnabled = false;
            ptn.Checked = pblnIsChecked;
            m_eventsEnabled = true;
        }

      
        /// <summary>
        /// Rebuilds tvSheets from _s. It adds a top-level node per view type seen among the
        /// templates and a node per template, keyed by element id text. Each failing step is
        /// swallowed individually.
        /// </summary>
        private void LoadViews()
        {
            try
            {
                tvSheets.Nodes.Clear();

                foreach (clsViewTemplates vt in _s.ViewTemplates)
                {
                    try
                    {
                        if (!tvSheets.Nodes.ContainsKey(vt.ViewTemplate.ViewType.ToString()))
                        {
                            tvSheets.Nodes.Add(vt.ViewTemplate.ViewType.ToString(), vt.ViewTemplate.ViewType.ToString());
                            // A "-1" "<No Template>" node is added each time a new view type node
                            // is created.
                            tvSheets.Nodes.Add("-1", "<No Template>");
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Template nodes sit at the top level, labelled "Template: " plus the
                        // template name.
                        tvSheets.Nodes.Add(vt.ViewTemplate.Id.ToString(), "Template: " + vt.ViewTemplateName);
                    }
                    catch
                    {
                    }
                }


                // Views whose kind has no node are skipped. For the rest a label is formed: level
                // "Level 1" with name "Plan A" gives "(Level 1) Plan A", and a level of "N/A" in
                // any letter case gives just "Plan A".
                foreach (clsViews vt in _s.ViewElements)
                {
                    try
                    {
                        if (!tvSheets.Nodes.ContainsKey(vt.ViewKind))
                        {
                            continue;
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (vt.ViewLevel.ToLower() != "n/a")
                        {
                            var Level = "(" + vt.ViewLevel + ") " + vt.ViewName;
                        }
                        else
                        {
                            var Level = vt.ViewName;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the Tree of Parmameters from the definition list (takes into acount the filter text and filter type)
        /// </summary>
        private void LoadTreeViews()
        {
            tvViews.Nodes.Clear();
            chkSelectAllNoneParams.Checked = false;

            BrowserOrganization current = BrowserOrganization.GetCurrentBrowserOrganizationForViews(m_doc);
            tvSheets.Nodes.Clear();

            // Every element in the view category becomes a top-level node in tvSheets, keyed by
            // its id text. The single & evaluates both sides, so ViewType is read even when Name
            // is null.
            foreach (Autodesk.Revit.DB.View mss in (new FilteredElementCollector(m_doc).OfCategory(BuiltInCategory.OST_Views).ToElements()).ToList())
            {
                IList<FolderItemInfo> temp = null;
                if ((mss.Name != null & mss.ViewType.ToString() != ""))
                {
                    temp = current.GetFolderItems(mss.Id).ToList();
                    tvSheets.Nodes.Add(mss.Id.ToString(), mss.Name);
                }
            }

            try
            {
                // Switching between the Group and Data Type options raises CheckedChanged on both
                // buttons, one unchecking and one checking, so the tree is rebuilt twice per
                // switch.
                if (optGroup.Checked)
                {
                    foreach (KeyValuePair<string, List<Definition>> item in m_DefinitionsByGroup)
                    {
                        foreach (Definition def in item.Value)
                        {

                            // An empty filter keeps every definition. With Match Case ticked the
                            // comparison is case sensitive. Otherwise both sides are lowercased,
                            // so "wall" matches "Wall Height" only when Match Case is off.
                            if (!string.IsNullOrEmpty(this.txtFilterParams.Text))
                            {
                                if (chkMatchCaseSource.CheckState == CheckState.Checked)
                                {

                                    if (!def.Name.Contains(txtFilterParams.Text))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (!def.Name.ToLower().Contains(txtFilterParams.Text.ToLower()))
                                    {
                                        continue;
                                    }
                                }
                            }
                            // A group node is created only when its first definition survives the
                            // filter, so groups with no match do not appear.
                            if (!tvViews.Nodes.ContainsKey(item.Key.ToString()))
                            {
                                try
                                {
                                    tvViews.Nodes.Add(item.Key.ToString(), item.Key.ToString());
                                }
                                catch { }
                            }
                            try
                            {
                                // The child node is keyed and labelled by the definition name. Its
                                // Tag carries the Definition that GetFormData reads back.
                                tvViews.Nodes[item.Key.ToString()].Nodes.Add(def.Name, def.Name).Tag = def;
                            }
                            catch (Exception ex)
                            {
                                SimpleLog.Log(ex);
                            }
                        }
                    }
                }
                else
                {
                    // Same filtering and node building as above, keyed by data type instead of
                    // group.
                    foreach (var item in m_DefinitionsByType)
                    {
                        foreach (Definition def in item.Value)
                        {
                            if (!string.IsNullOrEmpty(this.txtFilterParams.Text))
                            {
                                if (chkMatchCaseSource.CheckState == CheckState.Checked)
                                {

                                    if (!def.Name.Contains(txtFilterParams.Text))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (!def.Name.ToLower().Contains(txtFilterParams.Text.ToLower()))
                                    {
                                        continue;
                                    }
                                }
                            }
                            if (!tvViews.Nodes.ContainsKey(item.Key.ToString()))
                            {
                                try
                                {
                                    tvViews.Nodes.Add(item.Key.ToString(), item.Key.ToString());
                                }
                                catch { }
                            }
                           
                            try
                            {
                                tvViews.Nodes[item.Key.ToString()].Nodes.Add(def.Name, def.Name).Tag = def;
                            }
                            catch (Exception ex)
                            {
                                SimpleLog.Log(ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }



        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.CancelClick();
        }
        /// <summary>
        /// The Close button also has DialogResult.Cancel in the designer, so the result is Cancel
        /// by either route.
        /// </summary>
        private void CancelClick()
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        /// <summary>
        /// Keeps the two-level checkboxes consistent. A ticked group ticks all its children, and a
        /// ticked child ticks its parent. Unticking a child unticks the parent only when no sibling
        /// is still ticked: with A and B ticked, unticking A returns early, then unticking B clears
        /// the parent.
        /// </summary>
        private void TreeViewParameters_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_eventsEnabled == false)
            {
                return;
            }

            // Level 0 is a top-level (group) node.
            if (e.Node.Level == 0)
            {
                foreach (TreeNode tn in e.Node.Nodes)
                {
                    CheckNode(tn, e.Node.Checked);
                }
            }
            else
            {
                if (e.Node.Checked)
                {
                    CheckNode(e.Node.Parent, true);
                }
                else
                {
                    foreach (TreeNode tn in e.Node.Parent.Nodes)
                    {
                        if (tn.Checked == true)
                        {
                            return;
                        }
                    }
                    CheckNode(e.Node.Parent, false);
                }
            }
        }

        /// <summary>
        /// Each assignment goes through AfterCheck with events enabled, so a parent change also
        /// cascades to its children before the inner loop sets them.
        /// </summary>
        private void chkSelectAllNoneCats_CheckedChanged(object sender, EventArgs e)
        {
            foreach (TreeNode n in tvSheets.Nodes)
            {
                n.Checked = chkSelectAllNoneCats.Checked;
                foreach (TreeNode n2 in n.Nodes)
                {
                    n2.Checked = chkSelectAllNoneCats.Checked;
                }
            }
        }

        private void chkSelectAllNoneParams_CheckedChanged(object sender, EventArgs e)
        {
            foreach (TreeNode n in tvViews.Nodes)
            {
                n.Checked = chkSelectAllNoneParams.Checked;
                foreach (TreeNode n2 in n.Nodes)
                {
                    n2.Checked = chkSelectAllNoneParams.Checked;
                }
            }
        }

        /// <summary>
        /// The log checkbox state is read at click time and decides whether a log file is written.
        /// </summary>
        private void cmdProcess_Click(object sender, EventArgs e)
        {
            this.ProcessClick(m_doc, this.chkLogResults.Checked);
        }

        private void txtFilterParams_TextChanged(object sender, EventArgs e)
        {
            LoadTreeViews();
        }

        /// <summary>
        /// The category filter text, the binding options and the target Match Case box all only
        /// clear the sheet tree through LoadTreeSheets.
        /// </summary>
        private void txtFilterCategories_TextChanged(object sender, EventArgs e)
        {
            LoadTreeSheets(m_doc);
        }

        private void optGroup_CheckedChanged(object sender, EventArgs e)
        {
            LoadTreeViews();
        }

        private void optDataType_CheckedChanged(object sender, EventArgs e)
        {
            LoadTreeViews();
        }

        private void optType_CheckedChanged(object sender, EventArgs e)
        {
            LoadTreeSheets(m_doc);
        }

        private void optInstance_CheckedChanged(object sender, EventArgs e)
        {
            LoadTreeSheets(m_doc);
        }

        /// <summary>
        /// Acts only when the dialog returns OK with a non-empty name. It then loads the file,
        /// replaces m_df and both dictionaries, and rebuilds the trees. Setting the text also
        /// updates the tooltip through TextChanged.
        /// </summary>
        private void cmdFileBrowse_Click(object sender, EventArgs e)
        {
            DialogResult dr = OpenFileDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(OpenFileDialog1.FileName))
                {
                    txtFileName.Text = OpenFileDialog1.FileName;

                    DefinitionFile sView = ParameterTools.LoadSharedParameterFile(m_uiApp, OpenFileDialog1.FileName);
                    m_df = sView;
                    ParameterTools.GetParametersSorted(sView, out m_DefinitionsByGroup, out m_DefinitionsByType);
                    LoadTreeViews();
                }
            }
        }

        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(this.txtFileName, txtFileName.Text);
        }

        private void chkLogResults_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            HelpClick();
        }

        private void HelpClick()
        {
            HelpTools.HelpClick(Common.Resources.Enums.HelpFileType.ParameterManagerHelp);
        }

        /// <summary>
        /// Re-reads the definitions from m_df before rebuilding, then applies the new case rule to
        /// the filter.
        /// </summary>
        private void chkMatchCaseSource_CheckedChanged(object sender, EventArgs e)
        {
            ParameterTools.GetParametersSorted(m_df, out m_DefinitionsByGroup, out m_DefinitionsByType);
            LoadTreeViews();
        }

        private void chkMatchCaseTarget_CheckedChanged(object sender, EventArgs e)
        {
            LoadTreeSheets(m_doc);
        }


        /// <summary>
        /// Returns Cancelled when the user answers No or GetFormData returns false. Otherwise it
        /// returns the binding result.
        /// </summary>
        private Result ProcessClick(Document pDoc, bool pblnLogResults)
        {
            Result rReturn = Result.Cancelled;

            DialogResult answer = System.Windows.Forms.DialogResult.Yes;

            answer = MessageBox.Show("Do you wish to push shared parameters to categories selected?", "Help", MessageBoxButtons.YesNo);

            if (answer == System.Windows.Forms.DialogResult.Yes)
            {

                // set output to file
                string strPathName = pDoc.PathName;

                string strLogFileText = string.Empty;

                DateTime startTime = System.DateTime.Now;

                string strMessage = string.Empty;
                // The log file name is worked out even when logging is off; in that case it is
                // replaced by a message further down.
                string strLogFile = UserLogTools.GetLogFileNameFull(pDoc, pblnLogResults, "ParameterPush", "_", ".csv");
                string strProjectInfo = "RevitPathName=" + pDoc.PathName;
                int intObjectsProcessed = 0;

                List<Definition> defList;
                List<Category> catList;
                BuiltInParameterGroupHelper bipgh;
                bool blnBindInstance;
                CommandAction ca;
                bool blnLogResults;

                if (GetFormData(out defList, out catList, out bipgh, out blnBindInstance, out ca, out blnLogResults) == true)
                {

                    rReturn = ParameterPushProcess(pDoc, defList, catList, bipgh, blnBindInstance, ca, out strLogFileText, out intObjectsProcessed);

                    // startTime was taken before GetFormData, so the time includes any wait on its
                    // confirmation box.
                    string strTimeSpan = TimeTools.TimeSpanMessage(startTime, "Total time to process: ");

                    string Environment_UserName = System.Environment.UserName.ToLower();
                    string DateTime_Now_ToString = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");

                    if (!pblnLogResults)
                    {
                        strLogFile = "No log file created";
                    }

                    string strMessage2 = "Refer Log File: " + strLogFile;
                    // strMessage is still empty here, so the status text starts with two blank
                    // lines. Because it always contains "Refer Log File: ", the check below always
                    // passes.
                    string strStatusBar = strMessage + Environment.NewLine + Environment.NewLine + strMessage2 + Environment.NewLine + Environment.NewLine + strTimeSpan;

                    // The log body is a project info header, then the timing, then the text
                    // returned by the binding.
                    strLogFileText = strMessage + Environment.NewLine + Environment.NewLine + strProjectInfo + Environment.NewLine + Environment.NewLine + strTimeSpan + Environment.NewLine + Environment.NewLine + strLogFileText;


                    if (pblnLogResults)
                    {
                        FileTools.WriteTextFile(strLogFile, true, strLogFileText);
                    }

                    if (strStatusBar != "")
                    {
                        MessageBox.Show(strStatusBar, "Results");
                    }
                }
            }


            return rReturn;
        }


        /// <summary>
        /// The CSV header assigned first is overwritten by the out argument of
        /// BindDefinitionsToCategories, so the returned text is whatever that call writes.
        /// ReturnCommandAction is not read.
        /// </summary>
        public static Result ParameterPushProcess(Document doc, List<Definition> ReturnDefList, List<Category> ReturnCatList, BuiltInParameterGroupHelper ReturnBIPHelper, bool ReturnBindInstance, CommandAction ReturnCommandAction, out string pstrLogFileText, out int pintObjectsProcessed)
        {
            int sumintObjectsProcessed = 0;
            string sumstrLogFileText = string.Empty;

            string DocProjectInfoReportedInLogFile = string.Empty;
            string OriginalFamilyName = string.Empty;
            string TargetFamilyName = string.Empty;

            string FamilyTypeParameterPushLogFile = string.Empty;
            string SystemPanelTypeParameterPushLogFile = string.Empty;
            string FamilyPanelTypeParameterPushLogFile = string.Empty;

            sumstrLogFileText = "Element ID,Element Type,Family Category,Family Name,Family Type,Level";
            Result rReturn = ParameterTools.BindDefinitionsToCategories(doc, ReturnDefList, ReturnCatList, ReturnBIPHelper.ParameterGroup, ReturnBindInstance, out sumstrLogFileText, out sumintObjectsProcessed);
            pintObjectsProcessed = sumintObjectsProcessed;
            pstrLogFileText = sumstrLogFileText;
            return rReturn;
        }

        /// <summary>
        /// Collects the Tag of each ticked second-level node of tvViews as a Definition; ticked
        /// group nodes themselves add nothing. It collects the Tag of each ticked top-level node of
        /// tvSheets as a Category. It returns false only when a list is empty and the user answers
        /// Yes; answering No goes on with the empty list.
        /// </summary>
        private bool GetFormData(out List<Definition> ReturnDefList, out List<Category> ReturnCatList, out BuiltInParameterGroupHelper ReturnBIPHelper, out bool ReturnBindInstance, out CommandAction ReturnCommandAction, out bool ReturnLogResults)
        {
            ReturnCommandAction = CommandAction.NoneSelected;
            bool blnStatus = true;

            ReturnDefList = new List<Definition>();

            foreach (TreeNode tnC in tvViews.Nodes)
            {
                foreach (TreeNode tnT in tnC.Nodes)
                {
                    if (tnT.Checked)
                    {
                        ReturnDefList.Add((Definition)tnT.Tag);
                    }
                }
            }

            ReturnCatList = new List<Category>();

            foreach (TreeNode tnC in tvSheets.Nodes)
            {
                if (tnC.Checked)
                {
                    ReturnCatList.Add((Category)tnC.Tag);
                }
            }

            // Becomes null if the selected item is not a BuiltInParameterGroupHelper.
            ReturnBIPHelper = cboParamGroup.SelectedItem as BuiltInParameterGroupHelper;

            ReturnBindInstance = optInstance.Checked;

            ReturnLogResults = chkLogResults.Checked;

            if (ReturnDefList.Count > 0 && ReturnCatList.Count > 0)
            {
                // OKSelected is set only when both lists are non-empty; otherwise it stays
                // NoneSelected.
                ReturnCommandAction = CommandAction.OKSelected;
            }

            if ((ReturnDefList.Count == 0) || (ReturnCatList.Count == 0))
            {
                if (MessageBox.Show("No Parameters and/or Categories selected. Do you wish to cancel?", "Error", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    blnStatus = false;
                }
            }

            return blnStatus;
        }

        /// <summary>
        /// Drags start only from nodes at level 2 or deeper. If the item is not a TreeNode, "as"
        /// yields null, reading Level throws, and the catch ends the drag before it starts.
        /// </summary>
        private void TreeViewViewTemplates_ItemDrag(object sender, ItemDragEventArgs e)
        {
            /* Only need Child Nodes to be draggable */
            try
            {
                if ((e.Item as TreeNode).Level < 2) return;
            }
            catch
            {
                return;
            }

            /* One function, start drag with a payload of the node the mouse selected for dragging */
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Looks for the payload by the full TreeNode type name, allowing conversion, and offers
        /// Move only for it.
        /// </summary>
        private void TreeViewViewTemplates_DragEnter(object sender, DragEventArgs e)
        {
            /* Move payload if from valid source */
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", true))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Selects the node under the cursor so the drop handler can read the target from
        /// SelectedNode. It returns early while the cursor stays on the same node, keeping the
        /// earlier effect. Only level-1 nodes accept a move.
        /// </summary>
        private void TreeViewViewTemplates_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent("System.Windows.Forms.TreeNode", true)) return;

            TreeView tView = (TreeView)sender;

            Point tPoint = tView.PointToClient(new Point(e.X, e.Y));
            TreeNode tTargetNode = tView.GetNodeAt(tPoint);

            if (tView.SelectedNode == tTargetNode) return;

            tView.SelectedNode = tTargetNode;
            TreeNode tSourceNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

            e.Effect = DragDropEffects.None;

            /* Only want to move the items in the specific catagories */
            if (tTargetNode.Level == 1)
                e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Updates the model first and moves the node only if SetTemplate accepts the target node's
        /// key. A refused template shows a warning and leaves the tree unchanged. Any exception,
        /// such as a Tag that is not clsViews, is swallowed.
        /// </summary>
        private void TreeViewViewTemplates_DragDrop(object sender, DragEventArgs e)
        {
            TreeView tView = (TreeView)sender;

            TreeNode tSourceNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
            TreeNode tTargetNode = tView.SelectedNode;

            /* Move MODEL by changing TAG and THEN move NODE */
            try
            {
                clsViews VR = (clsViews)tSourceNode.Tag;
                if (VR != null)
                {
                    if (!string.IsNullOrEmpty(tTargetNode.Name))
                    {
                        if (!VR.SetTemplate(tTargetNode.Name))
                        {
                            MessageBox.Show("Cannot Apply That Kind of Template to that Kind of View", "Not Updated", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else
                        {
                            tSourceNode.Remove();
                            if (tTargetNode == null)
                                tView.Nodes.Add(tSourceNode);
                            else
                                tTargetNode.Nodes.Add(tSourceNode);

                            // Scrolls to the moved node and selects it so the user sees where it
                            // landed.
                            tSourceNode.EnsureVisible();
                            tView.SelectedNode = tSourceNode;
                        }
                    }
                }
            }
            catch
            {

            }
        }
        private void TreeViewParameters_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }
    }
}
