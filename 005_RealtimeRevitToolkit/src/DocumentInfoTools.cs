/*
 * Works out names, paths, storage type and size of the Revit model behind a document, and supports
 * per-user logging and log cleanup. GetRevitModelName is the main entry point: it picks the local
 * path and, for workshared models, the central path, then trims the local path according to a
 * DocumentInfoOptions value. Its full-path result can be passed to GetCentralFileType to classify
 * storage by prefix, or to GetRevitFileSize. For Revit Server paths, GetRevitFileSize rewrites the
 * RSN address into a REST request built with GetFileInfoFromRevitServer. GetRevitLogFileName and
 * GetRevitInfo together build the CSV log lines written by the document event handlers.
 */
using Realtime.Common.Resources.Enums;
using RestSharp;
using SimpleLogger;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
    public class DocumentInfoTools
    {
        /// <summary>
        /// Get the user visible path of the central model
        /// </summary>
        private string GetCentralServerPath(Autodesk.Revit.DB.Document pDoc)
        {
            // Converts the worksharing central model path into the text form Revit shows to users.
            return Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(pDoc.GetWorksharingCentralModelPath());
        }

        /// <summary>
        /// Returns "Unknown" when no option matches or on a detached model, and also when the try
        /// block throws, because the exception is only logged. The out values are assigned after
        /// the try/catch, so callers always get them, empty for non-workshared documents.
        /// </summary>
        public static string GetRevitModelName(Autodesk.Revit.DB.Document pDoc,
                                               DocumentInfoOptions pDocInfoOptions,
                                               out string pstrCentralFile,
                                               out string pstrCentralServer)
        {
            string strReturn = "Unknown";
            string strRevitFileNameFull = string.Empty;
            string strCentralFile = string.Empty;
            string strCentralServer = string.Empty;
            // Read once before the try block, so this property access is not covered by the catch.
            bool blnWorkshared = pDoc.IsWorkshared;
            try
            {
                if (blnWorkshared == true)
                {
                    // The central server path is kept only for the out parameter. Both branches
                    // below run the same steps, so an empty server path changes nothing except
                    // what the caller receives in pstrCentralServer.
                    strCentralServer = pDoc.GetWorksharingCentralModelPath().CentralServerPath;
                    if (!string.IsNullOrEmpty(strCentralServer))
                    {
                        strCentralFile = Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(pDoc.GetWorksharingCentralModelPath());
                        strRevitFileNameFull = pDoc.PathName;
                        // A workshared document with no local PathName gets a sentinel value here.
                        // The check below then leaves the result at "Unknown" for it.
                        if (string.IsNullOrEmpty(strRevitFileNameFull))
                            strRevitFileNameFull = "Detached Model";
                    }
                    else
                    {
                        strCentralFile = Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(pDoc.GetWorksharingCentralModelPath());
                        strRevitFileNameFull = pDoc.PathName;
                        if (string.IsNullOrEmpty(strRevitFileNameFull))
                            strRevitFileNameFull = "Detached Model";
                    }
                }
                else
                {
                    // Non-workshared documents use PathName directly with no sentinel. An unsaved
                    // one therefore carries an empty string into the option branches.
                    strRevitFileNameFull = pDoc.PathName;
                }
                // The comparison ignores case. A real path that happened to equal the sentinel
                // text would also stay "Unknown".
                if (strRevitFileNameFull.ToUpper() == "Detached Model".ToUpper())
                {
                    //Do nothing
                }
                else if (pDocInfoOptions == DocumentInfoOptions.FileNameWithPath) //Full path
                {
                    strReturn = strRevitFileNameFull;
                }
                else if (pDocInfoOptions == DocumentInfoOptions.FileNameWithPathNoExtension) //Full path without extension
                {
                    // Passing null to ChangeExtension removes the extension together with its dot,
                    // so "C:\Proj\Model.rvt" becomes "C:\Proj\Model". With FileNameOnlyNoExtension
                    // the same input gives "Model".
                    strReturn = System.IO.Path.ChangeExtension(strRevitFileNameFull, null);
                }
                else if (pDocInfoOptions == DocumentInfoOptions.FileNameOnly) //File name only
                {
                    strReturn = System.IO.Path.GetFileName(strRevitFileNameFull);
                }
                else if (pDocInfoOptions == DocumentInfoOptions.FileNameOnlyNoExtension) //File name only, no extension
                {
                    strReturn = System.IO.Path.GetFileNameWithoutExtension(strRevitFileNameFull);
                }
                else if (pDocInfoOptions == DocumentInfoOptions.PathOnly) //Path only
                {
                    // For "C:\Proj\Model.rvt" this gives "C:\Proj", with no trailing separator.
                    strReturn = System.IO.Path.GetDirectoryName(strRevitFileNameFull);
                }
            }
            catch (Exception ex)
            {
                SimpleLogger.SimpleLog.Log(ex);
            }
            // These are set only after the try/catch finishes, so a failure partway through still
            // returns whatever central values were read before it.
            pstrCentralFile = strCentralFile;
            pstrCentralServer = strCentralServer;
            return strReturn;
        }

        /// <summary>
        /// Differs from GetRevitModelName in two ways: workshared documents are named by their
        /// central model path, and PathOnly is cut out manually. Each branch shows a numbered
        /// message box with the current values, so every call stops for user input.
        /// </summary>
        public static string GetRevitModelNameOLD(Autodesk.Revit.DB.Document pDoc,
                                                     DocumentInfoOptions pDocInfoOptions)
        {
            string strReturn = "Unknown";
            string strRevitFileNameFull = string.Empty;
            try
            {
                if (pDoc.IsWorkshared)
                {
                    // The central path is converted in both branches whether or not a server path
                    // exists.
                    MessageBox.Show("pDoc.IsWorkshared == true");
                    if (!string.IsNullOrEmpty(pDoc.GetWorksharingCentralModelPath().CentralServerPath))
                    {
                        strRevitFileNameFull = Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(pDoc.GetWorksharingCentralModelPath());
                        MessageBox.Show("1" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                    }
                    else
                    {
                        strRevitFileNameFull = Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(pDoc.GetWorksharingCentralModelPath());
                        MessageBox.Show("2" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                    }
                }
                else
                {
                    strRevitFileNameFull = pDoc.PathName;
                    MessageBox.Show("3" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                }
                if (strRevitFileNameFull.ToUpper() == "Detached Model".ToUpper())
                {
                    MessageBox.Show("4" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                }
                else if (pDocInfoOptions == DocumentInfoOptions.FileNameWithPath) //Full path
                {
                    strReturn = strRevitFileNameFull;
                    MessageBox.Show("5" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                }
                else if (pDocInfoOptions == DocumentInfoOptions.FileNameWithPathNoExtension) //Full path without extension
                {
                    System.IO.Path.GetDirectoryName(strRevitFileNameFull);
                    System.IO.Path.GetFileNameWithoutExtension(strRevitFileNameFull);
                    strReturn = System.IO.Path.ChangeExtension(strRevitFileNameFull, null);
                    MessageBox.Show("6" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                }
                else if (pDocInfoOptions == DocumentInfoOptions.FileNameOnly) //File name only
                {
                    strReturn = System.IO.Path.GetFileName(strRevitFileNameFull);
                    MessageBox.Show("7" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                }
                else if (pDocInfoOptions == DocumentInfoOptions.FileNameOnlyNoExtension) //File name only, no extension
                {
                    strReturn = System.IO.Path.GetFileNameWithoutExtension(strRevitFileNameFull);
                    MessageBox.Show("8" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                }
                else if (pDocInfoOptions == DocumentInfoOptions.PathOnly) //Path only
                {
                    // The file name length plus one separator is cut from the end. For
                    // "C:\Proj\Model.rvt", "Model.rvt" is 9 characters, so the trim is 10 and 17 -
                    // 10 leaves "C:\Proj".
                    int lintTrim = (Path.GetFileName(strRevitFileNameFull).Length + 1);
                    // A bare file name with no directory leaves nothing to return, so the result
                    // stays "Unknown".
                    if (lintTrim >= strRevitFileNameFull.Length)
                    {
                        MessageBox.Show("9" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                    }
                    else
                    {
                        strReturn = strRevitFileNameFull.Substring(0, strRevitFileNameFull.Length - (lintTrim));
                        MessageBox.Show("10" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                    }
                }
                else
                {
                    MessageBox.Show("11" + Environment.NewLine + "lstrRevitFileNameFull = " + strRevitFileNameFull + Environment.NewLine + "lstrReturn = " + strReturn);
                }
            }
            catch (Exception ex)
            {
                SimpleLogger.SimpleLog.Log(ex);
            }

            return strReturn;
        }

        /// <summary>
        /// Runs every DocumentInfoOptions value, then the storage-type and file-size lookups, and
        /// shows each result in its own message box. Every call has its own try/catch, so one
        /// failure does not stop the later checks.
        /// </summary>
        public static void GetRevitModelNameTEST(Autodesk.Revit.DB.Document pDoc)
        {
            string strReturn = string.Empty;
            string strCentralFile;
            string strCentralServer;
            try
            {
                strReturn = GetRevitModelName(pDoc,
                                              DocumentInfoOptions.FileNameOnly,
                                              out strCentralFile, out strCentralServer);
                MessageBox.Show("FileNameOnly = " + strReturn);
            }
            catch (Exception ex)
            {
                MessageBox.Show("FileNameOnly = ERROR" + Environment.NewLine + ex.Message);
            }

            try
            {
                strReturn = GetRevitModelName(pDoc,
                                              DocumentInfoOptions.FileNameOnlyNoExtension,
                                              out strCentralFile, out strCentralServer);
                MessageBox.Show("FileNameOnlyNoExtension = " + strReturn);
            }
            catch (Exception ex)
            {
                MessageBox.Show("FileNameOnlyNoExtension = ERROR" + Environment.NewLine + ex.Message);
            }

            try
            {
                strReturn = GetRevitModelName(pDoc,
                                              DocumentInfoOptions.FileNameWithPath,
                                              out strCentralFile, out strCentralServer);
                MessageBox.Show("FileNameWithPath = " + strReturn);
            }
            catch (Exception ex)
            {
                MessageBox.Show("FileNameWithPath = ERROR" + Environment.NewLine + ex.Message);
            }

            try
            {
                strReturn = GetRevitModelName(pDoc,
                                              DocumentInfoOptions.FileNameWithPathNoExtension,
                                              out strCentralFile, out strCentralServer);
                MessageBox.Show("FileNameWithPathNoExtension = " + strReturn);
            }
            catch (Exception ex)
            {
                MessageBox.Show("FileNameWithPathNoExtension = ERROR" + Environment.NewLine + ex.Message);
            }

            try
            {
                strReturn = GetRevitModelName(pDoc,
                                              DocumentInfoOptions.PathOnly,
                                              out strCentralFile, out strCentralServer);
                MessageBox.Show("PathOnly = " + strReturn);
            }
            catch (Exception ex)
            {
                MessageBox.Show("PathOnly = ERROR" + Environment.NewLine + ex.Message);
            }

            try
            {
                string lstrReturnFull = GetRevitModelName(pDoc,
                                              DocumentInfoOptions.FileNameWithPath,
                                              out strCentralFile, out strCentralServer);
                // The full path with extension is passed as the string argument, so
                // GetCentralFileType classifies the local path rather than a ModelPath.
                strReturn = GetCentralFileType(lstrReturnFull, null);
                MessageBox.Show(strReturn);
            }
            catch (Exception ex)
            {
                MessageBox.Show("CloudDetails = ERROR" + Environment.NewLine + ex.Message);
            }

            try
            {
                string lstrReturnFull = GetRevitModelName(pDoc,
                                              DocumentInfoOptions.FileNameWithPath,
                                              out strCentralFile, out strCentralServer);
                // The file size comes back as a byte count and is formatted with
                // StringTools.BytesToString before it is shown.
                Int64 lint64size = DocumentInfoTools.GetRevitFileSize(pDoc,
                                                                      lstrReturnFull);
                MessageBox.Show("GetRevitFileSize = " + Common.Toolkit.StringTools.BytesToString(lint64size));
            }
            catch (Exception ex)
            {
                MessageBox.Show("CloudDetails = ERROR" + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Classifies a model location by its leading characters. A ModelPath, when supplied, takes
        /// priority over the string. On any exception it returns an empty string.
        /// </summary>
        public static string GetCentralFileType(string pstrFileNameFull = "",
                                                Autodesk.Revit.DB.ModelPath pModelPath = null)
        {
            string strReturn = string.Empty;
            string lstrFileNameFull = string.Empty;
            try
            {
                if (pModelPath != null)
                    lstrFileNameFull = Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(pModelPath);
                else
                    lstrFileNameFull = pstrFileNameFull;
                // The non-short-circuit | evaluates both Substring calls, so input shorter than
                // three characters throws here. "\\server\..." and "C:\..." both count as file
                // based.
                if ((lstrFileNameFull.Substring(0, 2) == "\\\\") | (lstrFileNameFull.Substring(1, 2) == @":\"))
                {
                    strReturn = "File based: " + lstrFileNameFull;
                }
                else if (lstrFileNameFull.Substring(0, 3) == "RSN")
                {
                    // The checks run from the shortest prefix to the longest. A string that fails
                    // the earlier tests but is shorter than the next prefix throws in Substring
                    // and ends up as an empty result. For example, a 5-character name reaches the
                    // 7-character "BIM 360" test and fails that way.
                    strReturn = "RevitServer based: " + lstrFileNameFull;
                }
                else if (lstrFileNameFull.Substring(0, 4) == "A360")
                {
                    strReturn = "C4R based: " + lstrFileNameFull;
                }
                else if (lstrFileNameFull.Substring(0, 7) == "BIM 360")
                {
                    strReturn = "BIM 360 based: " + lstrFileNameFull;
                }
                else
                {
                    // Any path that matches no known prefix is still returned, labelled "Unknown".
                    strReturn = "Unknown: " + lstrFileNameFull;
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and the empty initial value is returned.
                SimpleLogger.SimpleLog.Log(ex);
            }
            return strReturn;
        }

        /// <summary>
        /// Returns a size in bytes, or -1 when the size cannot be found or any step throws. The
        /// branch is chosen by the path prefix: RSN paths go to the Revit Server REST service, BIM
        /// 360 paths to the local collaboration cache, and anything else to the file system.
        /// </summary>
        public static Int64 GetRevitFileSize(Autodesk.Revit.DB.Document pDoc,
                                             string pstrFilePath)
        {
            Int64 int64FileSize = -1;
            try
            {
                if (pstrFilePath.StartsWith("RSN://"))
                {
                    string[] lresultsArray = pstrFilePath.Split('/');
                    string lresultsConversionFront = string.Empty;
                    string lresultsConversionBack = string.Empty;
                    // The separator is added only between entries. The last index gets none, so
                    // the joined path has no trailing "|".
                    for (int i = 2; i < lresultsArray.Length; i++)
                    {
                        if (i == 2)
                        {
                            lresultsConversionFront = lresultsArray[i];
                        }
                        else
                        {
                            lresultsConversionBack = lresultsConversionBack + lresultsArray[i] + (i == lresultsArray.Length - 1 ? string.Empty : "|");
                        }
                    }
                    // The host becomes the client base URL. The service name is built from the
                    // version year plus the "|"-joined model path and "/modelinfo".
                    int64FileSize = GetFileInfoFromRevitServer("http://" + lresultsConversionFront,
                                                               "RevitServerAdminRestService" + ApplicationInfo.GetVersionYear() + "/AdminRestService.svc/" + lresultsConversionBack + "/modelinfo");
                }
                else if (pstrFilePath.StartsWith("BIM 360://"))
                {
                    // Cloud models are found in the local cache by their central GUID, as
                    // "<guid>.rvt".
                    string fileToSearch = pDoc.WorksharingCentralGUID.ToString() + ".rvt";
                    var LocalAppData = string.Empty;
                    LocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // The cache folder is under LocalApplicationData, in a folder named after this
                    // Revit version number.
                    var path = @System.IO.Path.Combine(LocalAppData, "Autodesk", "Revit", $"Autodesk Revit {pDoc.Application.VersionNumber}", "CollaborationCache");
                    // The whole cache tree is searched. Copies inside a folder named
                    // "CentralCache" are skipped, so the first other match is measured.
                    var results = System.IO.Directory.GetFiles(path,
                        fileToSearch,
                        System.IO.SearchOption.AllDirectories).FirstOrDefault(x => new System.IO.FileInfo(x).Directory?.Name != "CentralCache");
                    // If no cached copy is found, the result stays -1.
                    if (results != null)
                    {
                        FileInfo saveFileInfo = new FileInfo(results);
                        int64FileSize = saveFileInfo.Length;
                    }
                }
                else
                {
                    // FileInfo.Length throws if the file does not exist. That exception is caught
                    // below, so a missing local file gives -1.
                    FileInfo saveFileInfo = new FileInfo(pstrFilePath);
                    int64FileSize = saveFileInfo.Length;
                }
            }
            catch (Exception ex)
            {
                SimpleLogger.SimpleLog.Log(ex);
            }
            return int64FileSize;
        }

        /// <summary>
        /// Sends a GET request to the Revit Server admin REST service. The clientPath is the base
        /// URL and requestPath is relative to it. Failures are logged and not rethrown.
        /// </summary>
        public static int GetFileInfoFromRevitServer(string clientPath, string requestPath)
        {
            int intFileSize = -1;
            try
            {
                var client = new RestClient(clientPath);
                var request = new RestRequest(requestPath, Method.GET);
                // The user name goes in the header that the admin service reads as the requesting
                // user.
                request.AddHeader("User-Name", Environment.UserName);
                // The machine name header is made from the user name plus "PC", not from the real
                // computer name.
                request.AddHeader("User-Machine-Name", Environment.UserName + "PC");
                // A new GUID is created for each request, so no two calls share an operation id.
                request.AddHeader("Operation-GUID", Guid.NewGuid().ToString());

                var content = client.Execute(request);
                if (content.Content != null)
                    string.Concat("content = ", content.Content);
            }
            catch (Exception ex)
            {
                SimpleLogger.SimpleLog.Log(ex);
            }
            return intFileSize;
        }

        /// <summary>
        /// Queries the model info of the document's central model on Revit Server and returns the
        /// raw response text. It returns an empty string if any step fails, including for documents
        /// with no central path.
        /// </summary>
        public static string GetFileInfoFromRevitServer(Autodesk.Revit.DB.Document pDoc)
        {
            string strReturn = string.Empty;
            try
            {
                var mp = pDoc.GetWorksharingCentralModelPath();
                string serverPath = mp.CentralServerPath;
                string modelPath = Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(mp);
                string[] paths = modelPath.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

                string p = string.Join("|", paths.Skip(2)); // Skip the first 2 values and combine the rest into a new path string separated by |
                //moved server portion of the RSN out from the RevitServerAdminRESTService because it was causing issues with non-standard ports
                WebRequest httpRequest = WebRequest.Create("http://" + serverPath + "/RevitServerAdminRESTService" + pDoc.Application.VersionNumber + "/AdminRESTService.svc/" + p + "|/modelInfo");

                httpRequest.Method = "GET";

                // GetResponse throws on an HTTP error status. The catch below then logs it and
                // returns the empty string.
                WebResponse httpResponse = httpRequest.GetResponse();

                using (Stream stream = httpResponse.GetResponseStream())
                {
                    // The whole body is read as text. It is not parsed here.
                    strReturn = new StreamReader(stream).ReadToEnd();
                }
                httpResponse.Close();
            }
            catch (Exception ex)
            {
                SimpleLogger.SimpleLog.Log(ex);
            }
            return strReturn;
        }

        /// <summary>
        /// A document counts as saved whenever it has a non-empty PathName. Whether there are
        /// unsaved changes is not considered.
        /// </summary>
        public static Boolean IsDocumentSaved(Autodesk.Revit.DB.Document pDoc)
        {
            Boolean blnReturn = true;
            if (string.IsNullOrEmpty(pDoc.PathName))
                blnReturn = false;
            return blnReturn;
        }

        /// <summary>
        /// Returns the name of a monthly CSV log file on a fixed shared folder, or an empty string
        /// when that folder is not reachable. Callers treat the empty string as "skip logging". The
        /// yyyyMM stamp starts a new file each month.
        /// </summary>
        public static string GetRevitLogFileName()
        {
            string strReturn = string.Empty;
            if (System.IO.Directory.Exists(@"O:\Technical\Studio\CAD-BIM\ProgramUseLog"))
            {
                strReturn = @"O:\Technical\Studio\CAD-BIM\ProgramUseLog\rt_RevitUseLog_" + DateTime.Now.ToString("yyyyMM") + ".csv";
            }

            return strReturn;
        }

        /// <summary>
        /// Builds the first part of a log line: a fixed product code, the user name, the date as
        /// yyyyMMdd and the time as HH:mm. It ends with ", " so callers can append the next fields
        /// directly.
        /// </summary>
        public static string GetRevitInfo()
        {
            string strProduct = "100";
            string strUser = Environment.UserName;
            string strDate = DateTime.Now.ToString("yyyyMMdd");
            string strTime = DateTime.Now.ToString("HH:mm");
            string strReturn = strProduct + ", " + strUser + ", " + strDate + ", " + strTime + ", ";
            return strReturn;
        }

        /// <summary>
        /// Deletes the current user's worksharing log text files beside the central model. It
        /// returns a summary, or "(No Log Files Removed)" when nothing with a size was deleted.
        /// </summary>
        public static string CleanRevitLogFiles(Autodesk.Revit.DB.Document pDoc)
        {
            var returnString = "(No Log Files Removed)";
            // Only documents with a central model path are processed.
            if (pDoc.GetWorksharingCentralModelPath() != null)
            {
                var sourceFileName = System.IO.Path.GetFileNameWithoutExtension(Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(pDoc.GetWorksharingCentralModelPath()));
                // For a central file "\\srv\proj\Model.rvt" the folder is "\\srv\proj\Model_log".
                // There is no try/catch, so a missing folder makes GetFiles throw to the caller.
                var sourceFolder = System.IO.Path.GetDirectoryName(Autodesk.Revit.DB.ModelPathUtils.ConvertModelPathToUserVisiblePath(pDoc.GetWorksharingCentralModelPath())) + @"\" + sourceFileName + "_log";

                System.Collections.Generic.List<string> logFileList = new System.Collections.Generic.List<string>();

                // Only file names ending in the lowercased user name and ".txt" are matched, so
                // other users' logs are left in place.
                logFileList.AddRange(System.IO.Directory.GetFiles(sourceFolder, "*" + Environment.UserName.ToLower() + ".txt"));
                long totalLogFileSizes = 0;
                foreach (string logFilePath in logFileList)
                {
                    System.IO.FileInfo finfo = new System.IO.FileInfo(logFilePath);
                    totalLogFileSizes += finfo.Length;
                    // The size is read before the delete, because FileInfo.Length cannot be read
                    // once the file is gone.
                    System.IO.File.Delete(logFilePath);
                }
                if (totalLogFileSizes != 0)
                {
                    // The size is reported in whole KB by integer division. For example, 3 files
                    // totalling 5000 bytes give "3 Log Files Deleted (4 KB)".
                    returnString = logFileList.Count.ToString() + @" Log Files Deleted (" + (totalLogFileSizes / 1024).ToString() + " KB)";
                }
            }
            return returnString;
        }
    }
}
