// Plain stand-in for Revit's internal UIFrameworkServices.dll: the product information InfoCenterService reports.
namespace UIFrameworkServices
{
    public static class InfoCenterService
    {
        public static string ProductSerialNumber { get; set; } = "000-00000000";
        public static string ProductLine { get; set; } = "Revit";
        public static string ProductLocale { get; set; } = "ENU";
        public static string ProductNameVersion { get; set; } = "Autodesk Revit 2021";
        public static string ProductPath { get; set; } = string.Empty;
        public static string ProductRootKey { get; set; } = string.Empty;
        public static string ProductSubscriptionID { get; set; } = string.Empty;
        public static string Release { get; set; } = "2021 (20210224_1515(x64))";
        public static string ReleaseCaptionName { get; set; } = "Autodesk Revit 2021";
        public static string UserDataFilePath { get; set; } = string.Empty;
    }
}
