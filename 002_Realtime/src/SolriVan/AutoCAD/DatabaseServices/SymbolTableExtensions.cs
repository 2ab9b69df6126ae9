using Autodesk.AutoCAD.DatabaseServices;

namespace SolriVan.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Symbol table look-ups on the id of a table (TextTools.CreateTextStyle).
    /// </summary>
    public static class SymbolTableExtensions
    {
        /// <summary>
        /// Returns the id of the record named pstrName in the table ptableId, or ObjectId.Null when
        /// the table has no record of that name. The name is matched as the table matches it.
        /// </summary>
        public static ObjectId GetTableRecordId(this ObjectId ptableId, string pstrName)
        {
            ObjectId lidRecord = ObjectId.Null;
            using (Transaction tr = ptableId.Database.TransactionManager.StartTransaction())
            {
                SymbolTable st = tr.GetObject(ptableId, OpenMode.ForRead) as SymbolTable;
                if (st != null && st.Has(pstrName))
                    lidRecord = st[pstrName];
                tr.Commit();
            }
            return lidRecord;
        }
    }
}
