/*
 * Tests the plot-style reader through Output.getCTBList on files the tests write themselves.
 * WriteCtb joins Style bodies into the table text, puts a 60-byte header in front and zlib-packs
 * the text with Ionic.Zlib. The tests expect one 13-column row per style. A file without the
 * expected header and packed body must give an empty list and one dialog. Packed text longer than
 * one inflate read must be read whole. Custom lineweights must parse the same under a
 * comma-decimal culture.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using Ionic.Zlib;
using Realtime.AutoCAD.CTBReader;
using Xunit;

namespace Realtime.Tests
{
    public class CTBReaderTests
    {
        /// <summary>
        /// Writes a plot-style file as CTBParser reads it: a 60-byte header, then the zlib-packed
        /// text of the table.
        /// </summary>
        internal static string WriteCtb(string folder, params string[] styleBodies)
        {
            // The text starts with description and aci_table_available, then gives each style a
            // block numbered from 0 inside plot_style.
            var text = new StringBuilder("description=\"Test\"\naci_table_available=TRUE\nplot_style{\n");
            for (int i = 0; i < styleBodies.Length; i++)
                text.Append(" ").Append(i).Append("{\n").Append(styleBodies[i]).Append(" }\n");
            text.Append("}\ncustom_lineweight_table{\n");
            // The custom lineweight table has 27 entries, numbered 0 to 26, all written with '.'
            // as the decimal separator; the de-DE test relies on that.
            string[] weights = { "0.00", "0.05", "0.09", "0.10", "0.13", "0.15", "0.18", "0.20", "0.25", "0.30", "0.35", "0.40", "0.45", "0.50",
                                 "0.53", "0.60", "0.65", "0.70", "0.80", "0.90", "1.00", "1.06", "1.20", "1.40", "1.58", "2.00", "2.11" };
            for (int i = 0; i < weights.Length; i++)
                text.Append(" ").Append(i).Append("=").Append(weights[i]).Append("\n");
            text.Append("}\n");

            string file = Path.Combine(folder, "Test.ctb");
            using (var fs = File.Create(file))
            {
                // The header is 48 characters padded with spaces to exactly 60 bytes, so the
                // packed stream starts at byte 60.
                fs.Write(Encoding.ASCII.GetBytes("PIAFILEVERSION_2.0,CTBVER1,compress\r\npmzlibcodec".PadRight(60)), 0, 60);
                // Disposing the ZlibStream flushes the last packed block before the file stream is
                // closed, so the file is complete when it is read.
                using (var z = new ZlibStream(fs, CompressionMode.Compress))
                {
                    byte[] body = Encoding.ASCII.GetBytes(text.ToString());
                    z.Write(body, 0, body.Length);
                }
            }
            return file;
        }

        /// <summary>
        /// Only the colour number and the lineweight index vary. Every other setting is fixed, so
        /// the other columns of the expected row stay constant.
        /// </summary>
        internal static string Style(int aci, int lineweight) =>
            "  name=\"Color_" + aci + "\n  localized_name=\"Color_" + aci + "\n  description=\"\n  color=-1\n" +
            "  color_policy=3\n  physical_pen_number=0\n  virtual_pen_number=0\n  screen=100\n" +
            "  linetype=31\n  adaptive_linetype=TRUE\n  lineweight=" + lineweight + "\n  fill_style=73\n" +
            "  end_style=4\n  join_style=5\n";

        [Fact]
        public void PlotStyleFileGivesOneRowEachStyleAndOtherFilesTheEmptyList()
        {
            string folder = TempFolder.Make();
            string file = WriteCtb(folder, Style(1, 9), Style(2, 0));

            var rows = new Output().getCTBList(file);

            Assert.Equal(2, rows.Count);
            // Row 0 comes from lineweight 9 and reads 0.2500mm in column 9. Row 1 comes from
            // lineweight 0 and gives CTB_USE_OBJ_LW in that column.
            Assert.Equal(new[] { "Color 1", "CTB_USEOBJCOLOR", "CTB_ON", "CTB_ON", "CTB_AUTO", "CTB_AUTO", "100",
                                 "Use object linetype", "CTB_ON", "0.2500mm", "Use object end style",
                                 "Use object join style", "Use object fill style" }, rows[0]);
            Assert.Equal("CTB_USE_OBJ_LW", rows[1][9]);

            string notCtb = Path.Combine(folder, "NotCtb.ctb");
            // 100 bytes of 'x' have neither the header nor a packed body. The reader must show one
            // message and still return an empty list, not throw.
            File.WriteAllText(notCtb, new string('x', 100));
            using (var closer = new DialogCloser())
            {
                Assert.Empty(new Output().getCTBList(notCtb));
                Assert.Single(closer.Closed);
            }
        }

        [Fact]
        public void ATableWhosePackedTextOutgrowsTheInflateBufferIsReadWhole()
        {
            // Seed 1 makes the random descriptions the same on every run, so a failure can be
            // repeated.
            var random = new System.Random(1);
            var styles = new string[255];
            for (int i = 0; i < styles.Length; i++)
            {
                // Each pen gets its own description of short random words, so the packed text
                // runs past the 16 KB that the inflate stream reads at a time.
                var words = new StringBuilder("Pen");
                // Every sixth character is a space and the rest are random letters, which zlib
                // cannot pack much. 255 such descriptions therefore keep the packed text above 16
                // KB.
                for (int c = 0; c < 120; c++) words.Append(c % 6 == 0 ? ' ' : (char)('a' + random.Next(26)));
                styles[i] = Style(i + 1, 9).Replace("description=\"\n", "description=\"" + words + "\n");
            }
            string file = WriteCtb(TempFolder.Make(), styles);

            using (new DialogCloser())
                Assert.Equal(255, new Output().getCTBList(file).Count);
        }

        [Fact]
        public void CustomLineweightsReadTheSameUnderACommaDecimalCulture()
        {
            string file = WriteCtb(TempFolder.Make(), Style(1, 9));
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE uses ',' as its decimal separator, so a parse that follows the current culture
            // would misread the table's 0.25. The finally block restores the thread culture for
            // later tests.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { Assert.Equal("0.2500mm", new Output().getCTBList(file)[0][9]); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
