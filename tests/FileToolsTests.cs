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
        public void FirstRunCopiesTheAddinConfigAndSamplesToTheUserAndRepointsThem()
        {
            string root = TempFolder.Make();
            string user = TempFolder.Make();
            Directory.CreateDirectory(Path.Combine(root, "Config"));
            Directory.CreateDirectory(Path.Combine(root, "Samples"));
            File.WriteAllText(Path.Combine(root, "Config", "Realtime.Toolkit.BootStrap.ini"), "[ConfigFileName]\nPath=\n");
            File.WriteAllText(Path.Combine(root, "Config", "Realtime.Toolkit.Config.ini"), "[RevitDataLog]\nRevitDataLogOn=true\nRevitDataLogFileName=\n");
            File.WriteAllText(Path.Combine(root, "Config", "Realtime.Toolkit.DataLog.csv"), "Date,User\n");
            File.WriteAllText(Path.Combine(root, "Samples", "Sample.xlsx"), "sample");
            string configUser = Path.Combine(user, "Config");
            string bootstrapUser = Path.Combine(configUser, "Realtime.Toolkit.BootStrap.ini");

            Assert.Equal(bootstrapUser, FileTools.GetBootstrapFileUser(root, configUser, bootstrapUser));
            Assert.True(FileTools.CopySamplesUser(root, Path.Combine(user, "Samples")));

            string configFile = Path.Combine(configUser, "Realtime.Toolkit.Config.ini");
            Assert.Equal(configFile, new IniTools.IniFile(bootstrapUser, ";").GetValue("ConfigFileName", "Path", ""));
            Assert.Equal(Path.Combine(configUser, "Realtime.Toolkit.DataLog.csv"),
                         new IniTools.IniFile(configFile, ";").GetValue("RevitDataLog", "RevitDataLogFileName", ""));
            Assert.Equal("true", new IniTools.IniFile(configFile, ";").GetValue("RevitDataLog", "RevitDataLogOn", ""));
            Assert.Equal("Date,User\n", File.ReadAllText(Path.Combine(configUser, "Realtime.Toolkit.DataLog.csv")));
            Assert.Equal("sample", File.ReadAllText(Path.Combine(user, "Samples", "Sample.xlsx")));
        }

        [Fact]
        public void MakeBackupKeepsTheNewestCopiesAndGetFileRenameBuildsTheName()
        {
            string file = Path.Combine(TempFolder.Make(), "Config.ini");
            File.WriteAllText(file, "v1");
            for (int i = 0; i < 4; i++)
                FileTools.MakeBackup(file, 3);

            var backups = Directory.GetFiles(Path.GetDirectoryName(file), "Config.ini.*").Where(f => f != file).OrderBy(f => f).ToList();
            Assert.Equal(3, backups.Count);
            Assert.Equal(file + "." + DateTime.Now.ToString("yyyyMMdd") + "04", backups.Last());

            Assert.Equal("Old_Config-copy.txt", FileTools.GetFileRename(file, "Old_", "-copy", false, "", "txt"));
            Assert.StartsWith("Config_" + DateTime.Now.ToString("yyyyMMdd"), FileTools.GetFileRename(file, " ", "", true, "_", ""));
        }

        [Fact]
        public void ReadCSVFileSplitsEachLineOnCommas()
        {
            string file = Path.Combine(TempFolder.Make(), "list.csv");
            File.WriteAllText(file, "a,b,c\n1,,3\n");

            var rows = FileTools.ReadCSVFile(file);

            Assert.Equal(new[] { "a", "b", "c" }, rows[0]);
            Assert.Equal(new[] { "1", "", "3" }, rows[1]);
        }
    }
}
