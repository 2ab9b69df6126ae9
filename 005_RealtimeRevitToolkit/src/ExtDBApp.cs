/*
 * Hooks into Revit at the database level to log document activity. OnStartup caches the
 * ControlledApplication and subscribes the document created, opened, closing and closed handlers.
 * Those handlers append lines to the monthly CSV log, and only when
 * DocumentInfoTools.GetRevitLogFileName returns a name. On open, the handler also clears the
 * user's worksharing logs and reports link path errors from LinkTools. A separate DocumentChanged
 * handler would write per-transaction element changes to a CSV in the user's Documents folder.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using System.IO.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class ExtDbApp : IExternalDBApplication
    {
        /// <summary>
        /// Set in OnStartup and used there to attach the event handlers.
        /// </summary>
        public static ControlledApplication _cachedCtrlApp;

        public static LogRecord _logReccord;

        public ExternalDBApplicationResult OnStartup(ControlledApplication ctrlApp)
        {
            try
            {
                _cachedCtrlApp = ctrlApp;

                //
                // Document handlers
                //
                _cachedCtrlApp.DocumentCreated += new EventHandler<DocumentCreatedEventArgs>(cachedCtrlApp_DocumentCreated);
                _cachedCtrlApp.DocumentOpened += new EventHandler<DocumentOpenedEventArgs>(cachedCtrlApp_DocumentOpened);
                _cachedCtrlApp.DocumentClosed += new EventHandler<DocumentClosedEventArgs>(cachedCtrlApp_DocumentClosed);
                _cachedCtrlApp.DocumentClosing += new EventHandler<DocumentClosingEventArgs>(cachedCtrlApp_DocumentClosing);

                return ExternalDBApplicationResult.Succeeded;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return ExternalDBApplicationResult.Failed;
            }
        }

        /// <summary>
        /// Closed event arguments carry only a DocumentId, so the id is logged in place of a path.
        /// </summary>
        private void cachedCtrlApp_DocumentClosed(object sender,
          DocumentClosedEventArgs e)
        {
            string strFileName = DocumentInfoTools.GetRevitLogFileName();
            if (string.IsNullOrEmpty(strFileName))
                return;
            using (StreamWriter stw = new StreamWriter(strFileName, true))
            {
                string docStatusString = DocumentInfoTools.GetRevitInfo() + ", " + e.DocumentId.ToString() + ", Closed";
                stw.WriteLine(docStatusString);
            }
        }

        private void cachedCtrlApp_DocumentClosing(object sender,
          DocumentClosingEventArgs e)
        {
            // The log file name is looked up again for each event, so the month's file and the
            // folder's availability are checked every time.
            string strFileName = DocumentInfoTools.GetRevitLogFileName();
            if (string.IsNullOrEmpty(strFileName))
                return;
            using (StreamWriter stw = new StreamWriter(strFileName, true))
            {
                string docStatusString = DocumentInfoTools.GetRevitInfo() + ", " + e.Document.PathName + ", Closing";
                stw.WriteLine(docStatusString);
            }
        }

        private void cachedCtrlApp_DocumentOpened(object sender,
          DocumentOpenedEventArgs e)
        {
            string strFileName = DocumentInfoTools.GetRevitLogFileName();
            if (!string.IsNullOrEmpty(strFileName))
            {
                using (StreamWriter stw = new StreamWriter(strFileName, true))
                {
                    string docStatusString = DocumentInfoTools.GetRevitInfo() + ", " + e.Document.PathName + ", Opened";
                    stw.WriteLine(docStatusString);
                }
            }
            // This runs whether or not logging happened. Exceptions from the cleanup, such as a
            // missing log folder, are not caught in this handler.
            DocumentInfoTools.CleanRevitLogFiles(e.Document);
            // Pop up errors about invalid link paths
            MessageBox.Show("cachedCtrlApp_DocumentOpened");
            // The LinkTools result is shown as an error box only when it is a non-empty string.
            string linkErrors = LinkTools.GetLinkPathErrors(e.Document);
            if (linkErrors != "")
            {
                MessageBox.Show(linkErrors, "Error");
            }
        }

        private void cachedCtrlApp_DocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
        }

        public ExternalDBApplicationResult OnShutdown(ControlledApplication ctlApp)
        {
            try
            {
                return ExternalDBApplicationResult.Succeeded;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return ExternalDBApplicationResult.Failed;
            }
        }

        /// <summary>
        /// Writes one CSV line for each transaction name in the event. Every line repeats the same
        /// added, deleted and modified id lists.
        /// </summary>
        private void ControlledApplication_DocumentChanged(object sender, Autodesk.Revit.DB.Events.DocumentChangedEventArgs e)
        {
            using (StreamWriter sw = new StreamWriter(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CommandLogging.csv"), true))
            {
                IList<String> paramNames = e.GetTransactionNames();
                int numParams = paramNames.Count;
                for (int i = 0; i < numParams; i++)
                {
                    String transactionName = paramNames[i];

                    Document doc = e.GetDocument();
                    // The timestamp uses the current culture's format, so its layout can vary
                    // between machines.
                    sw.Write(DateTime.Now.ToString() + "," + UserInfoTools.GetRevitUserName(doc) + "," + transactionName);
                    sw.Write(",ADDED," + idCollectionToString(e.GetDocument(), e.GetAddedElementIds()));
                    sw.Write(",DELETED," + idCollectionToString(e.GetDocument(), e.GetDeletedElementIds()));
                    sw.Write(",MODIFIED," + idCollectionToString(e.GetDocument(), e.GetModifiedElementIds()));
                    sw.Write(Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Formats ids as "id(Category: Name)," with a trailing comma on each entry. For example,
        /// id 123 in Walls named "Generic" gives "123(Walls: Generic),".
        /// </summary>
        private string idCollectionToString(Document doc, ICollection<ElementId> coll)
        {
            string str = "";
            foreach (ElementId elementid in coll)
            {
                Element e = doc.GetElement(elementid);
                string extra = "";
                // Deleted elements no longer resolve, so only their bare id is written.
                if (e != null)
                {
                    string category = "";
                    if (e.Category != null)
                    {
                        category = e.Category.Name;
                    }
                    // The ": " separator is added only when both the category and the name are
                    // non-empty. A lone category gives "(Walls)" and a lone name gives "(Name)".
                    if (e.Name != "" && category != "")
                    {
                        category = category + ": ";
                    }
                    extra = "(" + category + e.Name + ")";
                }
                str = str + elementid.IntegerValue.ToString() + extra + ",";
            }
            return str;
        }
    }

}
