using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.Tests
{
    public class AcadHostTests
    {
        /// <summary>
        /// The start: AcadHost loads the plug-in as NETLOAD does, finds the command by its
        /// CommandMethod name and runs it on a new drawing with the rest of its arguments queued
        /// as prompt answers.
        /// </summary>
        [Fact]
        public void HostLoadsThePlugInAndRunsACommandByNameWithItsAnswers()
        {
            var host = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AcadHost.exe"));
            var main = host.GetType("AcadHost.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Clear();

            int exit;
            using (new DialogCloser())
                exit = (int)main.Invoke(null, new object[] { new[] { "Test", "Sheet A" } });

            Assert.Equal(0, exit);
            var db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Assert.Contains("Sheet A", Acad.Layouts(db));
            var viewport = Acad.Entities(db, BlockTableRecord.PaperSpace).OfType<Viewport>().Single(v => v.Number > 1);
            Assert.Equal(420, viewport.Width);
        }
    }
}
