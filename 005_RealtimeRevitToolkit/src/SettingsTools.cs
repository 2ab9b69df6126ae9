/*
 * Moves each toolkit command's options between three places: the user-scoped application settings
 * in Properties.Settings.Default, the caller's variables, and the option objects under
 * PropertySets that the commands read. Each command group has three methods. SettingsGet… copies
 * stored values into the caller's ref variables. SettingsSave… writes the caller's values back and
 * persists them with Save. PropertiesSet… copies the same values into that group's option object.
 * The Layer and MDI groups share one set of XLS settings keys. Five PropertiesSet methods write
 * the single MDIImportOptionsProps.DisplayDebugMessages flag, so the last of them to run decides
 * its value.
 */
using System.Windows;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using DB = Autodesk.Revit.DB;
using DBA = Autodesk.Revit.ApplicationServices;
using DBE = Autodesk.Revit.DB.ExtensibleStorage;
using UI = Autodesk.Revit.UI;


namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Has only static methods and no fields. All state lives in Properties.Settings.Default and
    /// the PropertySets option objects, so no instance is needed to use it.
    /// </summary>
    public class SettingsTools
    {
        /// <summary>
        /// Overwrites all four ref arguments with the stored cleanup options, and whatever the
        /// caller passed in is discarded. Until a value has been saved, it comes back as the
        /// settings file's default. Nothing is validated, so a zero or negative scale is returned
        /// exactly as stored.
        /// </summary>
        public static void SettingsGet(ref string pstrDWGFileName, ref int pintViewScale, ref string pstrViewNamePrefix, ref bool pblnMetricUnits)
        {
            pstrDWGFileName = Properties.Settings.Default.LastUsedDWGFileName;
            pintViewScale = Properties.Settings.Default.LastUsedViewScale;
            pstrViewNamePrefix = Properties.Settings.Default.LastUsedViewNamePrefix;
            pblnMetricUnits = Properties.Settings.Default.LastUsedMetricUnits;
        }

        /// <summary>
        /// The assignments only change the in-memory settings for this session. The Save call at
        /// the end is what makes the four cleanup options survive a restart.
        /// </summary>
        public static void SettingsSave(string pstrDWGFileName, int pintViewScale, string pstrViewNamePrefix, bool pblnMetricUnits)
        {
            Properties.Settings.Default.LastUsedDWGFileName = pstrDWGFileName;
            Properties.Settings.Default.LastUsedViewScale = pintViewScale;
            Properties.Settings.Default.LastUsedViewNamePrefix = pstrViewNamePrefix;
            Properties.Settings.Default.LastUsedMetricUnits = pblnMetricUnits;
            // Save writes every changed user setting, not just these four. Any pending change made
            // elsewhere to Settings.Default is persisted here too.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Publishes the cleanup options to CleanupOptionsProps without touching stored settings.
        /// Values set here are lost at restart unless SettingsSave is also called with them.
        /// </summary>
        public static void PropertiesSet(string pstrDWGFileName, int pintViewScale, string pstrViewNamePrefix, bool pblnMetricUnits)
        {
            PropertySets.CleanupOptionsProps.DWGFileName = pstrDWGFileName;
            PropertySets.CleanupOptionsProps.ViewScale = pintViewScale;
            PropertySets.CleanupOptionsProps.ViewNamePrefix = pstrViewNamePrefix;
            PropertySets.CleanupOptionsProps.MetricUnits = pblnMetricUnits;
        }

        /// <summary>
        /// Replaces the caller's value with the stored XML file name.
        /// </summary>
        public static void SettingsGetXML(ref string pstrXMLFileName)
        {
            pstrXMLFileName = Properties.Settings.Default.LastUsedXMLFileName;
        }

        /// <summary>
        /// Persists the XML file name at once. The Save call commits it together with any other
        /// unsaved setting changes.
        /// </summary>
        public static void SettingsSaveXML(string pstrXMLFileName)
        {
            Properties.Settings.Default.LastUsedXMLFileName = pstrXMLFileName;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The XML file name goes to SpaceFrameOptionsProps and is the only value this group
        /// handles.
        /// </summary>
        public static void PropertiesSetXML(string pstrXMLFileName)
        {
            PropertySets.SpaceFrameOptionsProps.XMLFileName = pstrXMLFileName;
        }

        /// <summary>
        /// Replaces the caller's value with the stored HTML file name.
        /// </summary>
        public static void SettingsGetHTML(ref string pstrHTMLFileName)
        {
            pstrHTMLFileName = Properties.Settings.Default.LastUsedHTMLFileName;
        }

        /// <summary>
        /// Persists only the HTML file name. The debug flag that PropertiesSetHTML takes is never
        /// stored by this or any other Save method in this class.
        /// </summary>
        public static void SettingsSaveHTML(string pstrHTMLFileName)
        {
            Properties.Settings.Default.LastUsedHTMLFileName = pstrHTMLFileName;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The HTML file name lands on WarningDataOptionsProps, but the debug flag lands on
        /// MDIImportOptionsProps, so the two values go to different option objects.
        /// </summary>
        public static void PropertiesSetHTML(string pstrHTMLFileName, bool pblnDisplayDebugMessages)
        {
            PropertySets.WarningDataOptionsProps.HTMLFileName = pstrHTMLFileName;
            // PropertiesSetKeynote, PropertiesSetLayer, PropertiesSetMDI and PropertiesSetRVT also
            // write this shared flag. Whichever of them ran last decides the value every reader
            // sees.
            PropertySets.MDIImportOptionsProps.DisplayDebugMessages = pblnDisplayDebugMessages;
        }

        /// <summary>
        /// Fills both ref arguments from the stored Word and keynote file names. The two names are
        /// read and saved as a pair.
        /// </summary>
        public static void SettingsGetKeynote(ref string pstrWordFileName, ref string pstrKeynoteFileName)
        {
            pstrWordFileName = Properties.Settings.Default.LastUsedWordFileName;
            pstrKeynoteFileName = Properties.Settings.Default.LastUsedKeynoteFileName;
        }

        /// <summary>
        /// Stores both file names and commits them with a single Save, so they are persisted
        /// together.
        /// </summary>
        public static void SettingsSaveKeynote(string pstrWordFileName, string pstrKeynoteFileName)
        {
            Properties.Settings.Default.LastUsedWordFileName = pstrWordFileName;
            Properties.Settings.Default.LastUsedKeynoteFileName = pstrKeynoteFileName;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Puts both file names on KeynoteOptionsProps and overwrites the shared debug flag on
        /// MDIImportOptionsProps.
        /// </summary>
        public static void PropertiesSetKeynote(string pstrWordFileName, string pstrKeynoteFileName, bool pblnDisplayDebugMessages)
        {
            PropertySets.KeynoteOptionsProps.WordFileName = pstrWordFileName;
            PropertySets.KeynoteOptionsProps.KeynoteFileName = pstrKeynoteFileName;
            PropertySets.MDIImportOptionsProps.DisplayDebugMessages = pblnDisplayDebugMessages;
        }

        /// <summary>
        /// Reads the same four LastUsedXLS… keys that SettingsGetMDI reads. The layer command
        /// therefore gets the file, worksheet and row range last saved by either the layer or the
        /// MDI command. Rows come back as stored; nothing checks that first is not greater than
        /// last.
        /// </summary>
        public static void SettingsGetLayer(ref string pstrLayerXLSFileName, ref string pstrLayerXLSWorkSheetName, ref int pintLayerXLSRowFirst, ref int pintLayerXLSRowLast)
        {
            pstrLayerXLSFileName = Properties.Settings.Default.LastUsedXLSFileName;
            pstrLayerXLSWorkSheetName = Properties.Settings.Default.LastUsedXLSWorkSheetName;
            pintLayerXLSRowFirst = Properties.Settings.Default.LastUsedXLSRowFirst;
            pintLayerXLSRowLast = Properties.Settings.Default.LastUsedXLSRowLast;
        }

        /// <summary>
        /// These keys are shared with SettingsSaveMDI, so saving here also replaces the MDI
        /// command's stored file, sheet and rows. MDI-only keys, such as the primary key column,
        /// keep their values.
        /// </summary>
        public static void SettingsSaveLayer(string pstrLayerXLSFileName, string pstrLayerXLSWorkSheetName, int pintLayerXLSRowFirst, int pintLayerXLSRowLast)
        {
            Properties.Settings.Default.LastUsedXLSFileName = pstrLayerXLSFileName;
            Properties.Settings.Default.LastUsedXLSWorkSheetName = pstrLayerXLSWorkSheetName;
            Properties.Settings.Default.LastUsedXLSRowFirst = pintLayerXLSRowFirst;
            Properties.Settings.Default.LastUsedXLSRowLast = pintLayerXLSRowLast;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Writes into MDIImportOptionsProps, the same object PropertiesSetMDI fills, so the layer
        /// and MDI commands share these runtime values too. Only the four XLS fields and the debug
        /// flag change; the other MDI fields keep whatever was set before.
        /// </summary>
        public static void PropertiesSetLayer(string pstrLayerXLSFileName, string pstrLayerXLSWorkSheetName, int pintLayerXLSRowFirst, int pintLayerXLSRowLast, bool pblnDisplayDebugMessages)
        {
            PropertySets.MDIImportOptionsProps.XLSFileName = pstrLayerXLSFileName;
            PropertySets.MDIImportOptionsProps.XLSWorkSheetName = pstrLayerXLSWorkSheetName;
            PropertySets.MDIImportOptionsProps.XLSRowFirst = pintLayerXLSRowFirst;
            PropertySets.MDIImportOptionsProps.XLSRowLast = pintLayerXLSRowLast;
            PropertySets.MDIImportOptionsProps.DisplayDebugMessages = pblnDisplayDebugMessages;
        }

        /// <summary>
        /// Reads nine stored MDI values: the four XLS keys shared with the layer group, the primary
        /// key column, and four MDI-only options. The assignment order differs from the parameter
        /// order, which is harmless because each ref argument is set exactly once.
        /// </summary>
        public static void SettingsGetMDI(ref string pstrXLSFileName, ref string pstrXLSWorkSheetName, ref int pintXLSRowFirst, ref int pintXLSRowLast, ref string pstrXLSColumnPriKey, ref bool pblnAddNewSheets, ref string pstrRVTTitleBlockName, ref int pintProjectOption, ref bool pblnLogResultsOnly)
        {
            pstrXLSFileName = Properties.Settings.Default.LastUsedXLSFileName;
            pstrXLSWorkSheetName = Properties.Settings.Default.LastUsedXLSWorkSheetName;
            pintXLSRowFirst = Properties.Settings.Default.LastUsedXLSRowFirst;
            pintXLSRowLast = Properties.Settings.Default.LastUsedXLSRowLast;
            pstrXLSColumnPriKey = Properties.Settings.Default.LastUsedXLSColumnPriKey;

            pstrRVTTitleBlockName = Properties.Settings.Default.LastUsedRVTTitleBlockName;
            pblnAddNewSheets = Properties.Settings.Default.LastUsedAddNewSheets;
            pblnLogResultsOnly = Properties.Settings.Default.LastUsedLogResultsOnly;
            pintProjectOption = Properties.Settings.Default.LastUsedProjectOption;
        }

        /// <summary>
        /// Writes all nine MDI values before a single Save. The first four keys overlap the layer
        /// group, so this also changes what SettingsGetLayer returns next.
        /// </summary>
        public static void SettingsSaveMDI(string pstrXLSFileName, string pstrXLSWorkSheetName, int pintXLSRowFirst, int pintXLSRowLast, string pstrXLSColumnPriKey, bool pblnAddNewSheets, string pstrRVTTitleBlockName, int pintProjectOption, bool pblnLogResultsOnly)
        {
            Properties.Settings.Default.LastUsedXLSFileName = pstrXLSFileName;
            Properties.Settings.Default.LastUsedXLSWorkSheetName = pstrXLSWorkSheetName;
            Properties.Settings.Default.LastUsedXLSRowFirst = pintXLSRowFirst;
            Properties.Settings.Default.LastUsedXLSRowLast = pintXLSRowLast;
            Properties.Settings.Default.LastUsedXLSColumnPriKey = pstrXLSColumnPriKey;

            Properties.Settings.Default.LastUsedRVTTitleBlockName = pstrRVTTitleBlockName;
            Properties.Settings.Default.LastUsedAddNewSheets = pblnAddNewSheets;
            Properties.Settings.Default.LastUsedLogResultsOnly = pblnLogResultsOnly;
            Properties.Settings.Default.LastUsedProjectOption = pintProjectOption;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Takes the nine stored MDI values plus the debug flag, which has no stored counterpart,
        /// and sets all ten on MDIImportOptionsProps.
        /// </summary>
        public static void PropertiesSetMDI(string pstrXLSFileName, string pstrXLSWorkSheetName, int pintXLSRowFirst, int pintXLSRowLast, string pstrXLSColumnPriKey, bool pblnAddNewSheets, string pstrRVTTitleBlockName, int pintProjectOption, bool pblnLogResultsOnly, bool pblnDisplayDebugMessages)
        {
            PropertySets.MDIImportOptionsProps.XLSFileName = pstrXLSFileName;
            PropertySets.MDIImportOptionsProps.XLSWorkSheetName = pstrXLSWorkSheetName;
            PropertySets.MDIImportOptionsProps.XLSRowFirst = pintXLSRowFirst;
            PropertySets.MDIImportOptionsProps.XLSRowLast = pintXLSRowLast;
            PropertySets.MDIImportOptionsProps.XLSColumnPriKey = pstrXLSColumnPriKey;

            PropertySets.MDIImportOptionsProps.RVTTitleBlockName = pstrRVTTitleBlockName;
            PropertySets.MDIImportOptionsProps.AddNewSheets = pblnAddNewSheets;
            PropertySets.MDIImportOptionsProps.LogResultsOnly = pblnLogResultsOnly;
            PropertySets.MDIImportOptionsProps.ProjectOption = pintProjectOption;
            PropertySets.MDIImportOptionsProps.DisplayDebugMessages = pblnDisplayDebugMessages;
        }

        /// <summary>
        /// Fills all ten family library ref arguments from settings. The parameter order is the
        /// same in this group's Get, Save and PropertiesSet methods. Many parameters share a type,
        /// so swapping two strings or two bools still compiles and silently puts values under the
        /// wrong keys.
        /// </summary>
        public static void SettingsGetFamilyLibrary(ref string pstrMode, ref string pstrFolderName, ref string pstrSubFolderName, ref string pstrSubFolderOption, ref bool pblnSameAsCurrent, ref bool pblnIncludeSubfolders, ref bool pblnOverwrite, ref string pstrNameFilter, ref bool pblnMatchCase, ref bool pblnLogResults)
        {
            pstrMode = Properties.Settings.Default.LastUsedFamilyLibraryMode;
            pstrFolderName = Properties.Settings.Default.LastUsedFamilyLibraryFolderName;
            pstrSubFolderName = Properties.Settings.Default.LastUsedFamilyLibrarySubFolderName;
            pstrSubFolderOption = Properties.Settings.Default.LastUsedFamilyLibrarySubFolderOption;
            pblnSameAsCurrent = Properties.Settings.Default.LastUsedFamilyLibrarySameAsCurrent;
            pblnIncludeSubfolders = Properties.Settings.Default.LastUsedFamilyLibraryIncludeSubfolders;
            pblnOverwrite = Properties.Settings.Default.LastUsedFamilyLibraryOverwrite;
            pstrNameFilter = Properties.Settings.Default.LastUsedFamilyLibraryNameFilter;
            pblnMatchCase = Properties.Settings.Default.LastUsedFamilyLibraryMatchCase;
            pblnLogResults = Properties.Settings.Default.LastUsedFamilyLibraryLogResults;
        }

        /// <summary>
        /// Stores the ten family library options and persists them with one Save.
        /// </summary>
        public static void SettingsSaveFamilyLibrary(string pstrMode, string pstrFolderName, string pstrSubFolderName, string pstrSubFolderOption, bool pblnSameAsCurrent, bool pblnIncludeSubfolders, bool pblnOverwrite, string pstrNameFilter, bool pblnMatchCase, bool pblnLogResults)
        {
            Properties.Settings.Default.LastUsedFamilyLibraryMode = pstrMode;
            Properties.Settings.Default.LastUsedFamilyLibraryFolderName = pstrFolderName;
            Properties.Settings.Default.LastUsedFamilyLibrarySubFolderName = pstrSubFolderName;
            Properties.Settings.Default.LastUsedFamilyLibrarySubFolderOption = pstrSubFolderOption;

            Properties.Settings.Default.LastUsedFamilyLibrarySameAsCurrent = pblnSameAsCurrent;
            Properties.Settings.Default.LastUsedFamilyLibraryIncludeSubfolders = pblnIncludeSubfolders;
            Properties.Settings.Default.LastUsedFamilyLibraryOverwrite = pblnOverwrite;
            Properties.Settings.Default.LastUsedFamilyLibraryNameFilter = pstrNameFilter;
            Properties.Settings.Default.LastUsedFamilyLibraryMatchCase = pblnMatchCase;
            Properties.Settings.Default.LastUsedFamilyLibraryLogResults = pblnLogResults;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Copies the ten options onto FamilyLibraryOptionsProps. Unlike the MDI-related setters,
        /// it takes no debug flag and leaves the shared one untouched.
        /// </summary>
        public static void PropertiesSetFamilyLibrary(string pstrMode, string pstrFolderName, string pstrSubFolderName, string pstrSubFolderOption, bool pblnSameAsCurrent, bool pblnIncludeSubfolders, bool pblnOverwrite, string pstrNameFilter, bool pblnMatchCase, bool pblnLogResults)
        {
            PropertySets.FamilyLibraryOptionsProps.FamilyLibraryMode = pstrMode;
            PropertySets.FamilyLibraryOptionsProps.FamilyLibraryFolderName = pstrFolderName;
            PropertySets.FamilyLibraryOptionsProps.FamilyLibrarySubFolderName = pstrSubFolderName;
            PropertySets.FamilyLibraryOptionsProps.FamilyLibrarySubFolderOption = pstrSubFolderOption;

            PropertySets.FamilyLibraryOptionsProps.FamilyLibrarySameAsCurrent = pblnSameAsCurrent;
            PropertySets.FamilyLibraryOptionsProps.FamilyLibraryIncludeSubfolders = pblnIncludeSubfolders;
            PropertySets.FamilyLibraryOptionsProps.FamilyLibraryOverwrite = pblnOverwrite;
            PropertySets.FamilyLibraryOptionsProps.FamilyLibraryNameFilter = pstrNameFilter;
            PropertySets.FamilyLibraryOptionsProps.FamilyLibraryMatchCase = pblnMatchCase;
            PropertySets.FamilyLibraryOptionsProps.FamilyLibraryLogResults = pblnLogResults;
        }

        /// <summary>
        /// Reads the twelve file upgrade options. The RVT, RFA, RTE and RFT file type flags are
        /// independent booleans, so any combination, including all false, is returned as stored.
        /// </summary>
        public static void SettingsGetFileUpgrade(
              ref string pstrFolderNameSource
            , ref string pstrFolderNameDestination
            , ref bool pblnLastUsedUpgradeFileTypeRVT
            , ref bool pblnLastUsedUpgradeFileTypeRFA
            , ref bool pblnLastUsedUpgradeFileTypeRTE
            , ref bool pblnLastUsedUpgradeFileTypeRFT
            , ref string pstrLastUsedUpgradeNameFilter
            , ref bool pblnLastUsedUpgradeMatchCase
            , ref bool pblnLastUsedUpgradeIncludeSubfolders
            , ref bool pblnLastUsedUpgradeOverwrite
            , ref bool pblnLastUsedUpgradeAppendYear
            , ref bool pblnLastUsedUpgradeLogResults
            )
        {
            pstrFolderNameSource = Properties.Settings.Default.LastUsedUpgradeFolderNameSource;
            pstrFolderNameDestination = Properties.Settings.Default.LastUsedUpgradeFolderNameDestination;
            pblnLastUsedUpgradeFileTypeRVT = Properties.Settings.Default.LastUsedUpgradeFileTypeRVT;
            pblnLastUsedUpgradeFileTypeRFA = Properties.Settings.Default.LastUsedUpgradeFileTypeRFA;
            pblnLastUsedUpgradeFileTypeRTE = Properties.Settings.Default.LastUsedUpgradeFileTypeRTE;
            pblnLastUsedUpgradeFileTypeRFT = Properties.Settings.Default.LastUsedUpgradeFileTypeRFT;
            pstrLastUsedUpgradeNameFilter = Properties.Settings.Default.LastUsedUpgradeNameFilter;
            pblnLastUsedUpgradeMatchCase = Properties.Settings.Default.LastUsedUpgradeMatchCase;
            pblnLastUsedUpgradeIncludeSubfolders = Properties.Settings.Default.LastUsedUpgradeIncludeSubfolders;
            pblnLastUsedUpgradeOverwrite = Properties.Settings.Default.LastUsedUpgradeOverwrite;
            pblnLastUsedUpgradeAppendYear = Properties.Settings.Default.LastUsedUpgradeAppendYear;
            pblnLastUsedUpgradeLogResults = Properties.Settings.Default.LastUsedUpgradeLogResults;
        }

        /// <summary>
        /// The parameters keep the LastUsed prefix of the settings keys. They map one to one, in
        /// the same order, to the arguments of SettingsGetFileUpgrade and PropertiesSetFileUpgrade.
        /// </summary>
        public static void SettingsSaveFileUpgrade(
              string pstrFolderNameSource
            , string pstrFolderNameDestination
            , bool pblnLastUsedUpgradeFileTypeRVT
            , bool pblnLastUsedUpgradeFileTypeRFA
            , bool pblnLastUsedUpgradeFileTypeRTE
            , bool pblnLastUsedUpgradeFileTypeRFT
            , string pstrLastUsedUpgradeNameFilter
            , bool pblnLastUsedUpgradeMatchCase
            , bool pblnLastUsedUpgradeIncludeSubfolders
            , bool pblnLastUsedUpgradeOverwrite
            , bool pblnLastUsedUpgradeAppendYear
            , bool pblnLastUsedUpgradeLogResults
            )
        {
            Properties.Settings.Default.LastUsedUpgradeFolderNameSource = pstrFolderNameSource;
            Properties.Settings.Default.LastUsedUpgradeFolderNameDestination = pstrFolderNameDestination;
            Properties.Settings.Default.LastUsedUpgradeFileTypeRVT = pblnLastUsedUpgradeFileTypeRVT;
            Properties.Settings.Default.LastUsedUpgradeFileTypeRFA = pblnLastUsedUpgradeFileTypeRFA;
            Properties.Settings.Default.LastUsedUpgradeFileTypeRTE = pblnLastUsedUpgradeFileTypeRTE;
            Properties.Settings.Default.LastUsedUpgradeFileTypeRFT = pblnLastUsedUpgradeFileTypeRFT;
            Properties.Settings.Default.LastUsedUpgradeNameFilter = pstrLastUsedUpgradeNameFilter;
            Properties.Settings.Default.LastUsedUpgradeMatchCase = pblnLastUsedUpgradeMatchCase;
            Properties.Settings.Default.LastUsedUpgradeIncludeSubfolders = pblnLastUsedUpgradeIncludeSubfolders;
            Properties.Settings.Default.LastUsedUpgradeOverwrite = pblnLastUsedUpgradeOverwrite;
            Properties.Settings.Default.LastUsedUpgradeAppendYear = pblnLastUsedUpgradeAppendYear;
            Properties.Settings.Default.LastUsedUpgradeLogResults = pblnLastUsedUpgradeLogResults;
            // A single Save after all twelve assignments persists the whole set together.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Publishes the twelve upgrade options to UpgradeFileOptionsProps only. Nothing is stored,
        /// and no debug flag is involved.
        /// </summary>
        public static void PropertiesSetFileUpgrade(
              string pstrFolderNameSource
            , string pstrFolderNameDestination
            , bool pblnFileTypeRVT
            , bool pblnFileTypeRFA
            , bool pblnFileTypeRTE
            , bool pblnFileTypeRFT
            , string pstrNameFilter
            , bool pblnMatchCase
            , bool pblnIncludeSubfolders
            , bool pblnOverwrite
            , bool pblnAppendYear
            , bool pblnLogResults
            )
        {
            PropertySets.UpgradeFileOptionsProps.UpgradeFolderNameSource = pstrFolderNameSource;
            PropertySets.UpgradeFileOptionsProps.UpgradeFolderNameDestination = pstrFolderNameDestination;
            PropertySets.UpgradeFileOptionsProps.UpgradeFileTypeRVT = pblnFileTypeRVT;
            PropertySets.UpgradeFileOptionsProps.UpgradeFileTypeRFA = pblnFileTypeRFA;
            PropertySets.UpgradeFileOptionsProps.UpgradeFileTypeRTE = pblnFileTypeRTE;
            PropertySets.UpgradeFileOptionsProps.UpgradeFileTypeRFT = pblnFileTypeRFT;
            PropertySets.UpgradeFileOptionsProps.UpgradeNameFilter = pstrNameFilter;
            PropertySets.UpgradeFileOptionsProps.UpgradeMatchCase = pblnMatchCase;
            PropertySets.UpgradeFileOptionsProps.UpgradeIncludeSubfolders = pblnIncludeSubfolders;
            PropertySets.UpgradeFileOptionsProps.UpgradeOverwrite = pblnOverwrite;
            PropertySets.UpgradeFileOptionsProps.UpgradeAppendYear = pblnAppendYear;
            PropertySets.UpgradeFileOptionsProps.UpgradeLogResults = pblnLogResults;
        }

        /// <summary>
        /// Replaces the caller's value with the stored RFN file name.
        /// </summary>
        public static void SettingsGetRFN(ref string pstrRFNFileName)
        {
            pstrRFNFileName = Properties.Settings.Default.LastUsedRFNFileName;
        }

        /// <summary>
        /// Persists the RFN file name with an immediate Save.
        /// </summary>
        public static void SettingsSaveRFN(string pstrRFNFileName)
        {
            Properties.Settings.Default.LastUsedRFNFileName = pstrRFNFileName;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The RFN file name is the only value this method places on FamilyRenameOptionsProps.
        /// </summary>
        public static void PropertiesSetRFN(string pstrRFNFileName)
        {
            PropertySets.FamilyRenameOptionsProps.RFNFileName = pstrRFNFileName;
        }

        /// <summary>
        /// Replaces the caller's value with the stored RVT file name.
        /// </summary>
        public static void SettingsGetRVT(ref string pstrRVTFileName)
        {
            pstrRVTFileName = Properties.Settings.Default.LastUsedRVTFileName;
        }

        /// <summary>
        /// Persists only the RVT file name. As with the HTML group, the debug flag passed to
        /// PropertiesSetRVT is not stored.
        /// </summary>
        public static void SettingsSaveRVT(string pstrRVTFileName)
        {
            Properties.Settings.Default.LastUsedRVTFileName = pstrRVTFileName;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Sets the RVT file name on LinkRePathOptionsProps and overwrites the shared debug flag on
        /// MDIImportOptionsProps.
        /// </summary>
        public static void PropertiesSetRVT(string pstrRVTFileName, bool pblnDisplayDebugMessages)
        {
            PropertySets.LinkRePathOptionsProps.RVTFileName = pstrRVTFileName;
            PropertySets.MDIImportOptionsProps.DisplayDebugMessages = pblnDisplayDebugMessages;
        }
    }
}
