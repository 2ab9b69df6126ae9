/*
 * Works on Revit area elements: it copies an area scheme and adds an area plan on the copy, totals
 * gross and rentable areas into a string formatted in the document's units, deletes areas that are
 * zero or below a minimum, and moves each area's location point to the centre of its bounding box.
 * DuplicateAreaScheme and GetCenterArea open and commit their own transactions. DeleteAreas opens
 * none, so the caller must already have one running. GetCenterArea takes its target point from
 * GetElementCenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Realtime.Common.Toolkit;

namespace Realtime.Revit.Toolkit
{
    class AreaTools
    {
        /// <summary>
        /// Copies the named area scheme, renames the copy "Plannable", and creates an area plan on
        /// it at the model's first level.
        /// </summary>
        public void DuplicateAreaScheme(Document doc, string pstrAreaSchemeName)
        {
            // Get the Area Scheme with the given name
            AreaScheme area_scheme = (from AreaScheme v in
                                          new FilteredElementCollector(doc).OfClass(typeof(AreaScheme))
                                      where v.Name == pstrAreaSchemeName
                                      select v).FirstOrDefault();

            // FirstOrDefault gives null when no scheme has exactly that name; the document is then
            // left unchanged and only an error dialog appears.
            if (area_scheme != null)
            {
                // Copying, renaming and creating the plan all change the document, so they run in
                // one transaction. The copy has a zero offset, the first returned id is read as
                // the new scheme, and the plan goes on whichever Level the collector yields first,
                // which need not be the lowest.
                using (Transaction transaction = new Transaction(doc, "New Area Plan Type"))
                {
                    transaction.Start();

                    // Duplicate existing Area Scheme
                    ICollection<ElementId> element_ids
                      = ElementTransformUtils.CopyElement(doc,
                          area_scheme.Id, XYZ.Zero);

                    // Get the new Area Scheme object from the returned element Id
                    AreaScheme new_area_scheme
                      = doc.GetElement(element_ids.First())
                        as AreaScheme;

                    // Rename the copied area scheme
                    new_area_scheme.Name = "Plannable";

                    // Create new area plan
                    ViewPlan new_area_plan = ViewPlan.CreateAreaPlan(doc,
                      new_area_scheme.Id, new FilteredElementCollector(doc).OfClass(typeof(Level)).FirstElementId());

                    transaction.Commit();
                }
            }
            else
            {
                TaskDialog.Show("Error", "Area Scheme was null");
            }
        }


        /// <summary>
        /// Sums the Area value of every Area element. Each value goes to the gross total when its
        /// scheme is the gross building area scheme and to the rentable total otherwise. Example:
        /// gross areas 100 and 50 plus one rentable area 30, all in internal units, give Gross 150
        /// and Rentable 30 before formatting.
        /// </summary>
        public static string GetAreas(Document pDoc)
        {
            string summaryString = string.Empty;
            FilteredElementCollector floorCol = new FilteredElementCollector(pDoc);
            // SpatialElement also takes in rooms and spaces; the is Area test below passes over
            // them.
            floorCol.OfClass(typeof(SpatialElement));
            double RentableArea = 0;
            double GrossArea = 0;
            foreach (Element e in floorCol)
            {
                if (e is Area)
                {
                    Area area = e as Area;
                    double f = area.Area;
                    bool isAreaGross = area.AreaScheme.IsGrossBuildingArea;


                    if (isAreaGross)
                    {
                        GrossArea += f;
                    }
                    else
                    {
                        RentableArea += f;
                    }



                }
            }

            // Formatting area
            Units u = pDoc.GetUnits();

            // The result has the form "Total: Gross: x\nRentable: y", with both values converted
            // by the document's area units.
            return "Total: " + string.Format("Gross: {0}\nRentable: {1}",
              UnitFormatUtils.Format(u, UnitType.UT_Area, GrossArea, false, false),
              UnitFormatUtils.Format(u, UnitType.UT_Area, RentableArea, false, false));
        }

        /// <summary>
        /// Selects every Area whose area is exactly zero or below pdblAreaMinimum, deletes it,
        /// writes the counts to pstrMsg and returns Succeeded. Example: with a minimum of 1.0,
        /// areas of 0, 0.5 and 3.0 select the first two. doc.Delete needs an open transaction.
        /// </summary>
        public static Result DeleteAreas(Document doc, double pdblAreaMinimum, out string pstrMsg)
        {
            string message = string.Empty;
            int messageElementsUnplaced = 0;
            int messageElementsRedundant = 0;
            int messageElementsTotal = 0;

            // The ids are gathered into a list before any deletion, so the loop below does not
            // iterate a collector while the document changes.
            List<ElementId> redundantAreaArr = new List<ElementId>((from Element e in
                                                from Area r in
                                                    (from Element e in
                                                     new FilteredElementCollector(doc).OfClass(typeof(SpatialElement))
                                                     where e is Area
                                                     select e)
                                                where 0 == r.Area || pdblAreaMinimum > r.Area
                                                select r
                                                                    select e.Id));

            if (0 < redundantAreaArr.Count())
            {
                foreach (ElementId i in redundantAreaArr)
                {
                    // Delete returns the ids of everything it removed, dependent elements
                    // included, so one call can add more than one to the total.
                    messageElementsTotal += doc.Delete(i).Count;
                    if (1 == messageElementsTotal)
                    {
                        messageElementsRedundant++;
                    }
                    else
                    {
                        messageElementsUnplaced++;
                    }
                }
            }

            message = string.Format("{0} Areas ({1} redundant, {2} unplaced, {3} total elements found) deleted.",
             messageElementsUnplaced + messageElementsRedundant, messageElementsRedundant,
             messageElementsUnplaced, messageElementsTotal);


            pstrMsg = message;
            return Result.Succeeded;
        }




        /// <summary>
        /// Returns the plan midpoint of the element's model bounding box and drops Z. Example: Min
        /// (0,0,0) and Max (10,4,3) give (5,2).
        /// </summary>
        public UV GetElementCenter(Element elem)
        {
            BoundingBoxXYZ bounding = elem.get_BoundingBox(null);
            XYZ center = (bounding.Max + bounding.Min) * 0.5;
            return new UV(center.X, center.Y);
        }
        /// <summary>
        /// Moves every element in the Areas category within one transaction, which is committed
        /// after the loop.
        /// </summary>
        public void GetCenterArea(Document doc)
        {
            Transaction trnx = new Transaction(doc);
            trnx.Start("GetAreaCenter");
            FilteredElementCollector collect = new FilteredElementCollector(doc);
            collect.OfCategory(BuiltInCategory.OST_Areas);
            Area elem = null;
            // iterate elements searching for area
            foreach (Element e in collect)
            {
                elem = e as Area;
                double perim = elem.Perimeter;
                // get a point element
                LocationPoint ptLoc = elem.Location as LocationPoint;
                // Points for translation calculation
                UV ptAreaTable = new UV(ptLoc.Point.X, ptLoc.Point.Y);
                // This is the offset from the location point to the centre. Example: a point at
                // (2,1) with its centre at (5,2) moves by (3,1), and Z stays as it is.
                UV ptPolygonCentroid = GetElementCenter(elem) - ptAreaTable;

                // set the final displacement ...
                XYZ vectormoveTo = new XYZ(ptPolygonCentroid.U, ptPolygonCentroid.V, 0);

                // Move the element
                ptLoc.Move(vectormoveTo);
            }
            trnx.Commit();
        }
    }
}
