namespace Realtime.Revit.Toolkit.PropertySets
{
    /// <summary>
    /// In-memory option sets handed from the option forms (through SettingsTools.PropertiesSet*)
    /// to the commands and tools that read them. They live for the Revit session only.
    /// </summary>
    public static class CleanupOptionsProps
    {
        /// <summary>
        /// These are process-wide statics shared by every open document, so the last PropertiesSet*
        /// call wins. LogData has no LastUsed setting and starts empty in each session.
        /// </summary>
        public static string LogData { get; set; } = string.Empty;
        public static string DWGFileName { get; set; } = string.Empty;
        public static string ViewNamePrefix { get; set; } = string.Empty;
        /// <summary>
        /// 100 and true match the Settings defaults, so a command run before any PropertiesSet*
        /// call sees what a fresh user.config would give.
        /// </summary>
        public static int ViewScale { get; set; } = 100;
        public static bool MetricUnits { get; set; } = true;
    }

    public static class SpaceFrameOptionsProps
    {
        /// <summary>
        /// Like the cleanup log, this LogData is never persisted.
        /// </summary>
        public static string LogData { get; set; } = string.Empty;
        public static string XMLFileName { get; set; } = string.Empty;
    }

    public static class WarningDataOptionsProps
    {
        public static string HTMLFileName { get; set; } = string.Empty;
    }

    /// <summary>
    /// DisplayDebugMessages is the one debug flag every PropertiesSet* method writes.
    /// </summary>
    public static class MDIImportOptionsProps
    {
        public static string XLSFileName { get; set; } = string.Empty;
        public static string XLSWorkSheetName { get; set; } = string.Empty;
        public static string XLSColumnPriKey { get; set; } = string.Empty;
        public static string RVTTitleBlockName { get; set; } = string.Empty;
        /// <summary>
        /// Until set, these read 0, the same as their Settings defaults.
        /// </summary>
        public static int XLSRowFirst { get; set; }
        public static int XLSRowLast { get; set; }
        public static int ProjectOption { get; set; }
        public static bool AddNewSheets { get; set; }
        public static bool LogResultsOnly { get; set; }
        /// <summary>
        /// This flag has no Settings entry, so it reads false at the start of every session until a
        /// PropertiesSet* call writes it.
        /// </summary>
        public static bool DisplayDebugMessages { get; set; }
    }

    public static class KeynoteOptionsProps
    {
        public static string WordFileName { get; set; } = string.Empty;
        public static string KeynoteFileName { get; set; } = string.Empty;
    }

    public static class FamilyLibraryOptionsProps
    {
        public static string FamilyLibraryMode { get; set; } = string.Empty;
        public static string FamilyLibraryFolderName { get; set; } = string.Empty;
        public static string FamilyLibrarySubFolderName { get; set; } = string.Empty;
        public static string FamilyLibrarySubFolderOption { get; set; } = string.Empty;
        public static string FamilyLibraryNameFilter { get; set; } = string.Empty;
        public static bool FamilyLibrarySameAsCurrent { get; set; }
        public static bool FamilyLibraryIncludeSubfolders { get; set; }
        public static bool FamilyLibraryOverwrite { get; set; }
        public static bool FamilyLibraryMatchCase { get; set; }
        public static bool FamilyLibraryLogResults { get; set; }
    }

    public static class UpgradeFileOptionsProps
    {
        public static string UpgradeFolderNameSource { get; set; } = string.Empty;
        public static string UpgradeFolderNameDestination { get; set; } = string.Empty;
        public static string UpgradeNameFilter { get; set; } = string.Empty;
        public static bool UpgradeFileTypeRVT { get; set; }
        public static bool UpgradeFileTypeRFA { get; set; }
        public static bool UpgradeFileTypeRTE { get; set; }
        public static bool UpgradeFileTypeRFT { get; set; }
        public static bool UpgradeMatchCase { get; set; }
        public static bool UpgradeIncludeSubfolders { get; set; }
        public static bool UpgradeOverwrite { get; set; }
        public static bool UpgradeAppendYear { get; set; }
        public static bool UpgradeLogResults { get; set; }
    }

    public static class FamilyRenameOptionsProps
    {
        public static string RFNFileName { get; set; } = string.Empty;
    }

    public static class LinkRePathOptionsProps
    {
        public static string RVTFileName { get; set; } = string.Empty;
    }
}
