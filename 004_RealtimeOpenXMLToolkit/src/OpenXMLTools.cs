using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Validation;
using Realtime.Common.Toolkit;
using ClosedXML.Excel;
using System.Windows.Forms;
using System.Data;

namespace Realtime.OpenXML.Toolkit
{
	public class OpenXMLTools
	{
		#region Read Excel file(.xlsx) as DataTable
		public static DataTable ReadAsDataTable(string pstrFileName)
		{
			DataTable ldt = new DataTable();
			using (SpreadsheetDocument spreadSheetDocument = SpreadsheetDocument.Open(pstrFileName, false))
			{
				WorkbookPart workbookPart = spreadSheetDocument.WorkbookPart;
				// Only the first sheet listed in the workbook is read; other sheets are ignored.
				string relationshipId = spreadSheetDocument.WorkbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>().First().Id.Value;
				IEnumerable<Row> rows = ((WorksheetPart)spreadSheetDocument.WorkbookPart.GetPartById(relationshipId)).Worksheet.GetFirstChild<SheetData>().Descendants<Row>();
				// Row 0 supplies the column names, so a header cell that is blank or repeats
				// another name makes Columns.Add fail or auto-name the column.
				foreach (Cell cell in rows.ElementAt(0))
				{
					ldt.Columns.Add(ExcelTools.GetCellValueNew(spreadSheetDocument, cell));
				}
				foreach (Row row in rows)
				{
					DataRow dataRow = ldt.NewRow();
					// Cells are placed by position, not by their cell reference, so a skipped
					// empty cell shifts later values left, and a row longer than the header row
					// throws.
					for (Int32 i = 0; i < row.Descendants<Cell>().Count(); i++)
					{
						dataRow[i] = ExcelTools.GetCellValueNew(spreadSheetDocument, row.Descendants<Cell>().ElementAt(i));
					}
					ldt.Rows.Add(dataRow);
				}
			}
			// The header row was also added as data by the loop above; removing index 0 drops it,
			// leaving only the data rows.
			ldt.Rows.RemoveAt(0);
			return ldt;
		}

		#endregion

		public static bool GetWorkBookSheetPart(FileStream fs, string pstrWorksheetName, out WorkbookPart wbPart, out WorksheetPart wsPart, out string pstrMsg)
		{
			const string lstrMethodName = "OpenXMLTools.clsExcelTools_OpenXml.GetWorkBookSheetPart";

			pstrMsg = string.Empty;
			bool lblnPass = true;

			// The document is opened on the caller's stream and not disposed here, so the returned
			// parts stay usable while the stream is open.
			SpreadsheetDocument lssDoc = SpreadsheetDocument.Open(fs, false);
			wbPart = lssDoc.WorkbookPart;

			Sheet lsSheet = wbPart.Workbook.Descendants<Sheet>().Where(s => s.Name == pstrWorksheetName).FirstOrDefault();
			if (lsSheet == null)
			{
				pstrMsg = "Specified worksheet does not exist:" + Environment.NewLine + pstrWorksheetName;
				lblnPass = false;
			}
			// wsPart is null whenever the sheet is missing, so callers must check the return value
			// before using it.
			wsPart = lsSheet == null ? null : wbPart.GetPartById(lsSheet.Id) as WorksheetPart;
			return lblnPass;
		}


		//create lookup table of parameters from multidimensional input file
		public static DataTable CreateDataTableMDI(string[,] parrParameterColumn, FileStream pFs, string pstrXLSWorksheetName, int pintXLSRowParams, string pstrXLSColumnPriKey, int pintXLSRowFirst, int pintXLSRowLast, bool pblnIgnoreStrikethrough, out int pintTotalRowsRead, out int pintTotalStrikethroughsIgnored, out int pintTotalBlanksIgnored, out int pintTotalParametersRead, bool pblnDisplayDebugMessages)
		{
			if (pblnDisplayDebugMessages)
			{
				MessageBox.Show("OpenXMLTools.CreateDataTableMDI" + Environment.NewLine +
								"parrParameterColumn.Length = " + parrParameterColumn.Length.ToString() + Environment.NewLine +
								"pstrXLSColumnPriKey = " + pstrXLSColumnPriKey + Environment.NewLine +
								"pintExcelRowFirst = " + pintXLSRowFirst.ToString() + Environment.NewLine +
								"pintExcelRowLast = " + pintXLSRowLast.ToString() + Environment.NewLine +
								"pblnIgnoreStrikethrough = " + pblnIgnoreStrikethrough.ToString());
			}

			string lstrMsg = string.Empty;
			string lstrXLSFilename = string.Empty;
			pintTotalRowsRead = 0;
			pintTotalStrikethroughsIgnored = 0;
			pintTotalBlanksIgnored = 0;
			pintTotalParametersRead = 0;
			DataTable ldt = new DataTable();



			// Each parameter has two slots (column letter, name), so Length/2 is the row count;
			// for example a 5x2 array gives 5 columns.
			for (int i=0;i<(parrParameterColumn.Length/2);i++)
			{
				string lstrColumnName = parrParameterColumn[i,1];
				ldt.Columns.Add(lstrColumnName);
			}

			if(pblnDisplayDebugMessages)
			{
				string lstrColumnNames = string.Empty;
				foreach(DataColumn dc in ldt.Columns)
				{
					if(lstrColumnNames == string.Empty)
					{
						lstrColumnNames = dc.ColumnName.ToString();
					}
					else
					{
						lstrColumnNames = lstrColumnNames + ", " + dc.ColumnName.ToString();
					}
				}
				MessageBox.Show("OpenXMLTools.CreateDataTableMDI"+Environment.NewLine+lstrColumnNames);
			}

			

			IXLWorkbook wb = new XLWorkbook((Stream)pFs);
			IXLWorksheet ws = wb.Worksheet(pstrXLSWorksheetName);
			WorkbookPart wbPart = null;
			WorksheetPart wsPart = null;

			string lstrMessage = string.Empty;
			// ClosedXML and the OpenXML SDK both read the same stream; the first gives font styles
			// and the second gives fast cell values.
			bool lblnGotWorkbook = GetWorkBookSheetPart(pFs, pstrXLSWorksheetName , out wbPart, out wsPart, out lstrMessage);
			if (pblnDisplayDebugMessages)
			{
				MessageBox.Show("OpenXMLTools.CreateDataTableMDI"+Environment.NewLine+"lblnGotWorkbook = " + lblnGotWorkbook.ToString());
			}
			// Both bounds are inclusive sheet row numbers, so rows 2 through 10 read 9 rows.
			for (int i = pintXLSRowFirst; i <= pintXLSRowLast; i++)
			{
				bool lblnDoThisRow = true;
				// The header row is skipped even when it falls inside the range, and it is not
				// counted as blank or struck through.
				if (i == pintXLSRowParams) { lblnDoThisRow = false; }

				if (lblnDoThisRow)
				{
					string lstrRow = i.ToString();
					string lstrCellAddress = string.Empty;
					string lstrCellValue = string.Empty;


					//get value for pri key
					string lstrCellAddressPriKey = pstrXLSColumnPriKey.ToUpper() + i.ToString();
					string lstrCellValuePriKey = ExcelTools.GetCellValueFaster(wbPart, wsPart, lstrCellAddressPriKey, pblnDisplayDebugMessages);
					if (pblnDisplayDebugMessages)
					{
						MessageBox.Show("OpenXMLTools.CreateDataTableMDI" + Environment.NewLine + "lstrCellAddressPrikey = " + lstrCellAddressPriKey + Environment.NewLine + "lstrCellValuePriKey = " + lstrCellValuePriKey);
					}

					//if primary key column is blank, do not include row
					if(lstrCellValuePriKey == string.Empty)
					{
						pintTotalBlanksIgnored = pintTotalBlanksIgnored + 1;
						lblnDoThisRow = false;
					}
					//if primary key cell is struck through, do not include row
					else if (ws.Cell(lstrCellAddressPriKey).Style.Font.Strikethrough)
					{						
						if (pblnDisplayDebugMessages)
						{
							MessageBox.Show("OpenXMLTools.CreateDataTableMDI" + Environment.NewLine + "lstrCellAddressPriKey = " + lstrCellAddressPriKey + Environment.NewLine+"Style.Font.Strikethrough = true");
						}
						pintTotalStrikethroughsIgnored = pintTotalStrikethroughsIgnored + 1;
						lblnDoThisRow = false;
					}
				}

				if (lblnDoThisRow)
				{
					DataRow ldr = ldt.NewRow();
					for (int j = 0; j < (parrParameterColumn.Length / 2); j++)
					{
						string lstrColumn = parrParameterColumn[j, 0];
						string lstrParameterName = parrParameterColumn[j, 1];
						// A column of "-1" leaves the parameter's field empty in every row but
						// keeps its position in the table.
						if (lstrColumn != "-1")
						{
							string lstrCellAddress = lstrColumn + i.ToString();
							string lstrCellValue = ExcelTools.GetCellValueFaster(wbPart, wsPart, lstrCellAddress, pblnDisplayDebugMessages);
							ldr[j] = lstrCellValue;
							if (pblnDisplayDebugMessages)
							{
								MessageBox.Show("OpenXMLTools.CreateDataTableMDI"+Environment.NewLine+"lstrParameterName = " + lstrParameterName + Environment.NewLine + "lstrCellAddress = " + lstrCellAddress + Environment.NewLine + "lstrCellValue = " + lstrCellValue);
							}
							pintTotalParametersRead = pintTotalParametersRead + 1;
						}
					}

					ldt.Rows.Add(ldr);
				}
				// This counts every row in the range, including skipped header, blank and struck
				// rows, not only the rows added.
				pintTotalRowsRead = pintTotalRowsRead + 1;
			}
			return ldt;
		}

		public static string[,] CreateCellAddressCellValueArray(string pstrXLSFileName, string pstrXLSWorkSheetName, int pintXLSRowParams, string pstrXLSColumnFirst, string pstrXLSColumnLast, bool pblnDisplayDebugMessages)
		{
			string lstrXLSParamsRow = pintXLSRowParams.ToString();
			string lstrCellAddress = string.Empty;
			string lstrCellValue = string.Empty;
			bool lblnXLSCellFound = false;

			const int cintColumns = 2;
			string lstrXLSColumnCurrent = string.Empty;

			string lstrColumnName = string.Empty;
			string lstrXLSColumnFirst = pstrXLSColumnFirst.ToUpper();
			string lstrXLSColumnLast = pstrXLSColumnLast.ToUpper();

			//determine MAX columns in file
			int lintXLSColumn = 0;
			lstrColumnName = lstrXLSColumnFirst;
			// The loop never ends if the last column cannot be reached by incrementing from the
			// first, for example if it comes before the first.
			while (!StringTools.ExactMatch(lstrColumnName, lstrXLSColumnLast))
			{
				lintXLSColumn = lintXLSColumn + 1;
				lstrColumnName = ExcelTools.IncrementXLColumnName(lstrColumnName);
			}
			// The count includes both ends, so A through C gives 3.
			lintXLSColumn = lintXLSColumn + 1;
			int lintXLSColumns = lintXLSColumn;

			//now, construct array to hold result (cell address and cell value)
			string[,] lstrarray = new string[lintXLSColumns, cintColumns];
			lintXLSColumn = 0;
			lstrColumnName = pstrXLSColumnFirst.ToUpper();
			for (lintXLSColumn = 0; lintXLSColumn <= lintXLSColumns - 1; lintXLSColumn++)
			{
				lstrCellAddress = lstrColumnName + lstrXLSParamsRow;
				// Each cell is read by file name and sheet name on every pass, so the workbook is
				// opened again for each column.
				lstrCellValue = ExcelTools.GetCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrCellAddress, true, out lblnXLSCellFound);



				lstrarray[lintXLSColumn, 0] = lstrColumnName;
				lstrarray[lintXLSColumn, 1] = lstrCellValue;

				lstrColumnName = ExcelTools.IncrementXLColumnName(lstrColumnName);
			}

			return lstrarray;
		}
	}
}
