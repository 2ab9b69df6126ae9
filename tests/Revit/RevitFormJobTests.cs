/*
 * Tests that run the add-in's form jobs by calling their process methods directly, with no button
 * clicks. Each test builds a new document with the Rvt helpers and writes its input files into a
 * TempFolder folder. It then runs the job inside a DialogCloser, so any message box is dismissed,
 * and checks the document or the files written. Private fields, a private process method and a
 * ParameterTools method are reached by reflection through their names, so renaming any of them
 * breaks these tests at run time. Results passed out through ref or out parameters are read back
 * from locals or from the argument array.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Realtime.Common.Resources.Enums;
using Realtime.Revit.Toolkit;
using Xunit;

namespace Realtime.Tests
{
    /// <summary>Jobs whose checked button (refused by the licence check) guards a public method of the form.</summary>
    public class RevitFormJobTests
    {
        /// <summary>Family library: import loads each .rfa of the list as a family; export saves each family as an .rfa in its category folder, one row a family.</summary>
        [Fact]
        public void FamilyLibraryImportsFilesAndExportsFamiliesByCategory()
        {
            var doc = Rvt.NewDocument();
            string folder = TempFolder.Make();
            // Two empty .rfa files; the import names each loaded family after its file name
            // without the extension, as the assertion below shows.
            var files = new[] { "Desk", "Chair" }.Select(n => Path.Combine(folder, n + ".rfa")).ToList();
            foreach (var f in files) File.WriteAllText(f, "");
            // A door family already in the document, so the later export covers three families:
            // this one plus the two imported.
            Rvt.Symbol(doc, BuiltInCategory.OST_Doors, "Door-Single", "900");

            // The form is disposed by the inner using before the DialogCloser goes, so boxes
            // raised while it closes are still dismissed.
            using (new DialogCloser())
            using (var form = new FamilyLibraryOptionForm(Rvt.UiApp(doc)))
            {
                // log and count are passed by ref and build up across a run; both are reset before
                // the export so that its count of 3 covers export rows only.
                string log = string.Empty;
                int count = 0;
                Assert.Equal(Result.Succeeded, form.FamilyLibraryProcess(doc, CommandAction.FamilyLibrary_Import, false, files, "", ref log, ref count));
                // The names are sorted because the order in which the document enumerates families
                // is not asserted.
                Assert.Equal(new[] { "Chair", "Desk", "Door-Single" }, Rvt.All<Family>(doc).Select(f => f.Name).OrderBy(n => n));

                // No .rfa is read, so the loaded families are given their category here.
                foreach (var f in Rvt.All<Family>(doc).Where(f => f.FamilyCategory == null))
                    f.FamilyCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Windows);
                // A fresh folder, so the File.Exists checks can only see files this export wrote.
                string export = TempFolder.Make();
                log = string.Empty;
                count = 0;
                Assert.Equal(Result.Succeeded, form.FamilyLibraryProcess(doc, CommandAction.FamilyLibrary_Export, true, new List<string>(), export, ref log, ref count));
                Assert.Equal(3, count);
                // Each path is category name / family name .rfa; for example, Chair got Windows in
                // the loop above, so it lands at Windows/Chair.rfa.
                Assert.All(new[] { "Doors/Door-Single", "Windows/Chair", "Windows/Desk" }, n => Assert.True(File.Exists(Path.Combine(export, n + ".rfa")), n));
                // Contains checks only the start of a log row: name, extension, action and the
                // comma that follows.
                Assert.Contains("Door-Single,.rfa,Export: New File,", log);
            }
        }

        /// <summary>Family library on a project never saved: ticking Same As Current puts its empty folder in the main folder box.</summary>
        [Fact]
        public void FamilyLibrarySameAsCurrentOnAnUnsavedProject()
        {
            // A document with an empty path, so the project has no folder to copy into the main
            // folder box.
            var doc = new Document(new Autodesk.Revit.ApplicationServices.Application(), string.Empty);

            using (new DialogCloser())
            using (var form = new FamilyLibraryOptionForm(Rvt.UiApp(doc)))
            {
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                // The form's private controls are fetched by field name, because the test needs
                // them and the form has no public access to them.
                var same = (System.Windows.Forms.CheckBox)typeof(FamilyLibraryOptionForm).GetField("chkSameAsCurrent", flags).GetValue(form);
                var main = (System.Windows.Forms.TextBox)typeof(FamilyLibraryOptionForm).GetField("txtFolderNameMain", flags).GetValue(form);
                // Setting false and then true makes sure the value really changes to true, since a
                // WinForms CheckBox raises CheckedChanged only when its value changes.
                same.Checked = false;
                same.Checked = true;
                Assert.Equal(string.Empty, main.Text);
            }
        }

        /// <summary>Param Bind: the ticked shared-parameter definitions are bound to the ticked categories; their elements get the parameter.</summary>
        [Fact]
        public void ParameterPushBindsSharedParametersToCategories()
        {
            var doc = Rvt.NewDocument();
            var level = Rvt.Level(doc, "L1");
            var wall = new Wall(doc, Rvt.Line(0, 0, 10, 0), level.Id);
            var room = new Autodesk.Revit.DB.Architecture.Room(doc);
            string file = Path.Combine(TempFolder.Make(), "Shared.txt");
            // A shared parameter file in Revit's tab-separated layout, with one META row, group 1
            // Identity, and two TEXT definitions in that group.
            File.WriteAllLines(file, new[]
            {
                "*META\tVERSION\tMINVERSION", "META\t2\t1", "*GROUP\tID\tNAME", "GROUP\t1\tIdentity",
                "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION",
                "PARAM\t" + System.Guid.NewGuid() + "\tRT_Code\tTEXT\t\t1\t1\t",
                "PARAM\t" + System.Guid.NewGuid() + "\tRT_Zone\tTEXT\t\t1\t1\t",
            });
            doc.Application.SharedParametersFilename = file;
            // The assertions below rely on defs[0] being RT_Code and defs[1] being RT_Zone.
            var defs = doc.Application.OpenSharedParameterFile().Groups["Identity"].Definitions.Cast<Definition>().ToList();
            var walls = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls);

            Result result;
            string log;
            // Only RT_Code and only the Walls category are passed, so the checks below can tell
            // ticked items from unticked ones. The count output is ignored.
            using (new DialogCloser())
                result = PurgeViewsOptionForm.ParameterPushProcess(doc, defs.Take(1).ToList(), new List<Category> { walls },
                    new BuiltInParameterGroupHelper(BuiltInParameterGroup.PG_IDENTITY_DATA), true, CommandAction.OKSelected, out log, out int count);

            Assert.Equal(Result.Succeeded, result);
            Assert.IsType<InstanceBinding>(doc.ParameterBindings.get_Item(defs[0]));
            // RT_Zone was not passed, so it gets no binding at all.
            Assert.False(doc.ParameterBindings.Contains(defs[1]));
            Assert.NotNull(wall.LookupParameter("RT_Code"));
            // The room is not in the Walls category, so it does not receive the parameter.
            Assert.Null(room.LookupParameter("RT_Code"));
            Assert.Contains("RT_Code", log);
        }

        /// <summary>
        /// Parameter export (what the form's Process runs): a workbook beside the model with one sheet a category
        /// holding its elements' parameter values, one a header, *NA* where an element lacks the parameter.
        /// </summary>
        [Fact]
        public void ParameterExportWritesOneSheetPerCategoryWithValues()
        {
            var doc = Rvt.NewDocument();
            var level = Rvt.Level(doc, "L1");
            var walls = Enumerable.Range(0, 3).Select(i => new Wall(doc, Rvt.Line(0, i, 10, i), level.Id)).ToList();
            new Parameter(walls[0], "Comments", StorageType.String).Set("Fire wall 2h");
            // walls[1] gets no Comments, which is the case the sheet must fill with *NA*.
            new Parameter(walls[2], "Comments", StorageType.String).Set("Party wall");
            // After the call, args[2] holds the workbook path written back from the method's
            // output parameters; index 3 also starts as null.
            var args = new object[] { doc, true, null, null };

            object result;
            using (new DialogCloser())
                result = Rvt.Tool("ParameterTools", "ExportParametersToExcelATK", args);

            Assert.Equal(Result.Succeeded, result);
            string file = (string)args[2];
            // Under Mono the folder access check fails, so the workbook goes to My Documents as for an unsaved model.
            Assert.StartsWith("_PARAM_", Path.GetFileName(file).Substring(Path.GetFileName(file).IndexOf('_')));
            // The workbook may be written outside the temp folder, so it is deleted explicitly.
            try
            {
                using (var book = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(file, false))
                {
                    var names = book.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Select(x => x.Name.Value).ToList();
                    Assert.Contains("Walls", names);
                    Assert.Contains("Levels", names);
                    // Cell text may be stored in the shared string table instead of in the sheets,
                    // so both are searched; ?. copes with a workbook that has no such table.
                    string text = string.Concat(book.WorkbookPart.WorksheetParts.Select(w => w.Worksheet.InnerText)) + book.WorkbookPart.SharedStringTablePart?.SharedStringTable.InnerText;
                    Assert.Contains("Fire wall 2h", text);

                    // The Walls sheet element carries only a relationship id, which GetPartById
                    // turns into the worksheet part that holds its rows.
                    var sheet = (DocumentFormat.OpenXml.Packaging.WorksheetPart)book.WorkbookPart.GetPartById(book.WorkbookPart.Workbook.Descendants<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Single(x => x.Name == "Walls").Id);
                    var rows = sheet.Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>().Select(r => r.Elements<DocumentFormat.OpenXml.Spreadsheet.Cell>().Select(c => c.InnerText).ToList()).ToList();
                    // Each wall's row is found by its first cell, the element id; Single fails if
                    // a wall has no row or more than one.
                    var wallRows = walls.Select(w => rows.Single(r => r[0] == w.Id.ToString())).ToList();
                    // Every row must be as wide as the header; a skipped cell would shift values
                    // into the wrong columns.
                    Assert.All(wallRows, r => Assert.Equal(rows[0].Count, r.Count));
                    // The Comments column is found by its position in the header row, then read
                    // from each wall's row in wall order.
                    Assert.Equal(new[] { "Fire wall 2h", "*NA*", "Party wall" }, wallRows.Select(r => r[rows[0].IndexOf("Comments")]));
                }
            }
            finally { File.Delete(file); }
        }

        /// <summary>
        /// MDI import (the private process the form's checked Process button runs, called through reflection):
        /// an existing sheet numbered in the workbook is renamed, a new number makes a new sheet with the title block.
        /// </summary>
        [Fact]
        public void MdiImportRenamesAndCreatesSheetsFromTheWorkbook()
        {
            var doc = Rvt.NewDocument();
            var titleBlock = Rvt.Symbol(doc, BuiltInCategory.OST_TitleBlocks, "A1 Title", "A1");
            var sheet = ViewSheet.Create(doc, titleBlock.Id);
            sheet.SheetNumber = "A101";
            sheet.Name = "Old name";
            string xlsx = Path.Combine(TempFolder.Make(), "MDI.xlsx");
            // Row 1 holds headers; A101 matches the existing sheet and A102 is new.
            using (var book = new ClosedXML.Excel.XLWorkbook())
            {
                var ws = book.AddWorksheet("MDI");
                ws.Cell("A1").Value = "Sheet Number"; ws.Cell("B1").Value = "Sheet Name";
                ws.Cell("A2").Value = "A101"; ws.Cell("B2").Value = "Ground Floor Plan";
                ws.Cell("A3").Value = "A102"; ws.Cell("B3").Value = "First Floor Plan";
                book.SaveAs(xlsx);
            }

            object result;
            // The positional values match the workbook just written: sheet MDI, columns A and B,
            // rows 2 and 3, and the title block as family:type.
            var args = new object[] { doc, xlsx, "MDI", "A", 1, "A", "B", 2, 3, "", "A1 Title:A1", false, true, false, null, 0, null, false };
            using (new DialogCloser())
            using (var form = new MDIImportOptionForm(Rvt.UiApp(doc), doc.PathName))
            {
                // GetMethod returns null if the private method is renamed, and Invoke then throws.
                var process = typeof(MDIImportOptionForm).GetMethod("MDIImportProcess", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                result = process.Invoke(form, args);
            }

            Assert.Equal(Result.Succeeded, result);
            // The same ViewSheet object is renamed in place; no replacement sheet is made.
            Assert.Equal("Ground Floor Plan", sheet.Name);
            var added = Rvt.All<ViewSheet>(doc).Single(v => v.SheetNumber == "A102");
            Assert.Equal("First Floor Plan", added.Name);
            // The new sheet owns exactly one family instance, its title block.
            Assert.Single(Rvt.All<FamilyInstance>(doc), t => t.OwnerViewId == added.Id);
        }
    }
}
