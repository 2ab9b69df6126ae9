/*
 * Stores per-user values that the plug-in reads and writes through Settings.Default. Each property
 * reads and writes its value by a string key through the base indexer, and casts the stored object
 * back to the property's type. When the user has no stored value, the DefaultSettingValue text is
 * converted to that type, so "0.11" becomes the double 0.11.
 */
using System.Configuration;

namespace Realtime.AutoCAD.Toolkit.Properties
{
    /// <summary>
    /// User settings of the plug-in: the clean-up options last used (CleanupOptionsForm, CTBTools)
    /// and the last Krooki ID (KrookiTools). The constructor and the unattached change/saving
    /// handlers are in Settings.Designer.cs.
    /// </summary>
    internal sealed partial class Settings
    {
        /// <summary>
        /// Synchronized wraps the instance so that calls from several threads are serialised. Every
        /// caller shares this one instance.
        /// </summary>
        private static Settings defaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// A user-scoped setting can be changed at run time and kept separately for each user. This
        /// string defaults to empty.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastUsedCTBFileName
        {
            // The key must equal the property name; a different key would find no such setting and
            // throw.
            get { return (string)this["LastUsedCTBFileName"]; }
            set { this["LastUsedCTBFileName"] = value; }
        }

        /// <summary>
        /// Defaults to 1 when nothing is stored.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double LastUsedMinimumSize
        {
            get { return (double)this["LastUsedMinimumSize"]; }
            set { this["LastUsedMinimumSize"] = value; }
        }

        /// <summary>
        /// Defaults to 0.11.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0.11")]
        public double LastUsedMinimumAngle
        {
            get { return (double)this["LastUsedMinimumAngle"]; }
            set { this["LastUsedMinimumAngle"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LastUsedDeleteSmallStuff
        {
            get { return (bool)this["LastUsedDeleteSmallStuff"]; }
            set { this["LastUsedDeleteSmallStuff"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LastUsedMarkSmallStuff
        {
            get { return (bool)this["LastUsedMarkSmallStuff"]; }
            set { this["LastUsedMarkSmallStuff"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LastUsedMarkZeroStuff
        {
            get { return (bool)this["LastUsedMarkZeroStuff"]; }
            set { this["LastUsedMarkZeroStuff"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LastUsedSkipRevitLayers
        {
            get { return (bool)this["LastUsedSkipRevitLayers"]; }
            set { this["LastUsedSkipRevitLayers"] = value; }
        }

        /// <summary>
        /// The two marker radii default to different values, 500 here and 400 for the next
        /// property.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("500")]
        public double LastUsedMarkerRadiusSmall
        {
            get { return (double)this["LastUsedMarkerRadiusSmall"]; }
            set { this["LastUsedMarkerRadiusSmall"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("400")]
        public double LastUsedMarkerRadiusZero
        {
            get { return (double)this["LastUsedMarkerRadiusZero"]; }
            set { this["LastUsedMarkerRadiusZero"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LastUsedMarkVPFrameScale
        {
            get { return (bool)this["LastUsedMarkVPFrameScale"]; }
            set { this["LastUsedMarkVPFrameScale"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LastUsedFixNonOrthoLines
        {
            get { return (bool)this["LastUsedFixNonOrthoLines"]; }
            set { this["LastUsedFixNonOrthoLines"] = value; }
        }

        /// <summary>
        /// Unlike the other flags, this one starts as true.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool LastUsedMetricUnits
        {
            get { return (bool)this["LastUsedMetricUnits"]; }
            set { this["LastUsedMetricUnits"] = value; }
        }

        /// <summary>
        /// Kept as text, so the default "0" is the string "0", not a number.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public string LastUsedKrookiID
        {
            get { return (string)this["LastUsedKrookiID"]; }
            set { this["LastUsedKrookiID"] = value; }
        }
    }
}
