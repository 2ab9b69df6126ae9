using System;
using System.Text;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// Angle conversion, comparisons and number formatting. The AutoCAD toolkit makes an
    /// instance; the Revit toolkit calls the static tests.
    /// </summary>
    public class MathTools
    {
        /// <summary>The difference below which two values count as equal.</summary>
        private const double Tolerance = 1.0e-9;

        #region Static

        /// <summary>
        /// True when the value is below zero.
        /// </summary>
        public static bool IsNegative(double pdblValue)
        {
            return pdblValue < 0.0;
        }

        /// <summary>
        /// True when the values differ by less than the tolerance.
        /// </summary>
        public static bool IsAlmostEqual(double pdblValue1, double pdblValue2)
        {
            return Math.Abs(pdblValue1 - pdblValue2) < Tolerance;
        }

        #endregion

        #region Instance

        /// <summary>
        /// Degrees to radians: 180 gives pi.
        /// </summary>
        public double DegreeToRadian(double pdblDegrees)
        {
            return pdblDegrees * Math.PI / 180.0;
        }

        /// <summary>
        /// Radians to degrees: pi gives 180.
        /// </summary>
        public double RadianToDegree(double pdblRadians)
        {
            return pdblRadians * 180.0 / Math.PI;
        }

        /// <summary>
        /// The smaller of the two values.
        /// </summary>
        public double getMin(double pdblValue1, double pdblValue2)
        {
            return Math.Min(pdblValue1, pdblValue2);
        }

        /// <summary>
        /// The larger of the two values.
        /// </summary>
        public double getMax(double pdblValue1, double pdblValue2)
        {
            return Math.Max(pdblValue1, pdblValue2);
        }

        /// <summary>
        /// The text with its digits 0-9 written as Eastern Arabic numerals; other characters are
        /// kept.
        /// </summary>
        public string ConvertToEasternArabicNumerals(string pstrValue)
        {
            if (string.IsNullOrEmpty(pstrValue))
                return pstrValue;

            StringBuilder lsbResult = new StringBuilder(pstrValue.Length);
            foreach (char c in pstrValue)
                lsbResult.Append(c >= '0' && c <= '9' ? (char)('\u0660' + (c - '0')) : c);

            return lsbResult.ToString();
        }

        #endregion
    }
}
