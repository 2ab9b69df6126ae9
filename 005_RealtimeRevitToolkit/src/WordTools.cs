using System;
using System.Collections.Generic;
using System.Linq;

using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Reads the paragraphs of a Word (.docx) document written in a given paragraph style, such
    /// as the KeynoteCategory / KeynoteSection / KeynoteClause styles of an NBS specification.
    /// </summary>
    public static class WordTools
    {
        /// <summary>
        /// The text of the first paragraph in the style, or "" when there is none.
        /// </summary>
        public static string GetHeadingParagraphs(string pstrFileNameWord, string pstrStyleName)
        {
            return GetHeadingParagraphsArray(pstrFileNameWord, pstrStyleName).FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// The text of every paragraph in the style, in document order. The style is matched by
        /// its id or its name.
        /// </summary>
        public static string[] GetHeadingParagraphsArray(string pstrFileNameWord, string pstrStyleName)
        {
            List<string> lstParagraphs = new List<string>();
            using (WordprocessingDocument wdoc = WordprocessingDocument.Open(pstrFileNameWord, false))
            {
                MainDocumentPart main = wdoc.MainDocumentPart;
                HashSet<string> lstrStyleIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { pstrStyleName };
                if (main.StyleDefinitionsPart != null && main.StyleDefinitionsPart.Styles != null)
                {
                    foreach (Style s in main.StyleDefinitionsPart.Styles.Elements<Style>())
                    {
                        if (s.StyleName != null && string.Equals(s.StyleName.Val, pstrStyleName, StringComparison.OrdinalIgnoreCase) && s.StyleId != null)
                            lstrStyleIds.Add(s.StyleId.Value);
                    }
                }

                foreach (Paragraph p in main.Document.Body.Descendants<Paragraph>())
                {
                    string lstrStyleId = p.ParagraphProperties?.ParagraphStyleId?.Val?.Value;
                    if (lstrStyleId != null && lstrStyleIds.Contains(lstrStyleId))
                        lstParagraphs.Add(p.InnerText);
                }
            }
            return lstParagraphs.ToArray();
        }
    }
}
