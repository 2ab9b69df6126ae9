/*
 * Looks up symbol-table entries in a drawing database and prints shape font details.
 * GetSymbolTableRecId uses GetSymbolTableId to map a record type to its table, then returns the
 * named record's id, or a null ObjectId if the name is absent. GetShpName lists the font files
 * behind the shape dashes of the ZigZag linetype in the active drawing. Both open tables read-only
 * in their own transaction and commit it at the end.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Realtime.AutoCAD.Toolkit;
using Realtime.Common.Resources;
using Realtime.Common.Toolkit;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Realtime.AutoCAD.Toolkit
{
    class StyleTools
    {
        /// <summary>
        /// Returns a default, null ObjectId when the name is not in the table, so callers should
        /// check IsNull; the lookup only reads, inside its own transaction.
        /// </summary>
        public static ObjectId GetSymbolTableRecId(Type classType, string symName, Database pdb)
        {
            ObjectId recId = GetSymbolTableId(classType, pdb);
            ObjectId result;
            result = new ObjectId();
            using (Transaction tr =
               pdb.TransactionManager.StartTransaction())
            {
                try
                {
                    SymbolTable table =
                        tr.GetObject(recId, OpenMode.ForRead) as SymbolTable;
                    // Has is checked before indexing because the table indexer throws for a
                    // missing name.
                    if (table.Has(symName))
                    {
                        result = table[symName];
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception errMessage)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(errMessage, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(),  pdb.Filename.ToString()),"Error");
                }
                finally
                {
                    // Committed in finally because nothing was changed; the commit also runs after
                    // a caught error.
                    tr.Commit();

                }
            }
            return result;
        }

        /// <summary>
        /// Maps each of the nine symbol-table record types to its table id on the database; any
        /// other type falls through to a null ObjectId.
        /// </summary>
        public static ObjectId GetSymbolTableId(Type classType, Database pdb)
        {
            if (classType == typeof(BlockTableRecord))
                return pdb.BlockTableId;
            else if (classType == typeof(DimStyleTableRecord))
                return pdb.DimStyleTableId;
            else if (classType == typeof(LayerTableRecord))
                return pdb.LayerTableId;
            else if (classType == typeof(LinetypeTableRecord))
                return pdb.LinetypeTableId;
            else if (classType == typeof(TextStyleTableRecord))
                return pdb.TextStyleTableId;
            else if (classType == typeof(RegAppTableRecord))
                return pdb.RegAppTableId;
            else if (classType == typeof(UcsTableRecord))
                return pdb.UcsTableId;
            else if (classType == typeof(ViewTableRecord))
                return pdb.ViewTableId;
            else if (classType == typeof(ViewportTableRecord))
                return pdb.ViewportTableId;
            // no default
            return new ObjectId();
        }

        /// <summary>
        /// Works on the active document and the fixed linetype name ZigZag; if that linetype is not
        /// in the drawing, nothing is printed.
        /// </summary>
        public static void GetShpName()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            // Start a transaction
            using (Transaction trans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Linetype table for read
                LinetypeTable acLineTypTbl;
                acLineTypTbl = trans.GetObject(acCurDb.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;
                if (acLineTypTbl.Has("ZigZag"))//Check to see if ZigZag exists in the linetype file
                {
                    LinetypeTableRecord acLinetypTblRec;//open linetype
                    acLinetypTblRec = trans.GetObject(acLineTypTbl["ZigZag"], OpenMode.ForRead) as LinetypeTableRecord;

                    // Get the total number of dashes
                    int LNumDashes = acLinetypTblRec.NumDashes;
                    ed.WriteMessage(acLinetypTblRec.Name + "\n");
                    // Dashes run from index 0 to NumDashes - 1, and each shape dash prints its
                    // style's font file indented under the linetype name.
                    for (int i = 0; i < LNumDashes; i++)
                    {
                        // Only shape dashes have a TextStyle assigned, 0 is no Shape
                        if (acLinetypTblRec.ShapeNumberAt(i) != 0)
                        {
                            // Get the ObjectId from the LinetypeTableRecord
                            ObjectId lTxtStyleId;
                            lTxtStyleId = acLinetypTblRec.ShapeStyleAt(i);

                            // Open the TextStyleTableRecord
                            TextStyleTableRecord acTextStyleTblRec;
                            acTextStyleTblRec = trans.GetObject(lTxtStyleId, OpenMode.ForRead) as TextStyleTableRecord;

                            // Report the AutoCAD font file name
                            ed.WriteMessage("   " + acTextStyleTblRec.FileName + "\n");
                        }
                    }
                }
                // Commit only ends this read-only transaction; nothing was modified.
                trans.Commit();
            }
        }

    
    }
}
