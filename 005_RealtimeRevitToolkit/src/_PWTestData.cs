using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Fills a model with test walls for trying the ProjectWise round trip.
    /// </summary>
    public static class _PWTestData
    {
        private const int m_intWallCount = 10;

        /// <summary>
        /// Draws ten 10 ft walls side by side on the lowest level, pinned when asked; Failed when
        /// the model has no level.
        /// </summary>
        public static Result ProjectWiseTestDataProcess(Document pDoc, bool pblnPinOn, out int pintWallCount)
        {
            pintWallCount = 0;
            Level lLevel = new FilteredElementCollector(pDoc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).FirstOrDefault();
            if (lLevel == null)
                return Result.Failed;

            using (Transaction t = new Transaction(pDoc, "ProjectWise Test Data"))
            {
                t.Start();
                for (int i = 0; i < m_intWallCount; i++)
                {
                    Line lLine = Line.CreateBound(new XYZ(0, i * 5.0, 0), new XYZ(10, i * 5.0, 0));
                    Wall lWall = Wall.Create(pDoc, lLine, lLevel.Id, false);
                    lWall.Pinned = pblnPinOn;
                    pintWallCount += 1;
                }
                t.Commit();
            }
            return Result.Succeeded;
        }
    }
}
