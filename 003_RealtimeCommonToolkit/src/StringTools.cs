using System;
using System.Globalization;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// String parsing and comparison helpers shared by the toolkits.
    /// </summary>
    public static partial class StringTools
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
    }

    /// <summary>
    /// Extension forms of the string helpers, and the string members that .NET Framework 4.8 lacks.
    /// </summary>
    public static partial class StringToolsExtensions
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
    }
}
