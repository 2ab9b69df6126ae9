using Autodesk.AutoCAD.DatabaseServices;

namespace SolriVan.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Symbol table look-ups on the id of a table (TextTools.CreateTextStyle).
    /// </summary>
    public static class SymbolTableExtensions
    {
        /// <summary>
        /// Returns the id of the live record named pstrName in the table ptableId, or ObjectId.Null
        /// when the table has no record of that name.
        /// </summary>
        public static ObjectId GetTableRecordId(this ObjectId ptableId, string pstrName)
        {
            return Realtime.AutoCAD.Toolkit.AutoCADUtilities.GetNonErasedTableRecordId(ptableId, pstrName);
        }
    }
}
