using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Media.Media3D;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// String parsing and comparison helpers shared by the toolkits.
    /// </summary>
    public static class StringTools
    {
        /// <summary>
        /// True when the whole string parses as a number in the given style (invariant culture).
        /// </summary>
        public static bool IsNumeric(string pstrValue, NumberStyles pNumberStyle)
        {
            if (string.IsNullOrEmpty(pstrValue))
                return false;

            return double.TryParse(pstrValue, pNumberStyle, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// True when both strings are equal, case included.
        /// </summary>
        public static bool ExactMatch(string pstrValue1, string pstrValue2)
        {
            return string.Equals(pstrValue1, pstrValue2, StringComparison.Ordinal);
        }

        #region Parsing

        /// <summary>
        /// The string as a number (invariant culture, then the current one), or the default when
        /// it is empty or not a number.
        /// </summary>
        public static double StringToDouble(this string pstrValue, double pdblDefault)
        {
            if (string.IsNullOrWhiteSpace(pstrValue))
                return pdblDefault;

            if (double.TryParse(pstrValue.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double ldblValue) ||
                double.TryParse(pstrValue.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out ldblValue))
                return ldblValue;

            return pdblDefault;
        }

        /// <summary>
        /// The string as a whole number, or 0 when it is not one.
        /// </summary>
        public static int StringToInteger(string pstrValue)
        {
            return StringToInteger(pstrValue, 0);
        }

        /// <summary>
        /// The string as a whole number, or the default when it is empty or not a whole number.
        /// </summary>
        public static int StringToInteger(string pstrValue, int pintDefault)
        {
            if (string.IsNullOrWhiteSpace(pstrValue))
                return pintDefault;

            if (int.TryParse(pstrValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int lintValue))
                return lintValue;

            return pintDefault;
        }

        /// <summary>
        /// True for "true", "yes", "y", "on" and "1" (any case); false for anything else.
        /// </summary>
        public static bool StringToBoolean(string pstrValue)
        {
            if (string.IsNullOrWhiteSpace(pstrValue))
                return false;

            switch (pstrValue.Trim().ToLowerInvariant())
            {
                case "true":
                case "yes":
                case "y":
                case "on":
                case "1":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// "True" or "False", as StringToBoolean reads it back.
        /// </summary>
        public static string BooleanToString(bool pblnValue)
        {
            return pblnValue ? "True" : "False";
        }

        /// <summary>
        /// A point from "x,y,z" text; the brackets of "(x,y,z)" are allowed. Missing or bad
        /// coordinates are 0.
        /// </summary>
        public static Point3D StringToPoint3D(string pstrValue)
        {
            string[] lstrParts = (pstrValue ?? string.Empty).Trim().TrimStart('(').TrimEnd(')').Split(',');
            double[] ldblXYZ = new double[3];
            for (int i = 0; i < 3 && i < lstrParts.Length; i++)
                ldblXYZ[i] = StringToDouble(lstrParts[i], 0.0);

            return new Point3D(ldblXYZ[0], ldblXYZ[1], ldblXYZ[2]);
        }

        /// <summary>
        /// True when the string is all letters (and spaces, when allowed); false when empty.
        /// </summary>
        public static bool IsAlpha(string pstrValue, bool pblnAllowSpaces)
        {
            if (string.IsNullOrEmpty(pstrValue))
                return false;

            foreach (char c in pstrValue)
            {
                if (!char.IsLetter(c) && !(pblnAllowSpaces && c == ' '))
                    return false;
            }
            return true;
        }

        #endregion

        #region Formatting

        /// <summary>
        /// The string cut to the given length by putting "..." in place of its middle; a string
        /// that fits is returned as it is.
        /// </summary>
        public static string ShortenString(string pstrValue, int pintMaxLength)
        {
            const string lstrDots = "...";
            if (pstrValue == null || pstrValue.Length <= pintMaxLength)
                return pstrValue;
            if (pintMaxLength <= lstrDots.Length)
                return pstrValue.Substring(0, pintMaxLength);

            int lintKeep = pintMaxLength - lstrDots.Length;
            int lintHead = (lintKeep + 1) / 2;
            return pstrValue.Substring(0, lintHead) + lstrDots + pstrValue.Substring(pstrValue.Length - (lintKeep - lintHead));
        }

        /// <summary>
        /// The English plural of a word: Element to Elements, Family to Families, Box to Boxes.
        /// </summary>
        public static string PluralString(string pstrValue)
        {
            if (string.IsNullOrEmpty(pstrValue))
                return pstrValue;

            string lstrLower = pstrValue.ToLowerInvariant();
            if (lstrLower.EndsWith("y") && lstrLower.Length > 1 && "aeiou".IndexOf(lstrLower[lstrLower.Length - 2]) < 0)
                return pstrValue.Substring(0, pstrValue.Length - 1) + "ies";
            if (lstrLower.EndsWith("s") || lstrLower.EndsWith("x") || lstrLower.EndsWith("z") || lstrLower.EndsWith("ch") || lstrLower.EndsWith("sh"))
                return pstrValue + "es";

            return pstrValue + "s";
        }

        /// <summary>
        /// The value made safe for one CSV field: in double quotes (inner quotes doubled) when it
        /// holds a comma, a quote or a line break.
        /// </summary>
        public static string PutQuotesToCommaString(string pstrValue)
        {
            if (string.IsNullOrEmpty(pstrValue) || pstrValue.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return pstrValue;

            return "\"" + pstrValue.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Each word's first letter in capitals (the caller lower-cases the rest first).
        /// </summary>
        public static string SetToTitleCase(string pstrValue)
        {
            if (string.IsNullOrEmpty(pstrValue))
                return pstrValue;

            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(pstrValue);
        }

        /// <summary>
        /// A size in bytes as text with its unit, such as "512 B", "1.5 KB" or "2.25 MB".
        /// </summary>
        public static string BytesToString(long plngBytes)
        {
            string[] lstrUnits = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
            double ldblSize = plngBytes;
            int lintUnit = 0;
            while (ldblSize >= 1024 && lintUnit < lstrUnits.Length - 1)
            {
                ldblSize /= 1024;
                lintUnit++;
            }
            return Math.Round(ldblSize, 2).ToString(CultureInfo.InvariantCulture) + " " + lstrUnits[lintUnit];
        }

        #endregion

        #region Editing

        /// <summary>
        /// The name with every occurrence of the find text replaced, matching case or not. An
        /// empty find text leaves the name as it is.
        /// </summary>
        public static string Rename(string pstrName, string pstrFind, string pstrReplace, bool pblnMatchCase)
        {
            if (string.IsNullOrEmpty(pstrName) || string.IsNullOrEmpty(pstrFind))
                return pstrName;

            RegexOptions lOptions = pblnMatchCase ? RegexOptions.None : RegexOptions.IgnoreCase;
            return Regex.Replace(pstrName, Regex.Escape(pstrFind), (pstrReplace ?? string.Empty).Replace("$", "$$"), lOptions);
        }

        /// <summary>
        /// The next capital-letter code, counting as spreadsheet columns do: A to B, Z to AA,
        /// AZ to BA.
        /// </summary>
        public static string IncrementChar(string pstrValue)
        {
            char[] lchrLetters = pstrValue.ToCharArray();
            for (int i = lchrLetters.Length - 1; i >= 0; i--)
            {
                if (lchrLetters[i] != 'Z')
                {
                    lchrLetters[i]++;
                    return new string(lchrLetters);
                }
                lchrLetters[i] = 'A';
            }
            return "A" + new string(lchrLetters);
        }

        /// <summary>
        /// The number at the end of the string raised by the step, keeping its text before and
        /// its zero padding: "K009" plus 1 gives "K010", "12" gives "13". A string with no number
        /// at its end gets the step appended.
        /// </summary>
        public static string IncrementStringValue(string pstrValue, int pintStep)
        {
            string lstrValue = pstrValue ?? string.Empty;
            int lintStart = lstrValue.Length;
            while (lintStart > 0 && char.IsDigit(lstrValue[lintStart - 1]))
                lintStart--;

            string lstrPrefix = lstrValue.Substring(0, lintStart);
            string lstrDigits = lstrValue.Substring(lintStart);
            if (lstrDigits.Length == 0)
                return lstrPrefix + pintStep.ToString(CultureInfo.InvariantCulture);

            long llngNumber = long.Parse(lstrDigits, CultureInfo.InvariantCulture) + pintStep;
            return lstrPrefix + llngNumber.ToString(CultureInfo.InvariantCulture).PadLeft(lstrDigits.Length, '0');
        }

        /// <summary>
        /// The values with repeats left out, in first-seen order; the comparison matches case or
        /// not.
        /// </summary>
        public static string[] RemoveDuplicatesValue(string[] pstrValues, bool pblnMatchCase)
        {
            if (pstrValues == null)
                return new string[0];

            HashSet<string> lSeen = new HashSet<string>(pblnMatchCase ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
            List<string> lstResult = new List<string>();
            foreach (string lstrValue in pstrValues)
            {
                if (lSeen.Add(lstrValue ?? string.Empty))
                    lstResult.Add(lstrValue);
            }
            return lstResult.ToArray();
        }

        #endregion
    }

    /// <summary>
    /// Extension forms of the string helpers, and the string members that .NET Framework 4.8 lacks.
    /// </summary>
    public static class StringToolsExtensions
    {
        /// <summary>
        /// Contains with a comparison type (.NET Framework has only the ordinal form).
        /// </summary>
        public static bool Contains(this string pstrSource, string pstrValue, StringComparison pComparison)
        {
            return pstrSource.IndexOf(pstrValue, pComparison) >= 0;
        }

        /// <summary>
        /// The last characters of a string, the whole string when it is shorter.
        /// </summary>
        public static string GetLast(this string pstrSource, int pintLength)
        {
            if (pintLength >= pstrSource.Length)
                return pstrSource;

            return pstrSource.Substring(pstrSource.Length - pintLength);
        }

        /// <summary>
        /// The first characters of a string, the whole string when it is shorter.
        /// </summary>
        public static string GetFirst(this string pstrSource, int pintLength)
        {
            if (pintLength >= pstrSource.Length)
                return pstrSource;

            return pstrSource.Substring(0, pintLength);
        }

        /// <summary>
        /// The text before (or after) the first delimiter: "12|North" gives "12" before and
        /// "North" after. Without the delimiter, before is the whole string and after is empty.
        /// </summary>
        public static string GetStringBeforeAfter(this string pstrSource, string pstrDelimiter, bool pblnBefore)
        {
            if (string.IsNullOrEmpty(pstrSource))
                return string.Empty;

            int lintAt = string.IsNullOrEmpty(pstrDelimiter) ? -1 : pstrSource.IndexOf(pstrDelimiter, StringComparison.Ordinal);
            if (lintAt < 0)
                return pblnBefore ? pstrSource : string.Empty;

            return pblnBefore ? pstrSource.Substring(0, lintAt) : pstrSource.Substring(lintAt + pstrDelimiter.Length);
        }

        /// <summary>
        /// The text between the first start mark and the next end mark after it: "2024 (Build 1)"
        /// with "(" and ")" gives "Build 1"; empty when either mark is missing.
        /// </summary>
        public static string GetStringBetween(this string pstrSource, string pstrStart, string pstrEnd)
        {
            if (string.IsNullOrEmpty(pstrSource))
                return string.Empty;

            int lintStart = pstrSource.IndexOf(pstrStart, StringComparison.Ordinal);
            if (lintStart < 0)
                return string.Empty;
            lintStart += pstrStart.Length;

            int lintEnd = pstrSource.IndexOf(pstrEnd, lintStart, StringComparison.Ordinal);
            if (lintEnd < 0)
                return string.Empty;

            return pstrSource.Substring(lintStart, lintEnd - lintStart);
        }

        /// <summary>
        /// True when the name passes the filter: an empty filter passes everything; "*" stands
        /// for any run of characters and "?" for one; a filter without wildcards passes names
        /// that contain it.
        /// </summary>
        public static bool FilterPass(this string pstrName, string pstrFilter, bool pblnMatchCase)
        {
            if (string.IsNullOrEmpty(pstrFilter))
                return true;
            if (pstrName == null)
                return false;

            StringComparison lComparison = pblnMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            if (pstrFilter.IndexOfAny(new[] { '*', '?' }) < 0)
                return pstrName.IndexOf(pstrFilter, lComparison) >= 0;

            string lstrPattern = "^" + Regex.Escape(pstrFilter).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(pstrName, lstrPattern, pblnMatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
        }
    }
}
