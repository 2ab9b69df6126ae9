/*
 * Checks the file helpers the add-ins use to set up user folders, rewrite the bootstrap and
 * config, rename files and rotate backups, each against a fresh temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using Realtime.Common.Toolkit;
using Xunit;

namespace Realtime.Tests
{
    public class FileToolsTests
    {
        [Fact]
        public void CopySamplesUserCopiesTheAddinSamplesToTheUser()
        {
            // The source folder must contain a "Samples" subfolder, and its files are copied into
            // the user folder.
            string root = TempFolder.Make();
            string user = Path.Combine(TempFolder.Make(), "Samples");
            Directory.CreateDirectory(Path.Combine(root, "Samples"));
            File.WriteAllText(Path.Combine(root, "Samples", "Sample.xlsx"), "sample");

            Assert.True(FileTools.CopySamplesUser(root, user));

            Assert.Equal("sample", File.ReadAllText(Path.Combine(user, "Sample.xlsx")));
        }

        /// <summary>
        /// The Revit start rebuilds a missing bootstrap from the add-in's Config\ while the user's data log
        /// is kept from an earlier run: the bootstrap and config are still pointed at the user's copies.
        /// </summary>
        [Fact]
        public void GetBootstrapFileUserRepointsTheConfigAndKeepsAnExistingDataLog()
        {
            // The add-in root is the parent of the test output folder, and the rebuilt bootstrap
            // is read from its Config folder.
            string root = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            string config = Path.Combine(TempFolder.Make(), "Config");
            Directory.CreateDirectory(config);
            string log = Path.Combine(config, "Realtime.Toolkit.DataLog.csv");
            // The data log exists before the call, so its contents must survive the rebuild.
            File.WriteAllText(log, "earlier rows");
            string bootstrap = Path.Combine(config, "Realtime.Toolkit.BootStrap.ini");

            Assert.Equal(bootstrap, FileTools.GetBootstrapFileUser(root, config, bootstrap));

            // The new bootstrap points at the config file in the user's folder.
            Assert.Contains("Path=" + Path.Combine(config, "Realtime.Toolkit.Config.ini"), File.ReadAllText(bootstrap));
            // The config names the existing log as the Revit data log.
            Assert.Contains("RevitDataLogFileName=" + log, File.ReadAllText(Path.Combine(config, "Realtime.Toolkit.Config.ini")));
            Assert.Equal("earlier rows", File.ReadAllText(log));
        }

        [Fact]
        public void IsFolderPersonalWithMineOnlyAcceptsAFolderInTheUsersOwnProfile()
        {
            string profile = Environment.GetEnvironmentVariable("USERPROFILE");
            // USERPROFILE is swapped for a fixed profile so the check does not depend on the
            // machine, and the finally block restores it.
            Environment.SetEnvironmentVariable("USERPROFILE", @"C:\Users\Me");
            try
            {
                Assert.True(FileTools.IsFolderPersonal(@"C:\Users\Me\Projects", true));
            }
            finally { Environment.SetEnvironmentVariable("USERPROFILE", profile); }
        }

        [Fact]
        public void RenameFilePutsTheRenamedFileBesideTheOriginal()
        {
            string file = Path.Combine(TempFolder.Make(), "Plan.dwg");
            File.WriteAllText(file, "plan");

            // "Old_" is the prefix; the renamed file must stay in the same folder with no copy
            // left at the old name.
            Assert.True(FileTools.RenameFile(file, "Old_", "", false, "", "", true));

            Assert.Equal(new[] { "Old_Plan.dwg" }, Directory.GetFiles(Path.GetDirectoryName(file)).Select(Path.GetFileName));
        }

        [Fact]
        public void MakeBackupKeepsTheNewestCopies()
        {
            string file = Path.Combine(TempFolder.Make(), "Config.ini");
            File.WriteAllText(file, "v1");
            for (int i = 0; i < 4; i++)
                FileTools.MakeBackup(file, 3);

            // The original file also matches "Config.ini.*", so it is filtered out of the list.
            var backups = Directory.GetFiles(Path.GetDirectoryName(file), "Config.ini.*").Where(f => f != file).OrderBy(f => f).ToList();
            Assert.Equal(3, backups.Count);
            // Backup names end in today's date and a two-digit counter: the fourth call makes
            // "04", and with a limit of 3 the oldest copy has been removed.
            Assert.Equal(file + "." + DateTime.Now.ToString("yyyyMMdd") + "04", backups.Last());
        }
    }
}
