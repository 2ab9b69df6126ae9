/*
 * Revit add-in entry point that sets up folders, its own log, product details and the RevitDataLog
 * settings from ini files, builds the ribbon, and then times document opens and closes.
 * Application-level document events drive a shared static DataTable: DocumentOpening adds a row
 * under a placeholder key, DocumentOpened swaps in the document's full name and fills in file
 * details, DocumentClosing stamps the close start, and DocumentClosed completes the timings,
 * appends one CSV line to the usage log when logging is on, and removes the row. Machine and user
 * details are gathered once at startup and copied into each new row. OnStartup must therefore
 * create the table and call GetUsageInfo before any document event is handled.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Windows.Forms;
 
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.ApplicationServices;
 
using Realtime.Common.Resources;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;
using static Realtime.Common.Toolkit.IniTools;
using Realtime.Common.Toolkit.Win32;
using Realtime.Common.Forms;
using Realtime.OpenXML.Toolkit;
using SimpleLogger;
 
#pragma warning disable 0436
namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Startup class for Addin
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.NoCommandData)]
    public class StartMeUp : IExternalApplication
    {
        /// <summary>
        /// Machine, user and product details are gathered once by GetUsageInfo and copied into
        /// every row that app_DocOpening creates.
        /// </summary>
        public string m_strDomainName = string.Empty;
        public string m_strComputerName = string.Empty;
        public string m_strIPAddressLocal = string.Empty;
        public string m_strIPAddressPublic = string.Empty;
        public string m_strNetLoginName = string.Empty;
        /// <summary>
        /// A row carries this temporary key between app_DocOpening and a successful app_DocOpen, so
        /// a row still holding it is an opening that has not finished.
        /// </summary>
        public string m_strPriKeyTemp = "RealtimePriKey";
        public string m_strProductType = string.Empty;
        public string m_strVersion = string.Empty;
        public string m_strBuild = string.Empty;
        /// <summary>
        /// Full name of the document being closed; app_DocClosing sets it and app_DocClosed reads
        /// it to find the same row, because the two handlers run as separate events.
        /// </summary>
        public string m_strDocNameFullClosingNow = string.Empty;
 
        /// <summary>
        /// Holds one row per document from its opening until its close; it is static, so the event
        /// handlers and other code share the table that OnStartup creates.
        /// </summary>
        public static DataTable m_dt { get; set; }
 
        /// <summary>
        /// Adds a row when Revit begins opening a file, before the document exists, so the row can
        /// only be keyed by the placeholder and stamped with the start time.
        /// </summary>
        public void app_DocOpening(object sender, DocumentOpeningEventArgs e)
        {
            // The row is built from m_dt's schema but only joins the table once every field is
            // set; if SetField throws, the row is dropped and only the exception is logged.
            DataRow objDataRow = m_dt.NewRow();
            try
            {
 
                objDataRow.SetField("PriKey_DocNameFull", m_strPriKeyTemp);
                objDataRow.SetField("DomainName", m_strDomainName);
                objDataRow.SetField("ComputerName", m_strComputerName);
                objDataRow.SetField("IPAddressLocal", m_strIPAddressLocal);
                objDataRow.SetField("IPAddressPublic", m_strIPAddressPublic);
                objDataRow.SetField("NetLoginName", m_strNetLoginName);
                objDataRow.SetField("ProductType", m_strProductType);
                objDataRow.SetField("Version", m_strVersion);
                objDataRow.SetField("Build", m_strBuild);
                objDataRow.SetField("OpeningStart", DateTime.Now);
                m_dt.Rows.Add(objDataRow);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
        }
 
        /// <summary>
        /// Completes the placeholder row when the open finishes and gives it the document's full
        /// name as its key, so the closing handlers can find it.
        /// </summary>
        public void app_DocOpen(object sender, DocumentOpenedEventArgs e)
        {
            Autodesk.Revit.DB.Document objDoc = e.Document;
            string strCentralFile = string.Empty;
            string strCentralServer = string.Empty;
 
            try
            {
                // A failed or cancelled open still raises this event; its placeholder row is
                // the most recent one and is removed so it is not taken by a later open.
                if (e.Status != RevitAPIEventStatus.Succeeded)
                {
                    DataRow objFailedRow = m_dt.AsEnumerable().LastOrDefault(r => r["PriKey_DocNameFull"].ToString() == m_strPriKeyTemp);
                    if (objFailedRow != null)
                    {
                        objFailedRow.Delete();
                    }
                    return;
                }
                string strDocNameFull = DocumentInfoTools.GetRevitModelName(objDoc, DocumentInfoOptions.FullNameLocalPriKey, out strCentralFile, out strCentralServer);
                foreach (DataRow objRow in m_dt.AsEnumerable().Reverse())
                {
                    // Only a row still holding the placeholder key is one whose opening has not
                    // finished; openings nest, so the last such row belongs to this document.
                    if (objRow["PriKey_DocNameFull"].ToString() == m_strPriKeyTemp)
                    {
                        // Replacing the key ends the row's placeholder state, so a later open will
                        // not claim it.
                        objRow.SetField("PriKey_DocNameFull", strDocNameFull);
                        DateTime dtsFinish = DateTime.Now;
                        DateTime dtsStart = (DateTime)objRow["OpeningStart"];
 
                        // Elapsed seconds from the row's opening start; for example, a start of
                        // 10:00:00 and a finish of 10:00:12.5 give 12.5. Math.Abs keeps the value
                        // non-negative if the finish stamp is earlier than the start.
                        double dblTotalSeconds = Math.Abs((dtsFinish - dtsStart).TotalSeconds);
 
                        objRow.SetField("OpeningFinish", dtsFinish);
                        objRow.SetField("OpeningTotal(sec)", dblTotalSeconds);
                        objRow.SetField("RevitUserName", UserInfoTools.GetRevitUserName(objDoc));
                        objRow.SetField("FileName", DocumentInfoTools.GetRevitModelName(objDoc, DocumentInfoOptions.Name, out strCentralFile, out strCentralServer));
                        objRow.SetField("FilePath", DocumentInfoTools.GetRevitModelName(objDoc, DocumentInfoOptions.FilePath, out strCentralFile, out strCentralServer));
                        // Each GetRevitModelName call overwrites the two out values, so these come
                        // from the FilePath call just above.
                        objRow.SetField("CentralFile", strCentralFile);
                        objRow.SetField("CentralServer", strCentralServer);
                        objRow.SetField("FileSizeOnOpen(MB)", DocumentInfoTools.GetRevitFileSize(objDoc, strDocNameFull));
                        objRow.SetField("Workshared", objDoc.IsWorkshared);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
        }
 
        /// <summary>
        /// Stamps ClosingStart on the first row whose key equals the closing document's full name;
        /// rows still holding the placeholder never match.
        /// </summary>
        public void app_DocClosing(object sender, DocumentClosingEventArgs e)
        {
            Autodesk.Revit.DB.Document objDoc = e.Document;
            string strCentralFile = string.Empty;
            string strCentralServer = string.Empty;
 
            try
            {
                string strDocNameFull = DocumentInfoTools.GetRevitModelName(objDoc, DocumentInfoOptions.FullNameLocalPriKey, out strCentralFile, out strCentralServer);
                // Stored before the search, so app_DocClosed looks for this name even if no row
                // matches here.
                m_strDocNameFullClosingNow = strDocNameFull;
 
                foreach (DataRow objRow in m_dt.AsEnumerable())
                {
                    if (objRow["PriKey_DocNameFull"].ToString() == strDocNameFull)
                    {
                        objRow.SetField("ClosingStart", DateTime.Now);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
        }
 
        /// <summary>
        /// Finishes the row marked by app_DocClosing, turns it into a CSV line and appends that
        /// line to the usage log when logging is enabled.
        /// </summary>
        public void app_DocClosed(object sender, Autodesk.Revit.DB.Events.DocumentClosedEventArgs e)
        {
            string strLogData = string.Empty;
            string strLogHeader = string.Empty;
 
            try
            {
                foreach (DataRow objRow in m_dt.AsEnumerable())
                {
                    // If the matched row has no ClosingStart, the DateTime cast throws and the
                    // outer catch logs it; the row then stays in the table and nothing is written.
                    if (objRow["PriKey_DocNameFull"].ToString() == m_strDocNameFullClosingNow)
                    {
                        DateTime dtsFinish = DateTime.Now;
                        DateTime dtsStart = (DateTime)objRow["ClosingStart"];
 
                        double dblTotalSeconds = Math.Abs((dtsFinish - dtsStart).TotalSeconds);
                        objRow.SetField("ClosingFinish", dtsFinish);
                        objRow.SetField("ClosingTotal(sec)", dblTotalSeconds);
                        // Assembled before Delete so the row's values are still readable.
                        strLogData = AssembleUsageData(objRow, true);
                        // Delete removes a row still in the Added state from the table outright,
                        // so the loop must break at once rather than go on over the changed
                        // collection.
                        objRow.Delete();
                        break;
                    }
                }
 
                string strLogFileNameFull = string.Empty;
                if (Realtime.Common.Resources.Globals.RevitDataLogOn)
                {
                    try
                    {
                        strLogFileNameFull = Realtime.Common.Resources.Globals.RevitDataLogFileName;
                        // A new log file starts with the header line, while an existing file keeps
                        // its data and only gets a header check.
                        if (!File.Exists(strLogFileNameFull))
                        {
                            strLogHeader = AssembleUsageDataHeader(true);
                            FileTools.WriteTextFile(strLogFileNameFull, true, strLogHeader);
                        }
                        else
                        {
                            string strHeader = File.ReadLines(strLogFileNameFull).First();                          
                            // If the first line lacks the CentralFile column, it is replaced by
                            // the current header so columns line up with rows written from now on.
                            // An empty existing file makes First throw into the inner catch.
                            if (!strHeader.Contains("CentralFile"))
                            {
                                strLogHeader = AssembleUsageDataHeader(true);
                                FileTools.EditLineTextFile(strLogHeader, strLogFileNameFull, 0);
                            }
                        }
 
                        // strLogData is empty when no row matched or AssembleUsageData failed; the
                        // header check above still runs, but no data line is added.
                        if (!string.IsNullOrWhiteSpace(strLogData))
                        {
                            FileTools.WriteTextFile(strLogFileNameFull, true, strLogData);
                        }
                    }
                    catch (Exception exLog)
                    {
                        // Log-file errors are caught here, so they are logged apart from the row
                        // handling above and leave its results in place.
                        SimpleLog.Log(exLog);
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
        }
 
        /// <summary>
        /// Create the DataTable that will contain the in-use logging data.
        /// </summary>
        public static DataTable CreateUsageDataTable()
        {
            // Column order here, in AssembleUsageDataHeader and in AssembleUsageData must stay the
            // same, and the casts in AssembleUsageData depend on these column types.
            DataTable dtbAppData = new DataTable();
            try
            {
                dtbAppData.Clear();
                dtbAppData.Columns.Add("PriKey_DocNameFull", typeof(string));
                dtbAppData.Columns.Add("DomainName", typeof(string));
                dtbAppData.Columns.Add("ComputerName", typeof(string));
                dtbAppData.Columns.Add("IPAddressLocal", typeof(string));
                dtbAppData.Columns.Add("IPAddressPublic", typeof(string));
                dtbAppData.Columns.Add("NetLoginName", typeof(string));
                dtbAppData.Columns.Add("RevitUserName", typeof(string));
                dtbAppData.Columns.Add("ProductType", typeof(string));
                dtbAppData.Columns.Add("Version", typeof(string));
                dtbAppData.Columns.Add("Build", typeof(string));
                dtbAppData.Columns.Add("FileName", typeof(string));
                dtbAppData.Columns.Add("FilePath", typeof(string));
                // Holds the raw value from GetRevitFileSize; AssembleUsageData divides it by 1024
                // twice when writing it out.
                dtbAppData.Columns.Add("FileSizeOnOpen(MB)", typeof(Int64));
                dtbAppData.Columns.Add("Workshared", typeof(bool));
                dtbAppData.Columns.Add("OpeningStart", typeof(System.DateTime));
                dtbAppData.Columns.Add("OpeningFinish", typeof(System.DateTime));
                dtbAppData.Columns.Add("OpeningTotal(sec)", typeof(double));
                dtbAppData.Columns.Add("ClosingStart", typeof(System.DateTime));
                dtbAppData.Columns.Add("ClosingFinish", typeof(System.DateTime));
                dtbAppData.Columns.Add("ClosingTotal(sec)", typeof(double));
                dtbAppData.Columns.Add("CentralFile", typeof(string));
                dtbAppData.Columns.Add("CentralServer", typeof(string));
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return dtbAppData;
        }
 
        /// <summary>
        /// build a header string for the logging data to be saved in.
        /// </summary>
        public static string AssembleUsageDataHeader(bool pblnCSV)
        {
            string strUsageData = string.Empty;
            string strSeparator = string.Empty;
 
            // True gives one comma-separated line matching the log file's format; false puts each
            // column name on its own line.
            if (pblnCSV)
            {
                strSeparator = ",";
            }
            else
            {
                strSeparator = Environment.NewLine;
            }
 
            try
            {
                strUsageData = "PriKey_DocNameFull" + strSeparator
                    + "DomainName" + strSeparator
                    + "ComputerName" + strSeparator
                    + "IPAddressLocal" + strSeparator
                    + "IPAddressPublic" + strSeparator
                    + "NetLoginName" + strSeparator
                    + "RevitUserName" + strSeparator
                    + "ProductType" + strSeparator
                    + "Version" + strSeparator
                    + "Build" + strSeparator
                    + "FileName" + strSeparator
                    + "FilePath" + strSeparator
                    + "FileSizeOnOpen(MB)" + strSeparator
                    + "Workshared" + strSeparator
                    + "OpeningStart" + strSeparator
                    + "OpeningFinish" + strSeparator
                    + "OpeningTotal(sec)" + strSeparator
                    + "ClosingStart" + strSeparator
                    + "ClosingFinish" + strSeparator
                    + "ClosingTotal(sec)" + strSeparator
                    + "CentralFile" + strSeparator
                    + "CentralServer";
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return strUsageData;
        }
 
        /// <summary>
        /// Formats one finished row as text in the header's column order. Any exception, such as a
        /// DBNull in a timing or size column, is logged and an empty string is returned, which
        /// app_DocClosed treats as nothing to write.
        /// </summary>
        public static string AssembleUsageData(DataRow pdrRow, bool pblnCSV)
        {
            string strUsageData = string.Empty;
            string strSeparator = string.Empty;
 
            if (pblnCSV)
            {
                strSeparator = ",";
            }
            else
            {
                strSeparator = Environment.NewLine;
            }
 
            try
            {
                // Converts the stored size to megabytes; for example, 5242880 / 1024 / 1024 = 5,
                // which the ##0.#0 format writes as 5.00.
                double dblSizeInMegaBytes = (Int64)pdrRow["FileSizeOnOpen(MB)"] / 1024.0 / 1024.0;
                string strDblSizeInMegaBytes = dblSizeInMegaBytes.ToString("##0.#0");
                DateTime dtsOpeningStart = (System.DateTime)pdrRow["OpeningStart"];
                DateTime dtsOpeningFinish = (System.DateTime)pdrRow["OpeningFinish"];
                double dblOpeningTotal = (double)pdrRow["OpeningTotal(sec)"];
                DateTime dtsClosingStart = (System.DateTime)pdrRow["ClosingStart"];
                DateTime dtsClosingFinish = (System.DateTime)pdrRow["ClosingFinish"];
                double dblClosingTotal = (double)pdrRow["ClosingTotal(sec)"];
 
                // Values are joined as they are, with no quoting; the ?. only guards null
                // references, and DBNull fields come out as empty text.
                strUsageData = pdrRow["PriKey_DocNameFull"]?.ToString() + strSeparator
                            + pdrRow["DomainName"]?.ToString() + strSeparator
                            + pdrRow["ComputerName"]?.ToString() + strSeparator
                            + pdrRow["IPAddressLocal"]?.ToString() + strSeparator
                            + pdrRow["IPAddressPublic"]?.ToString() + strSeparator
                            + pdrRow["NetLoginName"]?.ToString() + strSeparator
                            + pdrRow["RevitUserName"]?.ToString() + strSeparator
                            + pdrRow["ProductType"]?.ToString() + strSeparator
                            + pdrRow["Version"]?.ToString() + strSeparator
                            + pdrRow["Build"]?.ToString() + strSeparator
                            + pdrRow["FileName"]?.ToString() + strSeparator
                            + pdrRow["FilePath"]?.ToString() + strSeparator
                            + strDblSizeInMegaBytes + strSeparator
                            + pdrRow["Workshared"].ToString() + strSeparator
                            + dtsOpeningStart.ToString("yyyy-MM-dd HH:mm:ss") + strSeparator
                            + dtsOpeningFinish.ToString("yyyy-MM-dd HH:mm:ss") + strSeparator
                            + dblOpeningTotal.ToString("##0.#0") + strSeparator
                            + dtsClosingStart.ToString("yyyy-MM-dd HH:mm:ss") + strSeparator
                            + dtsClosingFinish.ToString("yyyy-MM-dd HH:mm:ss") + strSeparator
                            + dblClosingTotal.ToString("##0.#0") + strSeparator
                            + pdrRow["CentralFile"]?.ToString() + strSeparator
                            + pdrRow["CentralServer"]?.ToString();
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return strUsageData;
        }
 
        /// <summary>
        /// Revit calls this once at load. The event handlers are attached first, then folders,
        /// logging, config and the usage table are set up, and the ribbon result becomes the return
        /// value.
        /// </summary>
        public Result OnStartup(UIControlledApplication puiCtrlApp)
        {
            Result rResult = Result.Succeeded;
            string strMsg = string.Empty;
 
            uint intDisplayTime = 500u;
            uint intDisplayTimeLong = 2000u;
 
            string strLogMsg = string.Empty;
 
            // These are attached before the try block, so they stay subscribed even if the setup
            // below fails.
            puiCtrlApp.ControlledApplication.DocumentOpening += new EventHandler<DocumentOpeningEventArgs>(app_DocOpening);
            puiCtrlApp.ControlledApplication.DocumentOpened += new EventHandler<DocumentOpenedEventArgs>(app_DocOpen);
            puiCtrlApp.ControlledApplication.DocumentClosing += new EventHandler<DocumentClosingEventArgs>(app_DocClosing);
            puiCtrlApp.ControlledApplication.DocumentClosed += new EventHandler<DocumentClosedEventArgs>(app_DocClosed);
 
            // The Autodesk ID is read through OnApplicationInitialized once Revit finishes
            // initialising.
            puiCtrlApp.ControlledApplication.ApplicationInitialized +=
                new EventHandler<ApplicationInitializedEventArgs>(OnApplicationInitialized);
 
            try
            {
                Globals.FolderAddinRoot = FileTools.GetFolderAddinRoot();
                string strFolderUser = FileTools.GetFolderUserAppData();
 
                string strSimpleSimpleLogDir = strFolderUser + @"\Log";
                string strSimpleSimpleLogFile = "RTI_";
                string strSimpleSimpleLogDatePattern = "yyyy_MM";
                // The add-in's own diagnostic log goes to the user's Log folder with the RTI_
                // prefix and a yyyy_MM date pattern; it is separate from the usage CSV.
                SimpleLog.SetLogFile(strSimpleSimpleLogDir, strSimpleSimpleLogFile, null, null, strSimpleSimpleLogDatePattern, null, null, true, false, null);
 
                Globals.HelpFile = Path.Combine(Globals.FolderAddinRoot, "Help", "Realtime.Toolkit.Help.chm");
                Globals.LicenseFile = Path.Combine(strFolderUser, "ILS", "Realtime.Toolkit.Infralution.lic");
 
                Globals.ProductCode = "R";
                Globals.ProductYear = StringTools.StringToInteger(ApplicationInfo.GetVersionYear(), 2000);
                Globals.ProductSerialNumber = ApplicationInfo.GetSerialNumber();
                Globals.ToolkitVersion = AssemblyInfo.AssemblyVersion;
                Globals.ToolkitBuild = AssemblyInfo.ApplicationDate;
 
                Globals.FolderConfigAddin = Path.Combine(Globals.FolderAddinRoot, "Config");
                Globals.FolderConfigUser = Path.Combine(strFolderUser, "Config");
                Globals.FolderSamplesAddin = Path.Combine(Globals.FolderAddinRoot, "Samples");
                Globals.FolderSamplesUser = Path.Combine(strFolderUser, "Samples");
 
                string strTempFile = Path.Combine(Globals.FolderConfigUser, "Realtime.Toolkit.BootStrap.ini");
                // A missing user bootstrap file marks a first run: a notice is shown, and
                // GetBootstrapFileUser supplies the path that becomes Globals.BootstrapFile.
                if (!File.Exists(strTempFile))
                {
                    strLogMsg = "Realtime Toolkit - First-run one-time initialisation may take a little longer";
                    MessageBoxEx.Show(strLogMsg, "Information", MessageBoxButtons.OK, intDisplayTimeLong);
                    strTempFile = FileTools.GetBootstrapFileUser(Globals.FolderAddinRoot, Globals.FolderConfigUser, strTempFile);
                }
                Globals.BootstrapFile = strTempFile;
 
                FileTools.CopySamplesUser(Globals.FolderAddinRoot, Globals.FolderSamplesUser);
 
                string strConfigFile = Path.Combine(Globals.FolderConfigUser, "Realtime.Toolkit.Config.ini");
                string strSection = string.Empty;
                string strKeyName = string.Empty;
                string strDefault = string.Empty;
 
                // These defaults apply when the bootstrap or config file is missing or lacks a
                // key: logging on, no file name, splitting on and a period of month.
                bool blnRevitDataLogOn = true;
                string strRevitDataLogFileName = string.Empty;
                bool blnRevitDataLogSplit = true;
                string strRevitDataLogSplitPeriod = "month";
 
                if (File.Exists(Globals.BootstrapFile))
                {
                    // The bootstrap file's Path key in its ConfigFileName section can point to
                    // another config file; otherwise the user Config path is kept.
                    strConfigFile = new IniFile(Globals.BootstrapFile, ";").GetValue("ConfigFileName", "Path", strConfigFile);
                    if (File.Exists(strConfigFile))
                    {
                        IniFile objIni = new IniFile(strConfigFile, ";");
 
                        strSection = "RevitDataLog";
 
                        strKeyName = "RevitDataLogOn";
                        blnRevitDataLogOn = StringTools.StringToBoolean(objIni.GetValue(strSection, strKeyName, StringTools.BooleanToString(blnRevitDataLogOn)));
 
                        strKeyName = "RevitDataLogFileName";
                        strRevitDataLogFileName = objIni.GetValue(strSection, strKeyName, strRevitDataLogFileName);
 
                        strKeyName = "RevitDataLogSplit";
                        blnRevitDataLogSplit = StringTools.StringToBoolean(objIni.GetValue(strSection, strKeyName, StringTools.BooleanToString(blnRevitDataLogSplit)));
 
                        strKeyName = "RevitDataLogSplitPeriod";
                        strRevitDataLogSplitPeriod = objIni.GetValue(strSection, strKeyName, strRevitDataLogSplitPeriod);
                    }
                }
                // Published to Globals so app_DocClosed can read whether and where to log.
                Globals.RevitDataLogOn = blnRevitDataLogOn;
                Globals.RevitDataLogFileName = strRevitDataLogFileName;
                Globals.RevitDataLogSplit = blnRevitDataLogSplit;
                Globals.RevitDataLogSplitPeriod = strRevitDataLogSplitPeriod;
 
                // The table and the usage details must exist before any document opens, because
                // app_DocOpening uses m_dt and these fields.
                m_dt = CreateUsageDataTable();
                GetUsageInfo(puiCtrlApp);
                // The ribbon panel's result decides both the load message and the result returned
                // to Revit.
                rResult = RibbonTools.CreateRibbonPanel_RTI(puiCtrlApp, LoginType.User);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                rResult = Result.Failed;
            }
 
            SimpleLog.Info(LogInfo.GetErrorLogInfo());
 
            if (rResult == Result.Succeeded)
            {
                strMsg = "Realtime Toolkit - Load Successful";
            }
            else
            {
                strMsg = "Realtime Toolkit - Load Failed";
            }
 
            // The notice is shown for intDisplayTime whether loading succeeded or failed.
            MessageBoxEx.Show(strMsg, "Information", MessageBoxButtons.OK, intDisplayTime);
            return rResult;
        }
 
        private void OnApplicationInitialized(Object sender, ApplicationInitializedEventArgs e)
        {
            // sender is cast to the Revit Application; if the cast fails, null is passed to
            // GetAutodeskID.
            Globals.UserAutodeskID = UserInfoTools.GetAutodeskID(sender as Autodesk.Revit.ApplicationServices.Application);
        }
 
        /// <summary>
        /// Fills the fields copied into each usage row. An exception is only logged and leaves the
        /// fields not yet reached at their previous values.
        /// </summary>
        public void GetUsageInfo(UIControlledApplication puiCtrlApp)
        {
            try
            {
                m_strDomainName = NetworkInfoTools.GetDomainNameFull();
                m_strComputerName = NetworkInfoTools.GetComputerName();
 
                string strIPAddressLocal = string.Empty;
                // The local IPv4 address is taken from an Ethernet adapter first, then Wi-Fi, and
                // recorded as UNKNOWN when neither gives one.
                strIPAddressLocal = NetworkInfoTools.GetLocalIPv4(NetworkInterfaceType.Ethernet);
 
                if (string.IsNullOrWhiteSpace(strIPAddressLocal))
                {
                    strIPAddressLocal = NetworkInfoTools.GetLocalIPv4(NetworkInterfaceType.Wireless80211);
                }
                if (string.IsNullOrWhiteSpace(strIPAddressLocal))
                {
                    strIPAddressLocal = "UNKNOWN";
                }
 
                m_strIPAddressLocal = strIPAddressLocal;
                m_strIPAddressPublic = NetworkInfoTools.GetPublicIP();
 
                m_strNetLoginName = Environment.UserName;
 
                m_strProductType = "Revit " + ApplicationInfo.GetRevitProductType(puiCtrlApp.ControlledApplication.Product);
                m_strVersion = ApplicationInfo.GetVersionYear();
                m_strBuild = puiCtrlApp.ControlledApplication.VersionBuild;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
        }
 
        public Result OnShutdown(UIControlledApplication puiApp)
        {
            // Detaches the four document handlers; a new delegate for the same method on this
            // instance compares equal to the attached one, so removal works.
            puiApp.ControlledApplication.DocumentOpening -= new EventHandler<DocumentOpeningEventArgs>(app_DocOpening);
            puiApp.ControlledApplication.DocumentOpened -= new EventHandler<DocumentOpenedEventArgs>(app_DocOpen);
            puiApp.ControlledApplication.DocumentClosing -= new EventHandler<DocumentClosingEventArgs>(app_DocClosing);
            puiApp.ControlledApplication.DocumentClosed -= new EventHandler<DocumentClosedEventArgs>(app_DocClosed);
            return Result.Succeeded;
        }
    }
}
#pragma warning restore 0436
