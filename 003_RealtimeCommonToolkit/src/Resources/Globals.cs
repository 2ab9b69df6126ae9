namespace Realtime.Common.Resources
{
    /// <summary>
    /// Process-wide values, filled once at start-up (Revit's OnStartup) and read by the commands
    /// and forms afterwards.
    /// </summary>
    public static class Globals
    {
        #region Folders and files

        /// <summary>The add-in's root folder (the parent of the assembly's folder).</summary>
        public static string FolderAddinRoot { get; set; } = string.Empty;

        /// <summary>The shipped configuration folder below the add-in root.</summary>
        public static string FolderConfigAddin { get; set; } = string.Empty;

        /// <summary>The per-user configuration folder.</summary>
        public static string FolderConfigUser { get; set; } = string.Empty;

        /// <summary>The shipped samples folder below the add-in root.</summary>
        public static string FolderSamplesAddin { get; set; } = string.Empty;

        /// <summary>The per-user samples folder.</summary>
        public static string FolderSamplesUser { get; set; } = string.Empty;

        /// <summary>The user's bootstrap ini file, which names the config file.</summary>
        public static string BootstrapFile { get; set; } = string.Empty;

        /// <summary>The compiled help file the ribbon buttons open.</summary>
        public static string HelpFile { get; set; } = string.Empty;

        /// <summary>The licence file that SecurityTools validates.</summary>
        public static string LicenseFile { get; set; } = string.Empty;

        #endregion

        #region Product

        /// <summary>The product code passed to the licence check ("R" for Revit).</summary>
        public static string ProductCode { get; set; } = string.Empty;

        /// <summary>The host's version year.</summary>
        public static int ProductYear { get; set; }

        /// <summary>The host's serial number.</summary>
        public static string ProductSerialNumber { get; set; } = string.Empty;

        /// <summary>The toolkit's assembly version.</summary>
        public static string ToolkitVersion { get; set; } = string.Empty;

        /// <summary>The toolkit's build date.</summary>
        public static string ToolkitBuild { get; set; } = string.Empty;

        /// <summary>The signed-in Autodesk user id.</summary>
        public static string UserAutodeskID { get; set; } = string.Empty;

        #endregion

        #region Usage log

        /// <summary>True when document events are written to the usage log.</summary>
        public static bool RevitDataLogOn { get; set; }

        /// <summary>The usage log's file name.</summary>
        public static string RevitDataLogFileName { get; set; } = string.Empty;

        /// <summary>True when the usage log starts a new file each period.</summary>
        public static bool RevitDataLogSplit { get; set; }

        /// <summary>The usage log's split period, such as "month".</summary>
        public static string RevitDataLogSplitPeriod { get; set; } = string.Empty;

        #endregion
    }
}
