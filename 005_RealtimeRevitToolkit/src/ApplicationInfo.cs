#if UU_Ribbon
using System;
using Realtime.Common.Toolkit;



namespace Realtime.Revit.Toolkit
{
    public static class ApplicationInfo
    {
        public static string GetRevitProductType( Autodesk.Revit.ApplicationServices.ProductType pprtProductType  )
        {
            string rstrProductType = string.Empty;
            switch ( pprtProductType )
                    {
                        case Autodesk.Revit.ApplicationServices.ProductType.Architecture:
                            rstrProductType = "Architecture";
                            break;

                        case Autodesk.Revit.ApplicationServices.ProductType.LT:
                            rstrProductType = "LT";
                            break;

                        case Autodesk.Revit.ApplicationServices.ProductType.MEP:
                            rstrProductType = "MEP";
                            break;

                        case Autodesk.Revit.ApplicationServices.ProductType.OneBox:
                            rstrProductType = "One Box";
                            break;

                        case Autodesk.Revit.ApplicationServices.ProductType.Structure:
                            rstrProductType = "Structure";
                            break;

                        case Autodesk.Revit.ApplicationServices.ProductType.Unknown:
                            rstrProductType = "Unknown";
                            break;
                        default:
                            rstrProductType = "Unknown";
                            break;
                    }
            return rstrProductType;
        }

        public static string GetProductInfo(out bool pblnDemoMode)
        {
            string rstrInfo = string.Empty;

            bool blnProductInstalled = UIFrameworkServices.InfoCenterService.ProductSerialNumber.Equals(
                                       "000-00000000");

            rstrInfo = "ProductSerialNumber: " + UIFrameworkServices.InfoCenterService.ProductSerialNumber + Environment.NewLine +
                       "ProductLine: " + UIFrameworkServices.InfoCenterService.ProductLine + Environment.NewLine +
                       "ProductLocale: " + UIFrameworkServices.InfoCenterService.ProductLocale + Environment.NewLine +
                       "ProductNameVersion: " + UIFrameworkServices.InfoCenterService.ProductNameVersion + Environment.NewLine +
                       "ProductPath: " + UIFrameworkServices.InfoCenterService.ProductPath + Environment.NewLine +
                       "ProductRootKey: " + UIFrameworkServices.InfoCenterService.ProductRootKey + Environment.NewLine +
                       "ProductSubscriptionID: " + UIFrameworkServices.InfoCenterService.ProductSubscriptionID + Environment.NewLine +
                       "Release: " + UIFrameworkServices.InfoCenterService.Release + Environment.NewLine +
                       "ReleaseCaptionName: " + UIFrameworkServices.InfoCenterService.ReleaseCaptionName + Environment.NewLine + 
                       "UserDataFilePath: " + UIFrameworkServices.InfoCenterService.UserDataFilePath;

            pblnDemoMode = blnProductInstalled;
            return rstrInfo;
        }

        public static string GetSerialNumber()
        {
            string rstrSerial = string.Empty;

            rstrSerial = UIFrameworkServices.InfoCenterService.ProductSerialNumber;
            return rstrSerial;
        }

        public static string GetVersionYear()
        {
            string rstrApplicationVersion = string.Empty;

            rstrApplicationVersion = UIFrameworkServices.InfoCenterService.Release.Substring(0, 4);           
            return rstrApplicationVersion;
        }
         
        public static string GetVersionBuild( bool pblnBuildOnly )
        {
            string rstrApplicationBuild = string.Empty;
            
            if( pblnBuildOnly )
            {
                rstrApplicationBuild = UIFrameworkServices.InfoCenterService.Release;
                rstrApplicationBuild = rstrApplicationBuild.GetStringBetween("(", ")");
            }
            else
            {
                rstrApplicationBuild = UIFrameworkServices.InfoCenterService.Release;
            }
            return rstrApplicationBuild;
        }


    }
}
#endif
