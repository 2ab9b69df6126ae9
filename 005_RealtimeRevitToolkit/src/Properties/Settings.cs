/*
 * Keeps the last values entered in the add-in's option forms as user-scoped application settings,
 * one typed property per value. Each property reads and writes the base class indexer under a key
 * equal to its own name. Until a stored value exists, the provider supplies the
 * DefaultSettingValue string converted to the property type. Callers share the one Default
 * instance, and changes stay in memory until Save is called on it.
 */
using System.Configuration;

namespace Realtime.Revit.Toolkit.Properties
{
    /// <summary>
    /// The add-in's per-user settings: the last values chosen in each option form, kept in the
    /// user's user.config between sessions (SettingsTools reads and saves them).
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access to it is serialized across threads. Being
        /// static readonly, it is built once per application domain, and every caller of Default
        /// gets this same object.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Returns the shared instance rather than a new one, so a value set by one form is seen by
        /// every other reader of Default.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Every string setting defaults to the empty string. Each indexer key must match its
        /// property name exactly, because the base class looks settings up by property name and
        /// throws SettingsPropertyNotFoundException for an unknown key.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedDWGFileName { get { return (string)this["LastUsedDWGFileName"]; } set { this["LastUsedDWGFileName"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedViewNamePrefix { get { return (string)this["LastUsedViewNamePrefix"]; } set { this["LastUsedViewNamePrefix"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedXMLFileName { get { return (string)this["LastUsedXMLFileName"]; } set { this["LastUsedXMLFileName"] = value; } }
        /// <summary>
        /// File names are kept as whole strings exactly as written. No path is checked or made
        /// absolute here, so a file moved since the last session still comes back unchanged.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedHTMLFileName { get { return (string)this["LastUsedHTMLFileName"]; } set { this["LastUsedHTMLFileName"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedWordFileName { get { return (string)this["LastUsedWordFileName"]; } set { this["LastUsedWordFileName"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedKeynoteFileName { get { return (string)this["LastUsedKeynoteFileName"]; } set { this["LastUsedKeynoteFileName"] = value; } }
        /// <summary>
        /// The XLS file, work sheet name and key column are separate strings; the XLS row numbers
        /// are the int settings further down.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedXLSFileName { get { return (string)this["LastUsedXLSFileName"]; } set { this["LastUsedXLSFileName"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedXLSWorkSheetName { get { return (string)this["LastUsedXLSWorkSheetName"]; } set { this["LastUsedXLSWorkSheetName"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedXLSColumnPriKey { get { return (string)this["LastUsedXLSColumnPriKey"]; } set { this["LastUsedXLSColumnPriKey"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedRVTTitleBlockName { get { return (string)this["LastUsedRVTTitleBlockName"]; } set { this["LastUsedRVTTitleBlockName"] = value; } }
        /// <summary>
        /// The family library mode and folder names are strings, and its switches are the bools
        /// further down. An unset mode comes back as the empty string.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedFamilyLibraryMode { get { return (string)this["LastUsedFamilyLibraryMode"]; } set { this["LastUsedFamilyLibraryMode"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedFamilyLibraryFolderName { get { return (string)this["LastUsedFamilyLibraryFolderName"]; } set { this["LastUsedFamilyLibraryFolderName"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedFamilyLibrarySubFolderName { get { return (string)this["LastUsedFamilyLibrarySubFolderName"]; } set { this["LastUsedFamilyLibrarySubFolderName"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedFamilyLibrarySubFolderOption { get { return (string)this["LastUsedFamilyLibrarySubFolderOption"]; } set { this["LastUsedFamilyLibrarySubFolderOption"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedFamilyLibraryNameFilter { get { return (string)this["LastUsedFamilyLibraryNameFilter"]; } set { this["LastUsedFamilyLibraryNameFilter"] = value; } }
        /// <summary>
        /// Upgrade source and destination folders are separate settings, so each keeps its own last
        /// value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedUpgradeFolderNameSource { get { return (string)this["LastUsedUpgradeFolderNameSource"]; } set { this["LastUsedUpgradeFolderNameSource"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedUpgradeFolderNameDestination { get { return (string)this["LastUsedUpgradeFolderNameDestination"]; } set { this["LastUsedUpgradeFolderNameDestination"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedUpgradeNameFilter { get { return (string)this["LastUsedUpgradeNameFilter"]; } set { this["LastUsedUpgradeNameFilter"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedRFNFileName { get { return (string)this["LastUsedRFNFileName"]; } set { this["LastUsedRFNFileName"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastUsedRVTFileName { get { return (string)this["LastUsedRVTFileName"]; } set { this["LastUsedRVTFileName"] = value; } }
        /// <summary>
        /// Default strings are converted to the property type: "100" becomes the int 100 for the
        /// view scale, and "0" becomes 0 for the XLS rows and the project option.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("100")]
        public int LastUsedViewScale { get { return (int)this["LastUsedViewScale"]; } set { this["LastUsedViewScale"] = value; } }
        /// <summary>
        /// The first and last XLS rows are stored independently; nothing here keeps the first at or
        /// below the last.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int LastUsedXLSRowFirst { get { return (int)this["LastUsedXLSRowFirst"]; } set { this["LastUsedXLSRowFirst"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int LastUsedXLSRowLast { get { return (int)this["LastUsedXLSRowLast"]; } set { this["LastUsedXLSRowLast"] = value; } }
        /// <summary>
        /// The getter unboxes with (int), which works only when the stored value is exactly an int;
        /// the provider restores it with the declared property type.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int LastUsedProjectOption { get { return (int)this["LastUsedProjectOption"]; } set { this["LastUsedProjectOption"] = value; } }
        /// <summary>
        /// Metric units is the one bool setting that defaults to true; every other bool here starts
        /// false.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool LastUsedMetricUnits { get { return (bool)this["LastUsedMetricUnits"]; } set { this["LastUsedMetricUnits"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedAddNewSheets { get { return (bool)this["LastUsedAddNewSheets"]; } set { this["LastUsedAddNewSheets"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedLogResultsOnly { get { return (bool)this["LastUsedLogResultsOnly"]; } set { this["LastUsedLogResultsOnly"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedFamilyLibrarySameAsCurrent { get { return (bool)this["LastUsedFamilyLibrarySameAsCurrent"]; } set { this["LastUsedFamilyLibrarySameAsCurrent"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedFamilyLibraryIncludeSubfolders { get { return (bool)this["LastUsedFamilyLibraryIncludeSubfolders"]; } set { this["LastUsedFamilyLibraryIncludeSubfolders"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedFamilyLibraryOverwrite { get { return (bool)this["LastUsedFamilyLibraryOverwrite"]; } set { this["LastUsedFamilyLibraryOverwrite"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedFamilyLibraryMatchCase { get { return (bool)this["LastUsedFamilyLibraryMatchCase"]; } set { this["LastUsedFamilyLibraryMatchCase"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedFamilyLibraryLogResults { get { return (bool)this["LastUsedFamilyLibraryLogResults"]; } set { this["LastUsedFamilyLibraryLogResults"] = value; } }
        /// <summary>
        /// Each upgrade file type has its own bool, so any mix of RVT, RFA, RTE and RFT can be
        /// kept, including none.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedUpgradeFileTypeRVT { get { return (bool)this["LastUsedUpgradeFileTypeRVT"]; } set { this["LastUsedUpgradeFileTypeRVT"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedUpgradeFileTypeRFA { get { return (bool)this["LastUsedUpgradeFileTypeRFA"]; } set { this["LastUsedUpgradeFileTypeRFA"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedUpgradeFileTypeRTE { get { return (bool)this["LastUsedUpgradeFileTypeRTE"]; } set { this["LastUsedUpgradeFileTypeRTE"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedUpgradeFileTypeRFT { get { return (bool)this["LastUsedUpgradeFileTypeRFT"]; } set { this["LastUsedUpgradeFileTypeRFT"] = value; } }
        /// <summary>
        /// The upgrade switches parallel the family library ones but are stored apart, so changing
        /// one group leaves the other's last values untouched.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedUpgradeMatchCase { get { return (bool)this["LastUsedUpgradeMatchCase"]; } set { this["LastUsedUpgradeMatchCase"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedUpgradeIncludeSubfolders { get { return (bool)this["LastUsedUpgradeIncludeSubfolders"]; } set { this["LastUsedUpgradeIncludeSubfolders"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedUpgradeOverwrite { get { return (bool)this["LastUsedUpgradeOverwrite"]; } set { this["LastUsedUpgradeOverwrite"] = value; } }
        /// <summary>
        /// Append year exists only in the upgrade group; the family library group has no
        /// counterpart.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedUpgradeAppendYear { get { return (bool)this["LastUsedUpgradeAppendYear"]; } set { this["LastUsedUpgradeAppendYear"] = value; } }
        /// <summary>
        /// A new setting needs a scope attribute such as UserScopedSetting, because the base class
        /// registers only properties that carry one. It also needs a default string convertible to
        /// its type.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LastUsedUpgradeLogResults { get { return (bool)this["LastUsedUpgradeLogResults"]; } set { this["LastUsedUpgradeLogResults"] = value; } }
    }
}
