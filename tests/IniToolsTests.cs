/*
 * Checks IniTools on a small file. IniFile returns a stored value, or the given default when the
 * key or the whole section is missing. IniEditKeyValue must change an existing key, add a key to
 * an existing section and add a new section, all while keeping the leading comment line.
 */
using System.IO;
using Realtime.Common.Toolkit;
using Xunit;

namespace Realtime.Tests
{
    public class IniToolsTests
    {
        [Fact]
        public void IniFileReadsValuesWithDefaultsAndIniEditKeyValueChangesOrAddsKeys()
        {
            string file = Path.Combine(TempFolder.Make(), "Config.ini");
            File.WriteAllText(file, "; comment\n[RevitDataLog]\nRevitDataLogOn=false\n\n[Other]\nKey=1\n");

            // ';' is passed as the comment marker, so the first line is not read as a key.
            var ini = new IniTools.IniFile(file, ";");
            Assert.Equal("false", ini.GetValue("RevitDataLog", "RevitDataLogOn", "true"));
            Assert.Equal("month", ini.GetValue("RevitDataLog", "RevitDataLogSplitPeriod", "month"));
            Assert.Equal("x", ini.GetValue("Missing", "Key", "x"));

            IniTools.IniEditKeyValue(file, "RevitDataLog", "RevitDataLogOn", "true");
            IniTools.IniEditKeyValue(file, "RevitDataLog", "RevitDataLogSplit", "false");
            // A backslash path must come back unchanged when the file is read again.
            IniTools.IniEditKeyValue(file, "New", "Path", @"C:\a.ini");

            ini = new IniTools.IniFile(file, ";");
            Assert.Equal("true", ini.GetValue("RevitDataLog", "RevitDataLogOn", ""));
            Assert.Equal("false", ini.GetValue("RevitDataLog", "RevitDataLogSplit", ""));
            // Editing RevitDataLog must leave the Other section's key untouched.
            Assert.Equal("1", ini.GetValue("Other", "Key", ""));
            Assert.Equal(@"C:\a.ini", ini.GetValue("New", "Path", ""));
            Assert.StartsWith("; comment", File.ReadAllText(file));
        }
    }
}
