/*
 * Checks the shared helpers of Realtime.Common. These cover string parsing with fallback values,
 * the elapsed-time message and a message box that closes itself after a timeout. They also cover
 * saving form control values to XML and reading them back, and the licence gate, which must refuse
 * a command and show one message when no licence file is found.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Realtime.Common.Forms;
using Realtime.Common.Resources;
using Realtime.Common.Toolkit;
using Xunit;

namespace Realtime.Tests
{
    public class CommonToolkitTests
    {
        [Fact]
        public void StringToolsParseWithTheirDefaultsOnBadInput()
        {
            // Text that cannot be parsed, or empty text, gives the default passed in; the
            // extension form behaves the same.
            Assert.Equal(2.5, StringTools.StringToDouble("2.5", 9));
            Assert.Equal(9, StringTools.StringToDouble("abc", 9));
            Assert.Equal(9, "".StringToDouble(9));
            Assert.Equal(42, StringTools.StringToInteger(" 42 ", 1));
            // Spaces around the digits are accepted, but a decimal does not parse as an integer,
            // so 4.2 falls back to 1.
            Assert.Equal(1, StringTools.StringToInteger("4.2", 1));
            // With no default passed, null gives 0.
            Assert.Equal(0, StringTools.StringToInteger(null));
            Assert.True(StringTools.StringToBoolean(StringTools.BooleanToString(true)));
            // yes counts as true, and an unrecognised word such as maybe gives false.
            Assert.True(StringTools.StringToBoolean("yes"));
            Assert.False(StringTools.StringToBoolean("maybe"));
            Assert.True(StringTools.IsNumeric("0001", NumberStyles.Integer));
            Assert.False(StringTools.IsNumeric("1a", NumberStyles.Integer));
            // An empty string is not numeric even though it contains no bad characters.
            Assert.False(StringTools.IsNumeric("", NumberStyles.Integer));
        }

        [Fact]
        public void TimeSpanMessageGivesThePrefixAndTheElapsedTime()
        {
            // The start time lies 1 h 2 min 5 s back, and the message appends it as hh:mm:ss after
            // the prefix.
            DateTime start = DateTime.Now - new TimeSpan(1, 2, 5);
            Assert.Equal("Total time to process: 01:02:05", TimeTools.TimeSpanMessage(start, "Total time to process: "));
        }

        [Fact]
        public void MessageBoxExClosesItselfWhenItsTimeIsUp()
        {
            var watch = Stopwatch.StartNew();
            // With a 300 ms timeout and no click, Show returns DialogResult.None. The lower bound
            // shows it waited about that long before closing.
            Assert.Equal(DialogResult.None, MessageBoxEx.Show("Load Successful", "Realtime", MessageBoxButtons.OK, 300));
            Assert.InRange(watch.ElapsedMilliseconds, 250, 10000);
        }

        [Fact]
        public void FormSerialisorRestoresTheSavedControlValues()
        {
            // The file goes into a WinFormState subfolder that the test itself never creates.
            string file = Path.Combine(TempFolder.Make(), "WinFormState", "Options.xml");
            using (var form = new Form { Name = "Options" })
            {
                // The text box sits inside a panel, so restoring its value requires nested
                // controls to be walked too.
                var panel = new Panel { Name = "pnl" };
                var text = new TextBox { Name = "txtPrefix", Text = "A-" };
                var check = new CheckBox { Name = "chkPurge", Checked = true };
                var combo = new ComboBox { Name = "cboScope" };
                combo.Items.AddRange(new object[] { "All", "Selected" });
                combo.Text = "Selected";
                panel.Controls.Add(text);
                form.Controls.AddRange(new Control[] { panel, check, combo });

                FormSerialisor.Serialise(form, file);
                // Each value is changed after saving, so the asserts can only pass if Deserialise
                // wrote the saved values back.
                text.Text = "B-";
                check.Checked = false;
                combo.Text = "All";
                FormSerialisor.Deserialise(form, file);

                Assert.Equal("A-", text.Text);
                Assert.True(check.Checked);
                Assert.Equal("Selected", combo.Text);
            }
        }

        [Fact]
        public void CommandProceedRefusesWithoutALicence()
        {
            // The licence path points under a fresh temp folder with nothing in it. CommandProceed
            // must therefore return false after showing exactly one message.
            Globals.LicenseFile = Path.Combine(TempFolder.Make(), "ILS", "Realtime.Toolkit.Infralution.lic");
            using (var closer = new DialogCloser())
            {
                Assert.False(SecurityTools.CommandProceed("R", 2021, "123-45678901", false));
                Assert.Single(closer.Closed);
            }
        }
    }
}
