/*
 * Provides two drag-driven edits of blocks: BRotateJig previews a block reference rotating about
 * its insertion point together with its editable attributes, and the MTIBJIG command drags a text
 * entity that sits inside one or more block references. BRotateJig's Sampler stores the angle the
 * user points to in _brefAngle, and WorldDraw then rebuilds and draws a temporary reference at
 * that angle, recording each drawn attribute position in _attPos. MTIBJIG composes the container
 * transforms, moves the picked entity into world coordinates, lets DisplacementJig shift it with
 * the cursor, and maps it back into block coordinates only when the drag ends with OK.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using System.Linq;
using Realtime;

namespace Realtime.AutoCAD.Toolkit
{
    partial class BlockTools
    {
        public partial class BRotateJig : DrawJig
        {
            /// <summary>
            /// Reads one angle per cursor move, measured from _insPoint with a rubber band line. An
            /// unchanged angle yields NoChange so no redraw is requested; otherwise the angle is
            /// kept and the prompt status decides between OK and Cancel, so pressing Enter, which
            /// NullResponseAccepted allows, ends the jig as Cancel.
            /// </summary>
            protected override SamplerStatus Sampler(JigPrompts prompts)
            {

                JigPromptAngleOptions pko = new JigPromptAngleOptions();
                pko.UserInputControls = UserInputControls.Accept3dCoordinates | UserInputControls.NullResponseAccepted;
                pko.Message = "Specify rotation :";
                pko.BasePoint = _insPoint;
                pko.UseBasePoint = true;
                pko.Cursor = CursorType.RubberBand;
                PromptDoubleResult per = prompts.AcquireAngle(pko);
                double curVal = per.Value;

                if (_brefAngle == curVal)
                {
                    return SamplerStatus.NoChange;
                }
                else
                {
                    _brefAngle = curVal;
                    if (per.Status == PromptStatus.OK)
                        return SamplerStatus.OK;
                    else
                        return SamplerStatus.Cancel;
                }
            }
            /// <summary>
            /// Draws the preview from scratch on each call: a new in-memory BlockReference on
            /// _btrId at _insPoint, one AttributeReference for each non-constant definition whose
            /// tag has an entry in _attDisps, and finally the reference itself rotated by
            /// _brefAngle; nothing is added to the database.
            /// </summary>
            protected override bool WorldDraw(Autodesk.AutoCAD.GraphicsInterface.WorldDraw draw)
            {

                // Use a copied block reference to avoid "damaging" the original database
                using (BlockReference br = new BlockReference(_insPoint, _btrId))
                {
                    // The transaction is only used to read the definition and its entities, and
                    // id.GetObject below reads through this top transaction.
                    using (Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
                    {
                        BlockTableRecord btr = tr.GetObject(_btrId, OpenMode.ForRead) as BlockTableRecord;
                        foreach (ObjectId id in btr)
                        {
                            AttributeDefinition ad = id.GetObject(OpenMode.ForRead) as AttributeDefinition;
                            if (ad != null && !ad.Constant)
                            {
                                using (AttributeReference ar = new AttributeReference())
                                {
                                    ar.SetAttributeFromBlock(ad, br.BlockTransform);
                                    // The centre of _attExts does not depend on the attribute, so
                                    // every attribute shares the same pivot; for example Min
                                    // (0,0,0) and Max (4,2,0) give (2,1,0).
                                    Point3d curMidPt = _attExts.MinPoint + (_attExts.MaxPoint - _attExts.MinPoint) * 0.5;
                                    // Rotates the centre about the block position in the XY plane:
                                    // with position (0,0,0), centre (2,1,0) and an angle of π/2,
                                    // the offset (2,1,0) becomes (-1,2,0), so the centre moves to
                                    // (-1,2,0).
                                    Vector3d rotDisp = curMidPt - br.Position;
                                    rotDisp = rotDisp.RotateBy(_brefAngle, Vector3d.ZAxis);
                                    curMidPt = br.Position.TransformBy(Matrix3d.Displacement(rotDisp));
                                    // Tags without a stored offset are neither positioned nor
                                    // drawn.
                                    if (_attDisps.ContainsKey(ar.Tag))
                                    {
                                        // The per-tag offset is added without rotation, so with
                                        // offset (0,0.5,0) the attribute in the example lands at
                                        // (-1,2.5,0).
                                        Point3d newAttPos = curMidPt.TransformBy(Matrix3d.Displacement(_attDisps[ar.Tag]));
                                        ar.Position = newAttPos;
                                        // _attPos keeps only the latest position per tag, so after
                                        // the last redraw it holds where each attribute was shown.
                                        if (_attPos.ContainsKey(ar.Tag))
                                        {
                                            _attPos[ar.Tag] = newAttPos;
                                        }
                                        else
                                        {
                                            _attPos.Add(ar.Tag, newAttPos);
                                        }
                                        draw.Geometry.Draw(ar);
                                    }
                                }
                            }
                        }
                        tr.Commit();
                    }
                    // Rotation is set after the loop, so SetAttributeFromBlock used the unrotated
                    // transform, and attribute positions come only from the centre calculation
                    // above.
                    br.Rotation = _brefAngle;
                    draw.Geometry.Draw(br);
                }
                return true;
            }
        }

        /// <summary>
        /// Moves its entity by translation as the cursor moves: _loc is where the entity currently
        /// sits and _pos is the last sampled point.
        /// </summary>
        public class DisplacementJig : EntityJig
        {
            Point3d _pos;
            Point3d _loc;

            public DisplacementJig(Entity ent, Point3d basePt)
                : base(ent)
            {
                // _pos stays at the default origin until the first sample arrives.
                _loc = basePt;
            }

            // Will be called after the Sampler method

            protected override bool Update()
            {
                // Calculate the relative vector between two points
                // and relocate the entity by translation
                Vector3d trans = _pos - _loc;
                // Advancing _loc makes each Update apply only the step since the previous one:
                // with _loc (1,1,0), a sample at (3,2,0) moves the entity by (2,1,0), and a
                // following sample at (4,2,0) moves it by (1,0,0). Without this the entity would
                // get the full distance from the base point again on every call.
                _loc = _pos;
                Matrix3d mat = Matrix3d.Displacement(trans);
                Entity.TransformBy(mat);
                return true;
            }

            // Sample the jigging from the user

            protected override SamplerStatus Sampler(JigPrompts prompts)
            {
                JigPromptPointOptions opts =
                    new JigPromptPointOptions("\nSelect displacement");
                // The rubber band starts at the last sampled point, which is the origin before the
                // first sample.
                opts.BasePoint = _pos;
                opts.UserInputControls = UserInputControls.NoZeroResponseAccepted;
                PromptPointResult res = prompts.AcquirePoint(opts);
                // An identical point returns NoChange, so Update is not called and the entity is
                // not moved twice.
                if (_pos == res.Value)
                {
                    return SamplerStatus.NoChange;
                }
                else
                {
                    _pos = res.Value;
                    return SamplerStatus.OK;
                }
            }
        }

        /// <summary>
        /// Holds the MTIBJIG command.
        /// </summary>
        public class Commands2
        {
            // Move text inside block


            [CommandMethod("MTIBJIG")]
            public static void MoveTextInBlock()
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;
                // Ask user to select text inside block
                PromptNestedEntityOptions entopts =
                    new PromptNestedEntityOptions("\nSelect text inside block");
                // Returns the picked entity inside the block definition together with its chain of
                // containing references, read later through GetContainers.
                PromptNestedEntityResult entres = ed.GetNestedEntity(entopts);

                if (entres.Status != PromptStatus.OK)
                    return;

                // Check if selection is text or user really wants to continue
                ObjectId id = entres.ObjectId;
                RXClass cl = id.ObjectClass;
                // Only DBText, MText and classes derived from them pass without a question.
                if (!cl.IsDerivedFrom(RXClass.GetClass(typeof(DBText))) &&
                    !cl.IsDerivedFrom(RXClass.GetClass(typeof(MText))))
                {
                    ed.WriteMessage(
                        "\nObject is not text, it is a {0}.",
                        cl.Name
                    );
                    PromptKeywordOptions kws =
                        new PromptKeywordOptions("\nDo you want to continue? [Yes/No]", "Yes No");
                    kws.AppendKeywordsToMessage = true;
                    kws.AllowNone = true;
                    kws.Keywords.Default = "No";
                    PromptResult res = ed.GetKeywords(kws);
                    // Only a Yes answer continues; any status other than OK, or an answer of No,
                    // ends the command before anything is opened.
                    if (res.Status != PromptStatus.OK || res.StringResult == "No")
                        return;
                }
                // Start transaction
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    // Starts as identity, so an entity with no containers is dragged with no
                    // transform applied.
                    Matrix3d updateMat = Matrix3d.Identity;
                    // for each enclosing block reference there is a transform - in world coordinates
                    // we need to apply all these transforms to object to move them to same location as they appear on screen
                    ObjectId[] cons = entres.GetContainers();
                    foreach (ObjectId conid in cons)
                    {
                        BlockReference br = tr.GetObject(conid, OpenMode.ForRead) as BlockReference;
                        if (br != null)
                        {
                            // Pre-multiplying applies each later container after the earlier ones:
                            // with containers A then B the result is B·A, so a point goes through
                            // A's transform first and then through B's.
                            updateMat = updateMat.PreMultiplyBy(br.BlockTransform);
                        }
                    }
                    // Now get object and transform it to world coordinates
                    Entity ent =
                        (Entity)tr.GetObject(id, OpenMode.ForWrite);
                    // This changes the entity in the block definition itself, so it must be mapped
                    // back before Commit, and leaving the transaction uncommitted leaves the
                    // definition as it was.
                    ent.TransformBy(updateMat);

                    // Start the drag command and in case user does not cancel the 
                    // transform result back inverting block transform
                    // and mark top level block reference as modified

                    DisplacementJig jig = new DisplacementJig(ent, entres.PickedPoint);
                    // The picked point is the jig base, so the text moves by the cursor's distance
                    // from where it was picked; on cancel the transaction is disposed without
                    // Commit, which undoes both the world transform and the drag.
                    if (ed.Drag(jig).Status == PromptStatus.OK)
                    {
                        // The inverse of the composed transform returns the moved entity to block
                        // definition coordinates while keeping the drag offset.
                        ent.TransformBy(updateMat.Inverse());
                        foreach (ObjectId conid in cons)
                        {
                            // Every container that is an Entity, not only the outermost one, is
                            // opened for write, and the self-assignment records a change without
                            // altering any value.
                            Entity br = tr.GetObject(conid, OpenMode.ForWrite) as Entity;
                            if (br != null)
                            {
                                br.Visible = br.Visible;
                            }
                        }
                        tr.Commit();
                    }
                }
            }
        }
    }
}
