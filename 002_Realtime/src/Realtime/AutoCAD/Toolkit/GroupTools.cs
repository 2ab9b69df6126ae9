/*
 * Adds group tools to AutoCAD: listing the drawing's groups, creating a named group of new lines
 * in model space, and toggling a grip overrule that gives each grouped entity an extra grip. The
 * overrule is attached to every Entity, but its custom filter means only entities with a Group
 * among their persistent reactors get the extra behaviour. GetGripPoints draws that grip at the
 * lower-left corner of the combined extents of the group's members. Dragging the grip moves the
 * whole entity by the drag offset. The static fields hold the attached overrule and whether it is
 * on, so each GroupGripOverrule call switches the state.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.GraphicsInterface;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcRx = Autodesk.AutoCAD.Runtime;
using AcGi = Autodesk.AutoCAD.GraphicsInterface;
using System.Collections.Generic;

namespace Realtime.AutoCAD.Toolkit
{
    class GroupTools
    {
        /// <summary>
        /// Opens the group dictionary of the active drawing and writes one line per group to the
        /// command line, giving its name and the number of entities it holds.
        /// </summary>
        public static void ListGroup()
        {
            // Get the current document and database, and start a transaction
            Document acDoc = AcApp.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acDocEd = acDoc.Editor;

            // Start the transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Each dictionary entry's value is the ObjectId of a Group, which is then opened
                // read-only to read its members.
                foreach (DBDictionaryEntry item in acTrans.GetObject(acCurDb.GroupDictionaryId, OpenMode.ForRead) as DBDictionary)
                {
                    Group group = acTrans.GetObject(item.Value, OpenMode.ForRead) as Group;
                    ObjectId[] objectids = group.GetAllEntityIds();
                    acDocEd.WriteMessage(group.Name + " contains " + objectids.Length.ToString() + " entity\n");
                }
                // The transaction only reads, so committing changes nothing in the drawing.
                acTrans.Commit();
            }
        }


        /// <summary>
        /// Each call flips the overrule state, so the first call turns the grouped-entity grip on
        /// and the next one turns it off.
        /// </summary>
        public static void GroupGripOverrule()
        {
            if (m_overruleAdded == false)
            {
                // Attach the overrule
                m_gripOverrule = new GripPointOverrule();
                Overrule.AddOverrule(RXObject.GetClass(typeof(Entity)), m_gripOverrule, true);
                // With a custom filter set, AutoCAD asks IsApplicable before using the overrule,
                // which limits it to entities that belong to a group.
                m_gripOverrule.SetCustomFilter();
                // Overrule.Overruling is a global switch, so it has to be on before any attached
                // overrule takes effect.
                Overrule.Overruling = true;
                m_overruleAdded = true;
            }
            else
            {
                // Remove the overrule
                Overrule.RemoveOverrule(RXObject.GetClass(typeof(Entity)), m_gripOverrule);
                // Turning the global switch off also disables any other overrules in the session,
                // not only this one.
                Overrule.Overruling = false;
                // The instance is disposed and the field set to null after removal, so the next
                // "on" call builds a new overrule.
                m_gripOverrule.Dispose();
                m_gripOverrule = null;
                m_overruleAdded = false;
            }

            // Since we changed the overrule state, we need to regen
            AcApp.DocumentManager.MdiActiveDocument.Editor.Regen();
        }
        
        /// <summary>
        /// Holds the overrule that is currently attached. The removal branch disposes it and
        /// replaces it with null.
        /// </summary>
        private static GripPointOverrule m_gripOverrule = new GripPointOverrule();
        private static Overrule[] m_overrules = new Overrule[] { m_gripOverrule };
        /// <summary>
        /// Records whether the overrule is attached, and GroupGripOverrule branches on it.
        /// </summary>
        private static bool m_overruleAdded = false;

        /// <summary>
        /// Adds one custom grip to each entity that is a member of a group, and moves the entity
        /// when that grip is dragged.
        /// </summary>
        private class GripPointOverrule : GripOverrule
        {
            /// <summary>
            /// Every MyGrip created in GetGripPoints is appended here as well as to the grip
            /// collection AutoCAD receives.
            /// </summary>
            List<GripData> m_grips = new List<GripData>();

            internal GripPointOverrule()
                : base()
            {
            }

            public override void GetGripPoints(Entity entity, GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
            {
                // The base call comes first so that the entity keeps its own grips, and the group
                // grip is added after them.
                base.GetGripPoints(entity, grips, curViewUnitSize, gripSize, curViewDir, bitFlags);
                // Taken from the first member's box; each AddExtents then widens it, so boxes from (0,0)-(10,5) and
                // (20,-3)-(30,2) give a minimum point of (0,-3).
                Extents3d extents = new Extents3d();
                bool hasExtents = false;
                using (Transaction trans = entity.Database.TransactionManager.StartTransaction())
                {
                    // Get group 
                    foreach (ObjectId o in entity.GetPersistentReactorIds())
                    {
                        DBObject obj = trans.GetObject(o, OpenMode.ForRead);
                        Group group = null;
                        if (obj is Group)
                        {
                            group = obj as Group;
                            if (group != null)
                            {
                                foreach (ObjectId id in group.GetAllEntityIds())
                                {
                                    // Members that do not open as an Entity are skipped and add
                                    // nothing to the extents.
                                    Entity ent = trans.GetObject(id, OpenMode.ForRead) as Entity;
                                    if (ent != null)
                                    {
                                        Extents3d extnCurr = ent.GeometricExtents;
                                        if (hasExtents)
                                        {
                                            extents.AddExtents(extnCurr);
                                        }
                                        else
                                        {
                                            extents = extnCurr;
                                            hasExtents = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    trans.Commit();
                }

                MyGrip gripPoint;

                gripPoint = new MyGrip();
                // One grip is added for each call, placed at the minimum corner of the extents
                // collected across all of the entity's groups.
                gripPoint.GripPoint = extents.MinPoint;
                m_grips.Add(gripPoint);
                grips.Add(gripPoint);
            }

            /// <summary>
            /// For each grip being dragged, a MyGrip moves the whole entity by the offset, and any
            /// other grip is handed to the base implementation along with the whole collection.
            /// </summary>
            public override  void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags)
            {
                foreach (GripData grip in grips)
                {
                    if (grip as MyGrip != null)
                    {
                        // Matrix3d.Displacement builds a pure translation, so the entity keeps its
                        // shape and orientation. An offset of (5,2,0) moves every point 5 units
                        // along X and 2 along Y.
                        entity.TransformBy(Matrix3d.Displacement(offset));
                    }
                    else
                    {
                        base.MoveGripPointsAt(entity, grips, offset, bitFlags);
                    }
                }
            }

            /// <summary>
            /// Returns true when any persistent reactor of the entity is a Group. Otherwise, and
            /// for non-entities, it returns false.
            /// </summary>
            public override bool IsApplicable(RXObject overruledSubject)
            {
                bool bRes = false;
                try
                {
                    Entity entity = overruledSubject as Entity;
                    // Entities without a database are not resident in a drawing and cannot be
                    // checked for groups, so they stay unapplicable.
                    if (entity != null && entity.Database != null)
                    {
                        using (Transaction trans = entity.Database.TransactionManager.StartTransaction())
                        {
                            // Get group 
                            foreach (ObjectId o in entity.GetPersistentReactorIds())
                            {
                                DBObject obj = trans.GetObject(o, OpenMode.ForRead);
                                Group group = null;
                                if (obj is Group)
                                {
                                    group = obj as Group;
                                    if (group != null)
                                    {
                                        bRes = true;
                                    }
                                }
                            }
                            trans.Commit();
                        }

                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception is written to the command line and the method still returns
                    // false, so the overrule is not applied.
                    AcApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage(ex.Message);
                }
                return bRes;
            }

            /// <summary>
            /// The grip that GetGripPoints adds, drawn as a filled circle instead of the default
            /// grip square.
            /// </summary>
            internal class MyGrip : GripData
            {
                public MyGrip()
                    : base()
                {
                }

                /// <summary>
                /// Returning true tells AutoCAD that the grip has drawn itself.
                /// </summary>
                public override bool ViewportDraw(ViewportDraw vd, ObjectId entityId, GripData.DrawType type, Point3d? imageGripPoint, int gripSize)
                {
                    Point2d ptInPixels = vd.Viewport.GetNumPixelsInUnitSquare(GripPoint);

                    vd.SubEntityTraits.Color = 2;
                    vd.SubEntityTraits.FillType = FillType.FillAlways;

                    // Converts the grip size from pixels into drawing units. With gripSize 5 and
                    // 50 pixels per drawing unit along X, the radius is 5 / 50 = 0.1.
                    double radius = gripSize / ptInPixels.X;
                    vd.Geometry.Circle(GripPoint, radius, vd.Viewport.ViewDirection);
                    return true;
                }
            }

           
        }

        // create a group

        public void CreateGroup()
        {
            // Get the current document and database, and start a transaction
            Document acDoc = AcApp.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acDocEd = acDoc.Editor;

            // Start the transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Group dictionary
                DBDictionary acGroupDict =
                acTrans.GetObject(acCurDb.GroupDictionaryId,
                OpenMode.ForRead) as DBDictionary;

                // Get the group name
                PromptStringOptions pStrOpts = new PromptStringOptions("\nEnter new group name: ");
                // Group names may contain spaces, so the prompt accepts them instead of ending the
                // input at a space.
                pStrOpts.AllowSpaces = true;
                string groupName = "";
                do
                {
                    // Prompt for the group name
                    PromptResult pStrRes = acDocEd.GetString(pStrOpts);
                    // Cancelling the prompt returns before any commit, so the transaction is
                    // disposed and nothing is written to the drawing.
                    if (pStrRes.Status != PromptStatus.OK) { return; }

                    // Check that the group name is valid 
                    try
                    {
                        // ValidateSymbolName throws for a name that is not allowed, and the catch
                        // below turns that into a message so the loop asks again.
                        SymbolUtilityServices.ValidateSymbolName(pStrRes.StringResult, false);

                        // Check that a group with this name doesn't already exist
                        if (acGroupDict.Contains(pStrRes.StringResult))
                            acDocEd.WriteMessage("\nA group with this name already exists.");
                        else
                            groupName = pStrRes.StringResult;
                    }
                    catch
                    {
                        // The loop keeps prompting until groupName holds a valid name that is not
                        // already in the group dictionary.
                        acDocEd.WriteMessage("\nInvalid group name.");
                    }
                } while (groupName == "");

                // Create Group
                Group acGroup = new Group("Test group", true);

                // Upgrade the Group Open for Write
                acGroupDict.UpgradeOpen();

                // Add the new group to the dictionary
                acGroupDict.SetAt(groupName, acGroup);

                // Add the new object to the transaction
                acTrans.AddNewlyCreatedDBObject(acGroup, true);


                // create some geometry 

                //  Open the Block table record Model space for write
                BlockTable acBlkTbl;
                BlockTableRecord acBlkTblRec;
                acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId,
                OpenMode.ForRead) as BlockTable;
                // Model space is opened for write because the new entities are appended to it.
                acBlkTblRec = acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace],
                OpenMode.ForWrite) as BlockTableRecord;

               

                // Create the lines and add them to the drawing 

                ObjectIdCollection objectIdcollection = new ObjectIdCollection();
                // Creates whatever entities EntityTools.CreateSquareOfLines returns for the
                // argument 100.
                DBObjectCollection dBObjectCollection = EntityTools.CreateSquareOfLines(100);

                foreach (Entity ent in dBObjectCollection)
                {
                    // append entity 
                    ObjectId id = acBlkTblRec.AppendEntity(ent);
                    // Appending gives each entity its ObjectId, and the group needs these IDs, so
                    // the entities must be in the database before InsertAt.
                    objectIdcollection.Add(id);
                    acTrans.AddNewlyCreatedDBObject(ent, true); 
                }

                // Add the new objects to the group
                acGroup.InsertAt(0, objectIdcollection);

                // Commit the transaction
                acTrans.Commit();

                // Output the name of the group and its number of entities to the Command Line window
                acDocEd.WriteMessage("\nCreated group named \"{0}\" containing {1} " + "entities.", groupName, dBObjectCollection.Count);
            }
        }

    }
}
