/*
 * Static and instance helpers for AutoCAD add-ins that act on the active document, on a given
 * database or on AutoCAD's environment settings. The class has no fields, so the methods share no
 * state beyond the application and its active document. Methods that open database objects do so
 * inside a short-lived Transaction. They commit when they write, and only read otherwise. The
 * prompting methods catch exceptions and write them to the command line. CreateCircleInCurrent and
 * CreateImage are registered as commands, and the rest are called from other code. The entity
 * dumper pairs a public prompting method with the private Dump3, which writes a CSV of property
 * values grouped by the class that first exposes each property.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using Realtime.Common.Toolkit;
using Autodesk.AutoCAD.GraphicsSystem;
using Color = Autodesk.AutoCAD.Colors.Color;
using RXClass = Autodesk.AutoCAD.Runtime.RXClass;
using System.Reflection;
using Autodesk.AutoCAD.Internal;

namespace Realtime.AutoCAD.Toolkit
{
    public class AutoCADUtilities
    {
        #region "Batch Processing Tools

        /// <summary>
        /// Looks up a symbol table record by name and prefers a live record over an erased one. It
        /// returns the indexer's id when that record is not erased. Otherwise it returns the first
        /// non-erased record whose name matches ignoring case. Failing both, it returns the erased
        /// id itself, or ObjectId.Null when Has reports no such name.
        /// </summary>
        public static ObjectId GetNonErasedTableRecordId(ObjectId TableId, string Name)
        {
            ObjectId RetValue = ObjectId.Null;
            using (Transaction Tr =
              TableId.Database.TransactionManager.StartTransaction())
            {
                SymbolTable st =
                  Tr.GetObject(TableId, OpenMode.ForRead)
                  as SymbolTable;
                // When Has is false, nothing is scanned and RetValue is still ObjectId.Null.
                if (st.Has(Name) == true)
                {
                    RetValue = st[Name];
                    if (RetValue.IsErased == false)
                    {
                        return RetValue;
                    }
                    // The indexer handed back an erased record, so every entry is opened and
                    // compared by name to find a live one.
                    foreach (ObjectId id in st)
                    {
                        if (id.IsErased == false)
                        {
                            SymbolTableRecord rcd =
                              Tr.GetObject(id, OpenMode.ForRead)
                              as SymbolTableRecord;
                            // The third argument makes the comparison case-insensitive, so a
                            // requested "Walls" matches a record named "WALLS".
                            if (string.Compare(rcd.Name, Name, true) == 0)
                            {
                                return id;
                            }
                        }
                    }
                }
            }
            // Reached only when no live match was found. The value is the erased id from the
            // indexer, or Null.
            return RetValue;
        }

        /// <summary>
        /// Shows one modal alert per open document, in the order the DocumentManager enumerates
        /// them. Each alert must be closed before the next appears.
        /// </summary>
        public void GetOpenDrawingNames()
        {
            foreach (Document doc in
              Application.DocumentManager)
            {
                Application.ShowAlertDialog(doc.Name);
            }
        } // void GetOpenDrawingNames()

        public static bool ValidName(string pstrName)
        {
            bool OK = true;
            try
            {
                // ValidateSymbolName reports an invalid name by throwing. Any exception therefore
                // becomes false, and a normal return leaves OK true.
                SymbolUtilityServices.ValidateSymbolName(pstrName, false);
            }
            catch
            {
                OK = false;
            }
            return OK;
        } // Function ValidName(ByVal pstrName As String) As Boolean

        public void EraseObjectFromHandle()
        {
            Document mdiActiveDocument =
              Application.DocumentManager.MdiActiveDocument;

            Editor ed = mdiActiveDocument.Editor;
            Database db = mdiActiveDocument.Database;

            try
            {
                PromptResult ret =
                  ed.GetString("\nEnter handle of object to erase: ");
                if (PromptStatus.OK == ret.Status)
                {
                    // The typed handle is read as hexadecimal, so "1A3" becomes 419. Text that is
                    // not hex throws, and the catch block below reports it.
                    Int64 Val =
                      Convert.ToInt64(ret.StringResult, 16);
                    Handle ha = new Handle(Val);
                    // With createIfNotFound set to false, a handle that does not exist in this
                    // database raises an exception instead of creating an id.
                    ObjectId id = db.GetObjectId(false, ha, 0);
                    using (Transaction tr =
                      mdiActiveDocument.TransactionManager.StartTransaction())
                    {
                        DBObject obj = tr.GetObject(id, OpenMode.ForWrite);
                        obj.Erase();
                        tr.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("Exception: " + ex);
            }
        }

        /// <summary>
        /// This routine converts a lineweight enum into a useful value.
        /// </summary>
        /// <remarks>
        /// plwtLineWeight.ToString() gives names such as LineWeight009; the last three characters hold the weight in hundredths of a millimetre.
        /// </remarks>
        public static double getLineWeight(LineWeight plwtLineWeight)
        {

            string lws = plwtLineWeight.ToString();
            // LineWeight035 gives "035", and 35 / 100 = 0.35 mm. Math.Min keeps Substring in range
            // for names shorter than three characters. Names that do not end in digits are handled
            // by StringToDouble with the 25 passed to it.
            double lw = lws.Substring(lws.Length - Math.Min(3, lws.Length)).StringToDouble(25d) / 100.0;

            return lw;
        } // double getLineWeight(LineWeight plwtLineWeight)

        public static void RegenAuto(bool pblnOn)
        {
            Document mdiActiveDocument =
              Application.DocumentManager.MdiActiveDocument;

            Editor ed = mdiActiveDocument.Editor;

            // Writes the drawing's REGENMODE setting: true turns automatic regeneration on and
            // false turns it off.
            mdiActiveDocument.Database.Regenmode = pblnOn;
        }

        public static bool isDrawingSaved()
        {
            // DWGTITLED is 0 while the drawing has never been given a name, which is the case that
            // returns false.
            string currentName = Application.GetSystemVariable("DWGTITLED").ToString();

            if (Convert.ToInt16(currentName) == 0){
                return false;            
            }
            return true;
        }

        /// <summary>
        /// P/Invoke bindings to the acedGetEnv and acedSetEnv functions exported by acad.exe, using
        /// the C calling convention. acedGetEnv writes its result into the caller's StringBuilder
        /// buffer.
        /// </summary>
        [DllImport("acad.exe",
            CharSet = CharSet.Auto,
            CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "acedGetEnv")]
        static extern int acedGetEnv(
        string var, [Out] StringBuilder val);
        [DllImport("acad.exe",
            CharSet = CharSet.Auto,
            CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "acedSetEnv")]
        static extern int acedSetEnv(string var, string val);

        public static void testenv()
        {
            // The 1024 capacity is the buffer acedGetEnv fills with the current value.
            StringBuilder sb = new StringBuilder("", 1024);
            acedGetEnv("PATH", sb);
            // Adds ";c:\temp" to whatever value was read and writes the result back under the same
            // name.
            sb.Append(";");
            sb.Append(@"c:\temp");
            acedSetEnv("PATH", sb.ToString());
        }

        public void DumpEntityInfo3_Method()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            try
            {
                using (Transaction tr =
                  db.TransactionManager.StartTransaction())
                {
                    ed.WriteMessage("DumpEntityInfo3 ran.\n");
                    // The pick happens inside the open transaction so the chosen entity can be
                    // opened for read through it.
                    PromptEntityResult res =
                      ed.GetEntity("Pick an AutoCAD entity:");
                    if (res.Status == PromptStatus.OK)
                    {
                        Entity ent =
                          tr.GetObject(res.ObjectId, OpenMode.ForRead)
                          as Entity;
                        Dump3(ent);
                    }
                    // The transaction is committed whether or not an entity was picked.
                    tr.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Writes the properties of obj to a CSV file, one section per type from System.Object down
        /// to the object's concrete type. Each property appears only under the first type in that
        /// chain that exposes it.
        /// </summary>
        private void Dump3(DBObject obj)
        {
            List<Type> typeHierarchy = new List<Type>();
            Type t = obj.GetType();
            // Walks BaseType from the concrete type up to System.Object, which is the last type
            // whose BaseType is null.
            do
            {
                typeHierarchy.Add(t);
                t = t.BaseType;
            } while (t != null);
            typeHierarchy.Reverse(); // Now top down.

            String header = "Name, Value, Category, ComponentType, Description, DisplayName, IsLocalizable, IsReadOnly, PropertyType";
            // ! Specify your own path here
            using (StreamWriter writer = new StreamWriter(@"c:\temp\AcadObjectProperties.csv"))
            {
                // Holds the previous type's property set, so each pass can subtract what the base
                // classes already listed.
                PropertyDescriptorCollection pdcPred = null;
                // Repeat for each Type in the list
                foreach (Type ty in typeHierarchy)
                {
                    writer.WriteLine("** Type {0} properties: ", ty.Name);
                    writer.WriteLine(header);

                    //! Sort alphabetically for clarity!
                    //! This doesn't guarantee a single list - some may locate under redefined properties.
                    PropertyDescriptorCollection currentPDC = TypeDescriptor.GetProperties(ty).Sort();

                    // Substract the previous properties from this list.
                    PropertyDescriptorCollection oldPDC = pdcPred;
                    pdcPred = currentPDC;

                    // Make a list of new properties.
                    List<PropertyDescriptor> newDescriptors = new List<PropertyDescriptor>();
                    foreach (PropertyDescriptor pd in currentPDC)
                    {
                        // A property such as Layer, first seen under Entity, is found in the
                        // previous set when Curve or Circle is processed, so it is not listed
                        // again.
                        if (oldPDC == null || oldPDC.Find(pd.Name, false) == null)
                        {
                            // A new property.
                            newDescriptors.Add(pd);
                        }
                    }

                    // Now convert into a collection in a silly way
                    PropertyDescriptorCollection newProperties = new PropertyDescriptorCollection(newDescriptors.ToArray());

                    // Repeat for each property in the collection.
                    foreach (PropertyDescriptor pdc in newProperties)
                    {
                        object propertyValue = null;
                        string propValue = string.Empty;
                        try
                        {
                            propertyValue = pdc.GetValue(obj);
                            // Properties whose value is null get no row at all.
                            if (propertyValue != null)
                            {
                                propValue = propertyValue.ToString(); // In a blank project the following values throw an error: EvalExpression CircleCenter, IsDerivedFromComObject, IsErased, LinetypeGeneration

                                // Commas inside the value are swapped for semicolons so the row
                                // keeps its nine columns.
                                propValue = propValue.Replace(",", ";");
                                string s = string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}",
                                  pdc.Name,
                                  propValue,
                                  pdc.Category,
                                  pdc.ComponentType.Name,
                                  pdc.Description,
                                  pdc.DisplayName,
                                  pdc.IsLocalizable,
                                  pdc.IsReadOnly,
                                  pdc.PropertyType.Name);
                                writer.WriteLine(s);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Properties that AutoCAD reports as NotApplicable for this object are
                            // skipped silently. GetValue delivers that error as an InnerException.
                            if (ex.InnerException is Autodesk.AutoCAD.Runtime.Exception && (ex.InnerException as Autodesk.AutoCAD.Runtime.Exception).ErrorStatus == Autodesk.AutoCAD.Runtime.ErrorStatus.NotApplicable)
                            {
                                continue;
                            }
                            // Any other failure is rethrown. This ends the whole dump, and the
                            // using block closes the partly written file.
                            throw;
                        }
                    }
                    // A blank line separates one type's section from the next.
                    writer.WriteLine();
                }
            }
        }
        [CommandMethod("CreateCircleInCurrent")]
        public void Test_CreateCircleInCurrent()
        {
            Document doc =
            Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            Matrix3d ucs = ed.CurrentUserCoordinateSystem;

            try
            {
                PromptPointOptions ppo =
                new PromptPointOptions("\nCircle center: ");
                PromptPointResult ppr =
                ed.GetPoint(ppo);
                if (ppr.Status != PromptStatus.OK)
                    return;
                PromptDistanceOptions pdo =
                new PromptDistanceOptions("\nCircle radius: ");
                // The radius prompt rubber-bands a dashed line from the picked center, so a picked
                // point is measured from it.
                pdo.UseBasePoint = true;
                pdo.UseDashedLine = true;
                pdo.BasePoint = ppr.Value;
                PromptDoubleResult pdr =
                ed.GetDistance(pdo);
                if (pdr.Status != PromptStatus.OK)
                    return;
                // The using disposes the managed wrapper. If anything fails before AppendEntity,
                // this also cleans up the circle, which never entered the database.
                using (Circle circ =
                new Circle(ppr.Value, Vector3d.ZAxis, pdr.Value))
                {
                    using (Transaction tr =
                    db.TransactionManager.StartTransaction())
                    {
                        BlockTableRecord curSpace =
                        (BlockTableRecord)
                        tr.GetObject(
                        db.CurrentSpaceId,
                        OpenMode.ForWrite);
                        // GetPoint returns UCS coordinates and the circle was built with the Z
                        // axis in those coordinates. Transforming by the UCS matrix moves the
                        // circle into world coordinates in the current UCS plane.
                        circ.TransformBy(ed.CurrentUserCoordinateSystem);
                        curSpace.AppendEntity(circ);
                        // The new circle must be registered with the transaction after
                        // AppendEntity, or Commit does not keep it.
                        tr.AddNewlyCreatedDBObject(circ, true);
                        tr.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage(ex.ToString());
            }
        }

        [CommandMethod("CreateImage")]
        public static void CreateImage()
        {
            dynamic acad = Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            // The late-bound COM call zooms to the drawing extents, so the preview shows the whole
            // drawing.
            acad.ZoomExtents();
            using (var bmp = Autodesk.AutoCAD.ApplicationServices.DocumentExtension.CapturePreviewImage(
                                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument,
                                376,
                                292
                            )
               ) {
                // Captures a 376 by 292 preview of the active document and saves it as a PNG at a
                // fixed path.
                bmp.Save(@"c:\temp\test.png", System.Drawing.Imaging.ImageFormat.Png);
            }
        }
        #endregion
    }
}
