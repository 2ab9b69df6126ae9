/*
 * Two static helpers that change an entity in the active document's database. Each opens the
 * object for write inside a transaction and changes its colour, or its layer with optional ByLayer
 * colour and linetype. Each catches AutoCAD runtime exceptions and shows a message built by
 * UtilityLibrary.ErrorMessage from the exception, the method name and the drawing's file name. The
 * transaction is committed in a finally block, so it is committed whether or not an error
 * occurred.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using Realtime.Common.Toolkit;

namespace Realtime.AutoCAD.Toolkit
{
    class ModifyTools
    {
        #region Public Methods
        //Change the colour of a given object
        public static void changeColour(ObjectId poidObjId, short pshtACI)
        {
            Autodesk.AutoCAD.ApplicationServices.Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = acDoc.Editor;
            Database acCurDb = acDoc.Database;
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    // If the id is not an Entity, the cast yields null and the assignment throws
                    // NullReferenceException. That exception is not the caught type, so it leaves
                    // the method after the finally block runs.
                    DBObject acDBObj = acTrans.GetObject(poidObjId, OpenMode.ForWrite) as DBObject;
                    (acDBObj as Entity).ColorIndex = pshtACI;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exAcadRun)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(exAcadRun, System.Reflection.MethodInfo.GetCurrentMethod().Name.ToString(), acCurDb.Filename.ToString()), "Error");
                    return;
                }
                finally
                {
                    // The finally block also runs after the catch block's return, so the
                    // transaction is committed on that path too; the using block then disposes it.
                    acTrans.Commit();
                }
            }

        }

        //Change the named layer of a given object
        public static void changeLayer(ObjectId poidObjId, ObjectId poidLayId, bool pblnColourByLayer, bool pblnLinetypeByLayer)
        {
            Autodesk.AutoCAD.ApplicationServices.Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.EditorInput.Editor ed = acDoc.Editor;
            Database acCurDb = acDoc.Database;
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    DBObject acDBObj = acTrans.GetObject(poidObjId, OpenMode.ForWrite) as DBObject;
                    (acDBObj as Entity).LayerId = poidLayId;
                    // The layer is assigned first. ColorIndex 256 is the ACI value for ByLayer, so
                    // the entity then takes its colour from that layer.
                    if (pblnColourByLayer == true)
                    {
                        (acDBObj as Entity).ColorIndex = (short)256;
                    }
                    // The string "BYLAYER" makes the entity use its layer's linetype.
                    if (pblnLinetypeByLayer == true)
                    {
                        (acDBObj as Entity).Linetype = "BYLAYER";
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exAcadRun)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(exAcadRun, System.Reflection.MethodInfo.GetCurrentMethod().Name.ToString(), acCurDb.Filename.ToString()), "Error");
                    return;
                }
                finally
                {
                    acTrans.Commit();
                }
            }
        }
        #endregion
    }
}
