using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Reflection;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Xunit;

namespace Realtime.Tests
{
    public class RevitStartTests
    {
        /// <summary>
        /// The start: RevitHost reads the shipped manifest (copied to the add-in root beside net48\ with
        /// Config\), starts StartMeUp and ExtDbApp, prints the ribbon, opens and closes a document. First
        /// run makes the user folders and copies the config; the ribbon's Standard buttons name command
        /// classes of the add-in; closing the document appends a usage row to the user's data log.
        /// </summary>
        [Fact]
        public void HostStartsTheAddInFromItsManifestAndLogsDocumentUse()
        {
            string root = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            string manifest = Path.Combine(root, "Realtime.Revit.Toolkit.addin");
            string appData = TempFolder.Make();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            string docFile = Path.Combine(Path.GetTempPath(), "RevitHost", "Project1.rvt");
            Directory.CreateDirectory(Path.GetDirectoryName(docFile));
            File.WriteAllText(docFile, "model");
            var host = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RevitHost.exe"));
            var main = host.GetType("RevitHost.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var output = new StringWriter();
            var stdout = Console.Out;
            int exit;
            try
            {
                Console.SetOut(output);
                using (new DialogCloser())
                    exit = (int)main.Invoke(null, new object[] { new[] { manifest } });
            }
            finally { Console.SetOut(stdout); }
            string text = output.ToString();

            Assert.True(exit == 0, text);
            Assert.Contains("OnStartup Realtime.Revit.Toolkit.StartMeUp: Succeeded", text);
            Assert.Contains("OnStartup Realtime.Revit.Toolkit.ExtDbApp: Succeeded", text);
            string user = Directory.GetDirectories(appData, "Toolkit", SearchOption.AllDirectories).Single();
            string config = Path.Combine(user, "Config");
            Assert.Contains("Path=" + Path.Combine(config, "Realtime.Toolkit.Config.ini").Replace('/', '\\'),
                File.ReadAllText(Path.Combine(config, "Realtime.Toolkit.BootStrap.ini")).Replace('/', '\\'));
            Assert.NotEmpty(Directory.GetFiles(Path.Combine(user, "Log")));

            var toolkit = typeof(Realtime.Revit.Toolkit.StartMeUp).Assembly;
            var buttons = text.Split('\n').Where(l => l.Contains("Button: ")).Select(l => l.Trim()).ToList();
            foreach (var name in new[] { "ShowAbout", "ConfigEdit", "PurgeElements", "PinElements", "LineStylePurge",
                                         "FamilyLibrary", "FileUpgrade", "ParameterPush", "ParameterDuplicates", "MDIImport" })
            {
                string line = buttons.Single(b => b.EndsWith("+" + name + "Command"));
                var type = toolkit.GetType(line.Substring(line.IndexOf("-> ") + 3));
                Assert.True(typeof(IExternalCommand).IsAssignableFrom(type), line);
            }

            var log = File.ReadAllLines(Path.Combine(config, "Realtime.Toolkit.DataLog.csv"));
            Assert.StartsWith("PriKey_DocNameFull,", log[0]);
            Assert.Equal(2, log.Length);
            Assert.Contains("Project1", log[1]);
            Assert.Equal(log[0].Split(',').Length, log[1].Split(',').Length);
        }

        /// <summary>
        /// A model that opens its link raises nested opening events: each opened event completes the row of its
        /// own opening, so the model's row (opened first) gets the model's name and the link's row the link's.
        /// </summary>
        [Fact]
        public void NestedOpensEachCompleteTheirOwnUsageRow()
        {
            var model = Rvt.NewDocument();
            var link = Rvt.NewDocument();
            var start = new Realtime.Revit.Toolkit.StartMeUp();
            Realtime.Revit.Toolkit.StartMeUp.m_dt = Realtime.Revit.Toolkit.StartMeUp.CreateUsageDataTable();

            start.app_DocOpening(null, new DocumentOpeningEventArgs());
            start.app_DocOpening(null, new DocumentOpeningEventArgs());
            start.app_DocOpen(null, new DocumentOpenedEventArgs(link));
            start.app_DocOpen(null, new DocumentOpenedEventArgs(model));

            var keys = Realtime.Revit.Toolkit.StartMeUp.m_dt.Rows.Cast<DataRow>().Select(r => (string)r["PriKey_DocNameFull"]).ToList();
            Assert.Equal(new[] { model, link }.Select(d => Realtime.Revit.Toolkit.DocumentInfoTools.GetRevitModelName(d,
                Realtime.Common.Resources.Enums.DocumentInfoOptions.FullNameLocalPriKey, out _, out _)), keys);
        }
    }
}
