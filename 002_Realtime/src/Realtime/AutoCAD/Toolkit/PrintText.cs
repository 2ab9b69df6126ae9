/*
 * Prints a string across as many pages as needed. _printedChars is the offset where the next page
 * starts. OnBeginPrint resets it, so each print job starts from the beginning. Each page measures
 * how much of the rest fits in the margins, draws it, and then moves the offset forward.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Prints a block of text in the given font, as many pages as it needs (ErrorLogger).
    /// </summary>
    public class PrintText : PrintDocument
    {
        private string _text;
        private int _printedChars;

        public PrintText(string pstrText)
        {
            // When the text is null or empty, the job prints one blank page, because the first
            // page measures zero characters.
            _text = pstrText ?? string.Empty;
            Font = new Font("Microsoft Sans Serif", 10);
        }

        public Font Font { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            _printedChars = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            int lintChars;
            int lintLines;
            string lstrRest = _text.Substring(_printedChars);
            e.Graphics.MeasureString(lstrRest, Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out lintChars, out lintLines);
            e.Graphics.DrawString(lstrRest, Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
            _printedChars += lintChars;
            // The job stops when no character fits. With 5000 characters and 2000 fitting per
            // page, pages start at offsets 0, 2000 and 4000.
            e.HasMorePages = lintChars > 0 && _printedChars < _text.Length;
        }
    }
}
