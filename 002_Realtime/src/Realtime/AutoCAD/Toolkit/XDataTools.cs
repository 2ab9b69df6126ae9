using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Realtime.Common.Toolkit;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

#if ZWCAD
using Zwsoft.ZwCAD.EditorInput;
using Zwsoft.ZwCAD.Runtime;
using ApplicationServices = Zwsoft.ZwCAD.ApplicationServices;
using DatabaseServices = Zwsoft.ZwCAD.DatabaseServices;
using GraphicsInterface = Zwsoft.ZwCAD.GraphicsInterface;
#else
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.LayerManager;
using ApplicationServices = Autodesk.AutoCAD.ApplicationServices;
using DatabaseServices = Autodesk.AutoCAD.DatabaseServices;
using GraphicsInterface = Autodesk.AutoCAD.GraphicsInterface;


#endif

namespace Realtime.AutoCAD.Toolkit
{

    internal class XDataTools
    {
       // Application name that written in the XDATA  
        const string appName = "XDAPP";
        const string handPref = "HND:";


        //holt appname
        public static void FindAppName()
        {
            var doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                var ed = doc.Editor;
                try
                {
                    var per = ed.GetEntity("Pick entity ");                   
                    var xld = ((Entity)tr.GetObject(per.ObjectId, OpenMode.ForRead)).GetXDataForApplication("ADSK");
                    if (xld != null)
                    {
                        ed.WriteMessage("Xdata with application name ADSK is present");
                        xld.Dispose();
                    }
                    else
                    {
                        ed.WriteMessage("Xdata with application name ADSK is not present");
                    }

                    tr.Commit();
                }
                catch
                {
                    tr.Abort();
                    return;
                }
            }
        }


        public static void setXData(String pstrXDataAppName, String pstrXDataValue, ObjectId poidXDataObj)
        {

            Document doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;


            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                DBObject dbObj = tr.GetObject(poidXDataObj, OpenMode.ForWrite);
                AddRegAppTableRecord(pstrXDataAppName);

                var rb = new ResultBuffer(
                            new TypedValue((int)DxfCode.ExtendedDataRegAppName, pstrXDataAppName),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, pstrXDataValue));
                dbObj.XData = rb;
                rb.Dispose();
                tr.Commit();
            }
        }


        public static void getXData()
        {
            Document doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            PromptEntityOptions peo1 = new PromptEntityOptions("\nSelect entity: ");
            PromptEntityResult per1 = ed.GetEntity(peo1);
            if (per1.Status == PromptStatus.OK)
            {
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    ResultBuffer xRb = tr.GetObject(per1.ObjectId, OpenMode.ForRead).XData;
                    if (xRb == null)
                    {
                        ed.WriteMessage("\nEntity does not have XData attached.");
                        return;
                    }
                    int indent = 0;
                    foreach (TypedValue item in xRb)
                    {
                        ed.WriteMessage("\nTypedValue {0} - type: {1}, value: {2}",
                            indent++, item.TypeCode, item.Value);
                    }

                    xRb.Dispose();

                }
            }
        }



        public static string getXDataValue(ObjectId poidObj, String pstrXDataAppName)
        {
            Document doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            string strXDataValue = string.Empty;

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                ResultBuffer xRb = tr.GetObject(poidObj, OpenMode.ForRead).GetXDataForApplication(pstrXDataAppName);
                if (xRb == null)
                {
                    ed.WriteMessage("\nEntity does not have XData attached.");
                    return strXDataValue;
                }
                foreach (TypedValue item in xRb)
                {
                    if (item.TypeCode == 1000)
                    {
                        strXDataValue = item.Value.ToString();
                        break;
                    }
                }

                xRb.Dispose();
            }
            return strXDataValue;
        }

        //löscht XData nach ID aus der XData Tabelle


        public static void deleteXData(String pstrXDataAppName)
        {
            var doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var ed = doc.Editor;
            var peo = new PromptEntityOptions("\nSelect entity: ");
            var per = ed.GetEntity(peo);

            if (per.Status != PromptStatus.OK)
                return;

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                try
                {
                    DBObject obj = tr.GetObject(per.ObjectId, OpenMode.ForWrite, false);

                    var xdataKType = getXDataValue(obj.Id, "RTI_KrookiId");
                    string strXdataLayer = StringToolsExtensions.GetStringBeforeAfter(xdataKType, "|", true);
                    string strXdataType = StringToolsExtensions.GetStringBeforeAfter(xdataKType, "|", false);
                    string strAppname = "Krooki_" + strXdataLayer + "_Text_ID";
                    SelectionTools.eraseTextByLayerContent(db, ed, strAppname, strXdataLayer, strXdataType, true);

                    ResultBuffer rbEmpty = new ResultBuffer();
                    rbEmpty.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, pstrXDataAppName));
                    obj.XData = rbEmpty;

                    ModifyTools.changeColour(per.ObjectId, 256); //reset original linie


                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(e, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                }
            }
        }

        //löscht XData nach ID aus der XData Tabelle


        public static void deleteXDataAll(String pstrXDataAppName)
        {
            var doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var ed = doc.Editor;
            var peo = new PromptEntityOptions("\nSelect entity: ");
            var per = ed.GetEntity(peo);

            if (per.Status != PromptStatus.OK)
                return;

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                try
                {
                    DBObject obj = tr.GetObject(per.ObjectId, OpenMode.ForWrite, false);
                    ResultBuffer rbEmpty = new ResultBuffer();
                    rbEmpty.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, pstrXDataAppName));
                    obj.XData = rbEmpty;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(e, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                }
            }
        }



        static void AddRegAppTableRecord(String regAppName)
        {
            Document doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                RegAppTable rat = tr.GetObject(db.RegAppTableId, OpenMode.ForRead, false) as RegAppTable;
                if (!rat.Has(regAppName))
                {
                    rat.UpgradeOpen();
                    var ratr = new RegAppTableRecord();
                    ratr.Name = regAppName;
                    rat.Add(ratr);
                    tr.AddNewlyCreatedDBObject(ratr, true);
                }
                tr.Commit();
            }
        }











        public void test2()
        {
            Document doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            PromptEntityResult per = ed.GetEntity("Select a Entity");
            if (per.Status == PromptStatus.OK)
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Entity ent =
                    tr.GetObject(per.ObjectId, OpenMode.ForWrite) as Entity;
                    ResultBuffer rb = ent.GetXDataForApplication("MyTestApp");
                    if (rb == null)
                    {
                        // Let's add our regapp if needed
                        RegAppTable rat =
                        tr.GetObject(ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.RegAppTableId, OpenMode.ForWrite) as RegAppTable;
                        if (!rat.Has("MyTestApp"))
                        {
                            RegAppTableRecord ratr = new RegAppTableRecord();
                            ratr.Name = "MyTestApp";
                            rat.Add(ratr);
                            tr.AddNewlyCreatedDBObject(ratr, true);
                        }
                        // Create our new xdata
                        ent.XData = new ResultBuffer(
                                    new TypedValue((int)DxfCode.ExtendedDataRegAppName, "MyTestApp"),
                                    new TypedValue((int)DxfCode.ExtendedDataAsciiString, "value1"));
                    }
                    else
                    {
                        // Copy the existing values into a list, append one more value and write the list back
                        List<TypedValue> tvs = rb.AsArray().ToList<TypedValue>();
                        tvs.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "value" + tvs.Count.ToString()));
                        ent.XData = new ResultBuffer(tvs.ToArray());
                    }
                    tr.Commit();
                }
            }
        }

        // Writing simple XData
        public void WriteXdata1()
        {
            //get the current document
            //
            Database db = ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            // Start a transaction
            {
                using (Transaction tr = ApplicationServices.Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                {
                    //get the editor
                    Editor ed = ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
                    //open the model space
                    DatabaseServices.BlockTable bt = tr.GetObject(db.BlockTableId,
                        OpenMode.ForRead) as DatabaseServices.BlockTable;
                    tr.GetObject(bt[DatabaseServices.BlockTableRecord.ModelSpace],
                        OpenMode.ForWrite);
                    //get entity
                    PromptEntityOptions peo = new PromptEntityOptions(Environment.NewLine + "Select Entity to Write Xdata: ");
                    PromptEntityResult per = ed.GetEntity(peo);
                    if (per.Status != PromptStatus.OK)
                        return;
                    Entity ent =
                        (Entity)tr.GetObject(per.ObjectId, OpenMode.ForWrite, false, false);
                    //Prompt for what to record in OD
                    PromptStringOptions pstro = new PromptStringOptions(Environment.NewLine + "Contents to record: ");
                    pstro.AllowSpaces = true;
                    PromptResult prDetail = ed.GetString(pstro);
                    //define a new Application for the tagging
                    string mm_appname = "AppGIL1";
                    //open the Application Table (i.e. "RegAppTable")
                    DatabaseServices.RegAppTable rat =
                        (DatabaseServices.RegAppTable)tr.GetObject(db.RegAppTableId,
                                                                  DatabaseServices.OpenMode.ForWrite);
                    //check Application ... if not create and add a new one.
                    if (!rat.Has(mm_appname))
                    {
                        DatabaseServices.RegAppTableRecord ratr =
                            new DatabaseServices.RegAppTableRecord();
                        ratr.Name = mm_appname;
                        rat.Add(ratr);
                        tr.AddNewlyCreatedDBObject(ratr, true);
                    }
                    // the Xdata to add

                    var rb = new DatabaseServices.ResultBuffer();
                    // to create a new appname: 
                    rb.Add(new DatabaseServices.TypedValue(
                        Convert.ToInt32(DatabaseServices.DxfCode.ExtendedDataRegAppName), mm_appname));
                    //add contentd
                    rb.Add(new DatabaseServices.TypedValue(
            Convert.ToInt32(DatabaseServices.DxfCode.ExtendedDataAsciiString), prDetail.StringResult));
                    //attach the Xdata to the entity
                    ent.XData = rb;
                    //commit the transaction
                    tr.Commit();
                }
            }
        }



        // Reading simple XData
        public void ReadXdata1()
        {
            //get the current document
            //
            Database db = ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            // Start a transaction
            {
                using (Transaction tr = ApplicationServices.Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                {
                    //get the editor
                    Editor ed = ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
                    //get entity
                    PromptEntityOptions peo = new PromptEntityOptions(Environment.NewLine + "Select Entity to Read Xdata: ");
                    PromptEntityResult per = ed.GetEntity(peo);
                    if (per.Status != PromptStatus.OK)
                        return;
                    Entity ent =
                        (Entity)tr.GetObject(per.ObjectId, OpenMode.ForRead, false, false);
                    //
                    string mm_appname = "AppGIL1";

                    DatabaseServices.TypedValue mmtv_name = new DatabaseServices.TypedValue();
                    DatabaseServices.TypedValue mmtv_content = new DatabaseServices.TypedValue();

                    DatabaseServices.ResultBuffer resbuf = ent.GetXDataForApplication(mm_appname);

                    if (resbuf != null)
                    {
                        TypedValue[] tvs = resbuf.AsArray();

                        if (tvs.Length == 2)
                        {
                            mmtv_name = tvs[0];
                            mmtv_content = tvs[1];

                            if (mmtv_content.TypeCode == Convert.ToInt32(DatabaseServices.DxfCode.ExtendedDataAsciiString))
                                ed.WriteMessage(Environment.NewLine + "Appname: " + mm_appname + ", recorded Contents: " + mmtv_content.Value?.ToString() + Environment.NewLine);
                            else
                                ed.WriteMessage(Environment.NewLine + "Appname: " + mm_appname + ", Contents isn't a string!!" + Environment.NewLine);
                        }
                        else
                            ed.WriteMessage(Environment.NewLine + "Appname: " + mm_appname + ", incorrect number of value's!!" + Environment.NewLine);
                    }
                    else
                        ed.WriteMessage(Environment.NewLine + "Appname: " + mm_appname + " not found for this entity!!" + Environment.NewLine);


                }
            }
        }





        public static void getXDataObjects()
        {
            var ed = ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
        }



        public void SelectWithXData()
        {
            Document doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            TypedValue tvAppName = new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName);
            SelectionFilter filter = new SelectionFilter(new TypedValue[] { tvAppName });
            PromptSelectionResult psr = ed.GetSelection(filter);
            if (psr.Status != PromptStatus.OK) return;

            ObjectIdCollection idsValidXData = new ObjectIdCollection();
            ObjectIdCollection idsInvalidXData = new ObjectIdCollection();
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                FindValidStripInvalid(
                    tr,
                    tvAppName,
                    psr.Value.GetObjectIds(),
                    idsValidXData,
                    idsInvalidXData);
                tr.Commit();
            }

            ed.WriteMessage(
                  "\nFound {0} objects with valid XData, stripped {1} objects of invalid XData.",
                  idsValidXData.Count,
                  idsInvalidXData.Count);
        }

        void FindValidStripInvalid(
          Transaction tr,
          TypedValue root,
          ObjectId[] ids,
          ObjectIdCollection valid,
          ObjectIdCollection invalid,
          bool strip = true)
        {
            // By convention, every XData set will end with a
            // handle, to an object that MUST be in the same
            // database as the object to which it is attached.
            // This is accomplished by registering the RegApp
            // in the database of the target object.

            // We'll check for this convention - objects that
            // have XData but no 'qualifying' handle will be
            // considered 'stale' and will (optionally) have the
            // XData removed

            foreach (ObjectId id in ids)
            {
                bool valid1 = false;
                DBObject obj =
                    tr.GetObject(id, OpenMode.ForRead);

                using (ResultBuffer rb =
                    obj.GetXDataForApplication((string)root.Value))
                {
                    if (rb != null)
                    {
                        foreach (TypedValue val in rb)
                        {
                            // First find the handle (based on convention)
                            if (val.TypeCode == (int)DxfCode.ExtendedDataAsciiString)
                            {
                                string str = val.Value.ToString();
                                if (str.StartsWith(handPref))
                                {
                                    if (str != handPref + obj.Handle.ToString())
                                        break;
                                    else
                                    {
                                        valid.Add(id);
                                        valid1 = true;
                                    }
                                }
                            }
                        }
                    }
                    if (!valid1)
                    {
                        invalid.Add(id);
                        if (strip)
                        {
                            // Here we know that the object needs it's
                            // XData truncated, so let's upgrade it to
                            // for write, then filter it just to our root'

                            obj.UpgradeOpen();
                            obj.XData =
                                new ResultBuffer(
                                    new TypedValue(
                                        (int)DxfCode.ExtendedDataRegAppName,
                                        (string)root.Value
                                        )
                                    );
                        }
                    }
                }
            }
        }





        public void GetXData()
        {
            Document doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            PromptEntityOptions peo =
              new PromptEntityOptions("\nSelect entity");
            PromptEntityResult per = ed.GetEntity(peo);

            if (per.Status == PromptStatus.OK)
            {
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                using (ResultBuffer rb =
                    tr.GetObject(per.ObjectId, OpenMode.ForRead).XData)
                {
                    if (rb == null)
                    {
                        ed.WriteMessage(
                            "\nEntity does not have XData attached.");
                    }
                    else
                    {
                        int i = 0;
                        foreach (TypedValue val in rb)
                        {
                            ed.WriteMessage(
                              "\nTypedValue {0} - type: {1}, value: {2}",
                              i++, val.TypeCode, val.Value
                            );
                        }
                    }
                }
            }
        }

        public void SetXData()
        {
            Document doc = ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            PromptEntityOptions peo =
              new PromptEntityOptions("\nSelect entity");
            PromptEntityResult per = ed.GetEntity(peo);

            if (per.Status == PromptStatus.OK)
            {
                using (Transaction tr = doc.TransactionManager.StartTransaction())
                {
                    DBObject obj =
                         tr.GetObject(per.ObjectId, OpenMode.ForWrite);
                    // register the application or application will not show up in xdata
                    AddRegAppTableRecord(tr, doc.Database, appName);

                    ResultBuffer rb =
                        new ResultBuffer(
                            new TypedValue(
                                (int)DxfCode.ExtendedDataRegAppName, appName),
                            new TypedValue(
                                (int)DxfCode.ExtendedDataAsciiString,
                                "This is a test string"),
                                // By convention, we include a handle to
                                // another object that must be in the
                                // same DWG
                            new TypedValue(
                                (int)DxfCode.ExtendedDataAsciiString,
                                (handPref + obj.Handle.ToString())
                                )
                            );

                    using (rb)
                    {
                        obj.XData = rb;
                    }

                    tr.Commit();
                }
            }
        }

        // Add the registered application name if it doesn't already exist

        void AddRegAppTableRecord(
            Transaction tr, Database db, string name)
        {
            RegAppTable rat =
                tr.GetObject(db.RegAppTableId, OpenMode.ForRead) as RegAppTable;

            if (!rat.Has(name))
            {
                rat.UpgradeOpen();
                RegAppTableRecord ratr = new RegAppTableRecord();
                ratr.Name = name;
                rat.Add(ratr);
                tr.AddNewlyCreatedDBObject(ratr, true);
            }
        }
    }
}
