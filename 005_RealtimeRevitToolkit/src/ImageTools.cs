/*
 * Shows a stored image for an element the user picks, and exports every non-template view in a
 * document to PNG files. For the image, the picked element's integer id is looked up in a small
 * fixed table of image locations, and a modal form shows the image that location points to. The
 * export handles one view per call, so a failure is recorded and the loop goes on. All failures
 * are reported together at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace Realtime.Revit.Toolkit
{
	class ImageTools
	{
		public void showElementImage(UIApplication uiapp)
		{
			UIDocument uiDoc = uiapp.ActiveUIDocument;
			Document doc = uiapp.ActiveUIDocument.Document;
			// Keyed by element integer id, so only the three ids added here have an image; any
			// other pick ends in the error dialog.
			Dictionary<Int32, String> imageLinks = new Dictionary<Int32, String>();
			imageLinks.Add(181736, @"http://images.example/element-181736.jpg");
			imageLinks.Add(181750, @"http://images.example/element-181750.jpg");
			imageLinks.Add(181784, @"http://images.example/element-181784.gif");
			// In Revit, cancelling the pick with Escape throws out of this method before any
			// lookup.
			ElementId idSelected = uiDoc.Selection
			  .PickObject(ObjectType.Element).ElementId;
			if (false == imageLinks.ContainsKey(idSelected.IntegerValue))
			{
				TaskDialog.Show("Error", "No image exists for element id = " + idSelected.IntegerValue);
				return;
			}
			// The using block disposes the form, with its label and picture box, once ShowDialog
			// returns.
			using (System.Windows.Forms.Form frm = new System.Windows.Forms.Form())
			{
				Label label1 = new Label();
				label1.Text = "Image for element id " + idSelected.IntegerValue;
				label1.AutoSize = true;
				label1.Location = new System.Drawing.Point(5, 5);
				PictureBox pbx = new PictureBox();
				pbx.ImageLocation = imageLinks[idSelected.IntegerValue];
				pbx.Location = new System.Drawing.Point(5, 25);
				pbx.Width = 500;
				pbx.Height = 500;
				pbx.SizeMode = PictureBoxSizeMode.StretchImage;
				frm.Controls.Add(label1);
				frm.Controls.Add(pbx);
				// The form is sized to the picture box plus a margin: 25 + 500 + 50 = 575 high and
				// 5 + 500 + 50 = 555 wide.
				frm.Height = pbx.Top + pbx.Height + 50;
				frm.Width = pbx.Left + pbx.Width + 50;
				frm.StartPosition = FormStartPosition.CenterParent;
				frm.ShowDialog();
			}
		}
		public void ExportViewsToPNG(Document pDoc, String pstrParentFolder)
		{
			FilteredElementCollector fec = new FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.View));
			fec.OfCategory(BuiltInCategory.OST_Views);
			StringBuilder sb = new StringBuilder();
			foreach (Autodesk.Revit.DB.View element in fec)
			{
				if (!element.IsTemplate)
				{
					// A single-view list makes each ExportImage call cover one view, so a throwing
					// view doesn't stop the rest.
					IList<ElementId> idList = new List<ElementId>();
					idList.Clear();
					idList.Add(element.Id);
					// Dots in view names become hyphens in the file name, so "Plan 1.5" is written
					// as "Plan 1-5".
					String fn = element.Name.ToString().Replace(".", "-");
					ImageExportOptions options = new ImageExportOptions
					{
						ZoomType = ZoomFitType.FitToPage,
						PixelSize = 2024,
						FilePath = pstrParentFolder + "\\" + fn,
						FitDirection = FitDirectionType.Horizontal,
						HLRandWFViewsFileType = ImageFileType.PNG,
						ShadowViewsFileType = ImageFileType.PNG,
						ImageResolution = ImageResolution.DPI_600,
						ExportRange = ExportRange.SetOfViews
					};
					options.SetViewsAndSheets(idList);
					try
					{
						pDoc.ExportImage(options);
					}
					catch (Exception esx)
					{
						// The view id and the exception text are kept and shown in one dialog
						// after the loop.
						sb.AppendLine(element.Id.ToString());
						sb.AppendLine(esx.ToString());
					}
				}
			}
			if (sb.Length > 0)
			{
				TaskDialog.Show("Error", "Some views could not be exported:\n" + sb.ToString());
			}
		}
	}
}
