/*
 * Writes a description of a dimensional constraint to the command line: its type, the geometry it
 * constrains and the entities behind that geometry, the dimension entity it drives, and the
 * variable that holds its name and expression. Both methods take an open transaction and read
 * every object through it.
 */
using System.Collections.Generic;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;

namespace Realtime.AutoCAD.Toolkit
{
    class ConstraintTools
    {
        void DumpDimConstraint(Transaction ptr, ExplicitConstraint pConstraint)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            ed.WriteMessage("\n ---- Dimensional Constraint ---- ");

            // Remove(0, 34) drops the first 34 characters of the type text and throws if the text
            // is shorter than that.
            ed.WriteMessage("\n - Constraint type: " + pConstraint.ToString().Remove(0, 34));
            // Dump constrained geometry related
            DumpConstrainedGeometry(ptr, pConstraint.ConnectedGeometries);

            // Get dependent dimension entity of constraint
            AssocDependency dim = ptr.GetObject(pConstraint.DimDependencyId, OpenMode.ForRead) as AssocDependency;
            // The dimension is reached in two steps: first the constraint's dimension dependency,
            // then the object that dependency points to.
            Dimension par = ptr.GetObject(dim.DependentOnObject, OpenMode.ForRead) as Dimension;
            ed.WriteMessage("\n - Dependent dimension entity: " + par.ToString().Remove(0, 34));

            // Get Dim Variable constraint
            AssocValueDependency value = ptr.GetObject(pConstraint.ValueDependencyId, OpenMode.ForRead) as AssocValueDependency;
            // The name and expression are written only when the value dependency points to an
            // AssocVariable.
            if (value.DependentOnObject.ObjectClass.IsDerivedFrom(RXObject.GetClass(typeof(AssocVariable))))
            {
                AssocVariable varParam = ptr.GetObject(value.DependentOnObject, OpenMode.ForRead) as AssocVariable;
                ed.WriteMessage("\n - Dim Parameter " + varParam.Name + " = " + varParam.Expression);
            }
        }
        void DumpConstrainedGeometry(Transaction ptr, ConstrainedGeometry[] pGeometries)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            // Geometries without a geometry dependency are searched recursively through their
            // connected geometries. The first geometry that has a dependency prints its entity and
            // returns, which ends this loop, while returns from recursive calls let the caller's
            // loop continue.
            foreach (ConstrainedGeometry geometry in pGeometries)
            {
                ed.WriteMessage("\n  - Constrained Geometry: " + geometry.ToString().Remove(0, 34));
                if (geometry.GeomDependencyId != ObjectId.Null)
                {
                    AssocGeomDependency geomDependency = ptr.GetObject(geometry.GeomDependencyId, OpenMode.ForRead) as AssocGeomDependency;
                    Entity cEntity = ptr.GetObject(geomDependency.DependentOnObject, OpenMode.ForRead) as Entity;
                    ed.WriteMessage(" with Constrained Entity: " + cEntity.ToString().Remove(0, 34));
                    return;
                }
                else
                {
                    DumpConstrainedGeometry(ptr, geometry.ConnectedGeometries);
                }
            }
            return;
        }
    }
}
