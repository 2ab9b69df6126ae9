/*
 * Reorganises Revit annotation in the active document and view. AlignTags narrows the selection to
 * independent tags with leaders. Inside a transaction group that is rolled back, it gives each tag
 * a temporary free horizontal leader, measures the tags and orders them from top to bottom. Then,
 * in one transaction, it shifts each tag sideways so its measured box lines up with the topmost
 * tag's left edge, and rebuilds its head, elbow and end by a case kept in the static runCase slot,
 * asking the user to pick a leader end for free-ended tags. The other public methods each run one
 * transaction: they delete tags with empty text in the active view, delete elevation markers
 * without elevations, and append asterisks to repeated door Mark values.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Realtime.Common.Toolkit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Realtime.Revit.Toolkit
{
    class TagTools
    {
        /// <summary>
        /// When set, case 0 leaves a tag untouched if its elbow already sits level with the tag's
        /// measured middle, and lets an existing elbow inside the tagged element's horizontal
        /// extent keep its X.
        /// </summary>
        bool m_IsTagFineTunedManually;
        /// <summary>
        /// Copied into a local at the start of AlignTags; when true, message boxes report the
        /// chosen case and an elbow height.
        /// </summary>
        bool DEBUG;
        /// <summary>
        /// Returns the active-view bounding box of the element the tag points at, not of the tag
        /// itself; idOfTag must name an IndependentTag.
        /// </summary>
        private BoundingBoxXYZ GetTaggedBB(Document pDoc, ElementId idOfTag)
        {
            IndependentTag pTag = pDoc.GetElement(idOfTag) as IndependentTag;
            Element e = pDoc.GetElement(pTag.TaggedLocalElementId);
            BoundingBoxXYZ bb = e.get_BoundingBox(pDoc.ActiveView);
            return bb;
        }
        /// <summary>
        /// Orders ids by the vertical middle of each element's active-view box, highest first, by
        /// repeatedly taking the largest remaining middle and removing it from the parallel lists.
        /// For middles 2, 5 and 3 the result is the ids for 5, 3, 2; equal middles keep their input
        /// order because IndexOf and Remove both act on the first match.
        /// </summary>
        private IList<ElementId> SortList(Document doc, IList<ElementId> elmList)
        {
            IList<ElementId> sortedElmId = new List<ElementId>();
            IList<double> byList = new List<double>();
            IList<ElementId> unsortedElmId = new List<ElementId>();
            // Working copy whose entries are removed in step with byList, so that the two lists'
            // indexes stay aligned.
            foreach (ElementId i in elmList)
            {
                unsortedElmId.Add(i);
            }
            foreach (ElementId i in elmList)
            {
                BoundingBoxXYZ bb = doc.GetElement(i).get_BoundingBox(doc.ActiveView);
                byList.Add((bb.Max.Y + bb.Min.Y) / 2);
            }
            foreach (ElementId i in elmList)
            {
                double maxBY = byList.Max();
                sortedElmId.Add(unsortedElmId[byList.IndexOf(maxBY)]);
                unsortedElmId.RemoveAt(byList.IndexOf(maxBY));
                byList.Remove(maxBY);
            }
            return sortedElmId;

        }
        /// <summary>
        /// True when the elbow's Y is almost equal to the given middle; a tag whose LeaderElbow
        /// read throws also counts as straight.
        /// </summary>
        private bool IsStraightElbow(IndependentTag tag, double tagMidPoint)
        {
            try
            {
                return MathTools.IsAlmostEqual(tag.LeaderElbow.Y, tagMidPoint);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// The caller only passes ids already confirmed to be IndependentTag, so the cast result is
        /// used without a check.
        /// </summary>
        private bool HasLeader(Document doc, ElementId ckt)
        {
            IndependentTag pTag = doc.GetElement(ckt) as IndependentTag;
            return pTag.HasLeader;
        }

        /// <summary>
        /// Probes for an elbow by reading LeaderElbow, which throws when there is none, so whether
        /// the read succeeds is the answer.
        /// </summary>
        private bool HasElbow(IndependentTag tag)
        {
            //don't assume that if the tag has a leader that it has an elbow. the tag may not have a leader or it may be oriented vertically
            try
            {
                double d = tag.LeaderElbow.Y;
                return true;
            }
            catch
            {
                return false; //this catch clause keeps if from throwing exceptions
            }
        }
        /// <summary>
        /// Places the elbow elbowFraction of the way from the head's X toward the leader X, on
        /// whichever side the leader is. With tagX 0, leaderX 10 and 0.7 the elbow is at 7; with
        /// tagX 10 and leaderX 0 it is at 0 + 0.3 * 10 = 3, again 7 units from the head.
        /// </summary>
        private double GetElbowLocationX(double tagX, double leaderX, double elbowFraction)
        {
            double elbowX = 0;
            if (leaderX > tagX)
                elbowX = tagX + elbowFraction * (leaderX - tagX);
            else
                elbowX = leaderX + (1 - elbowFraction) * (tagX - leaderX);
            return elbowX;
        }
        /// <summary>
        /// Base spacing in model units at view scale 100, scaled in AlignTags by the active view's
        /// scale.
        /// </summary>
        private double LINESPACE = 1;
        public void AlignTags(UIDocument uidoc)
        {
            bool DEBUG = this.DEBUG;
            Int32 scpv = uidoc.ActiveView.Scale; //scale per view
            // The tolerance grows linearly with the view scale: at 1:50 it is 1 * 50 / 100 = 0.5.
            double newLINESPACE = LINESPACE * scpv / 100; //0.1 for scale 1:300
            double labelElbowFraction = 0.7; //the elbow is proportional to the distance of the TagBody from the Element; this value is the location along that range
            double elbowFraction = 0.7;//the elbow is proportional to the distance of the TagHead from the Element; this value is the location along that range
            bool hasLinkedLeader = false;


            double taggedX = 0;
            double taggedMidY = 0;
            double taggedY = 0;
            double taggedZ = 0;

            IList<BoundingBoxXYZ> bbCKTList = new List<BoundingBoxXYZ>();
            Document doc = uidoc.Document;
            //get list of selected elements
            IList<ElementId> LstElmIds = uidoc.Selection.GetElementIds() as IList<ElementId>;
            #region filter selected elements to only include Tags with Leaders
            IList<ElementId> taggedEleIdList = new List<ElementId>();
            foreach (ElementId eid in LstElmIds)
            {
                // Compares the exact runtime type name, so only plain IndependentTag objects pass,
                // and HasLeader is called only after that so its cast succeeds.
                if (doc.GetElement(eid).GetType().ToString().Equals("Autodesk.Revit.DB.IndependentTag") && HasLeader(doc, eid))
                {
                    taggedEleIdList.Add(eid);
                }
            }

            //throw out the filtering if there are not enough valid tags
            if (taggedEleIdList.Count == 0)
            {
                disp("Please select at least ONE VALID tag.");
                return;
            }
            #endregion

            #region behind the scenes: initialize leader locations and get bounding box info
            IList<ElementId> orderedIdList = new List<ElementId>() as IList<ElementId>;
            // Everything in this group is rolled back; it only measures the tags with a uniform
            // temporary leader so their boxes and order are comparable.
            using (TransactionGroup tsGrsp = new TransactionGroup(doc))
            {
                tsGrsp.Start("starting leader creation");
                using (Transaction tsBoxCollectionLeaderCreation = new Transaction(doc))
                {
                    foreach (ElementId ckt in taggedEleIdList)
                    {
                        // Each tag's leader is set in its own committed transaction inside the
                        // group, so the boxes read below reflect the temporary leaders.
                        tsBoxCollectionLeaderCreation.Start("Sub transact start");
                        IndependentTag pTag = doc.GetElement(ckt) as IndependentTag;
                        pTag.LeaderEndCondition = LeaderEndCondition.Free;
                        // The temporary elbow sits 1 unit and the free end 6 units to the right of
                        // the head, both level with it.
                        pTag.LeaderElbow = new XYZ(pTag.TagHeadPosition.X + 1, pTag.TagHeadPosition.Y, pTag.TagHeadPosition.Z);
                        pTag.LeaderEnd = new XYZ(pTag.TagHeadPosition.X + 6, pTag.TagHeadPosition.Y, pTag.TagHeadPosition.Z);
                        tsBoxCollectionLeaderCreation.Commit();
                    }
                }

                // Sorting and box capture happen before the rollback, so bbCKTList holds the
                // measured boxes in the same top-to-bottom order as orderedIdList and is indexed
                // by counter below.
                orderedIdList = SortList(doc, taggedEleIdList);
                foreach (ElementId ckt in orderedIdList)
                {
                    BoundingBoxXYZ pBox = doc.GetElement(ckt).get_BoundingBox(doc.ActiveView);
                    bbCKTList.Add(pBox);
                }

                // remove the created leaders to start from a clean state
                tsGrsp.RollBack();
            }
            #endregion

            #region operate on the orderedIdList. this is where the red marks will start to emerge across the model.
            XYZ bbXMIN = (doc.GetElement(orderedIdList[0]) as IndependentTag).TagHeadPosition;
            using (Transaction tsAlignTags = new Transaction(doc))
            {
                tsAlignTags.Start("Align tags to left");
                int counter = 0;
                foreach (ElementId ckt in orderedIdList)
                {
                    // runCase is static and shared, so it must be reset for every tag. The first
                    // fixValue after this reset decides the case, which turns the order of the
                    // checks below into a priority: linked 4, then free end 2, then 3, then 1 or
                    // 0.
                    runCase.flushValue();
                    IndependentTag pCKT = (doc.GetElement(ckt) as IndependentTag); //ckt is an ElementId but for system call pCKT must be an element, hence the cast here
                    XYZ newTagHeadPosition = null;
                    XYZ newElbowPosition = null;
                    XYZ newEndPosition = null;

                    // Middle of this tag's measured box, taken while the temporary leader was in
                    // place; the cases below use it as the tag's vertical reference.
                    double cktMidY = (bbCKTList[counter].Max.Y + bbCKTList[counter].Min.Y) / 2;
                    double surveyedMaxDiff = pCKT.TagHeadPosition.Y - cktMidY;
                    // Assigned directly rather than through fixValue; it then skips the case
                    // checks below because value is no longer under 4.
                    if (pCKT.TaggedLocalElementId.IntegerValue < 0 && !pCKT.IsOrphaned) runCase.value = 4; //not handling tags who are associated with elements in linked rvt (id < 0) unless the tag is orphaned

                    XYZ newBBMid = new XYZ(bbXMIN.X, pCKT.TagHeadPosition.Y, pCKT.TagHeadPosition.Z);

                    // The elbow and free end are saved before the move and written back after it,
                    // so the move shifts the head while those leader points keep their former
                    // coordinates.
                    bool keptElbow = HasElbow(pCKT);
                    if (keptElbow)
                    {
                        newElbowPosition = new XYZ(pCKT.LeaderElbow.X, pCKT.LeaderElbow.Y, pCKT.LeaderElbow.Z);
                    }

                    bool keptEnd = pCKT.LeaderEndCondition.Equals(LeaderEndCondition.Free);
                    if (keptEnd)
                    {
                        newEndPosition = new XYZ(pCKT.LeaderEnd.X, pCKT.LeaderEnd.Y, pCKT.LeaderEnd.Z);
                    }
                    // Horizontal shift that lines up this tag's measured left edge with the
                    // topmost tag's; if the first box has Min.X 10 and this one 14, the tag moves
                    // by -4.
                    ElementTransformUtils.MoveElement(doc, ckt, new XYZ(bbCKTList[0].Min.X - bbCKTList[counter].Min.X, 0, 0));
                    if (keptElbow)
                    {
                        pCKT.LeaderElbow = newElbowPosition;
                    }
                    if (keptEnd)
                    {
                        pCKT.LeaderEnd = newEndPosition;
                    }

                    if (runCase.value < 4)
                    {
                        // Height of the tagged element's box, compared below with the spacing
                        // tolerance.
                        double htNewTagLabel = Math.Abs(GetTaggedBB(doc, ckt).Max.Y - GetTaggedBB(doc, ckt).Min.Y);
                        BoundingBoxXYZ bbBody = GetTaggedBB(doc, ckt);
                        taggedX = (bbBody.Max.X + bbBody.Min.X) / 2;
                        taggedMidY = (bbBody.Max.Y + bbBody.Min.Y) / 2;
                        taggedZ = bbBody.Max.Z;

                        // Checked against the tag's real state after the temporary leaders were
                        // rolled back, so only tags whose leader was already free prompt for a
                        // pick.
                        if (pCKT.LeaderEndCondition.Equals(LeaderEndCondition.Free))
                        {
                            runCase.fixValue(2); //the X value of the LeaderEnd is set above in either the keptEnd or not-keptEnd cases
                        }
                        // Case 3: a tagged element no taller than the tolerance, with the tag head
                        // within one tolerance above or below its box.
                        if (htNewTagLabel <= newLINESPACE && GetTaggedBB(doc, ckt).Max.Y + newLINESPACE >= pCKT.TagHeadPosition.Y &&
                            pCKT.TagHeadPosition.Y >= GetTaggedBB(doc, ckt).Min.Y - newLINESPACE)
                        {
                            //for a tag that goes with a single element; keep the tag head where it was in y-dimension; the leader elbow is pushed left or right to lie between the tagbody and the element
                            runCase.fixValue(3);
                        }
                        // Case 1 when the tag's measured middle falls within the element's
                        // vertical extent, otherwise case 0; either applies only if no earlier
                        // check fixed the case.
                        if (bbBody.Min.Y <= cktMidY && cktMidY <= bbBody.Max.Y)
                        {
                            //assume tags that already overlap elements are in a good spot; runCase 1
                            runCase.fixValue(1);
                        }
                        else
                        {
                            runCase.fixValue(0);
                        }
                    }
                    if (DEBUG) disp("Enter switch with runCase:" + runCase.value);
                    switch (runCase.value)
                    {
                        // Case 0 tests two bands: the measured middle lying within one tolerance
                        // below the element's Min.Y, or within one tolerance above its Max.Y.
                        case 0:

                            //adjust tag to try to make it overlap the target ckt
                            double topBeyond = GetTaggedBB(doc, ckt).Min.Y - newLINESPACE;
                            double bottomBeyond = GetTaggedBB(doc, ckt).Max.Y + newLINESPACE;
                            surveyedMaxDiff = pCKT.TagHeadPosition.Y - cktMidY; //need to reset since pCKT has been modified
                            if (cktMidY >= topBeyond && cktMidY <= topBeyond + newLINESPACE)
                            {

                                taggedY = GetTaggedBB(doc, ckt).Min.Y;
                                // With Min.Y 5, tolerance 1, middle 4.5 and head Y 4.8, the offset
                                // is 0.3 and the head moves to 5.3, so the middle lands on the
                                // element's lower edge; the elbow is set level with that edge, 70%
                                // of the way toward the element's centre X.
                                pCKT.TagHeadPosition = new XYZ(pCKT.TagHeadPosition.X, taggedY + surveyedMaxDiff, pCKT.TagHeadPosition.Z);

                                pCKT.LeaderElbow = new XYZ(GetElbowLocationX(pCKT.TagHeadPosition.X, taggedX, elbowFraction), taggedY, pCKT.TagHeadPosition.Z);
                                if (DEBUG) disp(pCKT.LeaderElbow.Y.ToString());
                                break;
                            }
                            else if (cktMidY <= bottomBeyond && cktMidY >= bottomBeyond - newLINESPACE)
                            {

                                // Mirror of the branch above: the measured middle lands on the
                                // element's upper edge.
                                taggedY = GetTaggedBB(doc, ckt).Max.Y;
                                pCKT.TagHeadPosition = new XYZ(pCKT.TagHeadPosition.X, taggedY + surveyedMaxDiff, pCKT.TagHeadPosition.Z);

                                pCKT.LeaderElbow = new XYZ(GetElbowLocationX(pCKT.TagHeadPosition.X, taggedX, elbowFraction), taggedY, pCKT.TagHeadPosition.Z);

                                break;
                            }

                            else
                            {

                                //Not overlapping
                                //Case F1: tag roughly lies along tagged middle (tagX and/or tagMidY may be off)
                                if (IsStraightElbow(pCKT, cktMidY) &&
                                    m_IsTagFineTunedManually)
                                {
                                    //the tag is left as it is
                                }
                                else
                                {//case F1: tag tilted

                                    // Outside both bands the head stays put and only the elbow
                                    // moves level with the measured middle. It goes to the
                                    // element's centre X when there is no elbow, keeps its X when
                                    // the flag is set and it lies within the element's horizontal
                                    // extent, and otherwise goes to the centre X.
                                    if (!HasElbow(pCKT))
                                    {
                                        pCKT.LeaderElbow = new XYZ(taggedX, cktMidY, taggedZ);
                                    }
                                    else if (m_IsTagFineTunedManually &&
                                        pCKT.LeaderElbow.X >= GetTaggedBB(doc, ckt).Min.X &&
                                        pCKT.LeaderElbow.X <= GetTaggedBB(doc, ckt).Max.X)
                                    {
                                        pCKT.LeaderElbow = new XYZ(pCKT.LeaderElbow.X, cktMidY, taggedZ);
                                    }
                                    else
                                    {
                                        pCKT.LeaderElbow = new XYZ(taggedX, cktMidY, taggedZ);
                                    }

                                }
                            }
                            break;

                        // Case 1 keeps the head and end, moving the elbow 70% of the way from the
                        // head toward the element's centre X, at the measured middle's height.
                        case 1: //Case F3: Tag inside element
                            //keep both the tag head and the leader end where it was; adjust the elbow to the right of midpoint of the tag and taghead
                            double elbowX = GetElbowLocationX(pCKT.TagHeadPosition.X, taggedX, elbowFraction);
                            // Z is the top of the element's box, as in the other cases that use
                            // taggedZ.
                            pCKT.LeaderElbow = new XYZ(elbowX, cktMidY, taggedZ);
                            break;

                        case 2: //Case F4A: (Tag is free) Tag is far from element the LeaderEnd must be less precisely estimated; prompt user to pick leader end

                            // Selects only this tag so the user can see which one the pick is for.
                            HighlightSingleElement(uidoc, ckt);
                            XYZ pPoint = null;
                            try
                            {
                                pPoint = uidoc.Selection.PickPoint("Pick Leader End | " + pCKT.TagText);
                            }
                            catch (Autodesk.Revit.Exceptions.OperationCanceledException ex)
                            {
                                // Returning here leaves the using block without Commit, and Revit
                                // rolls back an uncommitted transaction when it is disposed, so
                                // changes to earlier tags in this run are discarded too.
                                disp("Operation terminated! Some or all tags might not be aligned." + System.Environment.NewLine + ex.Message);
                                return;
                            }
                            catch (Autodesk.Revit.Exceptions.InvalidOperationException ex)
                            {
                                disp("There is NO WORKPLANE set for current view. Please set one." + System.Environment.NewLine + ex.Message);
                                return;
                            }
                            // A pick within one tolerance of the head's height is treated as a
                            // horizontal leader. The head moves so the measured middle sits at the
                            // pick's Y, the elbow goes 70% of the way from the head toward the
                            // pick, and the end is the pick itself.
                            if (Math.Abs(pPoint.Y - pCKT.TagHeadPosition.Y) <= newLINESPACE)
                            { //the leader is more horizontal

                                surveyedMaxDiff = pCKT.TagHeadPosition.Y - cktMidY;
                                pCKT.TagHeadPosition = new XYZ(pCKT.TagHeadPosition.X, pPoint.Y + surveyedMaxDiff, pCKT.TagHeadPosition.Z);

                                double newElbowX = GetElbowLocationX(pCKT.TagHeadPosition.X, pPoint.X, labelElbowFraction);

                                pCKT.LeaderElbow = new XYZ(newElbowX, pPoint.Y, pPoint.Z);
                                pCKT.LeaderEnd = new XYZ(pPoint.X, pPoint.Y, pPoint.Z);
                            }
                            else
                            { //the leader is more vertical
                                // Otherwise the elbow sits directly above or below the picked
                                // point at the measured middle's height, giving a vertical leg
                                // down or up to the pick.
                                pCKT.LeaderElbow = new XYZ(pPoint.X, ((bbCKTList[counter].Max.Y + bbCKTList[counter].Min.Y) / 2), pPoint.Z);
                                pCKT.LeaderEnd = new XYZ(pPoint.X, pPoint.Y, pPoint.Z);
                            }

                            break;
                        // Case 3 moves the head so the measured middle aligns with the element's
                        // box middle, and halves the elbow fraction: with head X 0 and element
                        // centre X 10 the elbow lands at 3.5.
                        case 3:
                            //do very little shifting to the tag; fine tune twice as close since it has two lines: put it closer to the middle of the two lines; elbow proportion depends on distance between diameters
                            pCKT.TagHeadPosition = new XYZ(pCKT.TagHeadPosition.X, taggedMidY + surveyedMaxDiff, pCKT.TagHeadPosition.Z);
                            elbowX = GetElbowLocationX(pCKT.TagHeadPosition.X, taggedX, elbowFraction / 2);
                            pCKT.LeaderElbow = new XYZ(elbowX, taggedMidY, taggedZ);
                            break;
                        case 4: //tags that belong to another model are not adjusted
                            // Recorded so that one message is shown after commit; these tags were
                            // still moved sideways above.
                            hasLinkedLeader = true;
                            break;
                    }
                    // Keeps bbCKTList indexing aligned with orderedIdList.
                    counter += 1;
                }
                tsAlignTags.Commit();
            }
            if (hasLinkedLeader)
            {
                disp("One of the TAGGED object is from a linked file. The leader elbow will not be adjusted for that one.");
            }
            #endregion
        }
        /// <summary>
        /// Replaces the current selection with the single id and refreshes the view; it is called
        /// while the alignment transaction is open.
        /// </summary>
        private void HighlightSingleElement(UIDocument pUiDoc, ElementId pEid)
        {
            Document pDoc = pUiDoc.Document;
            ICollection<ElementId> elements = new List<ElementId>();
            elements.Add(pEid);
            pUiDoc.Selection.SetElementIds(elements);
            pUiDoc.RefreshActiveView();
        }
        private void disp(String txt)
        {

            TaskDialog.Show("Info", txt);
        }



        /// <summary>
        /// Collects only tags in the active view whose text is empty and deletes them in a single
        /// transaction.
        /// </summary>
        public void DeleteEmptyTags(Document pDoc)
        {
            using (Transaction pTs = new Transaction(pDoc, "Delete empty tags"))
            {
                pTs.Start();
                #region Delete emppty tags

                FilteredElementCollector pCol = new FilteredElementCollector(pDoc, pDoc.ActiveView.Id);

                pDoc.Delete((from q in pCol.OfClass(typeof(IndependentTag)).Cast<IndependentTag>() where q.TagText == "" select q.Id).ToList());

                pTs.Commit();
                #endregion //Delete emppty tags
            }
        }

        /// <summary>
        /// Searches the whole document, not just the view, for elevation markers reporting no
        /// elevations and deletes them together.
        /// </summary>
        public void DeleteUnusedElevations(Document pDoc)
        {
            using (Transaction pTs = new Transaction(pDoc, "Delete unused elevations"))
            {
                pTs.Start();
                #region Delete unused elevations

                FilteredElementCollector pCol = new FilteredElementCollector(pDoc);

                pDoc.Delete((from q in pCol.OfClass(typeof(ElevationMarker)).Cast<ElevationMarker>() where !q.HasElevations() select q.Id).ToList());

                pTs.Commit();
                #endregion //Delete unused elevations
            }
        }

        /// <summary>
        /// Walks door family instances in collector order. The first holder of a Mark keeps it, and
        /// each later duplicate gets asterisks appended until the value is unused, so three doors
        /// marked D1 become D1, D1* and D1**. Every written value is recorded, so a door already
        /// marked D1* further down the list would itself become D1**.
        /// </summary>
        public void MakeMarksUnique(Document pDoc)
        {
            FilteredElementCollector eleWithMark = new FilteredElementCollector(pDoc);
            IList<Element> lstEleWithMarks = eleWithMark.OfCategory(BuiltInCategory.OST_Doors).OfClass(typeof(FamilyInstance)).ToList<Element>();

            if (lstEleWithMarks.Count > 0)
            {
                IList<string> AssignedMarks = new List<string>();
                using (Transaction trans = new Transaction(pDoc, "Modify Mark values"))
                {
                    trans.Start();
                    foreach (Element ele in lstEleWithMarks)
                    {
                        Parameter mark_ = ele.LookupParameter("Mark");
                        string newMark = mark_.AsString();
                        if (AssignedMarks.Contains(newMark))
                        {
                            while (AssignedMarks.Contains(newMark))
                            {
                                newMark = newMark + "*";
                            }
                            // Set is called only when the value changed; unchanged marks are still
                            // recorded below.
                            mark_.Set(newMark);
                        }
                        AssignedMarks.Add(newMark);
                    }
                    trans.Commit();
                }
            }
        }
    }
}
