using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.PlottingServices;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Plots the paper space layouts of a drawing into one multi-sheet PDF (RTPLP).
    /// </summary>
    public class MultiSheetsPdf
    {
        private const string PdfDeviceName = "DWG To PDF.pc3";

        /// <summary>
        /// Plots every paper space layout, in tab order, with its own page setup on the PDF
        /// device, into "&lt;drawing&gt;.pdf" beside the drawing. Nothing is plotted while another
        /// plot is running, or for a drawing never saved.
        /// </summary>
        public static void PlotLayoutsToPdfMultiSheet(Database pdb)
        {
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            if (PlotFactory.ProcessPlotState != ProcessPlotState.NotPlotting)
            {
                ed.WriteMessage("\nAnother plot is in progress.");
                return;
            }

            // An unsaved drawing has no folder of its own to write the PDF into.
            if ((short)AcApp.GetSystemVariable("DWGTITLED") == 0)
            {
                ed.WriteMessage("\nCommand cannot be used on an unnamed drawing");
                return;
            }

            string lstrPdfFileName = Path.ChangeExtension(pdb.Filename, "pdf");
            // BACKGROUNDPLOT 0 keeps the plot in this process, so the file is complete on return.
            object lobjBackgroundPlot = AcApp.GetSystemVariable("BACKGROUNDPLOT");
            AcApp.SetSystemVariable("BACKGROUNDPLOT", 0);

            using (Transaction tr = pdb.TransactionManager.StartTransaction())
            {
                SortedDictionary<int, Layout> layouts = new SortedDictionary<int, Layout>();
                DBDictionary layoutDict = tr.GetObject(pdb.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                foreach (DBDictionaryEntry entry in layoutDict)
                {
                    Layout lay = tr.GetObject(entry.Value, OpenMode.ForRead) as Layout;
                    if (!lay.ModelType) layouts[lay.TabOrder] = lay;
                }

                using (PlotEngine engine = PlotFactory.CreatePublishEngine())
                {
                    PlotInfoValidator validator = new PlotInfoValidator();
                    validator.MediaMatchingPolicy = MatchingPolicy.MatchEnabled;
                    int lintSheet = 0;
                    engine.BeginPlot(null, null);
                    foreach (Layout lay in layouts.Values)
                    {
                        PlotSettings ps = new PlotSettings(lay.ModelType);
                        ps.CopyFrom(lay);
                        PlotSettingsValidator.Current.SetPlotConfigurationName(ps, PdfDeviceName, null);

                        PlotInfo pi = new PlotInfo();
                        pi.Layout = lay.ObjectId;
                        pi.OverrideSettings = ps;
                        pi.DeviceOverride = null;
                        validator.Validate(pi);

                        if (lintSheet == 0)
                            engine.BeginDocument(pi, pdb.Filename, null, 1, true, lstrPdfFileName);

                        PlotPageInfo ppi = new PlotPageInfo();
                        lintSheet++;
                        engine.BeginPage(ppi, pi, lintSheet == layouts.Count, null);
                        engine.BeginGenerateGraphics(null);
                        engine.EndGenerateGraphics(null);
                        engine.EndPage(null);
                        ed.WriteMessage("\nPlotted layout [" + lay.LayoutName + "]");
                    }
                    if (lintSheet > 0) engine.EndDocument(null);
                    engine.EndPlot(null);
                    ed.WriteMessage("\nSheets plotted: [" + lintSheet.ToString() + "] to " + lstrPdfFileName);
                }
                tr.Commit();
            }
            AcApp.SetSystemVariable("BACKGROUNDPLOT", lobjBackgroundPlot);
        }
    }
}
