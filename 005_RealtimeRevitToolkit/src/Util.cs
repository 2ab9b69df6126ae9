using Autodesk.Revit.DB;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Formatting and unit helpers shared by the parameter, view and text tools.
    /// </summary>
    public static class Util
    {
        /// <summary>See ViewTools.RealString.</summary>
        public static string RealString(double a)
        {
            return ViewTools.RealString(a);
        }

        /// <summary>See ElementTools.ElementDescription.</summary>
        public static string ElementDescription(Element e)
        {
            return ElementTools.ElementDescription(e);
        }

        /// <summary>
        /// Revit's internal length (feet) in millimetres, rounded to two decimals when asked.
        /// </summary>
        public static double InternalUnitToMillimetres(double pdblInternal, bool pblnRound)
        {
            double ldblMillimetres = pdblInternal * 304.8;
            return pblnRound ? System.Math.Round(ldblMillimetres, 2) : ldblMillimetres;
        }
    }
}
