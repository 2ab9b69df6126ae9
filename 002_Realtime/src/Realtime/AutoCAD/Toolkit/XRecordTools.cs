using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Realtime.AutoCAD.Toolkit
{
    class XRecordTools
    {
        public void SetXrecord(string dictName, string key, ResultBuffer resbuf)
        {
            // Get a pointer to the current database
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            // Start a transaction
            using (Transaction startTransaction = db.TransactionManager.StartTransaction())
            {
                DBDictionary NOD =
                  startTransaction.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead)
                    as DBDictionary;
                DBDictionary xrecordDict;
                // Opens an existing named dictionary for writing, or creates it under the Named
                // Objects Dictionary. Creating it requires upgrading NOD to write mode first.
                if (NOD.Contains(dictName) == true)
                {
                    xrecordDict = (DBDictionary)startTransaction.GetObject(NOD.GetAt(dictName), OpenMode.ForWrite);
                }
                else
                {
                    // Else create one
                    xrecordDict = new DBDictionary();
                    NOD.UpgradeOpen();
                    NOD.SetAt(dictName, xrecordDict);
                    // A new object must be registered with the transaction after it gets an owner,
                    // or it is not managed by this transaction.
                    startTransaction.AddNewlyCreatedDBObject(xrecordDict, true);
                }

                // Create a new Xrecord instance
                Xrecord xrec = new Xrecord();
                // Set the data on it
                xrec.Data = resbuf;

                // SetAt replaces any existing record under the same key, so each key holds at most
                // one Xrecord.
                xrecordDict.SetAt(key, xrec);
                startTransaction.AddNewlyCreatedDBObject(xrec, true);

                // Save the new object to the database
                startTransaction.Commit();
            }
        }

        /// <summary>
        /// Returns null when the dictionary, the key, or an Xrecord of that type is missing.
        /// </summary>
        public ResultBuffer GetXrecord(string dictName, string key)
        {
            // Get a pointer to the current database
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            // Start a transaction
            using (Transaction startTransaction = db.TransactionManager.StartTransaction())
            {
                // Opens the Named Object Dictionary for read
                DBDictionary NOD =
                  startTransaction.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead)
                    as DBDictionary;
                if (NOD.Contains(dictName) == false)
                {
                    return (null);
                }

                // Opens our Xrecord Dictionary for read
                DBDictionary xrecordDict =
                    startTransaction.GetObject(NOD.GetAt(dictName), OpenMode.ForRead)
                        as DBDictionary;
                if (xrecordDict == null)
                    return (null);
                if (xrecordDict.Contains(key) == false)
                {
                    return (null);
                }
                Xrecord xrec = startTransaction.GetObject(xrecordDict.GetAt(key), OpenMode.ForRead)
                                    as Xrecord;
                if (xrec == null)
                {
                    return (null);
                }
                return xrec.Data;
            }
        }

        public void copyExtDic()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Get objects to be copied
            // Select the entity whose dictionary must be copied to the destination entity
            PromptEntityResult SourceEnt = ed.GetEntity("Select source entity");
            if (SourceEnt.Status != PromptStatus.OK)
                return;

            // Select the entity who receives the new dictionary
            PromptEntityResult TargetEnt = ed.GetEntity("Select target entity");
            if (TargetEnt.Status != PromptStatus.OK)
                return;

            ObjectIdCollection idsOfRetEnts = new ObjectIdCollection();
            ObjectId sourceExtdicObjId = ObjectId.Null;
            ObjectId targetExtdicObjId = ObjectId.Null;

            // Copy extension dictionaries
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Only the entries of the source's extension dictionary are collected. If the
                // source has no extension dictionary, the method reports this and returns without
                // creating anything on the target.
                sourceExtdicObjId = tr.GetObject(SourceEnt.ObjectId, OpenMode.ForRead).ExtensionDictionary;
                if (sourceExtdicObjId != ObjectId.Null)
                {
                    // Get Source Extension Dictionary Objects
                    DBDictionary sourceExtdic = (DBDictionary)tr.GetObject(sourceExtdicObjId, OpenMode.ForRead);

                    foreach (DBDictionaryEntry entry in sourceExtdic)
                    {
                        // Loop through all of the items in the dictionary
                        idsOfRetEnts.Add(entry.Value);
                    }
                } else
                {
                    ed.WriteMessage("No dictionary to copy");
                    // Returning here disposes the transaction without a commit, so nothing is
                    // changed.
                    return;
                }
                
                // Get Target Entity
                DBObject targEnt = tr.GetObject(TargetEnt.ObjectId, OpenMode.ForRead);
                // Get target extension dictionary, or create a new one
                targetExtdicObjId = targEnt.ExtensionDictionary;
                if (targetExtdicObjId == ObjectId.Null)
                {
                    // The target is opened for read, so it must be upgraded to write before an
                    // extension dictionary can be created.
                    targEnt.UpgradeOpen();
                    targEnt.CreateExtensionDictionary();
                    targetExtdicObjId = targEnt.ExtensionDictionary;
                }
                // Commits so the new target dictionary exists in the database before
                // DeepCloneObjects runs outside this transaction.
                tr.Commit();
            }

            // Copy the dictionary
            IdMapping mapping = new IdMapping();
            // Clones the source entries into the target dictionary. The clones get new generated
            // names, and the mapping records each source id next to its clone id.
            db.DeepCloneObjects(idsOfRetEnts, targetExtdicObjId, mapping, false);

            // Set the keys (names of XRecords)
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Get source and target extension dictionairies for read and write respectively
                DBDictionary sourceExtDic = (DBDictionary)tr.GetObject(sourceExtdicObjId, OpenMode.ForRead);
                // Opened for write because SetName renames the entries inside it.
                DBDictionary targetExtDic = (DBDictionary)tr.GetObject(targetExtdicObjId, OpenMode.ForWrite);

                // Walk through the pairs of source and cloned objects
                foreach (IdPair pair in mapping)
                {
                    if (!pair.IsPrimary || !idsOfRetEnts.Contains(pair.Key))
                        continue;
                    // Get the XRecord.
                    // pair.Value is ID of cloned XRecord
                    tr.GetObject(pair.Value, OpenMode.ForRead);
                    //Change the name of the XRecord.
                    targetExtDic.SetName(
                        // current name of the cloned XRecord [pair.Value]
                        targetExtDic.NameAt(pair.Value),
                        // name of the source XRecord [pair.Key]
                        sourceExtDic.NameAt(pair.Key));
                }

                // Commit the changes
                tr.Commit();
            }
        }
    }
}
