/*
 * Settings live in static auto-properties grouped into two nested static classes, so any code in
 * the process reads and writes one shared copy of each value without creating an instance. Nothing
 * here initializes or validates them: strings start as null, numbers as 0 and bools as false until
 * a caller assigns them. Code that reads these settings must either assign them first or cope with
 * those defaults.
 */
namespace Realtime.AutoCAD.Toolkit
{
    public class PropertySets
    {
        #region CleanupOptionsProps

        /// <summary>
        /// Because the class is static, values set for one run persist into later runs in the same
        /// process unless they are reassigned.
        /// </summary>
        public static class CleanupOptionsProps
        {
            public static string CTBFileName { get; set; }
            /// <summary>
            /// There is no range check, so MinimumSize, MinimumAngle and the two marker radii
            /// accept any double, including zero or negative values.
            /// </summary>
            public static double MinimumSize { get; set; }
            public static double MinimumAngle { get; set; }
            public static bool DeleteSmallStuff { get; set; }
            public static bool MarkSmallStuff { get; set; }
            public static bool MarkZeroStuff { get; set; }
            public static bool SkipRevitLayers { get; set; }
            /// <summary>
            /// This LogData is separate from ExcelDataOptionsProps.LogData, so assigning one leaves
            /// the other unchanged.
            /// </summary>
            public static string LogData { get; set; }
            public static double MarkerRadiusSmall { get; set; }
            public static double MarkerRadiusZero { get; set; }
            public static bool MarkVPFrameScale { get; set; }
            public static bool FixNonOrthoLines { get; set; }
            public static bool MetricUnits { get; set; }
        }

        #endregion CleanupOptionsProps

        #region ExcelDataOptions

        public static class ExcelDataOptionsProps
        {
            public static bool DisplayDebugMessages { get; set; }
            public static string PriKeyParamName { get; set; }
            public static string LogData { get; set; }

            public static string KrookiXLSColumnPriKey { get; set; }
            public static string KrookiXLSFileName { get; set; }
            public static string KrookiXLSWorksheetName { get; set; }
            /// <summary>
            /// The row bounds are plain ints with no check that RowFirst is not greater than
            /// RowLast, and each defaults to 0.
            /// </summary>
            public static int KrookiXLSRowFirst { get; set; }
            public static int KrookiXLSRowLast { get; set; }
            public static int KrookiXLSRowCommon { get; set; }
            public static string KrookiTitleBlockName { get; set; }

            public static string MDIXLSColumnPriKey { get; set; }
            public static string MDIXLSFileName { get; set; }
            public static string MDIXLSWorksheetName { get; set; }
            public static int MDIXLSRowFirst { get; set; }
            public static int MDIXLSRowLast { get; set; }
            public static string MDITitleBlockName { get; set; }
            public static bool MDIAddNewSheets { get; set; }
            public static string MDILayoutName { get; set; }

            public static string LayerXLSFileName { get; set; }
            public static string LayerXLSWorksheetName { get; set; }
            public static int LayerXLSRowFirst { get; set; }
            public static int LayerXLSRowLast { get; set; }

            public static bool KrookiDataImport { get; set; }
            public static string KrookiBuildingType { get; set; }
        }

        #endregion ExcelDataOptions
    }
}
