/*
 * Provides static helpers that find and create the add-in's folders and the per-user folders under
 * roaming AppData, seed a user's config, data-log and sample files from the add-in folder, check
 * whether files can be opened and written, and read, write, rename, back up and de-duplicate text
 * files. Most path builders join GetAppDataDir with a fixed subpath and pass the result to
 * CheckDir, which creates the folder and returns an empty string if that fails. Availability
 * checks are layered: IsFileAvailable and IsFileValid call IsFileOpenOrReadOnly, which calls
 * IsFileReadOnly and IsFileInUse, and UserHasDirectoryAccessRights, which confirms a grant with
 * IsDirectoryWritable. Many methods catch exceptions, log them with SimpleLog or show a
 * MessageBox, and return a sentinel such as an empty string, -1 or false instead of throwing. The
 * one piece of shared state is the static AllFiles list, which ParsePath appends to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using SimpleLogger;


namespace Realtime.Common.Toolkit
{
    public static class FileTools
    {
        /// <summary>
        /// Collects directory and file paths found by ParsePath; entries from every call
        /// accumulate, because nothing in this class clears the list.
        /// </summary>
        static List<string> AllFiles = new List<string>();

        #region FOLDERS / DIRECTORIES

        /// <summary>
        /// Determine the full path to the Addins ROOT folder
        /// </summary>
        /// <remarks>Example: C:\ProgramData\Autodesk\Revit\Addins\2023 would be returned by 'GetFolderAddinRoot'</remarks>
        public static string GetFolderAddinRoot()
        {
            // Stays empty if any step throws, so callers must treat an empty result as failure.
            string strAddinRootFolder = string.Empty;

            try
            {
                // The folder holding this assembly is one level below the root that is returned;
                // for an assembly in X\2023\Sub, the directory is X\2023\Sub and RemoveLastFolder
                // yields X\2023.
                string lstrCurrentExecutingAssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location.ToString());
                strAddinRootFolder = RemoveLastFolder(lstrCurrentExecutingAssemblyDirectory);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return strAddinRootFolder;
        }

        /// <returns>
        /// C:\Users\Test\AppData\Roaming\RealtimeInternational\Toolkit
        /// </returns>
        public static string GetFolderUserAppData()
        {
            string lstrAppDataDir = string.Empty;
            try
            {
                // Plain concatenation with a backslash, then CheckDir creates the folder when it
                // is missing; if creation fails CheckDir logs and returns an empty string, which
                // becomes this method's result.
                string lstrToolkitFolder = FileTools.GetAppDataDir() + @"\RealtimeInternational\Toolkit";
                lstrAppDataDir = FileTools.CheckDir(lstrToolkitFolder);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return lstrAppDataDir;
        }

        ///<param name="pstrConfigUserFolder">
        ///"C:\Users\Test\AppData\Roaming\RealtimeInternational\Toolkit\2023\Config"
        ///</param>
        public static string GetBootstrapFileUser(string pstrAddinRootFolder, string pstrConfigUserFolder, string pstrBootstrapFileUser)
        {
            // Set only after every step succeeds, so an empty return means some copy or edit threw
            // and later steps did not run.
            string strBootstrapFileUser = string.Empty;
            // Steps run in order because each needs the one before: the user folder must exist
            // before copying, and the copies must exist before their keys are edited. The
            // bootstrap copy does not overwrite, so if the user bootstrap file already exists the
            // copy throws, the exception is logged, and the method returns an empty string without
            // touching the config or data log.
            try
            {
                //----
                //1) Construct folder to put .user files
                Directory.CreateDirectory(pstrConfigUserFolder);
                //----

                string lstrConfigFolderAddinSystem = Path.Combine(pstrAddinRootFolder, "Config");

                //----
                //2) Copy the Bootstrap.ini FROM CURRENT ADD-IN ROOT FOLDER over to .user folder
                System.IO.File.Copy(Path.Combine(lstrConfigFolderAddinSystem, "Realtime.Toolkit.BootStrap.ini"), pstrBootstrapFileUser);
                //----

                //----
                //3) Copy the CONFIG/DATALOG files.
                //3A) Config File
                string lstrBootstrap_ConfigFile_ADDIN_SYSTEM = Path.Combine(lstrConfigFolderAddinSystem, "Realtime.Toolkit.Config.ini");
                string lstrBootstrap_ConfigFile_USER = Path.Combine(pstrConfigUserFolder, "Realtime.Toolkit.Config.ini");
                // The config copy overwrites any earlier user copy, so each successful seeding
                // resets the user config to the add-in's version before its data-log key is
                // rewritten below.
                System.IO.File.Copy(lstrBootstrap_ConfigFile_ADDIN_SYSTEM, lstrBootstrap_ConfigFile_USER, true);

                //3B) Datalog File, not overwritten
                string lstrADDIN_SYSTEM_DataLogFileFull = Path.Combine(lstrConfigFolderAddinSystem, "Realtime.Toolkit.DataLog.csv");
                string lstrUSER_DataLogFileFull = Path.Combine(pstrConfigUserFolder, "Realtime.Toolkit.DataLog.csv");
                // The data log keeps any records already collected, so it is copied only when the
                // user has none yet.
                if (!System.IO.File.Exists(lstrUSER_DataLogFileFull))
                    System.IO.File.Copy(lstrADDIN_SYSTEM_DataLogFileFull, lstrUSER_DataLogFileFull, false);
                //----

                //----
                //4) Edit Bootstrap.user references to Config.user and the DataLog file to point at APPDATA ROAMING folders.
                //4A) Edit Bootstrap.user to Config file
                if (System.IO.File.Exists(pstrBootstrapFileUser))
                {
                    // Points the user bootstrap's ConfigFileName/Path key at the user copy of the
                    // config rather than the add-in copy; IniTools does the rewrite.
                    IniTools.IniEditKeyValue(pstrBootstrapFileUser, "ConfigFileName", "Path", lstrBootstrap_ConfigFile_USER);

                    //4B) Edit Config.user to Datalog file
                    if (System.IO.File.Exists(lstrBootstrap_ConfigFile_USER))
                    {
                        // Done only after the config copy exists, so RevitDataLogFileName in the
                        // user config points at the user data log copied or kept above.
                        IniTools.IniEditKeyValue(lstrBootstrap_ConfigFile_USER, "RevitDataLog", "RevitDataLogFileName", lstrUSER_DataLogFileFull);
                    }
                }
                //----

                strBootstrapFileUser = pstrBootstrapFileUser;

            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return strBootstrapFileUser;
        }

        /// <summary>
        /// Returns true only when the add-in Samples folder exists and every top-level file in it
        /// copied; a missing Samples folder gives false without an error.
        /// </summary>
        public static bool CopySamplesUser(string pstrAddinRootFolder, string pstrSamplesUserFolder)
        {
            bool lblnReturn = false;
            try
            {
                //Construct folder to put .user files
                Directory.CreateDirectory(pstrSamplesUserFolder);

                //----
                //Copy the samples folder FROM CURRENT ADD-IN ROOT FOLDER over to .user folder
                    string lstrAddinSampleFolder = Path.Combine(pstrAddinRootFolder, "Samples");
                    if (Directory.Exists(lstrAddinSampleFolder))
                    {
                        // GetFiles lists only the top level, so subfolders of Samples are not
                        // copied.
                        string[] currentSampleFiles = Directory.GetFiles(lstrAddinSampleFolder);

                        string lstrSampleFile = string.Empty;
                        string lstrSampleFileNew = string.Empty;
                        // Each copy refuses to overwrite, so if a sample file already exists in
                        // the user folder the copy throws, the loop stops at that file, the
                        // exception is logged and the method returns false.
                        foreach (string f in currentSampleFiles)
                        {
                            lstrSampleFile = Path.GetFileName(f);
                            lstrSampleFileNew = Path.Combine(pstrSamplesUserFolder, lstrSampleFile);

                            //Copy SAMPLE files over to .user folder, but DO NOT OVERWRITE
                            System.IO.File.Copy(f, lstrSampleFileNew, false);
                        }

                        lblnReturn = true;
                    }
                //----
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return lblnReturn;
        }


        /// <summary>
        /// Build the folder that REALTIME Toolkit will use to persist its WinForm state between each execution.
        /// </summary>
        /// <returns>
        /// 'C:\Users\Test\AppData\Roaming\RealtimeInternational\Toolkit\{pstrProductYear}\WinFormState'
        /// </returns>
        public static string GetWinFormStateFolder(string pstrProductYear)
        {
            string lstrAppDataDir = string.Empty;
            try
            {
                // For year "2022" this gives <roaming
                // AppData>\RealtimeInternational\Toolkit\2022\WinFormState; CheckDir creates it,
                // or returns an empty string when creation fails.
                string lstrYearSpecificToolkitFolder = FileTools.GetAppDataDir() + @"\RealtimeInternational\Toolkit\" + pstrProductYear + @"\WinFormState";
                lstrAppDataDir = FileTools.CheckDir(lstrYearSpecificToolkitFolder);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return lstrAppDataDir;
        }


        /// <summary>
        /// Build the file name full for a specific folder that REALTIME Toolkit will use to persist its WinForm state between each execution.
        /// </summary>
        /// <param name="pstrProductFamily">"Roomsheets"</param>
        /// <param name="pstrProductYear">"2022"</param>
        /// <param name="pstrFormName">"FormOption"</param>
        /// <returns>
        /// 'C:\Users\Test\AppData\Roaming\RealtimeInternational\Toolkit\{pstrProductYear}\WinFormState\Roomsheets{pstrFormName}State.xml'
        /// </returns>
        public static string GetWinFormStateFileNameFull(string pstrProductFamily, string pstrProductYear, string pstrFormName)
        {
            string lstrFullFormNameStateFileName = string.Empty;

            try
            {
                //1) Define the xml file to store this information
                string lstrFormStateFileName = pstrProductFamily + pstrFormName + "State.xml";

                //2) Build the String File NameFull
                lstrFullFormNameStateFileName = GetWinFormStateFolder(pstrProductYear) + @"\" + lstrFormStateFileName;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return lstrFullFormNameStateFileName;
        }

        public static string IncludeTrailingBackslashInPath(string pstrPath)
        {
            // The trimmed copy is used only for the test; the value returned is built from the
            // untrimmed argument. A null argument throws NullReferenceException, as this method
            // has no handler.
            string lstrPath = pstrPath.Trim();

            string lstrCharBackSlash = System.IO.Path.DirectorySeparatorChar.ToString();

            if (!lstrPath.EndsWith(lstrCharBackSlash))
            {
                return pstrPath + System.IO.Path.DirectorySeparatorChar.ToString();
            }
            else
            {
                return pstrPath;
            }
        }


        public static string GetILSValidFileNameFull()
        {
            string lstrValidationFileNameFull = string.Empty;
            try
            {
                string lstrValidationFileName = "CheckSum.sys";
                // GetILSValidFolder creates the folder as a side effect; if it returns an empty
                // string, the result is only a backslash plus the file name.
                lstrValidationFileNameFull = GetILSValidFolder() + @"\" + lstrValidationFileName;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return lstrValidationFileNameFull;
        }


        /// <summary>
        /// Returns the Validation Folder, creating it if necessary
        /// </summary>
        public static string GetILSValidFolder()
        {
            string lstrAppDataDir = string.Empty;
            try
            {
                // Built the same way as the other AppData folders, but with no product year in the
                // path, so the folder is shared by all years.
                string lstrToolkitValidationFolder = FileTools.GetAppDataDir() + @"\RealtimeInternational\Toolkit\ILS";
                lstrAppDataDir = FileTools.CheckDir(lstrToolkitValidationFolder);
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return lstrAppDataDir;
        }


        /// <summary>
        /// Returns pDir when it already exists or was created now; when creation throws, the error
        /// is logged and an empty string is returned.
        /// </summary>
        private static string CheckDir(string pDir)
        {
            string strDir = string.Empty;

            if (Directory.Exists(pDir))
            {
                strDir = pDir;
            }
            else
            {
                try
                {
                    Directory.CreateDirectory(pDir);
                    strDir = pDir;
                }
                catch (Exception ex)
                {
                    SimpleLog.Log(ex);
                }
            }
            return strDir;
        }

        #endregion

        #region FILES

        public static long GetFileSize(string pstrFileNameFull)
        {
            // -1 marks failure, such as a missing file or an invalid path, so a real empty file
            // (0) can be told apart from a failed lookup.
            long lintReturnSize = -1;
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(pstrFileNameFull);
                lintReturnSize = fi.Length;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return lintReturnSize;
        }

        /// <summary>
        /// Deletes any empty directories under the specified parent directory and all of its child
        /// directories.
        /// </summary>
        /// <param name="pstrParentFolder">The parent directory.</param>
        public static void DeleteEmptyFolders(string pstrParentFolder)
        {
            // Make sure we have a valid path
            if (String.IsNullOrEmpty(pstrParentFolder))
            {
                // Only null or empty input throws; every other failure below is swallowed.
                throw new ArgumentException("Starting directory is a null reference or an empty string", pstrParentFolder);
            }

            try
            {
                // Loop through all sub directories of the current directory, recursively deleting empty
                // directories before checking the current directory
                foreach (string d in Directory.EnumerateDirectories(pstrParentFolder))
                {
                    DeleteEmptyFolders(d);
                }

                // Check for empty directory
                var entries = Directory.EnumerateFileSystemEntries(pstrParentFolder);
                // Any file or remaining subfolder keeps the folder. A folder that is denied or has
                // already vanished is skipped quietly.
                if (!entries.Any())
                {
                    try
                    {
                        Directory.Delete(pstrParentFolder);
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                    catch (DirectoryNotFoundException)
                    {
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
        }



        public static bool IsFolder(string lstrPath)
        {
            return Directory.Exists(lstrPath);
        }

        /// <summary>
        /// Counts all files under the specified directory and all its child directories.
        /// </summary>
        /// <param name="path">The directory to scan for files.</param>
        /// <param name="searchPattern">Search pattern, including wildcards.  Example: "*.pas?".</param>
        /// <param name="searchOption">Determines whether to search the child directories.</param>
        /// <returns>The number of files that were found.</returns>
        public static int GetFileCount(string path, string searchPattern, SearchOption searchOption)
        {
            int fileCount = 0;
            // EnumerateFiles streams names, so the count is taken without building an array. A
            // missing directory or denied access throws to the caller.
            foreach (var file in Directory.EnumerateFiles(path, searchPattern, searchOption))
            {
                fileCount++;
            }
            return fileCount;
        }

        public static string RelativePath(string absolutePath, string relativeTo)
        {
            // Splits only on backslash, and segment comparison below uses ==, so it is
            // case-sensitive and forward-slash paths are treated as one segment.
            string[] absoluteDirectories = absolutePath.Split('\\');
            string[] relativeDirectories = relativeTo.Split('\\');

            //Get the shortest of the two paths
            int length = absoluteDirectories.Length < relativeDirectories.Length ? absoluteDirectories.Length : relativeDirectories.Length;

            //Use to determine where in the loop we exited
            int lastCommonRoot = -1;
            int index;

            //Find common root
            for (index = 0; index < length; index++)
            {
                if (absoluteDirectories[index] == relativeDirectories[index])
                {
                    lastCommonRoot = index;
                }
                else
                {
                    break;
                }
            }

            //If we didn't find a common prefix then throw
            if (lastCommonRoot == -1)
            {
                // Raised when even the first segment differs, for example paths on different
                // drives.
                throw new ArgumentException("Paths do not have a common base");
            }

            //Build up the relative path
            StringBuilder relativePath = new StringBuilder();

            //Add on the ..
            for (index = lastCommonRoot + 1; index < absoluteDirectories.Length; index++)
            {
                // Empty segments come from a trailing or doubled backslash, so a path like
                // "C:\a\b\" adds no extra "..\" for the empty last segment.
                if (absoluteDirectories[index].Length > 0)
                {
                    relativePath.Append(@"..\");
                }
            }

            //Add on the folders
            for (index = lastCommonRoot + 1; index < relativeDirectories.Length - 1; index++)
            {
                relativePath.Append(relativeDirectories[index] + @"\");
            }

            relativePath.Append(relativeDirectories[relativeDirectories.Length - 1]);

            return relativePath.ToString();
        }

        /// <summary>
        /// Writes every subfolder name below path to the console, indented two more spaces for each
        /// level down.
        /// </summary>
        private static void ShowAllFoldersUnder(string path, int indent)
        {
            try
            {
                // Uses file attributes to check for a Reparse Point.
                if ((File.GetAttributes(path) & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint)
                {
                    // Recursive seek for each directory.
                    foreach (string directory in Directory.GetDirectories(path))
                    {
                        Console.WriteLine("{0}{1}", new string(' ', indent), Path.GetFileName(directory));
                        ShowAllFoldersUnder(directory, indent + 2);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // No access rights, move on.
            }
        }


        /// <summary>
        /// Example input: 'C:\Users\Test\Documents\Revit_2024_HOT_STORAGE\Revit_Family\Revit_2024'
        /// Example output: 'C:\Users\Test\Documents\Revit_2024_HOT_STORAGE\Revit_Family'
        /// </summary>
        public static string RemoveLastFolder(string pstrPath)
        {
            string strCopy = string.Empty;

            try
            {
                // Parent is null for a drive root, so "C:\" raises NullReferenceException here; it
                // is logged and an empty string is returned.
                strCopy = new DirectoryInfo(pstrPath).Parent.FullName;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return strCopy;
        }



        /// <summary>
        /// DO NOT USE !!!
        /// </summary>
        public static string ReplaceLastFolder(string pstrPath, string pstrLastFolderNew)
        {
            string strCopy = string.Empty;

            try
            {
                // CreateSubdirectory creates the sibling folder on disk rather than only building
                // a path string; if it already exists, its path is returned unchanged.
                strCopy = new DirectoryInfo(pstrPath).Parent.CreateSubdirectory(pstrLastFolderNew).FullName;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return strCopy;
        }

        public static bool CreateFolderFull(string pstrPathFull)
        {
            // Returns true only when this call created the folder; an existing folder gives false.
            // Errors from Create are not caught and reach the caller.
            bool blnCopy = false;
            DirectoryInfo dirInfo = new DirectoryInfo(pstrPathFull);

            if (!dirInfo.Exists)
            {
                dirInfo.Create();
                blnCopy = true;
            }

            return blnCopy;
        }


        /// <summary>
        /// Gets the directory part of a full file name
        /// </summary>
        public static string GetDirectoryName(string pstrFileNameFull)
        {
            try
            {
                // Cuts at the last backslash: "C:\a\b.txt" gives "C:\a" and "C:\b.txt" gives "C:".
                // With no backslash, LastIndexOf is -1, Substring throws, and an empty string is
                // returned; null input ends the same way.
                return pstrFileNameFull.Substring(0, pstrFileNameFull.LastIndexOf('\\'));
            }
            catch
            {
                return string.Empty;
            }
        }


        public static bool UserHasDirectoryAccessRights(string pstrDirPath, FileSystemRights accessRights)
        {
            var isInRoleWithAccess = false;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(pstrDirPath);
                var acl = dir.GetAccessControl();
                // Explicit and inherited rules are both read, with identities resolved to account
                // names so they can be passed to IsInRole.
                var accessRules = acl.GetAccessRules(true, true, typeof(NTAccount));

                var currentUser = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                foreach (AuthorizationRule rule in accessRules)
                {
                    if (!(rule is FileSystemAccessRule fsAccessRule))
                        continue;

                    // A rule is considered when it shares at least one rights bit with
                    // accessRights, not only when it holds all of them.
                    if ((fsAccessRule.FileSystemRights & accessRights) > 0)
                    {
                        var ntAccount = rule.IdentityReference as NTAccount;
                        if (ntAccount == null)
                        {
                            continue;
                        }

                        if (!currentUser.IsInRole(ntAccount.Value))
                        {
                            continue;
                        }

                        // A matching Deny returns false at once, even when an Allow for the same
                        // user was seen earlier in the list.
                        if (fsAccessRule.AccessControlType == AccessControlType.Deny)
                        {
                            return false;
                        }

                        isInRoleWithAccess = true;
                    }
                }

                // When the ACL grants access, an actual write probe must also succeed before true
                // is returned.
                if (isInRoleWithAccess)
                {
                    if (!IsDirectoryWritable(pstrDirPath))
                    {
                        return false;
                    }
                }
            }
            catch
            {
                // Any failure, such as a missing folder or an ACL that cannot be read, is reported
                // as no access.
                return false;
            }

            return isInRoleWithAccess;
        }

        public static bool IsDirectoryWritable(string pstrDirPath, bool pblnThrowIfFails = false)
        {
            try
            {
                // The probe creates a randomly named file with a one-byte buffer and
                // DeleteOnClose, so it is removed when the using block disposes it; success means
                // the folder accepted a new file.
                using (var tf = File.Create(Path.Combine(pstrDirPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }
                    
                return true;
            }
            catch
            {
                if (pblnThrowIfFails)
                {
                    // With pblnThrowIfFails set, the original exception is rethrown instead of
                    // returning false.
                    throw;
                }

                return false;
            }
        }

        /// <param name="pstrPath">
        /// "C:\ProgramData\Autodesk\Revit\Addins\2022\Config"
        /// </param>
        /// <param name="pstrPattern">"*.ini"</param>
        /// <param name="pblnSubFolders">TRUE</param>
        public static string[] ListAllFiles(string pstrPath, string pstrPattern, bool pblnSubFolders)
        {
            string[] lstrFileList = null;

            // Only the search depth differs between the two calls. There is no handler, so a
            // missing folder throws to the caller.
            if (pblnSubFolders)
            {
                lstrFileList = Directory.GetFiles(pstrPath, pstrPattern, System.IO.SearchOption.AllDirectories);
            }
            else
            {
                lstrFileList = Directory.GetFiles(pstrPath, pstrPattern, System.IO.SearchOption.TopDirectoryOnly);
            }

            return lstrFileList;
        }


        public static void WriteTextFile(string pstrFileNameFull, bool blnAppend, string pstrText)
        {
            // Append mode writes the text followed by a newline, while overwrite mode writes it
            // as-is: two appends of "a" and "b" give "a", newline, "b", newline, but an overwrite
            // with "a" leaves just "a".
            if (blnAppend)
            {
                using (StreamWriter outputfile = new StreamWriter(pstrFileNameFull, true))
                {
                    outputfile.WriteLine(pstrText);
                }
            }
            else
            {
                System.IO.File.WriteAllText(pstrFileNameFull, pstrText);
            }
        }

        public static void WriteTextFile(string pstrFileNameFull, bool blnAppend, string[] pstrText)
        {
            // Both branches end every element with a newline, so appending and overwriting give
            // the same layout for the same lines.
            if (blnAppend)
            {
                using (StreamWriter outputfile = new StreamWriter(pstrFileNameFull, true))
                {
                    for (int i = 0; i < pstrText.Length; i++)
                    {
                        outputfile.WriteLine(pstrText[i]);
                    }
                }
            }
            else
            {
                System.IO.File.WriteAllLines(pstrFileNameFull, pstrText);
            }
        }

        public static void WriteTextFile(string pstrFileNameFull, bool blnAppend, List<string> pstrText)
        {
            // Same behaviour as the array overload: one line per element in both modes.
            if (blnAppend)
            {
                using (StreamWriter outputfile = new StreamWriter(pstrFileNameFull, true))
                {
                    for (int i = 0; i < pstrText.Count; i++)
                    {
                        outputfile.WriteLine(pstrText[i]);
                    }
                }
            }
            else
            {
                System.IO.File.WriteAllLines(pstrFileNameFull, pstrText);
            }
        }

        public static void EditLineTextFile(string pstrNewText, string pstrFileNameFull, int pintLineNumber)
        {
            // The whole file is read and rewritten. pintLineNumber is zero-based, and an index
            // outside the file throws before anything is written, leaving the file unchanged.
            var lines = File.ReadAllLines(pstrFileNameFull);
            lines[pintLineNumber] = pstrNewText;
            File.WriteAllLines(pstrFileNameFull, lines);
        }


        public static List<string[]> ReadCSVFile(string pstrFileNameFull)
        {
            var rows = new List<string[]>();

            try
            {
                using (var reader = new StreamReader(pstrFileNameFull))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // A plain split on commas with no quote handling: the line a,"b,c" yields
                        // three items, and the quote characters stay in them.
                        var items = line.Split(',');
                        rows.Add(items);
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors are shown to the user, and the rows read before the failure are
                // still returned.
                MessageBox.Show(ex.Message);
            }

            return rows;
        }



        /// <summary>
        /// Checks run in order: empty name, existence, Modify rights on the folder, then lock or
        /// read-only state; the first failing check supplies pstrMsg. On a true return pFs is an
        /// open read stream that the caller must dispose.
        /// </summary>
        public static bool IsFileValid(string pstrFileName, bool pblnIgnoreIfInUse, out FileStream pFs, out string pstrMsg)
        {
            FileStream lFs = null;
            bool lblnContinue = false;
            bool lblnFail = false;
            pstrMsg = String.Empty;

            // Only an empty string is caught here; whitespace names go on to the existence check.
            if (pstrFileName == string.Empty)
            {
                pstrMsg = "File name is empty: ";
            }
            else if (!System.IO.File.Exists(pstrFileName))
            {
                pstrMsg = "File does not exist: " + Environment.NewLine + pstrFileName;
            }
            else if (!FileTools.UserHasDirectoryAccessRights(Path.GetDirectoryName(pstrFileName), FileSystemRights.Modify))
            {
                pstrMsg = "You do not have Read-Write access to this file/folder: " + Environment.NewLine + pstrFileName;
            }
            else
            {
                string lstrExceptionMessage = string.Empty;
                if (FileTools.IsFileOpenOrReadOnly(pstrFileName, out lstrExceptionMessage))
                {
                    // With pblnIgnoreIfInUse set, a locked or read-only file prompts the user with
                    // Yes/No instead of failing with a message; answering No returns false with an
                    // empty pstrMsg.
                    if (pblnIgnoreIfInUse)
                    {
                        if (MessageBox.Show("Error: " + lstrExceptionMessage + Environment.NewLine + "File is unavailable: " + Environment.NewLine + pstrFileName + Environment.NewLine + "Do you wish to proceed?", "Error", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            lblnContinue = true;
                        }
                    }
                    else
                    {
                        pstrMsg = "Error: " + lstrExceptionMessage + Environment.NewLine + "File is unavailable: " + Environment.NewLine + pstrFileName + Environment.NewLine + "Close file and try again";
                    }
                }
                else
                {
                    lblnContinue = true;
                }
            }

            if (lblnContinue)
            {
                lblnFail = true;
                // FileShare.ReadWrite lets other handles keep reading and writing the file while
                // this stream is open.
                lFs = new System.IO.FileStream(pstrFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
            }

            pFs = lFs;
            // True exactly when a stream was opened; pFs is null whenever false is returned.
            return lblnFail;
        }



        /// <param name="pstrFileName">Specify the file name full</param>
        /// <param name="pblnIgnoreIfInUse">Set FALSE to give a failure message</param>
        public static bool IsFileAvailable(string pstrFileName, bool pblnIgnoreIfInUse, out string pstrMsg)
        {
            pstrMsg = String.Empty;

            // Unlike IsFileValid, null and whitespace-only names are treated as empty too.
            if (string.IsNullOrWhiteSpace(pstrFileName))
            {
                pstrMsg = "File name is empty: ";
                return false;
            }
            
            if (!System.IO.File.Exists(pstrFileName))
            {
                pstrMsg = "File does not exist: " + Environment.NewLine + pstrFileName;
                return false;
            }

            // Passing true skips the lock and read-only check entirely, with no prompt, so only
            // existence and folder rights are tested.
            if (!pblnIgnoreIfInUse)
            {
                string lstrExceptionMessage = string.Empty;

                if (FileTools.IsFileOpenOrReadOnly(pstrFileName, out lstrExceptionMessage))
                {
                    pstrMsg = "Error: " + lstrExceptionMessage + Environment.NewLine + "File is unavailable: " + Environment.NewLine + pstrFileName + Environment.NewLine + "Close file and try again";
                    return false;
                }
            }

            // Rights are checked after the lock test, so a file that is both locked and on a
            // protected folder reports only the lock.
            if (!FileTools.UserHasDirectoryAccessRights(Path.GetDirectoryName(pstrFileName), FileSystemRights.Modify))
            {
                pstrMsg = "You do not have Read-Write access to this file/folder: " + Environment.NewLine + pstrFileName;
                return false;
            }



            return true;
        }


        public static bool IsFileReadOnly(string pstrFileName)
        {
            bool lblnReadOnly = false;
            try
            {
                FileInfo fi = new FileInfo(pstrFileName);
                // Only IOException is caught; other errors, such as an invalid path argument,
                // reach the caller.
                lblnReadOnly = fi.IsReadOnly;

            }
            catch (System.IO.IOException)
            {
            }

            return lblnReadOnly;
        }


        public static bool IsFileInUse(string pstrFileName)
        {
            FileInfo fileInfo = new FileInfo(pstrFileName);
            FileStream stream = null;
            try
            {
                // An exclusive open (FileShare.None) fails with IOException whenever another
                // handle has the file open. Opening a read-only file for writing raises
                // UnauthorizedAccessException instead, which is not caught here; that is why
                // IsFileOpenOrReadOnly tests read-only first.
                stream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (System.IO.IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return false;
        }

        public static bool IsFileOpenOrReadOnly(string pstrFileName, out string pstrWhy)
        {
            bool lblnLocked = false;
            // pstrWhy holds one of four codes: FileNotOpenOrReadOnly, FileInUse, FileReadOnly or
            // FileSomeError. The callers above put it into their user messages.
            pstrWhy = "FileNotOpenOrReadOnly";
            try
            {
                if (IsFileReadOnly(pstrFileName) == false)
                {
                    if (IsFileInUse(pstrFileName))
                    {
                        lblnLocked = true;
                        pstrWhy = "FileInUse";
                    }
                }
                else
                {
                    lblnLocked = true;
                    pstrWhy = "FileReadOnly";
                }
            }
            catch (System.IO.IOException)
            {
                lblnLocked = true;
                pstrWhy = "FileSomeError";
            }
            return lblnLocked;
        }


        public static bool IsFileOpenOrReadOnly(string pstrFileName)
        {
            try
            {
                if ((File.GetAttributes(pstrFileName) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly)
                {
                    // FileMode.OpenOrCreate creates an empty file when none exists, so checking a
                    // missing path leaves a new file behind and reports it as not locked.
                    using (FileStream stream = new FileStream(pstrFileName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.None))
                    {
                        try
                        {
                            // Reading one byte confirms that the exclusive handle is usable; an
                            // open refused by another handle throws in the constructor and is
                            // caught by the outer handler, which returns true.
                            stream.ReadByte();
                            return false;
                        }
                        catch (System.IO.IOException)
                        {
                            return true;
                        }
                        finally
                        {
                            stream.Close();
                            stream.Dispose();
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (System.IO.IOException)
            {
                return true;
            }
        }



        private static void ParsePath(string path)
        {
            // Pre-order walk: the current folder's subfolders, then its files, are appended before
            // recursing. For root R with g.txt and subfolder S holding f.txt, AllFiles gains R\S,
            // R\g.txt, R\S\f.txt.
            var subDir = Directory.GetDirectories(path);
            AllFiles.AddRange(subDir);
            AllFiles.AddRange(Directory.GetFiles(path));
            foreach (var dir in subDir)
            {
                ParsePath(dir);
            }
        }

        public static void ListFiles(string directoryPath)
        {
            // Walks subfolders depth-first; a missing folder returns without doing anything.
            DirectoryInfo d = new DirectoryInfo(directoryPath);
            if (d.Exists)
            {
                FileInfo[] Files = d.GetFiles();
                DirectoryInfo[] DirectoriesInBaseDirectory = d.GetDirectories();
                foreach (DirectoryInfo Dir in DirectoriesInBaseDirectory)
                {
                    ListFiles(Dir.FullName);
                }

                foreach (FileInfo file in Files)
                {
                }
            }
        }

        public static string GetMyHomeDir()
        {
            // Read straight from the environment, so the result is null when USERPROFILE is not
            // set.
            return Environment.GetEnvironmentVariable("USERPROFILE");
        }

        public static string GetMyDocumentsDir()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        public static string GetMyDesktopDir()
        { 
            return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }

        public static string GetEnvTempDir()
        {
            // Returns the TEMP variable exactly as set, or null, whereas GetTempDir's
            // Path.GetTempPath result ends with a directory separator.
            return Environment.GetEnvironmentVariable("TEMP");
        }

        public static string GetTempDir()
        {
            return Path.GetTempPath();
        }

        public static string GetAppDataDir()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        public static string GetAppDataLocalDir()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }



        /// <summary>
        /// Every test is a case-insensitive substring match, not a prefix match, applied in the
        /// order home, documents, desktop, then TEMP; the first hit returns true.
        /// </summary>
        public static bool IsFolderPersonal(string pstrFolderName, bool pblnMineOnly)
        {
            bool blnReturn = false;

            // Any path under C:\Users counts as personal only when other users' folders are
            // accepted; with pblnMineOnly set, such paths go on to the checks against the current
            // user's folders below.
            if (!pblnMineOnly && pstrFolderName.Contains(@"C:\Users", StringComparison.OrdinalIgnoreCase))
            {
                blnReturn = true;
            }
            else if (pstrFolderName.Contains(FileTools.GetMyHomeDir(), StringComparison.OrdinalIgnoreCase))
            {
                blnReturn = true;
            }
            else if (pstrFolderName.Contains(FileTools.GetMyDocumentsDir(), StringComparison.OrdinalIgnoreCase))
            {
                blnReturn = true;
            }
            else if (pstrFolderName.Contains(FileTools.GetMyDesktopDir(), StringComparison.OrdinalIgnoreCase))
            {
                blnReturn = true;
            }
            else if (pstrFolderName.Contains(FileTools.GetEnvTempDir(), StringComparison.OrdinalIgnoreCase))
            {
                blnReturn = true;
            }

            return blnReturn;
        }

        public static bool WriteAccess(string pstrFileName)
        {
            // retrieve a collection of FileSystemAccessRules
            var rules = System.IO.Directory
                .GetAccessControl(pstrFileName)
                .GetAccessRules(true, true, typeof(SecurityIdentifier))
                .OfType<FileSystemAccessRule>();

            // get the groups of the current windows user
            var groups = WindowsIdentity.GetCurrent().Groups;
            var sidCurrentUser = WindowsIdentity.GetCurrent().User.Value;


            // first check deny rules
            bool lblnDenied = rules.Any(r =>
                (groups.Contains(r.IdentityReference) ||
                 (r.IdentityReference.Value == sidCurrentUser)) &&
                (r.AccessControlType == AccessControlType.Deny) &&
                ((r.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData)
                );

            // Deny wins regardless of where it sits in the list; only after no Deny applies is an
            // Allow looked for.
            if (lblnDenied)
            {
                // write access is denied
                return false;
            }


            // check allow rules
            bool lblnAllowed = rules.Any(r =>
                (groups.Contains(r.IdentityReference) ||
                 (r.IdentityReference.Value == sidCurrentUser)) &&
                (r.AccessControlType == AccessControlType.Allow) &&
                ((r.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData)
                );

            // False also when no rule grants WriteData at all. A rule granting Modify counts,
            // because Modify includes WriteData.
            return lblnAllowed;
        }


        public static DateTime GetFileDateTimeUTC(string pstrFileNameFull, bool pblnDateOnly, out string pstrDateToString)
        {
            // The UTC last-write time is returned, and the out string is that same UTC value
            // formatted either as a date only or as a date with time.
            DateTime ldtReturn = System.IO.File.GetLastWriteTimeUtc(pstrFileNameFull);
            if (pblnDateOnly)
            {
                pstrDateToString = ldtReturn.ToString("yyyy-MM-dd");
            }
            else
            {
                pstrDateToString = ldtReturn.ToString("yyyy-MM-dd hh:mm:ss");
            }

            return ldtReturn;
        }

        private static string GetBackupFileName(string pstrFileNameFull)
        {
            string lstrReturn = string.Empty;
            string lstrExtension = string.Empty;
            string lstrCopyName = string.Empty;
            try
            {
                // Only the bare name is built, without folder or original extension:
                // "C:\x\Plan.txt" becomes "Plan_" followed by the local-time stamp and ".Bak".
                lstrCopyName = Path.GetFileNameWithoutExtension(pstrFileNameFull) +
                                    "_" +
                                    System.DateTime.Now.ToString("yyyyMMddHHmmss") +
                                    ".Bak";                   

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + System.Environment.NewLine + ex.Source + System.Environment.NewLine + ex.StackTrace);
            }
            finally
            {
                // Assigned in finally, so a failure still returns the empty default after the
                // message box is shown.
                lstrReturn = lstrCopyName;
            }

            return lstrReturn;
        }


        public static void MakeBackup(string pstrFileNameFull, int pintMaxBackups)
        {
            if (File.Exists(pstrFileNameFull))
            {
                int lintNumBackup = 1;
                // Every file in the same folder whose name is the full file name plus a dot and
                // anything after it counts as a backup. The filter keeps the original itself out
                // of the list, and ordinal ordering puts the highest date and counter last.
                var myBackups = Directory.GetFiles(Path.GetDirectoryName(pstrFileNameFull), Path.GetFileName(pstrFileNameFull) + ".*").ToList()
                    .Where(d => !d.Equals(pstrFileNameFull)).OrderBy(d => d);//this prevents from possible new file being used as backup
                var lastBackup = myBackups.LastOrDefault();
                if (lastBackup != null)
                {
                    // The counter continues from the value GetLast(2) takes from the newest
                    // backup's extension. When that fails to parse, TryParse sets lintNumBackup to
                    // 0, and with no backups at all it stays 1, giving suffix 01.
                    if (int.TryParse(Path.GetExtension(lastBackup).GetLast(2), out lintNumBackup))
                    {
                        lintNumBackup++;
                    }
                    // Deletes the oldest so that the new copy brings the total back to the limit:
                    // with max 5 and 5 backups present, one is deleted, 4 remain, and the copy
                    // makes 5.
                    if (myBackups.Count() >= pintMaxBackups)
                    {
                        foreach (var backupToDelete in myBackups.Take(myBackups.Count() - pintMaxBackups + 1))
                        {
                            File.Delete(backupToDelete);
                        }
                    }
                }
                // The backup name appends the local date and a two-digit counter to the full
                // original name, for example "a.txt." + date + "03". The copy overwrites, so a
                // same-day name collision replaces the earlier backup.
                string strBackupName = $"{pstrFileNameFull}.{DateTime.Now:yyyyMMdd}{lintNumBackup:00}";
                File.Copy(pstrFileNameFull, strBackupName, true);
            }
        }


        public static string GetFileRename(string pstrFileNameFull, string pstrPrefix, string pstrSuffix, bool pblnAppendDate, string pstrDateSeparator, string pstrExtension)
        {
            string lstrNeedsCopyName = string.Empty;
            string lstrExtension = string.Empty;
            string lstrCopyName = string.Empty;

            try
            {
                // Whitespace-only arguments become empty strings. A null argument makes Trim
                // throw, and the handler below shows the error and returns an empty name.
                if (string.IsNullOrWhiteSpace(pstrPrefix.Trim()))
                {
                    pstrPrefix = string.Empty;
                }

                if (string.IsNullOrWhiteSpace(pstrSuffix.Trim()))
                {
                    pstrSuffix = string.Empty;
                }

                if (string.IsNullOrWhiteSpace(pstrExtension.Trim()))
                {
                    pstrExtension = string.Empty;
                }

                if (string.IsNullOrWhiteSpace(pstrDateSeparator.Trim()))
                {
                    pstrDateSeparator = string.Empty;
                }

                lstrNeedsCopyName = Path.GetFileNameWithoutExtension(pstrFileNameFull);
                lstrExtension = Path.GetExtension(pstrFileNameFull);

                // Trace: "C:\d\Plan.txt" with prefix "Old_", suffix "_v2", date on and separator
                // "-" gives "Old_Plan_v2-" plus yyyyMMddHHmmss plus ".txt"; with extension "csv"
                // it ends ".csv" instead.
                lstrCopyName = pstrPrefix +
                                    lstrNeedsCopyName +
                                    pstrSuffix;

                if (pblnAppendDate)
                {
                    lstrCopyName = lstrCopyName +
                                    pstrDateSeparator + 
                                    System.DateTime.Now.ToString("yyyyMMddHHmmss");
                }

                if (string.IsNullOrWhiteSpace(pstrExtension))
                {
                    //If no extension OVERRIDE PROVIDED, the original extension already holds its period
                    lstrCopyName = lstrCopyName +
                                    lstrExtension;
                }
                else
                {
                    //If extension OVERRIDE PROVIDED
                    lstrCopyName = lstrCopyName +
                                    "." +
                                    pstrExtension;
                }
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + System.Environment.NewLine + ex.Source + System.Environment.NewLine + ex.StackTrace);
            }

            return lstrCopyName;
        }

        /// <param name="pstrExtension">Do not include period</param>
        public static bool RenameFile(string pstrFileNameFull, string pstrPrefix, string pstrSuffix, bool pblnAppendDate, string pstrDateSeparator, string pstrExtension, bool pblnOverwrite)
        {
            bool lblnSuccess = false;
            string lstrExtension = string.Empty;
            string lstrCopyName = string.Empty;

            try
            {
                // The new name is placed beside the original, in the original file's folder.
                lstrCopyName = Path.Combine(Path.GetDirectoryName(pstrFileNameFull), GetFileRename(pstrFileNameFull, pstrPrefix, pstrSuffix, pblnAppendDate, pstrDateSeparator, pstrExtension));

                if (System.IO.File.Exists(pstrFileNameFull))
                {
                    // An existing target blocks the move unless pblnOverwrite is set, in which
                    // case the target is deleted first; without overwrite the method returns
                    // false.
                    if (System.IO.File.Exists(lstrCopyName))
                    {
                        if (pblnOverwrite)
                        {
                            System.IO.File.Delete(lstrCopyName);
                        }
                        else
                        {
                            string lstrMessage = "File already exists by new name: " + lstrCopyName + System.Environment.NewLine + "And overwrite is turned off";
                            return lblnSuccess;
                        }
                    }


                    // A move, so the original name no longer exists afterwards; true is returned
                    // only once the move completes.
                    System.IO.File.Move(pstrFileNameFull, lstrCopyName);
                    lblnSuccess = true;

                }
                else
                {
                    string lstrMessage = "Original file does not exist: " + pstrFileNameFull + System.Environment.NewLine + "Unable to copy";
                }

            }
            catch (System.Exception ex)
            {
                // Any failure is shown in a message box, and false is returned.
                System.Windows.Forms.MessageBox.Show(ex.Message + System.Environment.NewLine + ex.Source + System.Environment.NewLine + ex.StackTrace);
            }

            return lblnSuccess;
        }


        public static bool RemoveDuplicateLines(string pstrFileNameFull, out string pstrMsg)
        {
            string lstrMsg = string.Empty;
            bool lblnSuccess = true;
            int lintTotalLinesOriginalCount = 0;
            int lintTotalLinesNewCount = 0;

            // Passing true skips the lock check, so only existence and folder rights must pass. A
            // backup is taken, keeping up to five, before the file is rewritten.
            if (FileTools.IsFileAvailable(pstrFileNameFull, true, out lstrMsg))
            {
                FileTools.MakeBackup(pstrFileNameFull, 5);
                string[] allLines = System.IO.File.ReadAllLines(pstrFileNameFull, Encoding.Default);
                // Distinct keeps the first occurrence of each exact, case-sensitive line in
                // original order: a, b, a, c, b becomes a, b, c, and the message reports BEFORE 5,
                // AFTER 3, removed 2.
                string[] revitFileListAlphaNumNoDupes = allLines.Distinct().ToArray();

                // Reads and writes with the same Encoding.Default so characters keep their bytes
                // through the round trip.
                System.IO.File.WriteAllLines(pstrFileNameFull, revitFileListAlphaNumNoDupes, Encoding.Default);

                lintTotalLinesOriginalCount = allLines.Count();
                lintTotalLinesNewCount = revitFileListAlphaNumNoDupes.Count();

                lblnSuccess = true;
            }
            else
            {
                lblnSuccess = false;
            }


            // IsFileAvailable leaves lstrMsg empty when it succeeds, so a non-empty value means
            // the availability check failed and its reason is passed on instead of the counts.
            if (lstrMsg != string.Empty)
            {
                pstrMsg = lstrMsg;
            }
            else
            {
                pstrMsg = "Total lines BEFORE: [" + lintTotalLinesOriginalCount.ToString() + "]" + System.Environment.NewLine +
                    "Total lines AFTER: [" + lintTotalLinesNewCount.ToString() + "]" + System.Environment.NewLine + System.Environment.NewLine +
                    "Removed duplicate entries: [" + (lintTotalLinesOriginalCount - lintTotalLinesNewCount).ToString() + "]";
            }


            return lblnSuccess;
        }


        public static bool AlreadyExists(DirectoryInfo target, FileInfo file)
        {
            // Looks only at the top level of target and compares names with case-sensitive Equals,
            // so "A.txt" and "a.txt" do not match; file need not exist on disk.
            FileInfo[] files = target.GetFiles();

            foreach (FileInfo fileToCheck in files)
            {
                if (fileToCheck.Name.Equals(file.Name))
                    return true;
            }

            return false;
        }


        public static string GetFirstLine(string pstrFileNameFull)
        {
            string lstrLineOne = string.Empty;
            try
            {
                using (StreamReader reader = new StreamReader(pstrFileNameFull))
                {
                    // ReadLine gives null for an empty file, so the result is null there and an
                    // empty string only when reading throws.
                    lstrLineOne = reader.ReadLine();
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }
            return lstrLineOne;
        }


        /// <summary>
        /// Check files to ignore
        /// </summary>
        public static bool IsBackupRevitFile(FileInfo rootFile)
        {
            bool blnStatus = false;
            // Looks at the last nine characters of the name: a period followed by four digits, for
            // example "House.0003.rvt" ending in ".0003.rvt". The last four characters are not
            // checked, and names of nine characters or fewer are never matched.
            if (rootFile.Name.Length > 9)
            {
                string lstrEnd = rootFile.Name.Substring(rootFile.Name.Length - 9);

                if (lstrEnd[0].ToString().Equals("."))
                {
                    if (StringTools.IsNumeric(lstrEnd[1].ToString(), System.Globalization.NumberStyles.Integer))
                    {
                        if (StringTools.IsNumeric(lstrEnd[2].ToString(), System.Globalization.NumberStyles.Integer))
                        {
                            if (StringTools.IsNumeric(lstrEnd[3].ToString(), System.Globalization.NumberStyles.Integer))
                            {
                                if (StringTools.IsNumeric(lstrEnd[4].ToString(), System.Globalization.NumberStyles.Integer))
                                {
                                    blnStatus = true;
                                }
                            }
                        }
                    }
                }
            }

            return blnStatus;
        }

        #endregion

    }
}
