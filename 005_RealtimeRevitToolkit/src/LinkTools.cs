using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Autodesk.Revit.DB;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The Revit links of a model: the link table saved with the file and the links whose file
    /// cannot be found.
    /// </summary>
    public static class LinkTools
    {
        /// <summary>
        /// The full paths of the Revit links recorded in the saved model's link table; empty when
        /// the model has none.
        /// </summary>
        public static List<string> GetLinksList(ModelPath pModelPath)
        {
            List<string> lstLinks = new List<string>();
            TransmissionData lTransData = TransmissionData.ReadTransmissionData(pModelPath);
            if (lTransData == null)
                return lstLinks;

            foreach (ElementId id in lTransData.GetAllExternalFileReferenceIds())
            {
                ExternalFileReference lRef = lTransData.GetLastSavedReferenceData(id);
                if (lRef.ExternalFileReferenceType == ExternalFileReferenceType.RevitLink)
                    lstLinks.Add(ModelPathUtils.ConvertModelPathToUserVisiblePath(lRef.GetAbsolutePath()));
            }
            return lstLinks;
        }

        /// <summary>
        /// One line per Revit link whose file is missing: "LinkName: path"; empty when every link
        /// is found.
        /// </summary>
        public static string GetLinkPathErrors(Document pDoc)
        {
            string lstrErrors = string.Empty;
            foreach (RevitLinkType lType in new FilteredElementCollector(pDoc).OfClass(typeof(RevitLinkType)).Cast<RevitLinkType>())
            {
                ExternalFileReference lRef = lType.GetExternalFileReference();
                string lstrPath = lRef == null ? string.Empty : ModelPathUtils.ConvertModelPathToUserVisiblePath(lRef.GetAbsolutePath());
                if (lstrPath.StartsWith("RSN:", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (lstrPath == string.Empty || !File.Exists(lstrPath))
                {
                    if (lstrErrors != string.Empty) lstrErrors += Environment.NewLine;
                    lstrErrors += lType.Name + ": " + (lstrPath == string.Empty ? "(no path)" : lstrPath);
                }
            }
            return lstrErrors;
        }
    }
}
