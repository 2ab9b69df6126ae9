/*
 * Reads and writes .xlsx workbooks through the Open XML SDK, with ClosedXML used for CSV
 * conversion and for reading a cell's strikethrough flag. Reading turns a cell's stored text into
 * a display value: the formula text is stripped, shared-string indexes are looked up, booleans
 * become TRUE or FALSE, and numbers styled with a date format become short dates through
 * GetDateTimeCellFormats. Writing either rebuilds a sheet's SheetData from a DataTable, storing
 * every value as a string cell, or sets single cells by 1-based column and row index through
 * SetCellValue, which creates missing rows, cells and column entries in sorted position.
 * Path-based methods open and close the file themselves, while methods taking a
 * SpreadsheetDocument, WorkbookPart or stream leave opening, saving and disposal to the caller.
 * Several methods catch exceptions and show them in a message box instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Extensions;
using ClosedXML.Excel;
using System.Diagnostics;
using Realtime.Common.Toolkit;


namespace Realtime.OpenXML.Toolkit
{
    /// <summary>
    /// Holds no instance state; its only fields are the static date-format tables and regex used by
    /// GetDateTimeCellFormats, so the few instance methods behave like static ones.
    /// </summary>
    public class ExcelTools
    {

        /// <summary>
        /// Maps each cell format index onto the numbering format that makes it a date or time
        /// format; the index is the CellFormat's position in the stylesheet, which is the value a
        /// cell's StyleIndex points to. Example: CellFormats [xf0 without ApplyNumberFormat, xf1
        /// applying id 14, xf2 applying custom id 165 with code "yyyy-mm-dd"] yields {1: built-in
        /// 14, 2: custom 165}, so a cell with StyleIndex 2 counts as a date.
        /// </summary>
        public static Dictionary<UInt32, NumberingFormat> GetDateTimeCellFormats(WorkbookPart workbookPart)
        {
            // The workbook must have a styles part with a CellFormats element; these chained reads
            // do not allow for either to be missing.
            var stylesPart = workbookPart.WorkbookStylesPart;
            var stylesheet = stylesPart.Stylesheet;
            var numberingFormats = stylesheet.NumberingFormats;
            // Without a NumberingFormats element only built-in ids can match. Custom formats are
            // keyed by NumberFormatId, and ToDictionary throws if two share one id.
            var dateTimeNumberingFormats = (numberingFormats == null ? Enumerable.Empty<NumberingFormat>() : numberingFormats.Descendants<NumberingFormat>())
                .Where(nf => dateTimeFormatRegex.Match(nf.FormatCode.Value).Success)
                .ToDictionary(nf => (UInt32)nf.NumberFormatId.Value);
            var cellFormats = stylesheet.CellFormats.Descendants<CellFormat>();
            var dateTimeFormats = new Dictionary<UInt32, NumberingFormat>();
            // id must advance on every iteration, skipped entries included, or later indexes would
            // stop lining up with StyleIndex values.
            uint id = 0;
            foreach (var cellFormat in cellFormats)
            {
                // A format that does not apply its number format is not taken as a date style even
                // if it names a date id, but it still takes up an index.
                if (cellFormat.ApplyNumberFormat == null || !cellFormat.ApplyNumberFormat.Value)
                {
                    id++;
                    continue;
                }
                // SpreadsheetML reserves number format ids below 164 for built-in formats, which
                // have no NumberingFormat element of their own, so they are matched against the
                // static id table instead of the regex results.
                if (cellFormat.NumberFormatId.Value < 164)
                {
                    // Prédéfini
                    if (builtInDateTimeNumberFormats.ContainsKey(cellFormat.NumberFormatId.Value))
                        dateTimeFormats.Add(id, builtInDateTimeNumberFormats[cellFormat.NumberFormatId.Value]);
                }
                else if (dateTimeNumberingFormats.ContainsKey(cellFormat.NumberFormatId.Value))
                    dateTimeFormats.Add(id, dateTimeNumberingFormats[cellFormat.NumberFormatId.Value]);
                id++;
            }
            return dateTimeFormats;
        }
        /// <summary>
        /// Rebuilds the full format map from the stylesheet on every call, so checking many cells
        /// repeats that scan once per cell. A cell without a StyleIndex is reported as not a date,
        /// even when format 0 is one.
        /// </summary>
        public static bool IsDateTimeCell(WorkbookPart workbookPart, Cell cell)
        {
            return cell.StyleIndex != null && GetDateTimeCellFormats(workbookPart).ContainsKey((UInt32)cell.StyleIndex);
        }

        /// <summary>
        /// Built-in number format ids that GetDateTimeCellFormats treats as date or time formats
        /// when a cell format applies them.
        /// </summary>
        static uint[] builtInDateTimeNumberFormatIDs = {
    14u, 15u, 16u, 17u, 18u, 19u, 20u, 21u, 22u, 27u, 28u, 29u, 30u, 31u, 32u, 33u, 34u, 35u, 36u, 45u, 46u, 47u, 50u, 51u,
    52u, 53u, 54u, 55u, 56u, 57u, 58u
  };
        /// <summary>
        /// Field initializers run in textual order, so the id array above must stay declared first
        /// or this would be built from null. Each entry carries only its id and no FormatCode, so
        /// callers learn that a built-in format is a date but not its pattern.
        /// </summary>
        static Dictionary<UInt32, NumberingFormat> builtInDateTimeNumberFormats = builtInDateTimeNumberFormatIDs
            .ToDictionary(id => id, id => new NumberingFormat() { NumberFormatId = id });
        /// <summary>
        /// Decides whether a custom FormatCode is a date or time format; compiled once and shared
        /// by every call. Examples: "0.00" does not match, while "yyyy-mm-dd" matches through its
        /// y, m and d run and "[h]:mm" matches through the elapsed-hours token.
        /// </summary>
        static Regex dateTimeFormatRegex = new Regex(@"((?=([^[]*\[[^[\]]*\])*([^[]*[ymdhs]+[^\]]*))|.*\[(h|mm|ss)\].*)", RegexOptions.Compiled);
        /// <summary>
        /// Reads the whole file as UTF-8 at once and splits each line on the delimiter with no
        /// quote handling, so "a;b;;c" becomes ["a","b","","c"] and a quoted field holding the
        /// delimiter is split too. The Select is lazy, so lines are split again each time the
        /// result is enumerated.
        /// </summary>
        private static IEnumerable<string[]> ReadCsv(string pstrFileNameFull, char delimiter = ';')
        {
            return File.ReadAllLines(pstrFileNameFull, Encoding.UTF8).Select(a => a.Split(delimiter));
        }

        /// <summary>
        /// Writes each CSV line into a new single-sheet workbook, one field per cell starting at
        /// A1, and saves it to excelFileName. Every field passes through TypeConverter.TryConvert
        /// before it becomes the cell value. Returns false without creating a file when there are
        /// no lines.
        /// </summary>
        private static bool ConvertWithClosedXml(string excelFileName, string worksheetName, IEnumerable<string[]> csvLines)
        {

            // Count() enumerates the lazy sequence once just for this check, and the loop below
            // enumerates it a second time.
            if (csvLines == null || csvLines.Count() == 0)
                return false;

            int integerIndex = 0;
            int j = 0;

            using (var wb = new XLWorkbook())
            {
                var sheet = wb.Worksheets.Add(worksheetName);
                {

                    // ClosedXML row and column numbers are 1-based, so line one goes to row 1 and
                    // its first field to column 1.
                    integerIndex = 1;
                    foreach (var line in csvLines)
                    {
                        j = 1;
                        foreach (var item in line)
                        {
                            sheet.Cell(integerIndex, j).Value = TypeConverter.TryConvert(item);
                            j++;
                        }
                        integerIndex++;
                    }
                }
                // The file is written only here, after all cells are filled, so an exception while
                // filling leaves no file behind.
                wb.SaveAs(excelFileName);
            }
            return true;
        }

        /// <summary>
        /// Console harness that times ReadCsv plus ConvertWithClosedXml on a comma-separated sample
        /// and writes the result as ClosedXml.xlsx into a Results folder under the application base
        /// directory. The CSV name is relative, so it resolves against the current working
        /// directory, which may differ from the base directory.
        /// </summary>
        private static void TESTCSV2XLSX(string[] args)
        {
            // In this example, FL_insurance_sample.csv is
            // in the \bin folder.
            string csvFileName = "FL_insurance_sample.csv";

            // Create a directory called Results in \bin.
            var execDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Results");

            // An existing Results folder is emptied first so each run starts without leftover
            // output.
            if (!Directory.Exists(execDir))
                Directory.CreateDirectory(execDir);
            else
                Directory.GetFiles(execDir).ForEach(f => File.Delete(f));

            Stopwatch sw = new Stopwatch();

            Console.WriteLine("Converting with ClosedXml ...");
            sw = new Stopwatch();
            // The timed span covers reading, splitting, converting and saving.
            sw.Start();
            var csvLines = ReadCsv(csvFileName, ',');
            ConvertWithClosedXml(Path.Combine(execDir, "ClosedXml.xlsx"), "ClosedXml", csvLines);
            sw.Stop();
            Console.WriteLine("Time elapsed: {0}", sw.Elapsed);

            Console.WriteLine("Finished!");
            // Blocks until Enter is pressed so the console stays open to show the timing.
            Console.ReadLine();
        }

        /// <summary>Exports dataset to excel file </summary>
        /// <remarks>5/10/2011 - modified to respect dataset table name</remarks>
        /// <param name="ds"></param>
        /// <param name="pstrDestination"></param>
        public static void ExportDataSetToExcel(DataSet ds, string pstrDestination)
        {
            // The destination must already be a valid .xlsx file with a Sheets element; it is read
            // fully into memory, each table of the DataSet is added as a new sheet named after the
            // table, and the bytes are written back over the same path.
            byte[] bytes;
            bytes = File.ReadAllBytes(pstrDestination);
            using (MemoryStream mem = new MemoryStream())
            {
                // The bytes are copied into an expandable MemoryStream rather than wrapping the
                // array, because a MemoryStream built over an existing array cannot grow and the
                // edited package may need more room.
                mem.Write(bytes, 0, bytes.Length);
                using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Open(mem, true))
                {
                    // Only a starting value; once the workbook has any sheet the id is recomputed
                    // below.
                    uint sheetID = 1;
                    foreach (DataTable table in ds.Tables)
                    {
                        //Add Sheets to the Workbook.
                        WorksheetPart worksheetPart = excelDoc.WorkbookPart.AddNewPart<WorksheetPart>();
                        SheetData sd = new SheetData();
                        worksheetPart.Worksheet = new Worksheet(sd);
                        var sheets = excelDoc.WorkbookPart.Workbook.GetFirstChild<Sheets>();
                        string relationshipId = excelDoc.WorkbookPart.GetIdOfPart(worksheetPart);
                        // The new SheetId is one above the highest present, recomputed per table
                        // so tables added in one call get distinct ids. Example: existing ids 1
                        // and 3 give 4 for the first table and 5 for the second.
                        if (sheets.Elements<Sheet>().Count() > 0)
                            sheetID = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).Max() + 1;
                        Sheet sheet = new Sheet() { Id = relationshipId, SheetId = sheetID, Name = table.TableName };
                        sheets.Append(sheet);
                        // Rows and cells get no RowIndex or CellReference, so their position comes
                        // only from their order in SheetData.
                        Row headerRow = new Row();
                        List<string> columns = new List<string>();
                        foreach (DataColumn column in table.Columns)
                        {
                            columns.Add(column.ColumnName);
                            Cell cell = new Cell();
                            // Every value, numeric or not, is stored as a string cell, so numbers
                            // and dates arrive in the sheet as text.
                            cell.DataType = CellValues.String;
                            cell.CellValue = new CellValue(column.ColumnName);
                            headerRow.AppendChild(cell);
                        }
                        sd.AppendChild(headerRow);
                        foreach (DataRow row in table.Rows)
                        {
                            Row dataRow = new Row();
                            // The header's column list drives each data row, keeping values
                            // aligned under their headers; a DBNull value becomes an empty string.
                            foreach (String col in columns)
                            {
                                Cell cell = new Cell();
                                cell.DataType = CellValues.String;
                                cell.CellValue = new CellValue(row[col].ToString());
                                dataRow.AppendChild(cell);
                            }
                            sd.AppendChild(dataRow);
                        }
                    }
                }
                // Runs after the SpreadsheetDocument has been disposed, since the edits are
                // flushed into mem on disposal and ToArray must see them.
                File.WriteAllBytes(pstrDestination, mem.ToArray());
            }
        }

        /// <summary>Exports dataset to worksheet </summary>
        /// <remarks></remarks>
        /// <param name="ds"></param>
        public void ExportDataSet(DataSet ds, string pstrDestination)
        {
            // Replaces the contents of the sheet named "Raw data", matched ignoring case, with a
            // header row and the rows of the first table in the DataSet. The sheet must exist, as
            // the lookup result is dereferenced directly. Changes are written when the document is
            // disposed at the end of the using block.
            using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(pstrDestination, true))
            {
                WorkbookPart wbPart = spreadsheetDocument.WorkbookPart;
                string relId = spreadsheetDocument.WorkbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>().FirstOrDefault(s => String.Compare(s.Name, "Raw data", true) == 0).Id;
                WorksheetPart worksheetPart = (WorksheetPart)spreadsheetDocument.WorkbookPart.GetPartById(relId);

                SheetData sd = new SheetData();
                Row headerRow = new Row();
                List<string> columns = new List<string>();
                // Only the first table is exported; a DataSet with no tables throws here.
                DataTable table = ds.Tables[0];
                foreach (DataColumn column in table.Columns)
                {
                    columns.Add(column.ColumnName);
                    Cell cell = new Cell();
                    cell.DataType = CellValues.String;
                    cell.CellValue = new CellValue(column.ColumnName);
                    headerRow.AppendChild(cell);
                }
                sd.AppendChild(headerRow);

                foreach (DataRow row in table.Rows)
                {
                    Row dataRow = new Row();
                    foreach (String col in columns)
                    {
                        Cell cell = new Cell();
                        cell.DataType = CellValues.String;
                        cell.CellValue = new CellValue(row[col].ToString());
                        dataRow.AppendChild(cell);
                    }
                    sd.AppendChild(dataRow);
                }
                // Swapping the whole SheetData drops every existing row of the sheet while leaving
                // other worksheet elements, such as column definitions, in place.
                worksheetPart.Worksheet.ReplaceChild<SheetData>(sd, worksheetPart.Worksheet.Elements<SheetData>().FirstOrDefault());
            }
        }
        /// <summary>
        /// Writes the first table of pDataSet into the named sheet, matched ignoring case, either
        /// replacing its rows or, with pblnAppend, adding a header row and the data rows after the
        /// existing ones. Example: a sheet with 5 rows and a 3-row table ends with 9 rows when
        /// appending and 4 rows when replacing. The sheet must exist.
        /// </summary>
        public void ExportDataSet(string pstrFileName, string pstrSheetName, DataSet pDataSet, bool pblnAppend)
        {
            using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(pstrFileName, true))
            {
                WorkbookPart wbPart = spreadsheetDocument.WorkbookPart;
                string relId = spreadsheetDocument.WorkbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>().FirstOrDefault(s => String.Compare(s.Name, pstrSheetName, true) == 0).Id;
                WorksheetPart worksheetPart = spreadsheetDocument.WorkbookPart.GetPartById(relId) as WorksheetPart;

                SheetData sd;
                if (pblnAppend)
                {
                    // In append mode sd is the SheetData already in the worksheet, so each
                    // AppendChild below edits the sheet directly.
                    sd = worksheetPart.Worksheet.GetFirstChild<SheetData>();
                }
                else
                {
                    sd = new SheetData();
                }


                // A header row is written in both modes, so each appended batch is preceded by its
                // own copy of the column names.
                Row headerRow = new Row();
                List<string> columns = new List<string>();
                DataTable table = pDataSet.Tables[0];
                foreach (DataColumn column in table.Columns)
                {
                    columns.Add(column.ColumnName);
                    Cell cell = new Cell();
                    cell.DataType = CellValues.String;
                    cell.CellValue = new CellValue(column.ColumnName);
                    headerRow.AppendChild(cell);
                }
                sd.AppendChild(headerRow);

                foreach (DataRow row in table.Rows)
                {
                    Row dataRow = new Row();
                    foreach (String col in columns)
                    {
                        Cell cell = new Cell();
                        cell.DataType = CellValues.String;
                        cell.CellValue = new CellValue(row[col].ToString());
                        dataRow.AppendChild(cell);
                    }
                    sd.AppendChild(dataRow);
                }
                // Only a new SheetData needs swapping in; in append mode it is already part of the
                // worksheet.
                if (!pblnAppend)
                    worksheetPart.Worksheet.ReplaceChild<SheetData>(sd, worksheetPart.Worksheet.Elements<SheetData>().FirstOrDefault());
            }
        }

        /// <summary>
        /// Adds an empty row after the last row of the sheet, numbered one above it, or row 1 when
        /// the sheet has no rows. Example: a last RowIndex of 7 gives a new row 8. The worksheet is
        /// not saved here; the caller must save it.
        /// </summary>
        public static void InsertRow(WorksheetPart pWorksheetPart)
        {
            var sheetData = pWorksheetPart.Worksheet.GetFirstChild<SheetData>();

            Row lastRow = sheetData.Elements<Row>().LastOrDefault();
            if (lastRow != null)
            {
                // The new index comes from the last row's RowIndex, so that row must carry one.
                sheetData.InsertAfter(new Row { RowIndex = lastRow.RowIndex + 1 }, lastRow);
            }
            else
            {
                sheetData.InsertAt(new Row() { RowIndex = 1 }, 0);
            }

        }

        /// <summary>
        /// Creates a workbook at the path with one sheet named "Sheet1" holding a header row and
        /// the rows of the table, all as string cells. No styles part or shared string part is
        /// added.
        /// </summary>
        static void WriteExcelFile(string pstrFileNameFull, DataTable table)
        {
            // Create a spreadsheet document by supplying the filepath.
            // By default, AutoSave = true, Editable = true, and Type = xlsx.
            using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.
                Create(pstrFileNameFull, SpreadsheetDocumentType.Workbook))
            {
                // Add a WorkbookPart to the document.
                WorkbookPart workbookpart = spreadsheetDocument.AddWorkbookPart();
                workbookpart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();

                // Add a WorksheetPart to the WorkbookPart.
                WorksheetPart worksheetPart = workbookpart.AddNewPart<WorksheetPart>();
                // The SheetData reference is kept so rows can be appended to it after the
                // worksheet is attached.
                SheetData sd = new SheetData();
                worksheetPart.Worksheet = new Worksheet(sd);

                // Add Sheets to the Workbook.
                Sheets sheets = workbookpart.Workbook.
                    AppendChild<Sheets>(new Sheets());

                // Append a new worksheet and associate it with the workbook.
                Sheet sheet = new Sheet()
                {
                    Id = workbookpart.GetIdOfPart(worksheetPart),
                    SheetId = 1,
                    Name = "Sheet1"
                };
                // SheetId 1 is unique here because the workbook is new and this is its only sheet.
                sheets.Append(sheet);
                Row headerRow = new Row();
                List<string> columns = new List<string>();
                foreach (DataColumn column in table.Columns)
                {
                    columns.Add(column.ColumnName);
                    Cell cell = new Cell();
                    cell.DataType = CellValues.String;
                    cell.CellValue = new CellValue(column.ColumnName);
                    headerRow.AppendChild(cell);
                }
                sd.AppendChild(headerRow);

                foreach (DataRow row in table.Rows)
                {
                    Row dataRow = new Row();
                    foreach (String col in columns)
                    {
                        Cell cell = new Cell();
                        cell.DataType = CellValues.String;
                        cell.CellValue = new CellValue(row[col].ToString());
                        dataRow.AppendChild(cell);
                    }
                    sd.AppendChild(dataRow);
                }

                // Only the workbook part is saved explicitly; the rest is written when the
                // document is disposed, with AutoSave on.
                workbookpart.Workbook.Save();
            }
        }


        /// <summary>
        /// Returns the address one column to the right, or null when the input does not split into
        /// exactly one letter run and one digit run. Only uppercase letters count: "AZ7" gives
        /// "BA7", "$A$1" gives "B1" with the dollar signs dropped, "a1" yields only "1" and returns
        /// null, and "A1:B2" yields four parts and returns null.
        /// </summary>
        public static string IncrementXLColumn(string Address)
        {
            // Returns the next Excel address.
            // Given A1 as input returns B1
            // Given Q25 as input returns R25
            // Given H2 as input returns I2
            var AddressCollection = System.Text.RegularExpressions.Regex.Matches(Address, @"([A-Z]+)|(\d+)");
            if (AddressCollection.Count != 2)
                return null;
            string Column = AddressCollection[0].Value;
            string Row = AddressCollection[1].Value;
            return IncrementXLColumnName(Column) + Row;
        }
        /// <summary>Returns the next Excel column name</summary>
        /// <remarks>
        /// Given an Excel column address such as H or BC returns the next address.
        /// </remarks>
        /// <param name="pstrColumnName"></param>
        /// <returns></returns>
        public static string IncrementXLColumnName(string pstrColumnName)
        {
            // Increments the last letter and carries into the prefix when that letter is 'Z',
            // recursing until a letter does not overflow or the prefix is empty, which becomes
            // "A". Examples: "H" gives "I", "AZ" gives increment("A") + "A" = "BA", and "ZZ" gives
            // "AAA". The input must be non-null and uppercase, since only 'Z' triggers the carry.
            if (pstrColumnName == "")
                return "A";
            else
            {
                // Split the incoming address into individual parts.
                string left = pstrColumnName.Substring(0, pstrColumnName.Length - 1);
                char right = pstrColumnName[pstrColumnName.Length - 1];
                if (right == 'Z')
                    return IncrementXLColumnName(left) + "A";
                else
                    return left + (char)(right + 1);
            }
        }
        /// <summary>Returns cell value </summary>
        /// <remarks></remarks>
        /// <param name="pstrFileName"></param>
        /// <param name="pstrSheetName"></param>
        /// <param name="pstrCellAddress"></param>
        /// <returns></returns>
        public static string GetCellValue(string pstrFileName, string pstrSheetName, string pstrCellAddress, bool pblnIgnoreStrikethrough, out bool pblnStrikethrough)
        {
            // Returns the display text of one cell plus its strikethrough flag. The file is opened
            // read-only with FileShare.ReadWrite so a workbook held open by another program can
            // still be read. ClosedXML reads the strikethrough flag first; when the cell is struck
            // through and pblnIgnoreStrikethrough is set, an empty string comes back at once.
            // Otherwise the same stream is parsed with the Open XML SDK; a sheet name it cannot
            // find throws ArgumentException carrying that name, and a missing cell gives an empty
            // string.
            string lstrReturnValue = string.Empty;
            bool blnStrikethrough = false;
            using (FileStream fs = new FileStream(pstrFileName, FileMode.Open,
                                                FileAccess.Read,
                                                FileShare.ReadWrite))
            {
                XLWorkbook wb = new XLWorkbook(fs);
                blnStrikethrough = wb.Worksheet(pstrSheetName).Cell(pstrCellAddress).Style.Font.Strikethrough;
                if (blnStrikethrough==true)
                {
                    if (pblnIgnoreStrikethrough)
                    {
                        pblnStrikethrough = blnStrikethrough;
                        return lstrReturnValue;
                    }
                }

            
                using (SpreadsheetDocument spreadsheetDocument = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(fs, false))
                {
                    WorkbookPart workbookPart = spreadsheetDocument.WorkbookPart;
                    // Sheet names and cell addresses are compared exactly, so "Sheet1" differs
                    // from "sheet1" and "B2" from "b2".
                    Sheet sheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => (string)s.Name == pstrSheetName).FirstOrDefault();
                    if (sheet == null)
                    {
                        throw new ArgumentException(pstrSheetName);
                    }
                    Cell cell = ((WorksheetPart)workbookPart.GetPartById(sheet.Id)).Worksheet.Descendants<Cell>().Where(c => (string)c.CellReference == pstrCellAddress).FirstOrDefault();
                    if (cell != null) {
                        // InnerText joins the formula text and the cached value, so the formula's
                        // length is cut off the front. Example: formula "SUM(A1:A2)" with cached
                        // value "30" gives "SUM(A1:A2)30" and then "30"; when nothing follows the
                        // formula the result is empty.
                        lstrReturnValue = cell.InnerText;
                        if (cell.CellFormula != null) {
                            string cf = cell.CellFormula.Text;
                            if (cf.Length < lstrReturnValue.Length) {
                                lstrReturnValue = lstrReturnValue.Substring(cf.Length);
                            } else {
                                lstrReturnValue = string.Empty;
                            }
                        }
                        if (cell.DataType != null) {
                            switch (cell.DataType.Value) {
                            case CellValues.SharedString:
                                var stringTable = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                                if (stringTable != null) {
                                    // The stored value is a zero-based position in the shared
                                    // string table; ElementAt picks that child and its text
                                    // becomes the result, so value "2" selects the third shared
                                    // string.
                                    lstrReturnValue = stringTable.SharedStringTable.ElementAt(int.Parse(lstrReturnValue)).InnerText;
                                    if (cell.CellFormula != null) {
                                        string cf = cell.CellFormula.Text;
                                        if (cf.Length < lstrReturnValue.Length) {
                                            lstrReturnValue = lstrReturnValue.Substring(cf.Length);
                                        }
                                    }
                                }
                                break;
                            case CellValues.Boolean:
                                // Boolean cells hold "0" or "1"; any text other than "0" becomes
                                // "TRUE".
                                if (lstrReturnValue == "0") {
                                    lstrReturnValue = "FALSE";
                                } else {
                                    lstrReturnValue = "TRUE";
                                }
                                break;
                            }
                        } else {
                            // A cell with no data type holds a number. When its style is a date
                            // format the number is read as an OLE Automation date, so 1.5 becomes
                            // 31 December 1899 at noon and is shown as a short date in the current
                            // culture, dropping the time.
                            double d;
                            if (IsDateTimeCell(workbookPart, cell) && double.TryParse(cell.InnerText, out d))
                                lstrReturnValue = DateTime.FromOADate(d).ToShortDateString();
                        }
                    }
                }
            }
            // The out flag is set on each return path, including the early one above.
            pblnStrikethrough = blnStrikethrough;
            return lstrReturnValue;
        }
        //replaced to get around the known unthreadsafe nature of OpenXML SDK
        public static string GetCellValueFaster(WorkbookPart wbPart, WorksheetPart wsPart, string pstrCellAddress, bool pblnDisplayDebugMessages)
        {
            // Same decoding as GetCellValue, but on parts the caller already holds open, so a
            // workbook can be read cell by cell without reopening the file, and with no
            // strikethrough check. With pblnDisplayDebugMessages set, numbered message boxes show
            // the intermediate values, each blocking until dismissed.
            string lstrReturnValue = string.Empty;
            if (pblnDisplayDebugMessages)
            {
                MessageBox.Show("OpenXMLTools.ExcelTools.GetCellValueFaster" + Environment.NewLine + 
                                "wbPart = " + wbPart.ToString() + Environment.NewLine +
                                "wsPart = " + wsPart.ToString() + Environment.NewLine +
                                "pstrCellAddress = " + pstrCellAddress);
            }

            Cell cell = null;
            // Scans every cell of the worksheet on each call, so lookup time grows with sheet
            // size; the address must match CellReference exactly, case included.
            cell = wsPart.Worksheet.Descendants<Cell>().Where(c => (string)c.CellReference == pstrCellAddress).FirstOrDefault();
            if (cell != null)
                {
                    lstrReturnValue = cell.InnerText;
                    if (pblnDisplayDebugMessages)
                    {
                        MessageBox.Show("OpenXMLTools.ExcelTools.GetCellValueFaster" + Environment.NewLine + 
                                        "pstrCellAddress = " + pstrCellAddress + Environment.NewLine + 
                                        "lstrReturnValue = " + lstrReturnValue);
                    }
                    // Cuts the formula text off the front of InnerText as in GetCellValue, so
                    // formula "A1*2" followed by cached value "10" leaves "10".
                    if (cell.CellFormula != null)
                    {
                        string cf = cell.CellFormula.Text;
                        if (cf.Length < lstrReturnValue.Length)
                        {
                            if (pblnDisplayDebugMessages)
                            {
                                MessageBox.Show("OpenXMLTools.ExcelTools.GetCellValueFaster" + Environment.NewLine + 
                                                "pstrCellAddress = " + pstrCellAddress + Environment.NewLine +
                                                "lstrReturnValue - 01 = " + lstrReturnValue);
                            }
                            lstrReturnValue = lstrReturnValue.Substring(cf.Length);
                            if (pblnDisplayDebugMessages)
                            {
                                MessageBox.Show("OpenXMLTools.ExcelTools.GetCellValueFaster" + Environment.NewLine +
                                                "pstrCellAddress = " + pstrCellAddress + Environment.NewLine +
                                                "lstrReturnValue - 02 = " + lstrReturnValue);
                            }
                        }
                        else
                        {
                            if (pblnDisplayDebugMessages)
                            {
                                MessageBox.Show("OpenXMLTools.ExcelTools.GetCellValueFaster" + Environment.NewLine +
                                                "pstrCellAddress = " + pstrCellAddress + Environment.NewLine +
                                                "lstrReturnValue - 03 = " + lstrReturnValue);
                            }

                            lstrReturnValue = string.Empty;
                            if (pblnDisplayDebugMessages)
                            {
                                MessageBox.Show("OpenXMLTools.ExcelTools.GetCellValueFaster" + Environment.NewLine +
                                                "pstrCellAddress = " + pstrCellAddress + Environment.NewLine +
                                                "lstrReturnValue - 04 = " + lstrReturnValue);
                            }
                        }
                    }
                    if (cell.DataType != null)
                    {
                        switch (cell.DataType.Value)
                        {
                            case CellValues.SharedString:
                                var stringTable = wbPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                                if (stringTable != null)
                                {
                                    // At this point the value is the shared string position, so
                                    // "0" selects the first entry.
                                    lstrReturnValue = stringTable.SharedStringTable.ElementAt(int.Parse(lstrReturnValue)).InnerText;
                                    if (cell.CellFormula != null)
                                    {
                                        string cf = cell.CellFormula.Text;
                                        if (cf.Length < lstrReturnValue.Length)
                                        {
                                            if (pblnDisplayDebugMessages)
                                            {
                                                MessageBox.Show("OpenXMLTools.ExcelTools.GetCellValueFaster" + Environment.NewLine +
                                                                "pstrCellAddress = " + pstrCellAddress + Environment.NewLine +
                                                                "lstrReturnValue - 05 = " + lstrReturnValue);
                                            }

                                            lstrReturnValue = lstrReturnValue.Substring(cf.Length);

                                            if (pblnDisplayDebugMessages)
                                            {
                                                MessageBox.Show("OpenXMLTools.ExcelTools.GetCellValueFaster" + Environment.NewLine +
                                                                "pstrCellAddress = " + pstrCellAddress + Environment.NewLine +
                                                                "lstrReturnValue - 06 = " + lstrReturnValue);
                                            }

                                        }
                                    }
                                    if (pblnDisplayDebugMessages)
                                    {
                                        MessageBox.Show("OpenXMLTools.ExcelTools.GetCellValueFaster" + Environment.NewLine +
                                                        "pstrCellAddress = " + pstrCellAddress + Environment.NewLine +
                                                        "lstrReturnValue - 07 = " + lstrReturnValue);
                                    }
                                }
                                break;
                            case CellValues.Boolean:
                                // "0" becomes "FALSE" and any other text "TRUE".
                                if (lstrReturnValue == "0")
                                {
                                    lstrReturnValue = "FALSE";
                                }
                                else
                                {
                                    lstrReturnValue = "TRUE";
                                }
                                break;
                        }
                    }
                    else
                    {
                        double d;
                        // A number whose style is a date format becomes a short date, so 2.0 gives
                        // 1 January 1900 in the current culture's short format.
                        if (IsDateTimeCell(wbPart, cell) && double.TryParse(cell.InnerText, out d))
                        {
                            lstrReturnValue = DateTime.FromOADate(d).ToShortDateString();
                        }
                    }
                }
            // Unlike GetCellValue, the result is trimmed, so " abc " comes back as "abc".
            lstrReturnValue = lstrReturnValue.Trim();   
            return lstrReturnValue;
        }

        /// <summary>
        /// Loads the whole workbook with ClosedXML just to read one font flag; the file is opened
        /// read-only and shared so it can stay open in another program.
        /// </summary>
        public static bool IsCellStrikethrough(string pstrFileName, string pstrSheetName, string pstrCellAddress)
        {
            bool blnReturnValue = false;
            using (FileStream fs = new FileStream(pstrFileName, FileMode.Open,
                                            FileAccess.Read,
                                            FileShare.ReadWrite))
            {
                XLWorkbook wb = new XLWorkbook(fs);
                if (wb.Worksheet(pstrSheetName).Cell(pstrCellAddress).Style.Font.Strikethrough==true)
                {
                    blnReturnValue = true;
                }
            }
            return blnReturnValue;
        }
        /// <summary>
        /// Reads from the caller's stream and leaves its disposal to the caller.
        /// </summary>
        public static bool IsCellStrikethrough(FileStream fs, string pstrSheetName, string pstrCellAddress)
        {
            XLWorkbook wb = new XLWorkbook(fs);
            return wb.Worksheet(pstrSheetName).Cell(pstrCellAddress).Style.Font.Strikethrough;
        }

        /// <summary>
        /// Forwards unchanged to UpdateCell, so errors are shown in a message box there instead of
        /// being thrown.
        /// </summary>
        public static void PutCellValue(string pstrXLSFileName, string pstrXLSWorksheetName, string columnName, int rowIndex, string pstrCellValue, bool pblnIsNumber)
        {

            UpdateCell(pstrXLSFileName, pstrXLSWorksheetName, columnName, rowIndex, pstrCellValue, pblnIsNumber);
        }

        /// <summary>
        /// Writes four numbers into B2, B3, C2 and C3 of Sheet1 in Chart.xlsx, a path relative to
        /// the current directory, then starts a process to open the file. Each UpdateCell call
        /// opens, edits and closes the file on its own, so the four writes are four separate
        /// rewrites of the file.
        /// </summary>
        public void UpdateSheet()
        {
            UpdateCell("Chart.xlsx", "Sheet1", "B", 2, "20", true);
            UpdateCell("Chart.xlsx", "Sheet1", "B", 3, "80", true);

            UpdateCell("Chart.xlsx", "Sheet1", "C", 2, "80", true);
            UpdateCell("Chart.xlsx", "Sheet1", "C", 3, "20", true);

            Process fileopener = new Process();

            fileopener.StartInfo = new ProcessStartInfo("Chart.xlsx");
            fileopener.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

            fileopener.Start();
        }

        /// <summary>
        /// Writes one value into the cell built from the column name and row index, as a number or
        /// as text, then marks the workbook for a full recalculation on its next load so formulas
        /// that depend on the cell are refreshed. A missing sheet skips the write but still sets
        /// the calculation flags. Any exception is shown in a message box and not passed to the
        /// caller.
        /// </summary>
        public static void UpdateCell(string fileName, string pstrXLSWorksheetName, string pstrColumnName, int pintRowIndex, string pstrValue, bool pblnIsNumber)
        {
            using (var xldoc = SpreadsheetDocument.Open(fileName, true))
            {
                try
                {
                    WorksheetPart wsPart = GetWorksheetPartByName(xldoc, pstrXLSWorksheetName);
                    if (wsPart != null)
                    {
                        // For example "B" and 2 give "B2".
                        var addressName = pstrColumnName + pintRowIndex.ToString();
                        // WorksheetWriter comes from DocumentFormat.OpenXml.Extensions; the
                        // worksheet is saved right after the paste.
                        var wr = new WorksheetWriter(xldoc, wsPart);
                        if (pblnIsNumber)
                        {
                            wr.PasteNumber(addressName, pstrValue);
                        }
                        else
                        {
                            wr.PasteText(addressName, pstrValue);
                        }
                        wsPart.Worksheet.Save();
                    }

                    // CalculationProperties is created when absent, since the flags below cannot
                    // be set on a missing element.
                    if (xldoc.WorkbookPart.Workbook.CalculationProperties == null)
                        xldoc.WorkbookPart.Workbook.CalculationProperties = new CalculationProperties();
                    // These flags ask a spreadsheet application to recalculate every formula on
                    // load, because the value is written here without recomputing any cached
                    // formula results.
                    xldoc.WorkbookPart.Workbook.CalculationProperties.ForceFullCalculation = true;
                    xldoc.WorkbookPart.Workbook.CalculationProperties.FullCalculationOnLoad = true;

                    xldoc.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, "UpdateCell", "lstrDWGFileName"), "Error");
                }
            }
        }
        /// <summary>
        /// Looks up the sheet by exact, case-sensitive name and returns its worksheet part, or null
        /// when none exists; with duplicate names the first one wins.
        /// </summary>
        private static WorksheetPart GetWorksheetPartByName(SpreadsheetDocument document, string sheetName)
        {
            var sheets = document.WorkbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>().
                Where(s => s.Name == sheetName);

            if (sheets.Count() == 0)
            {
                return null; // The specified worksheet does not exist.
            }

            string relationshipId = sheets.First().Id.Value;
            WorksheetPart worksheetPart = (WorksheetPart)document.WorkbookPart.GetPartById(relationshipId);
            return worksheetPart;
        }
        /// <summary>
        /// Requires both the row and the cell to exist, since GetRow and the final First() throw
        /// InvalidOperationException otherwise. The reference is matched ignoring case, so "b3"
        /// finds "B3".
        /// </summary>
        private static Cell GetCell(Worksheet worksheet, string columnName, int rowIndex)
        {
            var row = GetRow(worksheet, rowIndex);
            if (row == null)
                return null;

            //Using this, it gets all cells,with empty values
            return row.Elements<Cell>().Where(c => string.Compare(c.CellReference.Value, columnName + rowIndex.ToString(), true) == 0).First();


        }
        /// <summary>
        /// Finds the row whose RowIndex equals rowIndex; First throws when there is none.
        /// </summary>
        private static Row GetRow(Worksheet worksheet, int rowIndex)
        {
            return worksheet.GetFirstChild<SheetData>().
              Elements<Row>().Where(r => r.RowIndex == rowIndex).First();
        }
        /// <summary>
        /// Returns true when a sheet with exactly this name exists; otherwise pstrMsg names the
        /// missing sheet. If the file cannot be opened, the exception text is shown in a message
        /// box and false comes back with an empty message, which is how a caller tells an
        /// unreadable file from a missing sheet.
        /// </summary>
        public static bool IsWorksheetValid(string fileName, string pstrWorksheetName, out string pstrMsg)
        {
            bool blnReturnValue = false;
            string lstrError = String.Empty;
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(fs, false))
                    {
                        if (spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>()
                            .Where(s => (string)s.Name == pstrWorksheetName).Count() > 0)
                        {
                            blnReturnValue = true;
                        }
                        else
                        {
                            lstrError = "Specified worksheet does not exist:" + Environment.NewLine + pstrWorksheetName;
                        }
                        spreadsheetDocument.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            pstrMsg = lstrError;
            return blnReturnValue;
        }
        /// <summary>
        /// Same check on a stream the caller owns; the document opened on it is read-only.
        /// </summary>
        public static bool IsWorksheetValid(FileStream fs, string pstrWorksheetName, out string pstrMsg)
        {
            bool blnReturnValue = false;
            string lstrError = String.Empty;
            try
            {
                using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(fs, false))
                {
                    if (spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>()
                        .Where(s => (string)s.Name == pstrWorksheetName).Count() > 0)
                    {
                        blnReturnValue = true;
                    }
                    else
                    {
                        lstrError = "Specified worksheet does not exist:" + Environment.NewLine + pstrWorksheetName;
                    }
                    spreadsheetDocument.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            pstrMsg = lstrError;
            return blnReturnValue;
        }
        /// <summary>
        /// Returns the workbook's Sheets element after the document has been disposed, so changes
        /// made to the returned element are never written to the file.
        /// </summary>
        public static Sheets GetAllWorksheets(string fileName)
        {
            Sheets sheets = null;

            using (SpreadsheetDocument document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(fileName, false))
            {
                sheets = document.WorkbookPart.Workbook.Sheets;
            }


            return sheets;
        }
        /// <summary>Returns list of worksheet names in xlsx file </summary>
        /// <remarks></remarks>
        /// <param name="pstrFileName"></param>
        /// <returns></returns>
        public static List<string> GetWorksheets(string pstrFileName)
        {
            // Names come back in the order of the Sheet elements in the workbook, which is the tab
            // order.
            List<string> lstrReturnValue = new List<string>();

            try
            {
                // The file is opened read-only and shared, so a workbook held open by another
                // program can still be read. Any failure is shown in a message box and an empty
                // list is returned.
                using (FileStream fs = new FileStream(pstrFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(fs, false))
                {
                    IEnumerable<Sheet> lelsSheets = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>();
                    if (lelsSheets.Count() > 0)
                    {
                        foreach (Sheet msSheet in lelsSheets)
                        {
                            lstrReturnValue.Add((string)msSheet.Name);
                        }
                    }
                    spreadsheetDocument.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return lstrReturnValue;
        }
        /// <summary>
        /// Same as the path overload, but reads from the caller's stream, which stays with the
        /// caller.
        /// </summary>
        public static List<string> GetWorksheets(FileStream pFs)
        {
            List<string> lstrReturnValue = new List<string>();

            try
            {
                using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(pFs, false))
                {
                    IEnumerable<Sheet> lelsSheets = spreadsheetDocument.WorkbookPart.Workbook.Descendants<Sheet>();
                    if (lelsSheets.Count() > 0)
                    {
                        foreach (Sheet msSheet in lelsSheets)
                        {
                            lstrReturnValue.Add((string)msSheet.Name);
                        }
                    }
                    spreadsheetDocument.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return lstrReturnValue;
        }
        #region 2019
        /// <summary>
        /// Returns the raw cell text, looking up shared strings by position. Other types come back
        /// as stored: a boolean as "1" or "0", a date as its serial number, a number unformatted.
        /// The cell must have a CellValue, and a shared-string cell needs the shared string part.
        /// </summary>
        public static string GetCellValueNew(SpreadsheetDocument document, Cell cell)
        {
            var stringTablePart = document.WorkbookPart.SharedStringTablePart;
            var value = cell.CellValue.InnerXml;

            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
            {
                return stringTablePart.SharedStringTable.ChildElements[Int32.Parse(value)].InnerText;
            }
            else
            {
                return value;
            }
        }
        /// <summary>
        /// Opens the file, writes one string into the cell at 1-based column and row indexes,
        /// optionally through the shared string table, saves and closes. Its row, cell and column
        /// handling matches SetCellValue. The sheet must exist, and shared-string mode needs a
        /// SharedStringTablePart. The return value is always true; failures surface as exceptions
        /// after the finally block has disposed the document.
        /// </summary>
        public static bool SetCellValueNEW_OLD(string pstrFileName, string pstrWorksheetName, uint pintColumnIndex, uint pintRowIndex, string pstrStringValue, bool pblnUseSharedString, bool pblnSave = true)
        {
            string lstrCellValue = pstrStringValue;
            DocumentFormat.OpenXml.Spreadsheet.CellValues dataType;
            bool blnReturnValue = true;
            SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(pstrFileName, true);
            try {
                Worksheet worksheet = GetWorksheetFromSheetName(spreadSheet.WorkbookPart, pstrWorksheetName);
                if (pblnUseSharedString)
                {
                    // The string is added only when missing, then its position is read again so
                    // the cell stores the index, e.g. "3" for the fourth entry.
                    if (IndexOfSharedString(spreadSheet, pstrStringValue) == -1)
                    {
                        AddSharedString(spreadSheet, pstrStringValue); //Add save to save time in writing file over and over
                    }
                    lstrCellValue = IndexOfSharedString(spreadSheet, pstrStringValue).ToString();
                    dataType = CellValues.SharedString;

                }
                else
                {
                    dataType = CellValues.String;
                }
                uint? styleIndex = null;
                SheetData sheetData = worksheet.GetFirstChild<SheetData>();
                Row row = null;
                Row refRow = null;
                Cell cell = null;
                Cell preCell = null;
                Columns columnGruop;
                Column column = null;

                // If the worksheet does not contain a row with the specified
                // row index, insert one.
                string cellAddress = ColumnNameFromIndex(pintColumnIndex) + pintRowIndex.ToString();
                // Rows must stay in ascending order, so a missing row is inserted after the
                // nearest lower existing row, and InsertAfter with a null reference puts it first.
                // Example: with rows 2 and 5 present, writing row 4 tries counters 3 and 2 and
                // places the new row between rows 2 and 5.
                if (sheetData.Elements<Row>().Where(item => item.RowIndex == pintRowIndex).Count() != 0)
                {
                    row = sheetData.Elements<Row>().Where(item => item.RowIndex == pintRowIndex).First();
                }
                else
                {
                    row = new Row() { RowIndex = pintRowIndex };
                    for (uint counter = pintRowIndex - 1; counter > 0; counter--)
                    {
                        refRow = sheetData.Elements<Row>().Where(item => item.RowIndex == counter).FirstOrDefault();
                        if (refRow != null)
                        {
                            break;
                        }
                    }
                    sheetData.InsertAfter(row, refRow);
                }

                // If there is not a cell with the specified column name, insert one.
                if (row.Elements<Cell>().
                  Where(item => item.CellReference.Value == cellAddress).Count() > 0)
                {
                    cell = row.Elements<Cell>().
                      Where(item => item.CellReference.Value == cellAddress).First();
                }
                else
                {
                    // Cells must be in sequential order according to CellReference. Determine where to insert the new cell.
                    for (uint counter = pintColumnIndex - 1; counter > 0; counter--)
                    {
                        preCell = row.Elements<Cell>().
                          Where(item => item.CellReference.Value == ColumnNameFromIndex(counter) + pintRowIndex.ToString()).FirstOrDefault();
                        if (preCell != null)
                        {
                            break;
                        }
                    }
                    // Example: writing column 3 in row 4 when A4 and D4 exist tries B4, finds A4
                    // and places C4 between A4 and D4; with no lower cell the new cell goes first.
                    cell = new Cell() { CellReference = cellAddress };
                    row.InsertAfter(cell, preCell);
                }

                // The worksheet schema puts Columns before SheetData, so a missing Columns element
                // is inserted just ahead of it.
                columnGruop = worksheet.Elements<Columns>().FirstOrDefault();
                if (columnGruop == null)
                {
                    columnGruop = worksheet.InsertBefore(new Columns(), sheetData);
                }
                // Ensures a column definition whose Min equals the index exists, width 9.0, placed
                // after the nearest lower Min so the definitions stay sorted.
                if (columnGruop.Elements<Column>().Where(item => item.Min == pintColumnIndex).Count() == 0)
                {
                    for (uint counter = pintColumnIndex - 1; counter > 0; counter--)
                    {
                        column = columnGruop.Elements<Column>().Where(item => item.Min == counter).FirstOrDefault();
                        if (column != null)
                        {
                            break;
                        }
                    }
                    columnGruop.InsertAfter(new Column()
                    {
                        Min = pintColumnIndex,
                        Max = pintColumnIndex,
                        CustomWidth = true,
                        Width = 9.0
                    }, column);
                }

                // Set the value of cell
                cell.CellValue = new CellValue(lstrCellValue);
                // styleIndex stays null in this method, so no style is applied.
                if (styleIndex != null)
                {
                    cell.StyleIndex = styleIndex;
                }

                // dataType is never Date in this method, so DataType is always set.
                if (dataType != CellValues.Date)
                {
                    cell.DataType = new EnumValue<CellValues>(dataType);
                }

                // With pblnSave false the worksheet is not saved explicitly, though the document
                // is still closed below.
                if (pblnSave)
                {
                    worksheet.Save();
                }
                spreadSheet.Close();
            } finally {
                if (spreadSheet != null)
                    ((IDisposable)spreadSheet).Dispose();
            }


            return blnReturnValue;
        }
        /// <summary>
        /// Writes one row: the element ID in column A, the element type in column B, and each
        /// parameter value from column C rightwards. Example: row 5 with values ["x", "y"] fills
        /// A5, B5, C5 and D5. Each SetCellValue call saves the worksheet when save is true, and the
        /// sheet is saved once more at the end.
        /// </summary>
        public static bool SetCellValueParameterRow(string pstrFileName, string pstrWorksheetName, int pRow, List<string> lstParamValues, string pstrElementID, string pstrElementType, bool save = true)
        {
            string lstrCellValue = "";
            DocumentFormat.OpenXml.Spreadsheet.CellValues dataType;
            bool blnReturnValue = false;
            SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(pstrFileName, true);
            Worksheet worksheet = GetWorksheetFromSheetName(spreadSheet.WorkbookPart, pstrWorksheetName);
            dataType = CellValues.String;
            int intColumnIndex = 1;
            int intRowIndex = pRow;
            //Add Element ID
            lstrCellValue = pstrElementID;
            blnReturnValue = SetCellValue(spreadSheet, worksheet, (uint)intColumnIndex, (uint)intRowIndex, dataType, lstrCellValue, null, save);

            intColumnIndex = 2;
            //Add Element Type
            lstrCellValue = pstrElementType;
            blnReturnValue = SetCellValue(spreadSheet, worksheet, (uint)intColumnIndex, (uint)intRowIndex, dataType, lstrCellValue, null, save);

            //Add Param Values
            intColumnIndex = 3;
            foreach (string lstrValue in lstParamValues)
            {
                blnReturnValue = SetCellValue(spreadSheet, worksheet, (uint)intColumnIndex, (uint)intRowIndex, dataType, lstrValue, null, save);
                intColumnIndex = intColumnIndex + 1;
            }

            worksheet.Save();
            spreadSheet.Close();
            // The result is that of the last SetCellValue call, which always returns true.
            return blnReturnValue;
        }
        /// <summary>
        /// Same layout as SetCellValueParameterRow: the ID in column A, the type in column B and
        /// the list from column C on, all as string cells.
        /// </summary>
        public static bool SetCellValueByRow(string pstrFileName, string pstrWorksheetName, int pRow, List<string> lstParamNames, string pstrElementID, string pstrElementType, bool save = true)
        {
            DocumentFormat.OpenXml.Spreadsheet.CellValues dataType;
            bool blnReturnValue = false;
            SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(pstrFileName, true);
            Worksheet worksheet = GetWorksheetFromSheetName(spreadSheet.WorkbookPart, pstrWorksheetName);
            dataType = CellValues.String;
            int intColumnIndex = 1;
            int intRowIndex = pRow;
            blnReturnValue = SetCellValue(spreadSheet, worksheet, (uint)intColumnIndex, (uint)intRowIndex, dataType, pstrElementID, null, save);
            intColumnIndex = 2;
            blnReturnValue = SetCellValue(spreadSheet, worksheet, (uint)intColumnIndex, (uint)intRowIndex, dataType, pstrElementType, null, save);
            intColumnIndex = 3;
            foreach (string lstrValue in lstParamNames)
            {
                blnReturnValue = SetCellValue(spreadSheet, worksheet, (uint)intColumnIndex, (uint)intRowIndex, dataType, lstrValue, null, save);
                intColumnIndex = intColumnIndex + 1;
            }
            worksheet.Save();
            spreadSheet.Close();

            return blnReturnValue;

        }

        /// <summary>
        /// Writes one string into the cell at 1-based indexes, optionally storing it in the shared
        /// string table and writing its index instead. Example: "abc" absent from a table of 3
        /// items is appended at position 3, and the cell gets value "3" with type SharedString.
        /// </summary>
        public static bool SetCellValueNEW(string pstrFileName, string pstrWorksheetName, uint columnIndex, uint rowIndex, string stringValue, bool useSharedString, bool save = true)
        {
            string cellValue = stringValue;
            DocumentFormat.OpenXml.Spreadsheet.CellValues dataType;
            bool blnReturnValue = false;
            SpreadsheetDocument spreadSheet = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(pstrFileName, true);
            Worksheet worksheet = GetWorksheetFromSheetName(spreadSheet.WorkbookPart, pstrWorksheetName);
            if (useSharedString)
            {
                if (IndexOfSharedString(spreadSheet, stringValue) == -1)
                {
                    AddSharedString(spreadSheet, stringValue, true); //Add save to save time in writing file over and over
                }
                cellValue = IndexOfSharedString(spreadSheet, stringValue).ToString();
                dataType = CellValues.SharedString;
            }
            else
            {
                dataType = CellValues.String;
            }
            blnReturnValue = SetCellValue(spreadSheet, worksheet, columnIndex, rowIndex, dataType, cellValue, null, save);
            // The worksheet is saved here whatever save says, so save only affects the save inside
            // SetCellValue.
            worksheet.Save();
            spreadSheet.Close();
            return blnReturnValue;

        }

        /// <summary>
        /// Core writer used by the SetCellValue* methods on an already open document: it finds or
        /// creates the row, the cell and a column definition, keeping each in ascending order, then
        /// sets value, style and type. It always returns true; closing the document stays with the
        /// caller.
        /// </summary>
        private static bool SetCellValue(SpreadsheetDocument pSpreadSheet, Worksheet worksheet, uint columnIndex, uint rowIndex, 
            DocumentFormat.OpenXml.Spreadsheet.CellValues valueType, string value, uint? styleIndex, bool save = true)
        {
            SheetData sheetData = worksheet.GetFirstChild<SheetData>();
            Row row;
            Row refRow = null;
            Cell cell;
            Cell preCell = null;
            Columns columnGruop;
            Column column = null;


            // If the worksheet does not contain a row with the specified
            // row index, insert one.
            string cellAddress = ColumnNameFromIndex(columnIndex) + rowIndex.ToString();
            if (sheetData.Elements<Row>().Where(item => item.RowIndex == rowIndex).Count() != 0)
            {
                row = sheetData.Elements<Row>().Where(item => item.RowIndex == rowIndex).First();
            }
            else
            {
                row = new Row() { RowIndex = rowIndex };
                // The loop walks down from rowIndex - 1 to the nearest existing row; when none is
                // found refRow stays null and the new row goes first. Example: with rows 1 and 6
                // present, writing row 3 stops at row 1.
                for (uint counter = rowIndex - 1; counter > 0; counter--)
                {
                    refRow = sheetData.Elements<Row>().Where(item => item.RowIndex == counter).FirstOrDefault();
                    if (refRow != null)
                    {
                        break;
                    }
                }
                sheetData.InsertAfter(row, refRow);
            }

            // If there is not a cell with the specified column name, insert one.
            if (row.Elements<Cell>().
              Where(item => item.CellReference.Value == cellAddress).Count() > 0)
            {
                cell = row.Elements<Cell>().
                  Where(item => item.CellReference.Value == cellAddress).First();
            }
            else
            {
                // Cells must be in sequential order according to CellReference. Determine where to insert the new cell.
                for (uint counter = columnIndex - 1; counter > 0; counter--)
                {
                    // Each candidate address is rebuilt with ColumnNameFromIndex, so column 3 in
                    // row 4 checks "B4" and then "A4".
                    preCell = row.Elements<Cell>().
                      Where(item => item.CellReference.Value == ColumnNameFromIndex(counter) + rowIndex.ToString()).FirstOrDefault();
                    if (preCell != null)
                    {
                        break;
                    }
                }
                cell = new Cell() { CellReference = cellAddress };
                row.InsertAfter(cell, preCell);
            }

            // A Columns element is created just before SheetData when there is none.
            columnGruop = worksheet.Elements<Columns>().FirstOrDefault();
            if (columnGruop == null)
            {
                columnGruop = worksheet.InsertBefore(new Columns(), sheetData);
            }
            // Example: writing column 4 with definitions whose Min is 1 and 6 inserts a Min 4
            // entry after the Min 1 one.
            if (columnGruop.Elements<Column>().Where(item => item.Min == columnIndex).Count() == 0)
            {
                for (uint counter = columnIndex - 1; counter > 0; counter--)
                {
                    column = columnGruop.Elements<Column>().Where(item => item.Min == counter).FirstOrDefault();
                    if (column != null)
                    {
                        break;
                    }
                }
                columnGruop.InsertAfter(new Column()
                {
                    Min = columnIndex,
                    Max = columnIndex,
                    CustomWidth = true,
                    Width = 9.0
                }, column);
            }

            // Set the value of cell
            cell.CellValue = new CellValue(value);
            if (styleIndex != null)
            {
                cell.StyleIndex = styleIndex;
            }

            // For Date the DataType attribute is left as it was, so a new cell is read as a number
            // holding the date serial.
            if (valueType != CellValues.Date)
            {
                cell.DataType = new EnumValue<CellValues>(valueType);
            }

            // With save false the edits stay in memory until the caller saves the worksheet.
            if (save)
            {
                worksheet.Save();
            }
            return true;
        }

        #endregion
        #region 2018 original section
        /// <summary>
        /// Creates a workbook file with an empty shared string table, an empty Sheets list and an
        /// empty stylesheet, and returns it still open; the caller must add sheets, save and
        /// dispose it. On failure a message box is shown and the partly built document, or null, is
        /// returned. AutoSave is off, so each part is saved explicitly after it is filled.
        /// </summary>
        public static SpreadsheetDocument CreateWorkbook(string pstrFileName)
        {
            SpreadsheetDocument spreadsheet = null;
            try
            {
                spreadsheet = SpreadsheetDocument.Create(pstrFileName, SpreadsheetDocumentType.Workbook, false);
                spreadsheet.AddWorkbookPart();
                spreadsheet.WorkbookPart.Workbook = new Workbook();
                spreadsheet.WorkbookPart.Workbook.Save();

                // SharedStringTablePart 
                var shareStringPart = spreadsheet.WorkbookPart.AddNewPart<SharedStringTablePart>();
                shareStringPart.SharedStringTable = new SharedStringTable();
                shareStringPart.SharedStringTable.Save();

                // Sheets is set after the first save, so the workbook is saved again to include
                // it.
                spreadsheet.WorkbookPart.Workbook.Sheets = new Sheets();
                spreadsheet.WorkbookPart.Workbook.Save();

                // Stylesheet
                var stylesPart = spreadsheet.WorkbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorkbookStylesPart>();
                stylesPart.Stylesheet = new Stylesheet();
                stylesPart.Stylesheet.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Excel OpenXML basics", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return spreadsheet;
        }


        /// <summary>
        /// Builds the same empty workbook as the other overload but disposes it before returning,
        /// so only the file remains. Returns true when the file was written, and false after an
        /// error shown in a message box.
        /// </summary>
        public static bool CreateWorkbook(string pstrFileName, bool pblnUnusedTempLANVIDOR)
        {
            bool blnReturnValue = false;
            try
            {
                using (SpreadsheetDocument spreadsheet = SpreadsheetDocument.Create(pstrFileName, SpreadsheetDocumentType.Workbook, false))
                {
                    spreadsheet.AddWorkbookPart();
                    spreadsheet.WorkbookPart.Workbook = new Workbook();
                    spreadsheet.WorkbookPart.Workbook.Save();

                    // SharedStringTablePart 
                    var shareStringPart = spreadsheet.WorkbookPart.AddNewPart<SharedStringTablePart>();
                    shareStringPart.SharedStringTable = new SharedStringTable();
                    shareStringPart.SharedStringTable.Save();

                    spreadsheet.WorkbookPart.Workbook.Sheets = new Sheets();
                    spreadsheet.WorkbookPart.Workbook.Save();

                    // Stylesheet
                    var stylesPart = spreadsheet.WorkbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorkbookStylesPart>();
                    stylesPart.Stylesheet = new Stylesheet();
                    stylesPart.Stylesheet.Save();

                    spreadsheet.Close();
                    blnReturnValue = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Excel OpenXML CreateWorkbook", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return blnReturnValue;
        }

        /// <summary>
        /// Finds the sheet by exact name and returns its worksheet, or null when no sheet has that
        /// name. The worksheet stays tied to the open document, so edits to it are saved with that
        /// document.
        /// </summary>
        public static Worksheet GetWorksheetFromSheetName(WorkbookPart pWorkbookPart, string pstrSheetName)
        {
            Worksheet worksheet = null;
            Sheet sheet = pWorkbookPart.Workbook.Descendants<Sheet>().Where(s => (string)s.Name == pstrSheetName).FirstOrDefault();
            if (sheet != null)
            {
                worksheet = ((WorksheetPart)pWorkbookPart.GetPartById((string)sheet.Id)).Worksheet;
            }
            return worksheet;
        }

        /// <summary>Gets worksheet object from its name </summary>
        /// <remarks></remarks>
        /// <param name="pstrFileName"></param>
        /// <param name="pstrWorksheetName"></param>
        /// <returns></returns>
        public static Worksheet GetWorksheetFromSheetName(string pstrFileName, string pstrWorksheetName)
        {
            // The file is opened for editing, so it must be writable, and it is closed before
            // returning; edits to the returned worksheet are not written to the file.
            Worksheet worksheet = null;
            using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(pstrFileName, true))
            {
                DocumentFormat.OpenXml.Packaging.WorkbookPart wbPart = spreadSheet.WorkbookPart;
                Sheet sheet = wbPart.Workbook.Descendants<Sheet>().Where(s => (string)s.Name == pstrWorksheetName).FirstOrDefault();
                if (sheet != null)
                {
                    worksheet = ((DocumentFormat.OpenXml.Packaging.WorksheetPart)wbPart.GetPartById((string)sheet.Id)).Worksheet;
                }

                spreadSheet.Close();
            }
            return worksheet;
        }

        /// <summary>
        /// Adds an empty worksheet part, saves it, lists it in the workbook under the given name
        /// with the next SheetId and saves the workbook; the document stays open. The workbook must
        /// already have a Sheets element, as CreateWorkbook provides.
        /// </summary>
        public static bool AddWorksheet(SpreadsheetDocument spreadsheet, string lstrWorksheetName)
        {
            Sheets sheets = spreadsheet.WorkbookPart.Workbook.GetFirstChild<Sheets>();
            WorksheetPart worksheetPart = spreadsheet.WorkbookPart.AddNewPart<WorksheetPart>();
            worksheetPart.Worksheet = new Worksheet(new SheetData());
            // The worksheet content is saved before the sheet entry is added, so the part is
            // complete when the workbook refers to it.
            worksheetPart.Worksheet.Save();

            // SheetId is one above the highest existing id. Example: with ids 1 and 4 the new one
            // gets 5.
            Sheet sheet = new Sheet()
            {
                Id = spreadsheet.WorkbookPart.GetIdOfPart(worksheetPart),
                SheetId = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).DefaultIfEmpty(0u).Max() + 1,
                Name = lstrWorksheetName
            };
            sheets.Append(sheet);
            spreadsheet.WorkbookPart.Workbook.Save();
            return true;
        }
        /// <summary>
        /// Same as AddWorksheet, but opens the file by path and closes it afterwards; returns true
        /// once done.
        /// </summary>
        public static bool AddWorksheet2(string pstrFileName, string lstrWorksheetName)
        {
            bool blnReturnValue = false;
            using (SpreadsheetDocument spreadsheet = SpreadsheetDocument.Open(pstrFileName, true))
            {
                Sheets sheets = spreadsheet.WorkbookPart.Workbook.GetFirstChild<Sheets>();
                WorksheetPart worksheetPart = spreadsheet.WorkbookPart.AddNewPart<WorksheetPart>();
                worksheetPart.Worksheet = new Worksheet(new SheetData());
                worksheetPart.Worksheet.Save();

                Sheet sheet = new Sheet()
                {
                    Id = spreadsheet.WorkbookPart.GetIdOfPart(worksheetPart),
                    SheetId = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).DefaultIfEmpty(0u).Max() + 1,
                    Name = lstrWorksheetName
                };
                sheets.Append(sheet);
                spreadsheet.WorkbookPart.Workbook.Save();
                spreadsheet.Close();
                blnReturnValue = true;

            }
            return blnReturnValue;
        }

        /// <summary>
        /// Adds one empty sheet per name in list order and saves the workbook once at the end. An
        /// empty list leaves the sheets unchanged and still returns true.
        /// </summary>
        public static bool AddWorksheetFromList(string pstrFileName, List<string> lstrWorksheetNames)
        {
            bool blnReturnValue = false;
            using (SpreadsheetDocument spreadsheet = SpreadsheetDocument.Open(pstrFileName, true))
            {
                Sheets sheets = spreadsheet.WorkbookPart.Workbook.GetFirstChild<Sheets>();

                foreach (string str in lstrWorksheetNames)
                {
                    WorksheetPart worksheetPart = spreadsheet.WorkbookPart.AddNewPart<WorksheetPart>();
                    worksheetPart.Worksheet = new Worksheet(new SheetData());
                    worksheetPart.Worksheet.Save();

                    // The highest id is read again after each append, so names added in one call
                    // get successive ids, e.g. 1, 2 and 3 in an empty workbook.
                    Sheet sheet = new Sheet()
                    {
                        Id = spreadsheet.WorkbookPart.GetIdOfPart(worksheetPart),
                        SheetId = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).DefaultIfEmpty(0u).Max() + 1,
                        Name = str
                    };
                    sheets.Append(sheet);
                }

                spreadsheet.WorkbookPart.Workbook.Save();
                spreadsheet.Close();
                blnReturnValue = true;
            }

            return blnReturnValue;
        }

        /// <summary>
        /// Appends the string to the shared string table unless an item with the same text exists;
        /// the new item is last, so its position equals the previous item count. Example: adding
        /// "x" to ["a","b"] gives position 2, while adding "a" again changes nothing. Always
        /// returns true. With save false the table is left unsaved so several additions can be
        /// written together.
        /// </summary>
        public static bool AddSharedString(SpreadsheetDocument spreadsheet, string stringItem, bool save = true)
        {

            SharedStringTable sharedString = spreadsheet.WorkbookPart.SharedStringTablePart.SharedStringTable;

            // verify item does not already exist. if it does exist, don't re-add.
            if (sharedString.Where(item => item.InnerText == stringItem).Count() == 0)
            {

                //Add SharedStringItem
                sharedString.AppendChild(new SharedStringItem(new Text(stringItem)));
                if (save)
                {
                    sharedString.Save();
                }

            }
            return true;
        }

        /// <summary>
        /// Returns the zero-based position of the first item whose full text equals the string, or
        /// -1. Example: "c" in ["a","b","c"] gives 2. A rich-text item's text is its runs joined,
        /// so only the whole text matches.
        /// </summary>
        public static int IndexOfSharedString(SpreadsheetDocument spreadsheet, string stringItem)
        {
            SharedStringTable sharedString = spreadsheet.WorkbookPart.SharedStringTablePart.SharedStringTable;

            var stringItems = sharedString.Elements<SharedStringItem>();
            bool found = false;
            int index = 0;
            foreach (SharedStringItem item in stringItems)
            {
                if (item.InnerText == stringItem)
                {
                    found = true; break;
                }
                index++;
            }
            return found ? index : -1;
        }
        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26, with 65 the code of
        /// 'A'. Examples: 1 gives "A"; 26 gives "Z" (remainder 25, then (26 - 25) / 26 = 0); 28
        /// gives "AB" (remainder 1 for 'B', then (28 - 1) / 26 = 1 for 'A'); 703 gives "AAA". Zero
        /// gives an empty string.
        /// </summary>
        public static string ColumnNameFromIndex(uint columnIndex)
        {
            uint remainder;
            string columnName = "";
            while (columnIndex > 0)
            {
                remainder = (columnIndex - 1) % 26;
                columnName = Convert.ToChar(65 + remainder).ToString() + columnName;
                columnIndex = (columnIndex - remainder) / 26;
            }
            return columnName;
        }
        #endregion
    }
}
