/*
 * Turns text into typed values by trying parsers in a fixed order, joins projected sequence items
 * into one string, and loads a part's XML once as an XDocument. The loaded document is cached on
 * the part as an annotation, so later calls return the same instance without reading the stream
 * again.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;


namespace Realtime.OpenXML.Toolkit
{
    public static class TypeConverter
    {
        /// <summary>
        /// Null or empty input yields String.Empty rather than null, and the first parser that
        /// succeeds decides the type; double is tried first with NumberStyles.Any and invariant
        /// culture, so "42" comes back as the double 42.
        /// </summary>
        public static object TryConvert(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return String.Empty;
            }

            double doubleResult = 0;
            if (Double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out doubleResult))
            {
                return doubleResult;
            }

            float floatResult = 0;
            if (Single.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out floatResult))
            {
                return floatResult;
            }

            long longResult = 0;
            if (Int64.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out longResult))
            {
                return longResult;
            }

            int intResult = 0;
            if (Int32.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out intResult))
            {
                return intResult;
            }

            bool boolResult = false;
            // Reached only for text that is not numeric under the number parsers above, such as
            // "True" or "false".
            if (Boolean.TryParse(value, out boolResult))
            {
                return boolResult;
            }

            DateTime dtResult = DateTime.MinValue;
            // Dates are parsed with invariant culture; text that fails every parser is returned
            // unchanged as a string.
            if (DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtResult))
            {
                return dtResult;
            }

            //All says false, then return string value
            return value;
        }

    }


    public static class LocalExtensions
    {
        public static string StringConcatenate<T>(this System.Collections.Generic.IEnumerable<T> source, Func<T, string> func)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (T item in source)
            {
                sb.Append(func(item));

            }
            return sb.ToString();
        }

        /// <summary>
        /// Each item is followed by the separator, then every character of the separator is trimmed
        /// from both ends; items "a","b" with ", " give "a, b, " then "a, b", and an empty source
        /// gives "".
        /// </summary>
        public static string StringConcatenate<T>(this System.Collections.Generic.IEnumerable<T> source, Func<T, string> func, string separator)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (T item in source)
            {
                sb.Append(func(item)).Append(separator);
            }
            return sb.ToString().Trim(separator.ToCharArray());
        }

        public static XDocument GetXDocument(this OpenXmlPart part)
        {
            // A cached XDocument from an earlier call short-circuits reading, so edits made to it
            // are seen by later callers.
            XDocument xdoc = part.Annotation<XDocument>();
            if (xdoc != null)
            {
                return xdoc;
            }

            // Only reached on the first call for this part; the stream is read through an
            // XmlReader and disposed before the document is cached.
            using (StreamReader streamReader = new StreamReader(part.GetStream()))
            {
                using (XmlReader xr = XmlReader.Create(streamReader))
                {
                    xdoc = XDocument.Load(xr);
                }
            }

            // Note that annotations disappear when the component parts are saved, 
            // so there is no need to detect that the document has changed and will need to be reserialized, the annotation automatically disappears if the document is saved.
            part.AddAnnotation(xdoc);
            return xdoc;
        }
    }

}
