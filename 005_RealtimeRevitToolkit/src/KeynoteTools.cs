using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using System.Linq;

namespace Realtime.Revit.Toolkit
{
	/// <summary>
	/// Keynote tools.
	/// </summary>
	class KeynoteTools
	{
		#region SetKeynoteFile
		/// <summary>
		/// Set the keynote file.
		/// </summary>
		public void SetKeynoteFile()
		{
			// the file path you wish to switch shared keynote file for
			FilePath filePath = new FilePath("C:\\Users\\<YourName>\\Desktop\\rac_basic_sample_famil\u200By.rfa");
			// get transmission data to capture the external file reference
			TransmissionData transData = TransmissionData.ReadTransmissionData(filePath);
			// If the file has no transmission data, the method returns without writing.
			if (transData != null)
			{
				// collect all of the ids of the external file references
				ICollection<ElementId> externalReferences = transData.GetAllExternalFileReferenceIds();

				foreach (ElementId refId in externalReferences)
				{
					// Reads the last-saved reference, not any pending desired change.
					ExternalFileReference extRef = transData.GetLastSavedReferenceData(refId);
					ExternalFileReferenceType referenceType = extRef.ExternalFileReferenceType;

					if (referenceType == ExternalFileReferenceType.KeynoteTable)
					{
						// this is the file reference you want to change
						ModelPath newPath = ModelPathUtils.ConvertUserVisiblePathToModelPath("C:\\ProgramData\\Autodesk\\RVT 2016\\Libraries\\US Imperial\\RevitKeynotes_Imperial_2010.txt");
						// The final argument set to true marks this reference for loading. Only
						// the first keynote table reference is changed.
						transData.SetDesiredReferenceData(refId, newPath, extRef.PathType, true);
						break;
					}
				}
			}

			if (transData == null)
			{
				return;
			}

			// mark the data as transmitted
			transData.IsTransmitted = true;

			// this save the external ref data
			TransmissionData.WriteTransmissionData(filePath, transData);
		}
		#endregion

		/// <summary>
		/// Get views having keynote tags.
		/// </summary>
		/// <param name="pDoc">document in question.</param>
		/// <param name="pstrText">keynote search text.</param>
		/// <returns>the ids of the views that own the matching keynote tags.</returns>
		public static List<Autodesk.Revit.DB.ElementId> GetViewsWithKeynote(Document pDoc, string pstrText)
		{
			var viewsWithKeynote = (from keynote in (from i in new FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.IndependentTag)).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_KeynoteTags).Cast<Autodesk.Revit.DB.IndependentTag>()
															where i.get_Parameter(BuiltInParameter.KEYNOTE_TEXT).AsString() == pstrText
															select i).ToList<Autodesk.Revit.DB.IndependentTag>()
								   select keynote.OwnerViewId).ToList<Autodesk.Revit.DB.ElementId>();
			return viewsWithKeynote;
		}
	}
}
