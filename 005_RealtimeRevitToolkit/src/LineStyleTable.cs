/*
 * A typed DataTable whose rows expose the three grid columns as the Selected, Name and ElementID
 * properties. The GetRowType and NewRowFromBuilder overrides make NewRow build LineStyleRow
 * objects, which is what lets GetNewRow cast its result. A row is filled through the properties
 * and then passed to Add.
 */
using System;
using System.Data;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The line styles or patterns listed in the line-style purge grid. The columns are named
    /// as the grid reads them: colSelected, colName, colElementID.
    /// </summary>
    public class LineStyleTable : DataTable
    {
        public LineStyleTable() : base("LineStyles")
        {
            Columns.Add("colSelected", typeof(bool));
            Columns.Add("colName", typeof(string));
            // The element id is held as text, not as a number.
            Columns.Add("colElementID", typeof(string));
        }

        public LineStyleRow GetNewRow()
        {
            return (LineStyleRow)NewRow();
        }

        public void Add(LineStyleRow prow)
        {
            Rows.Add(prow);
        }

        protected override Type GetRowType()
        {
            return typeof(LineStyleRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            return new LineStyleRow(pBuilder);
        }
    }

    public class LineStyleRow : DataRow
    {
        internal LineStyleRow(DataRowBuilder pBuilder) : base(pBuilder)
        {
        }

        public bool Selected
        {
            // The cast throws when the cell still holds DBNull, so a row read before this column
            // is set cannot be read; Name and ElementID behave the same way.
            get { return (bool)this["colSelected"]; }
            set { this["colSelected"] = value; }
        }

        public string Name
        {
            get { return (string)this["colName"]; }
            set { this["colName"] = value; }
        }

        public string ElementID
        {
            get { return (string)this["colElementID"]; }
            set { this["colElementID"] = value; }
        }
    }
}
