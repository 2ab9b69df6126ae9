/*
 * Reads and changes where a Revit project sits: its project base point, the position and rotation
 * of the active project location, and the geographic site location. An external command also
 * reports the arc centres of a picked import instance. The location methods work directly on the
 * document passed in and read positions at the internal origin (0,0,0). GetSiteLocation and
 * GetProjectLocation also write to the document, so the caller must have a transaction open.
 * Angles stay in radians and are converted to degrees only for display.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI.Selection;

namespace Realtime.Revit.Toolkit
{
	/// <summary>
	/// Tools related to positioning/location of the project.
	///	(“Where am I?”).
	/// </summary>
	class _CoordinateStuff
	{
		#region PROCESSING COORDINATES

		public XYZ GetProjectBasePoint(Document pDoc)
		{
			XYZ projectBasePt = null;
			ElementCategoryFilter catFilter = new ElementCategoryFilter(BuiltInCategory.OST_ProjectBasePoint);
			FilteredElementCollector collector = new FilteredElementCollector(pDoc);
			collector.WherePasses(catFilter);
			// The collector filters by category alone; if several elements match, the values of
			// the last one are returned, and null is returned when there are none.
			foreach (Element elem in collector.ToElements())
			{
				//To get location, get "BasePoint_EastWestParam" parameter
				BuiltInParameter bip_x = BuiltInParameter.BASEPOINT_EASTWEST_PARAM;
				// Offsets are read in Revit internal units (feet) and packed as X east-west, Y
				// north-south and Z elevation.
				double ewparam = elem.get_Parameter(bip_x).AsDouble();
				//To get location, get "BasePoint_NorthSouthParam" parameter
				BuiltInParameter bip_y = BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM;
				double nsparam = elem.get_Parameter(bip_y).AsDouble();
				//To get get BasePoint_ElevationParam parameter
				BuiltInParameter bip_z = BuiltInParameter.BASEPOINT_ELEVATION_PARAM;
				double elevParam = elem.get_Parameter(bip_z).AsDouble();
				//Found the point - return
				projectBasePt = new XYZ(ewparam, nsparam, elevParam);
			}
			return projectBasePt;
		}

		public XYZ RotatePointAroundBasePointSAMPLE(Document pDoc)
		{
			XYZ ptOrigin = new XYZ(0, 0, 0);
			ProjectPosition theReport = pDoc.ActiveProjectLocation.get_ProjectPosition(ptOrigin);
			// Builds a rotation about the vertical axis by the location's angle, centred on the
			// project position offsets, and then applies it to the sample point (110, 110, 0).
			Autodesk.Revit.DB.Transform transform = Transform.CreateRotationAtPoint(XYZ.BasisZ, theReport.Angle,
			  new XYZ(theReport.EastWest, theReport.NorthSouth, theReport.Elevation));
			XYZ pt1 = new XYZ(110, 110, 0);

			return transform.OfPoint(pt1);
		}

		public string GetSiteLocation(Document pDoc)
		{
			SiteLocation siteLocation = pDoc.SiteLocation;
			string prompt = "Current project's Site location information:";
			// Dividing radians by this factor gives degrees; a stored latitude of 0.5 shows as
			// about 28.65°.
			prompt += "\n\tLatitude: " + (siteLocation.Latitude / 0.017453292519943295).ToString() + "°"; // 0.017453292519943295 = 1 degree. 
			prompt += "\n\tLongitude: " + (siteLocation.Longitude / 0.017453292519943295).ToString() + "°";
			prompt += "\n\tTimeZone: " + siteLocation.TimeZone.ToString();
			TaskDialog.Show("Revit", prompt);

			//Revit sets the suggset value according to geo-location, So may need to reset
			siteLocation.Latitude = 0.5;
			siteLocation.Longitude = 0.5;
			siteLocation.TimeZone = -5.0;
			// The returned prompt holds the values shown before they were overwritten; the 0.5
			// radians written for latitude and longitude is about 28.65°.
			return prompt;
		}

		public ProjectLocation GetProjectLocation(Document pDoc)
		{
			ProjectLocation originalLocation = pDoc.ActiveProjectLocation;
			XYZ originPoint1 = new XYZ(0.0, 0.0, 0.0);

			originalLocation.get_ProjectPosition(originPoint1);
			// 30 degrees converted to radians is about 0.5236, the unit NewProjectPosition takes;
			// the offsets are in internal units.
			double dAngle = 30 * Math.PI / 180;
			double dEastWest = 30.0;
			double dNorthSouth = 23.32;
			double dElevation = 22.14;
			ProjectPosition new_loc = pDoc.Application.Create.NewProjectPosition(dEastWest, dNorthSouth, dElevation, dAngle);
			if (new_loc != null)
			{
				originalLocation.set_ProjectPosition(originPoint1, new_loc);
			}
			return originalLocation;
		}

		public void ShowActiveProjectLocationUsage(Document pDoc)
		{
			ProjectLocation originalLocation = pDoc.ActiveProjectLocation;
			XYZ originPoint = new XYZ(0.0, 0.0, 0.0);
			ProjectPosition pp = originalLocation.get_ProjectPosition(originPoint);
			// Throws rather than showing a partial report when the location has no position at the
			// origin.
			if (pp == null)
			{
				throw new Exception("No project position in origin point.");
			}
			string value = "Current project location information:\n";
			value += "\n\tOrigin point position:";
			value += "\n\t\tAngle: " + pp.Angle.ToString();
			value += "\n\t\tEast to West offset: " + pp.EastWest.ToString();
			value += "\n\t\tElevation: " + pp.Elevation.ToString();
			value += "\n\t\tNorth to South offset: " + pp.NorthSouth.ToString();
			SiteLocation siteLocation = originalLocation.SiteLocation;
			value += "\n\tSite location:";
			value += "\n\t\tLatitude: " + (siteLocation.Latitude / 0.017453292519943295).ToString() + "°"; // 0.017453292519943295 = 1 degree. 
			value += "\n\t\tLongitude: " + (siteLocation.Longitude / 0.017453292519943295).ToString() + "°";
			value += "\n\t\tTimeZone: " + siteLocation.TimeZone.ToString();
			TaskDialog.Show("Revit", value); ;
		}

		#endregion

		#region RevitCommand

		/// <summary>
		/// Manual mode leaves transactions to the command; Execute only reads geometry, so it opens
		/// none.
		/// </summary>
		[TransactionAttribute(TransactionMode.Manual)]
		public class RevitCommand : Autodesk.Revit.UI.IExternalCommand
		{
			public Result Execute(ExternalCommandData commandData, ref string messages, ElementSet elements)
			{
				UIApplication uiApp = commandData.Application;
				Document doc = uiApp.ActiveUIDocument.Document;

				//pick and get an import instance
				Reference refer = uiApp.ActiveUIDocument.Selection.PickObject(ObjectType.Element, "please pick an import instance");
				// Any picked element other than an import instance ends the command with Failed
				// before any geometry is read.
				ImportInstance instance = doc.GetElement(refer) as ImportInstance;
				if (null == instance)
				{
					return Result.Failed;
				}

				Options geomOptions = new Options();
				Transform instTrf = null;

				string message = null;

				foreach (GeometryObject gObj in instance.get_Geometry(geomOptions))
				{
					GeometryInstance gInst = gObj as GeometryInstance;
					if (null != gInst)
					{                        //transform
						// The instance transform maps symbol geometry from the import's own
						// coordinates into project coordinates; only arcs add to the report.
						instTrf = gInst.Transform;
						//get the geometry of transformed
						foreach (GeometryObject sObj in gInst.SymbolGeometry)
						{
							//line
							Line line = sObj as Line;
							//if the geometry object is a line.
							if (null != line)
							{
								instTrf.OfPoint(line.GetEndPoint(0));
								instTrf.OfPoint(line.GetEndPoint(1));
							}
							//arc
							Arc arc = sObj as Arc;
							//if the geometry object is a arc.
							if (null != arc)
							{
								//the center of arc in project.
								XYZ arcCenterInPrj = instTrf.OfPoint(arc.Center);
								// Each arc adds one line; a centre transformed to (10, 5, 0)
								// appends "Center = 10;   5;  0".
								message = message + "Center = " + arcCenterInPrj.X + ";   " + arcCenterInPrj.Y + ";  " + arcCenterInPrj.Z + "\r\n";
							}
						}
					}
				}
				TaskDialog.Show("center of circle/arc", message);
				return Result.Succeeded;
			}
		}
		#endregion


	}
}
