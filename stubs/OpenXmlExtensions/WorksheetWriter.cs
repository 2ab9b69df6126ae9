// Stand-in for the OpenXML add-on DocumentFormat.OpenXml.Extensions (SimpleOOXML), which no
// package registry serves. Only what ExcelTools.UpdateCell calls: a WorksheetWriter over one
// worksheet part that pastes a number or a text into a cell named by its address (e.g. "B2"),
// writing the cell for real through DocumentFormat.OpenXml.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DocumentFormat.OpenXml.Extensions
{
    /// <summary>Writes cell values into one worksheet of an open spreadsheet document.</summary>
    public class WorksheetWriter
    {
        private readonly SpreadsheetDocument _document;
        private readonly WorksheetPart _worksheetPart;

        public WorksheetWriter(SpreadsheetDocument spreadsheet, WorksheetPart worksheetPart)
        {
            _document = spreadsheet;
            _worksheetPart = worksheetPart;
        }

        /// <summary>Writes a number into the cell at the address.</summary>
        public void PasteNumber(string address, string value)
        {
            Cell cell = FindCell(address);
            cell.DataType = null;
            cell.CellValue = new CellValue(value);
        }

        /// <summary>Writes a text into the cell at the address, through the shared string table.</summary>
        public void PasteText(string address, string value)
        {
            WorkbookPart workbookPart = _document.WorkbookPart;
            SharedStringTablePart sstPart = workbookPart.SharedStringTablePart ?? workbookPart.AddNewPart<SharedStringTablePart>();
            if (sstPart.SharedStringTable == null) sstPart.SharedStringTable = new SharedStringTable();
            int index = 0;
            bool found = false;
            foreach (SharedStringItem item in sstPart.SharedStringTable.Elements<SharedStringItem>())
            {
                if (item.InnerText == value) { found = true; break; }
                index++;
            }
            if (!found)
            {
                sstPart.SharedStringTable.AppendChild(new SharedStringItem(new Text(value)));
                sstPart.SharedStringTable.Save();
            }
            Cell cell = FindCell(address);
            cell.DataType = new EnumValue<CellValues>(CellValues.SharedString);
            cell.CellValue = new CellValue(index.ToString());
        }

        /// <summary>Finds the cell at the address, making its row and the cell in column order when absent.</summary>
        private Cell FindCell(string address)
        {
            Match match = Regex.Match(address.ToUpperInvariant(), @"^([A-Z]+)(\d+)$");
            if (!match.Success) throw new ArgumentException("Not a cell address: " + address, nameof(address));
            string column = match.Groups[1].Value;
            uint rowIndex = uint.Parse(match.Groups[2].Value);
            string reference = column + rowIndex;

            Worksheet worksheet = _worksheetPart.Worksheet;
            SheetData sheetData = worksheet.GetFirstChild<SheetData>() ?? worksheet.AppendChild(new SheetData());
            Row row = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value == rowIndex);
            if (row == null)
            {
                row = new Row { RowIndex = rowIndex };
                Row after = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value > rowIndex);
                sheetData.InsertBefore(row, after);
            }
            Cell cell = row.Elements<Cell>().FirstOrDefault(c => c.CellReference != null && c.CellReference.Value == reference);
            if (cell != null) return cell;
            cell = new Cell { CellReference = reference };
            Cell next = row.Elements<Cell>().FirstOrDefault(c => c.CellReference != null && ColumnNumber(c.CellReference.Value) > ColumnNumber(reference));
            row.InsertBefore(cell, next);
            return cell;
        }

        private static int ColumnNumber(string reference)
        {
            int number = 0;
            foreach (char c in reference)
            {
                if (!char.IsLetter(c)) break;
                number = number * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            }
            return number;
        }
    }
}
