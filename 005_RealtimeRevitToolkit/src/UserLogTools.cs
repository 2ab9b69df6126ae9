/*
 * Builds a log file path beside the active model, named from the model, a descriptor supplied by
 * the caller, the login name and a timestamp.
 */
using System;
using System.IO;
 
using Autodesk.Revit.DB;
 
using Realtime.Common.Toolkit;
 
namespace Realtime.Revit.Toolkit
{
    class UserLogTools
    {
        /// <summary>
        /// Description:
        /// Create a log file name and path using the current active document name
        /// </summary>
        public static string GetLogFileNameFull(Document pDoc, bool pblnLogResults, string pstrDescriptor, string pstrSeparator, string pstrLogExtension)
        {
            string strLogFileNameFull = string.Empty;
            string strModelName = pDoc.PathName;
            string strErrMsg = string.Empty;
 
            // When logging is off, a fixed message is returned in place of a path.
            if (!pblnLogResults)
            {
                strLogFileNameFull = "No log file created";
            }
            else
            {
                // A model path that is not available, such as that of an unsaved document, is
                // replaced by UnnamedProject.rvt in My Documents.
                if (!FileTools.IsFileAvailable(strModelName, true, out strErrMsg))
                {
                    strModelName = Path.Combine(FileTools.GetMyDocumentsDir(), "UnnamedProject.rvt");
                }
 
                string strModelFileName = Path.GetFileNameWithoutExtension(strModelName);
                string strLoginName = Environment.UserName.ToLower();
                string strDateSuffix = System.DateTime.Now.ToString("yyyyMMdd_HHmm");
                string strLogExt = ".txt";
                // A supplied extension is used verbatim, so it must include its dot; a null or
                // empty one gives .txt.
                if (!string.IsNullOrEmpty(pstrLogExtension))
                {
                    strLogExt = pstrLogExtension;
                }
                string strModelFolder = System.IO.Path.GetDirectoryName(strModelName);
                System.IO.DirectoryInfo objDirInfo = new System.IO.DirectoryInfo(strModelName);
                if (objDirInfo.Parent != null)
                {
                    strModelFolder = strModelFolder + "\\";
                }
                // For example, C:\Jobs\Tower.rvt with descriptor Audit, separator _ and login
                // user1 gives C:\Jobs\Tower_Audit_user1_yyyyMMdd_HHmm.txt, filled with the current
                // time.
                strLogFileNameFull = strModelFolder + strModelFileName + pstrSeparator + pstrDescriptor + pstrSeparator + strLoginName + pstrSeparator + strDateSuffix + strLogExt;
            }
            return strLogFileNameFull;
        }
    }
}
