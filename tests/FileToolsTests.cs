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
            string root = TempFolder.Make();
            // The user's Samples folder doesn't exist yet, so CopySamplesUser creates it.
            string user = Path.Combine(TempFolder.Make(), "Samples");
            Directory.CreateDirectory(Path.Combine(root, "Samples"));
            File.WriteAllText(Path.Combine(root, "Samples", "Sample.xlsx"), "sample");

            Assert.True(FileTools.CopySamplesUser(root, user));

            Assert.Equal("sample", File.ReadAllText(Path.Combine(user, "Sample.xlsx")));
        }

        [Fact]
        public void RenameFilePutsTheRenamedFileBesideTheOriginal()
        {
            string file = Path.Combine(TempFolder.Make(), "Plan.dwg");
            File.WriteAllText(file, "plan");

            Assert.True(FileTools.RenameFile(file, "Old_", "", false, "", "", true));

            // Only the renamed file is left; the original name is gone.
            Assert.Equal(new[] { "Old_Plan.dwg" }, Directory.GetFiles(Path.GetDirectoryName(file)).Select(Path.GetFileName));
        }

        [Fact]
        public void MakeBackupKeepsTheNewestCopies()
        {
            string file = Path.Combine(TempFolder.Make(), "Config.ini");
            File.WriteAllText(file, "v1");
            // Four backups against a limit of three means the oldest is dropped.
            for (int i = 0; i < 4; i++)
                FileTools.MakeBackup(file, 3);

            var backups = Directory.GetFiles(Path.GetDirectoryName(file), "Config.ini.*").Where(f => f != file).OrderBy(f => f).ToList();
            Assert.Equal(3, backups.Count);
            // Backup names are file.yyyyMMdd plus a two-digit counter, so the fourth of the day
            // ends in 04. A run across midnight would fail.
            Assert.Equal(file + "." + DateTime.Now.ToString("yyyyMMdd") + "04", backups.Last());
        }
    }
}
