using System;
using System.Collections.Generic;
using System.IO;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// Reads and edits ini files: [Section] lines, Key=Value lines, and comment lines.
    /// </summary>
    public static class IniTools
    {
        /// <summary>
        /// Sets the key's value in the section of the ini file, adding the key (and the section)
        /// when absent. The rest of the file is written back as it was.
        /// </summary>
        public static void IniEditKeyValue(string pstrIniFileName, string pstrSection, string pstrKey, string pstrValue)
        {
            List<string> lstLines = File.Exists(pstrIniFileName) ? new List<string>(File.ReadAllLines(pstrIniFileName)) : new List<string>();
            int lintSectionLine = -1;
            int lintInsertAt = -1;

            for (int i = 0; i < lstLines.Count; i++)
            {
                string lstrLine = lstLines[i].Trim();
                if (lstrLine.StartsWith("[") && lstrLine.EndsWith("]"))
                {
                    if (lintSectionLine >= 0)
                        break;
                    if (string.Equals(lstrLine.Substring(1, lstrLine.Length - 2).Trim(), pstrSection, StringComparison.OrdinalIgnoreCase))
                    {
                        lintSectionLine = i;
                        lintInsertAt = i + 1;
                    }
                    continue;
                }
                if (lintSectionLine < 0)
                    continue;

                int lintEquals = lstrLine.IndexOf('=');
                if (lintEquals > 0 && string.Equals(lstrLine.Substring(0, lintEquals).Trim(), pstrKey, StringComparison.OrdinalIgnoreCase))
                {
                    lstLines[i] = pstrKey + "=" + pstrValue;
                    File.WriteAllLines(pstrIniFileName, lstLines);
                    return;
                }
                if (lstrLine.Length > 0)
                    lintInsertAt = i + 1;
            }

            if (lintSectionLine < 0)
            {
                lstLines.Add("[" + pstrSection + "]");
                lintInsertAt = lstLines.Count;
            }
            lstLines.Insert(lintInsertAt, pstrKey + "=" + pstrValue);
            File.WriteAllLines(pstrIniFileName, lstLines);
        }

        /// <summary>
        /// An ini file read into memory: sections of keys and values.
        /// </summary>
        public class IniFile
        {
            private readonly Dictionary<string, Dictionary<string, string>> m_dicSections =
                new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// Reads the file; lines that start with the comment delimiter are skipped, and a
            /// missing file gives an empty ini.
            /// </summary>
            public IniFile(string pstrFileName, string pstrCommentDelimiter)
            {
                if (!File.Exists(pstrFileName))
                    return;

                Dictionary<string, string> dicSection = null;
                foreach (string lstrRaw in File.ReadAllLines(pstrFileName))
                {
                    string lstrLine = lstrRaw.Trim();
                    if (lstrLine.Length == 0 || (!string.IsNullOrEmpty(pstrCommentDelimiter) && lstrLine.StartsWith(pstrCommentDelimiter)))
                        continue;

                    if (lstrLine.StartsWith("[") && lstrLine.EndsWith("]"))
                    {
                        string lstrSection = lstrLine.Substring(1, lstrLine.Length - 2).Trim();
                        if (!m_dicSections.TryGetValue(lstrSection, out dicSection))
                        {
                            dicSection = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            m_dicSections.Add(lstrSection, dicSection);
                        }
                        continue;
                    }

                    int lintEquals = lstrLine.IndexOf('=');
                    if (dicSection != null && lintEquals > 0)
                        dicSection[lstrLine.Substring(0, lintEquals).Trim()] = lstrLine.Substring(lintEquals + 1).Trim();
                }
            }

            /// <summary>
            /// The key's value in the section, or the default when either is absent.
            /// </summary>
            public string GetValue(string pstrSection, string pstrKey, string pstrDefaultValue)
            {
                if (m_dicSections.TryGetValue(pstrSection, out Dictionary<string, string> dicSection) &&
                    dicSection.TryGetValue(pstrKey, out string lstrValue))
                    return lstrValue;

                return pstrDefaultValue;
            }
        }
    }
}
