/*
 * Builds Revit geometry: straight model lines on sketch planes worked out from their end points,
 * with an optional named line style, and solid family forms (cylinder, cone, ball, box, prism,
 * pyramid, torus, square-to-round, sweeps) made with extrusions, blends, revolutions, sweeps and
 * swept blends. The CreateX builders and MakeLine open no transaction, so the caller must have one
 * open, and the form builders write through FamilyCreate, so they need a family document. Each
 * TestX method wraps one or more builder calls with fixed sample sizes in its own transaction on
 * the document from FamilyTools.GetOpenOrCreateFamilyTestDoc. Execute lets the user pick edges,
 * copies them as model curves in one transaction, then in a second sweeps the profile in
 * _profilepoints along them through createcurbs, sharing the document through the static m_doc.
 */
namespace Realtime.Revit.Toolkit
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using System.Windows.Forms;
  using Autodesk.Revit.DB;
  using Autodesk.Revit.UI;
  using Autodesk.Revit.UI.Selection;


  /// <summary>
  /// Holds only static helpers apart from DrawPolygons, Execute and createcurbs, which need an
  /// instance.
  /// </summary>
  internal class ModelTools
  {
    /// <summary>
    /// Ten points read in pairs by createcurbs, each pair giving one segment: (0,1), (2,3), (4,5),
    /// (6,7) and (8,9). The five segments share end points and close into one five-sided loop in
    /// the XY plane, which is the sweep cross-section.
    /// </summary>
    static List<XYZ> _profilepoints = new List<XYZ>()
    {
new XYZ(-0.082020997, 0, 0),
new XYZ(0.410104987, 0, 0),
new XYZ(-0.082020997, 0.984251969, 0),
new XYZ(-0.082020997, 0, 0),
new XYZ(0.246062992, 0.984251969, 0),
new XYZ(-0.082020997, 0.984251969, 0),
new XYZ(0.410104987, 0, 0),
new XYZ(0.410104987, 0.820209974, 0),
new XYZ(0.246062992, 0.984251969, 0),
new XYZ(0.410104987, 0.820209974, 0),
    };
    /// <summary>
    /// Set by Execute before its transactions and read there; being static, every instance sees the
    /// last document assigned.
    /// </summary>
    public static Document m_doc;
    /// <summary>
    /// Returns a new sketch plane element that contains the whole line, for NewModelCurve, which
    /// needs the curve to lie in its plane.
    /// </summary>
    private static SketchPlane NewSketchPlanePassLine(UIApplication pUiapp, Line line)
    {
      Document doc = pUiapp.ActiveUIDocument.Document;
      Autodesk.Revit.ApplicationServices.Application app = doc.Application;
      XYZ p0 = line.GetEndPoint(0);
      XYZ p1 = line.GetEndPoint(1);
      XYZ normal;
      // The normal is picked so that the plane through p0 holds the whole line. Equal X ends lie
      // in a plane x = const (normal BasisX), and equal Y ends lie in y = const (normal BasisY).
      // Otherwise ends that share Z lie in z = const (normal BasisZ), and other lines in the
      // upright plane through the line. The comparisons are exact, so ends that differ by
      // rounding skip a branch.
      if (p0.X == p1.X)
      {
        normal = XYZ.BasisX;
      }
      else if (p0.Y == p1.Y)
      {
        normal = XYZ.BasisY;
      }
      else
      {
        normal = p0.Z == p1.Z ? XYZ.BasisZ : (p1 - p0).CrossProduct(XYZ.BasisZ);
      }
      // The plane passes through p0 with the chosen normal. SketchPlane.Create then adds an
      // element to the document, so the caller's transaction must already be open; this method
      // opens none.
      Plane plane = app.Create.NewPlane(normal, p0);
      return SketchPlane.Create(doc, plane);
    }
    /// <summary>
    /// Draws one model line from p to q in its own transaction and returns Succeeded, or Failed
    /// when a Revit external application exception is caught and shown. It must be called with no
    /// transaction open on the active document.
    /// </summary>
    public static Result Create3DModelLine(
UIApplication pUiapp,
XYZ p,
XYZ q,
string pstrLineStyle, // for example, revit.LineStyles.Hidden
bool pblnIsFamily
)
    {
      Document doc = pUiapp.ActiveUIDocument.Document;
      Result ret = Result.Failed;
      using (Transaction t = new Transaction(doc, "Create3DModelLine"))
      {
        t.Start();
        try
        {
          // This requires that p is not equal to q
          // If they are equal, you will get error message. 
          if (p.IsAlmostEqualTo(q))
          {
            // The ArgumentException is not the type the catch below handles, so it leaves the
            // method; disposing the started but uncommitted transaction rolls it back.
            throw new ArgumentException(
              "Expected two different points.");
          }

          // Create a line using the two input parameters
          Line line = Line.CreateBound(p, q);

          if (null == line)
          {
            throw new Exception("Geometry line creation failed.");
          }

          ModelCurve modelCurve = null;

          // If it's a Family Document, use FamilyCreate
          if (pblnIsFamily)
          {
            // FamilyCreate serves family documents and Create serves project documents, so
            // pblnIsFamily has to match the kind of the active document.
            modelCurve = doc.FamilyCreate.NewModelCurve(line,
              NewSketchPlanePassLine(pUiapp, line));
          }

          // If it's a Project Document, use Create
          else
          {
            modelCurve = doc.Create.NewModelCurve(line,
              NewSketchPlanePassLine(pUiapp, line));
          }

          // Find the requested line style

          foreach (ElementId lineId
            in modelCurve.GetLineStyleIds())
          {
            // Only the styles offered by GetLineStyleIds are compared, by exact name. The first
            // match is applied and the loop stops; with no match the curve keeps its default
            // style.
            Element GraphicsStyle = doc.GetElement(lineId);
            if (GraphicsStyle.Name == pstrLineStyle)
            {
              modelCurve.LineStyle = GraphicsStyle;
              break;
            }
          }
          // Commit comes after the style is set, so the curve and its style are saved together.
          t.Commit();
          ret = Result.Succeeded;
        }
        catch (Autodesk.Revit.Exceptions.ExternalApplicationException ex)
        {
          // The failure is only shown to the user; ret stays Failed and the transaction is rolled
          // back when the using block disposes it.
          System.Windows.Forms.MessageBox.Show(
              ex.Source
              + Environment.NewLine + ex.StackTrace
              + Environment.NewLine + ex.Message);
        }
      }
      return ret;
    }
    /// <summary>
    /// Create a 3D line
    /// </summary>
    public static ModelCurve Create3DModelLine(
UIApplication pUiapp,
XYZ p,
XYZ q,
string pstrLineStyle, // for example, revit.LineStyles.Hidden
bool pblnIsFamily,
bool pblnNotUsed
)
    {
      // Same steps as the Result overload, but with no transaction of its own, so one must already
      // be open; errors reach the caller and the new curve is returned instead of a status.
      Document doc = pUiapp.ActiveUIDocument.Document;
      ElementId newElementId = ElementId.InvalidElementId;
      ModelCurve modelCurve = null;
      // This requires that p is not equal to q
      // If they are equal, you will get error message. 
      if (p.IsAlmostEqualTo(q))
      {
        throw new ArgumentException(
          "Expected two different points.");
      }
      // Create a line using the two input parameters
      Line line = Line.CreateBound(p, q);
      if (null == line)
      {
        throw new Exception("Geometry line creation failed.");
      }
      // If it's a Family Document, use FamilyCreate
      if (pblnIsFamily)
      {
        modelCurve = doc.FamilyCreate.NewModelCurve(line,
          NewSketchPlanePassLine(pUiapp, line));
      }
      // If it's a Project Document, use Create
      else
      {
        modelCurve = doc.Create.NewModelCurve(line,
          NewSketchPlanePassLine(pUiapp, line));
      }
      // Find the requested line style
      foreach (ElementId lineId
        in modelCurve.GetLineStyleIds())
      {
        Element GraphicsStyle = doc.GetElement(lineId);
        if (GraphicsStyle.Name == pstrLineStyle)
        {
          modelCurve.LineStyle = GraphicsStyle;
          break;
        }
      }
      return modelCurve;
    }
    /// <summary>
    /// Draws each loop as a closed polygon by joining each point to the one before it and then the
    /// last point back to the first. Example: a loop [A, B, C] gives B-A, C-B and C-A.
    /// </summary>
    public void DrawPolygons(
      UIApplication pUiapp,
    List<List<XYZ>> loops,
    string pstrLineStyle, // for example, revit.LineStyles.Hidden
    bool pblnIsFamily
    )
    {

      // first and prev carry over between loops and are reset by each loop's first point.
      XYZ first = XYZ.Zero;
      XYZ prev = XYZ.Zero;

      foreach (List<XYZ> lp in loops)
      {
        bool is_first_point = true;
        foreach (XYZ p in lp)
        {
          if (is_first_point)
          {
            first = p;
            is_first_point = false;
          }
          else
          {
            // Each segment goes through the Result overload, so each line gets its own transaction
            // and no transaction may be open when this method runs.
            Create3DModelLine(pUiapp, p, prev, pstrLineStyle, pblnIsFamily);
          }
          prev = p;
        }
        // Closes the loop. A loop needs at least two distinct points: with one point, prev equals
        // first and the callee throws ArgumentException.
        Create3DModelLine(pUiapp, prev, first, pstrLineStyle, pblnIsFamily);
      }
    }
    /// <summary>
    /// This function builds a model line between two points
    /// </summary>
    /// <param name="pUiapp">"The calling application"</param>
    /// <param name="pStartPt">"The start point of the desired line"</param>
    /// <param name="pEndPt">"The end point of the desired line"</param>
    /// <returns>The created ModelCurve (ModelLine) object</returns>
    public static ModelCurve MakeLine(
                    UIApplication pUiapp,
                    XYZ pStartPt, XYZ pEndPt)
    {
      Document doc = pUiapp.ActiveUIDocument.Document;
      Autodesk.Revit.ApplicationServices.Application m_app = doc.Application;
      // Build a line
      Line line = Line.CreateBound(pStartPt, pEndPt);
      // There is no plane along which the Revit line can be drawn
      // we have to provide one - build it from the two points,
      // falling back to a normal perpendicular to the line
      XYZ perpendicularVectorToLine = pStartPt.CrossProduct(pEndPt);
      // The cross product of the two position vectors is normal to a plane through the origin and
      // both points, so the line lies in it. Example: (1,0,0) and (0,1,0) give (0,0,1), the plane
      // z = 0. It is zero when the points line up with the origin, for example when one point is
      // the origin.
      if (perpendicularVectorToLine.GetLength() == 0)
      {
        // Fallback: the upright plane through the line. A vertical line makes this zero too, and
        // BasisX then gives the plane x = const, which holds a vertical line.
        perpendicularVectorToLine = (pEndPt - pStartPt).CrossProduct(XYZ.BasisZ);
        if (perpendicularVectorToLine.IsZeroLength())
        {
          perpendicularVectorToLine = XYZ.BasisX;
        }
      }
      // The plane is placed through pEndPt; in every branch above its normal is perpendicular to
      // the line, so the line lies in it.
      Plane lpl = pUiapp.Application.Create.NewPlane(
        perpendicularVectorToLine, pEndPt);
      // The SketchPlane determines the plane
      // on which the line will be drawn
      SketchPlane sp = SketchPlane.Create(doc, lpl);
      // Now we actually create the line on our super cool
      // sketch plane 
      ModelCurve modelCurve = doc.Create.NewModelCurve(line, sp);
      return modelCurve;
    }
    /// <summary>
    /// This function builds a styled model line on the plane given by a direction and the two points
    /// </summary>
    /// <param name="pUiapp">"The calling application"</param>
    /// <param name="pStartPt">"The start point of the desired line"</param>
    /// <param name="pEndPt">"The end point of the desired line"</param>
    /// <returns>Succeeded when the line was created</returns>
    public static Result Create3DModelLine(
UIApplication pUiapp,
XYZ pStartPt,
XYZ pEndPt,
XYZ pDirection,
string pLineStyle
)
    {
      Document doc = pUiapp.ActiveUIDocument.Document;
      Autodesk.Revit.ApplicationServices.Application m_app = doc.Application;
      Result ret = Result.Cancelled;
      using (Transaction t = new Transaction(doc, "Create3DModelLine"))
      {
        t.Start();
        // The plane is spanned by pDirection and the line's direction and passes through pStartPt,
        // so it holds the line; pDirection must not be parallel to the line.
        try
        {

          // Build a line
          Line line = Line.CreateBound(pStartPt, pEndPt);
          // Build a plane
          Plane lpl = m_app.Create.NewPlane(pDirection, pEndPt - pStartPt, pStartPt);
          // Build a sketchplane
          SketchPlane sp = SketchPlane.Create(doc, lpl);
          System.Windows.Forms.MessageBox.Show("About to create plane");
          System.Windows.Forms.MessageBox.Show("Did I crash?");
          System.Windows.Forms.MessageBox.Show("What about now?");

          // Created in the project document through doc.Create, inside the transaction opened
          // above.
          ModelCurve modelCurve = doc.Create.NewModelCurve(line, sp);

          foreach (ElementId lineId
              in modelCurve.GetLineStyleIds())
          {
            Element GraphicsStyle = doc.GetElement(lineId);
            if (GraphicsStyle.Name == pLineStyle)
            {
              modelCurve.LineStyle = GraphicsStyle;
              break;
            }
          }
          t.Commit();
          ret = Result.Succeeded;
        }
        catch (Autodesk.Revit.Exceptions.ExternalApplicationException ex)
        {
          System.Windows.Forms.MessageBox.Show(
              ex.Source
              + Environment.NewLine + ex.StackTrace
              + Environment.NewLine + ex.Message);
        }
      }
      return ret;
    }

    /// <summary>
    /// Extrudes a full circle of the given radius, lying in the horizontal plane through
    /// bottomCenter, upward by height as a solid. The circle is two half arcs, 0 to pi and pi to 2
    /// pi, that meet end to end in one closed loop.
    /// </summary>
    public static ElementId CreateCylinder(Document famDoc, XYZ bottomCenter, double radius, double height)
    {
      CurveArrArray curveArrArray = new CurveArrArray();

      CurveArray bottomCurveArray = new CurveArray();
      curveArrArray.Append(bottomCurveArray);

      Plane plane = new Plane(XYZ.BasisZ, bottomCenter);
      bottomCurveArray.Append(
        Arc.Create(plane, radius, 0, Math.PI));
      bottomCurveArray.Append(
        Arc.Create(plane, radius, Math.PI, 2 * Math.PI));

      // The sketch plane is built from the same plane as the arcs, so the loop lies in it and the
      // extrusion runs along +Z.
      return famDoc.FamilyCreate.NewExtrusion(true, curveArrArray
        , SketchPlane.Create(famDoc, plane), height).Id;
    }
    /// <summary>
    /// Create a cylinder in the family test document
    /// </summary>
    public static void TestCreateCylinder(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateCylinder"))
      {
        trans.Start();

        CreateCylinder(doc, new XYZ(10, 0, 0), 5, 10);

        trans.Commit();
      }
    }
    /// <summary>
    /// A blend needs a loop at each end, so the apex is a circle of radius 0.001 at bottomCenter.Z
    /// + height, blended from the bottom circle.
    /// </summary>
    public static ElementId CreateCone(Document famDoc, XYZ bottomCenter, double radius, double height)
    {
      CurveArray bottomCurveArray = new CurveArray();
      Plane plane = new Plane(XYZ.BasisZ, bottomCenter);
      bottomCurveArray.Append(Arc.Create(plane, radius, 0, Math.PI));
      bottomCurveArray.Append(Arc.Create(plane, radius, Math.PI, 2 * Math.PI));
      SketchPlane startPlane = SketchPlane.Create(famDoc, plane);

      CurveArray topCurveArray = new CurveArray();
      plane = new Plane(XYZ.BasisZ, new XYZ(bottomCenter.X, bottomCenter.Y, bottomCenter.Z + height));
      topCurveArray.Append(Arc.Create(plane, 0.001, 0, Math.PI));
      topCurveArray.Append(Arc.Create(plane, 0.001, Math.PI, 2 * Math.PI));

      // NewBlend takes the top loop before the bottom loop, and the sketch plane is the bottom
      // one.
      return famDoc.FamilyCreate.NewBlend(true, topCurveArray, bottomCurveArray, startPlane).Id;
    }
    public static void TestCreateCone(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateCone"))
      {
        trans.Start();

        CreateCone(doc, new XYZ(25, 0, 0), 5, 10);

        trans.Commit();
      }
    }
    /// <summary>
    /// Same as CreateCone but the top circle has topRadius. Example: bottom 5, top 2, height 10
    /// gives a cone cut off with a top 4 across.
    /// </summary>
    public static ElementId CreateFrustumOfCone(Document famDoc, XYZ bottomCenter, double bottomRadius, double topRadius, double height)
    {
      CurveArray bottomCurveArray = new CurveArray();
      Plane plane = new Plane(XYZ.BasisZ, bottomCenter);
      Arc arc = Arc.Create(plane, bottomRadius, 0, Math.PI);
      Arc arc_2 = Arc.Create(plane, bottomRadius, Math.PI, 2 * Math.PI);
      bottomCurveArray.Append(arc);
      bottomCurveArray.Append(arc_2);
      SketchPlane startPlane = SketchPlane.Create(famDoc, plane);

      CurveArray topCurveArray = new CurveArray();
      plane = new Plane(XYZ.BasisZ, new XYZ(bottomCenter.X, bottomCenter.Y, bottomCenter.Z + height));
      arc = Arc.Create(plane, topRadius, 0, Math.PI);
      arc_2 = Arc.Create(plane, topRadius, Math.PI, 2 * Math.PI);
      topCurveArray.Append(arc);
      topCurveArray.Append(arc_2);

      return famDoc.FamilyCreate.NewBlend(true, topCurveArray, bottomCurveArray, startPlane).Id;
    }
    public static void TestFrustumOfCone(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "FrustumOfCone"))
      {
        trans.Start();

        CreateFrustumOfCone(doc, new XYZ(25, 30, 0), 5, 2, 10);

        trans.Commit();
      }
    }
    /// <summary>
    /// The profile is a half disk in the horizontal plane: the arc from angle 0 to pi plus the
    /// diameter along X that closes it. Revolving it a full turn around that diameter gives a
    /// sphere of the given radius.
    /// </summary>
    public static ElementId CreateBall(Document famDoc, XYZ center, double radius)
    {
      ElementId newElementId = ElementId.InvalidElementId;
      CurveArrArray curveArrArray = new CurveArrArray();

      CurveArray curveArray = new CurveArray();
      curveArrArray.Append(curveArray);

      Plane plane = new Plane(XYZ.BasisZ, center);
      Arc arc = Arc.Create(plane, radius, 0, Math.PI);
      curveArray.Append(arc);

      Line axis = Line.CreateBound(new XYZ(center.X - radius, center.Y, center.Z),
        new XYZ(center.X + radius, center.Y, center.Z));
      curveArray.Append(axis);

      SketchPlane sketchPlane = SketchPlane.Create(famDoc, plane); ;

      // The same diameter line serves as profile edge and axis, so the axis lies on the profile's
      // boundary as a revolution needs.
      return famDoc.FamilyCreate.NewRevolution(true, curveArrArray, sketchPlane, axis, 0, 2 * Math.PI).Id;
    }
    public static void TestCreateBall(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateBall"))
      {
        trans.Start();

        CreateBall(doc, new XYZ(40, 0, 0), 5);

        trans.Commit();
      }
    }
    /// <summary>
    /// Same profile as CreateBall but revolved only half a turn: isTop picks pi to 2 pi, otherwise
    /// 0 to pi, giving the two halves on either side of the horizontal plane.
    /// </summary>
    public static ElementId CreateHalfBall(Document famDoc, XYZ center, double radius, bool isTop)
    {
      ElementId newElementId = ElementId.InvalidElementId;
      CurveArrArray curveArrArray = new CurveArrArray();

      CurveArray curveArray = new CurveArray();
      curveArrArray.Append(curveArray);

      Plane plane = new Plane(XYZ.BasisZ, center);
      Arc arc = Arc.Create(plane, radius, 0, Math.PI);
      curveArray.Append(arc);

      Line axis = Line.CreateBound(new XYZ(center.X - radius, center.Y, center.Z),
        new XYZ(center.X + radius, center.Y, center.Z));
      curveArray.Append(axis);

      SketchPlane sketchPlane = SketchPlane.Create(famDoc, plane); ;

      return famDoc.FamilyCreate.NewRevolution(true, curveArrArray, sketchPlane, axis,
        isTop ? Math.PI : 0,
        isTop ? 2 * Math.PI : Math.PI).Id;
    }
    public static void TestCreateHalfBall(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateHalfBall"))
      {
        trans.Start();

        // Both halves at once, on different Y values so they do not overlap.
        CreateHalfBall(doc, new XYZ(40, 10, 0), 5, false);
        CreateHalfBall(doc, new XYZ(40, 20, 0), 5, true);

        trans.Commit();
      }
    }
    /// <summary>
    /// Extrudes a rectangle centered on bottomCenter, with length along X and width along Y, upward
    /// by height.
    /// </summary>
    public static ElementId CreateBox(Document famDoc, XYZ bottomCenter, double width, double length, double height)
    {
      CurveArrArray curveArrArray = new CurveArrArray();

      CurveArray bottomCurveArray = new CurveArray();
      curveArrArray.Append(bottomCurveArray);

      Plane plane = new Plane(XYZ.BasisZ, bottomCenter);
      // The four lines run corner to corner counterclockwise, each starting where the last ended,
      // so they make one closed loop. Example: center (55,0,0), width 2, length 5 gives X from
      // 52.5 to 57.5 and Y from -1 to 1.
      Line curve = Line.CreateBound(new XYZ(bottomCenter.X - length / 2, bottomCenter.Y - width / 2, bottomCenter.Z),
        new XYZ(bottomCenter.X + length / 2, bottomCenter.Y - width / 2, bottomCenter.Z));
      bottomCurveArray.Append(curve);
      Line curve_1 = Line.CreateBound(new XYZ(bottomCenter.X + length / 2, bottomCenter.Y - width / 2, bottomCenter.Z),
        new XYZ(bottomCenter.X + length / 2, bottomCenter.Y + width / 2, bottomCenter.Z));
      bottomCurveArray.Append(curve_1);
      Line curve_2 = Line.CreateBound(new XYZ(bottomCenter.X + length / 2, bottomCenter.Y + width / 2, bottomCenter.Z),
        new XYZ(bottomCenter.X - length / 2, bottomCenter.Y + width / 2, bottomCenter.Z));
      bottomCurveArray.Append(curve_2);
      Line curve_3 = Line.CreateBound(new XYZ(bottomCenter.X - length / 2, bottomCenter.Y + width / 2, bottomCenter.Z),
        new XYZ(bottomCenter.X - length / 2, bottomCenter.Y - width / 2, bottomCenter.Z));
      bottomCurveArray.Append(curve_3);

      return famDoc.FamilyCreate.NewExtrusion(true, curveArrArray
        , SketchPlane.Create(famDoc, plane), height).Id;
    }
    public static void TestCreateBox(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateBox"))
      {
        trans.Start();

        CreateBox(doc, new XYZ(55, 0, 0), 2, 5, 10);

        trans.Commit();
      }
    }
    /// <summary>
    /// A box with width, length and height all equal to length.
    /// </summary>
    public static ElementId CreateCube(Document famDoc, XYZ bottomCenter, double length)
    {
      return CreateBox(famDoc, bottomCenter, length, length, length);
    }
    public static void TestCreateCube(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateCube"))
      {
        trans.Start();

        CreateCube(doc, new XYZ(55, 30, 0), 5);

        trans.Commit();
      }
    }

    /// <summary>
    /// Extrudes a regular polygon of sideNumber sides, each sideLength long, centered on
    /// bottomCenter. sideNumber must be at least 3 for the sides to form a real polygon.
    /// </summary>
    public static ElementId CreateRegularPrism(Document famDoc, XYZ bottomCenter, int sideNumber, double sideLength, double height)
    {
      CurveArrArray curveArrArray = new CurveArrArray();

      CurveArray bottomCurveArray = new CurveArray();
      curveArrArray.Append(bottomCurveArray);

      Plane plane = new Plane(XYZ.BasisZ, bottomCenter);

      // Circumradius from the side length: r = s / 2 / sin(pi / n). Example: n = 6, s = 5 gives r
      // = 5; n = 4, s = 5 gives about 3.536.
      double distance = sideLength / 2 / Math.Sin(Math.PI / sideNumber);

      for (int i = 0; i < sideNumber; i++)
      {
        // Vertex i sits at angle 2 pi i / n, so the first vertex is on +X. The last side ends at
        // angle 2 pi, which equals the first vertex up to rounding, and closes the loop.
        XYZ point = new XYZ(bottomCenter.X + distance * Math.Cos(Math.PI / sideNumber * 2 * i)
            , bottomCenter.Y + distance * Math.Sin(Math.PI / sideNumber * 2 * i), bottomCenter.Z);
        XYZ point_1 = new XYZ(bottomCenter.X + distance * Math.Cos(Math.PI / sideNumber * 2 * (i + 1))
            , bottomCenter.Y + distance * Math.Sin(Math.PI / sideNumber * 2 * (i + 1)), bottomCenter.Z);
        Line curve = Line.CreateBound(point, point_1);
        bottomCurveArray.Append(curve);
      }

      return famDoc.FamilyCreate.NewExtrusion(true, curveArrArray
        , SketchPlane.Create(famDoc, plane), height).Id;
    }
    public static void TestCreateRegularPrism(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateRegularPrism"))
      {
        trans.Start();

        CreateRegularPrism(doc, new XYZ(70, 0, 0), 3, 5, 5);
        CreateRegularPrism(doc, new XYZ(70, 10, 0), 4, 5, 5);
        CreateRegularPrism(doc, new XYZ(70, 25, 0), 5, 5, 5);
        CreateRegularPrism(doc, new XYZ(70, 45, 0), 6, 5, 5);

        trans.Commit();
      }
    }

    /// <summary>
    /// Blends a regular polygon at the bottom into a smaller or larger one height above it, using
    /// the same circumradius formula as CreateRegularPrism for each.
    /// </summary>
    public static ElementId CreateFrustumOfRegularPyramid(Document famDoc,
      XYZ bottomCenter, int sideNumber, double bottomSideLength, double topSideLength, double height)
    {
      Plane plane = new Plane(XYZ.BasisZ, bottomCenter);
      SketchPlane startPlane = SketchPlane.Create(famDoc, plane);

      CurveArray curveArray = new CurveArray();

      double distance = bottomSideLength / 2 / Math.Sin(Math.PI / sideNumber);
      for (int i = 0; i < sideNumber; i++)
      {
        XYZ point = new XYZ(bottomCenter.X + distance * Math.Cos(Math.PI / sideNumber * 2 * i)
            , bottomCenter.Y + distance * Math.Sin(Math.PI / sideNumber * 2 * i), bottomCenter.Z);
        XYZ point_1 = new XYZ(bottomCenter.X + distance * Math.Cos(Math.PI / sideNumber * 2 * (i + 1))
            , bottomCenter.Y + distance * Math.Sin(Math.PI / sideNumber * 2 * (i + 1)), bottomCenter.Z);
        Line curve = Line.CreateBound(point, point_1);
        curveArray.Append(curve);
      }

      CurveArray curveArray_1 = new CurveArray();

      distance = topSideLength / 2 / Math.Sin(Math.PI / sideNumber);
      for (int i = 0; i < sideNumber; i++)
      {
        // The top vertices use the same angles as the bottom ones, so top vertex i sits straight
        // above bottom vertex i and the side faces stay flat.
        XYZ point = new XYZ(bottomCenter.X + distance * Math.Cos(Math.PI / sideNumber * 2 * i)
            , bottomCenter.Y + distance * Math.Sin(Math.PI / sideNumber * 2 * i), bottomCenter.Z + height);
        XYZ point_1 = new XYZ(bottomCenter.X + distance * Math.Cos(Math.PI / sideNumber * 2 * (i + 1))
            , bottomCenter.Y + distance * Math.Sin(Math.PI / sideNumber * 2 * (i + 1)), bottomCenter.Z + height);
        Line curve = Line.CreateBound(point, point_1);
        curveArray_1.Append(curve);
      }

      // Top loop first, bottom loop second, sketch plane at the bottom, as for the cone blends.
      return famDoc.FamilyCreate.NewBlend(true, curveArray_1, curveArray, startPlane).Id;
    }
    public static void TestCreateFrustumOfRegularPyramid(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateFrustumOfRegularPyramid"))
      {
        trans.Start();

        CreateFrustumOfRegularPyramid(doc, new XYZ(85, 0, 0), 5, 5, 3, 5);
        CreateFrustumOfRegularPyramid(doc, new XYZ(85, 10, 0), 6, 5, 3, 5);
        CreateFrustumOfRegularPyramid(doc, new XYZ(85, 25, 0), 7, 5, 3, 5);
        CreateFrustumOfRegularPyramid(doc, new XYZ(85, 45, 0), 8, 5, 3, 5);

        trans.Commit();
      }
    }
    /// <summary>
    /// A pyramid is drawn as a frustum whose top side is 0.01, since the blend needs a top loop.
    /// </summary>
    public static ElementId CreateRegularPyramid(Document famDoc, XYZ bottomCenter, int sideNumber, double sideLength, double height)
    {
      return CreateFrustumOfRegularPyramid(famDoc, bottomCenter, sideNumber, sideLength, 0.01, height);
    }
    public static void TestCreateRegularPyramid(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateRegularPyramid"))
      {
        trans.Start();

        CreateRegularPyramid(doc, new XYZ(100, 0, 0), 3, 5, 5);
        CreateRegularPyramid(doc, new XYZ(100, 10, 0), 4, 5, 5);
        CreateRegularPyramid(doc, new XYZ(100, 25, 0), 5, 5, 5);
        CreateRegularPyramid(doc, new XYZ(100, 45, 0), 6, 5, 5);

        trans.Commit();
      }
    }

    /// <summary>
    /// Sweeps a circle of radius elevationRadius along a horizontal circle of radius planeRadius
    /// around center, giving a ring. Example: 10 and 2 give a ring reaching from radius 8 to 12
    /// around center.
    /// </summary>
    public static ElementId CreateTorus(Document famDoc, XYZ center, double planeRadius, double elevationRadius)
    {
      CurveArrArray elevationCurveLoop = new CurveArrArray();

      CurveArray elevationCurveArray = new CurveArray();
      elevationCurveLoop.Append(elevationCurveArray);

      // The profile circle is drawn at the origin in the XY plane as two half arcs; the sweep
      // places it at the path's start.
      Arc arc = Arc.Create(XYZ.Zero, elevationRadius, 0, Math.PI, XYZ.BasisX, XYZ.BasisY);
      Arc arc_1 = Arc.Create(XYZ.Zero, elevationRadius, Math.PI, 2 * Math.PI, XYZ.BasisX, XYZ.BasisY);
      elevationCurveArray.Append(arc);
      elevationCurveArray.Append(arc_1);
      SweepProfile pPord = famDoc.Application.Create.NewCurveLoopsProfile(elevationCurveLoop);


      CurveArray pathCurveArray = new CurveArray();
      Plane pathPlane = new Plane(XYZ.BasisZ, center);
      arc = Arc.Create(pathPlane, planeRadius, 0, Math.PI);
      arc_1 = Arc.Create(pathPlane, planeRadius, Math.PI, 2 * Math.PI);
      pathCurveArray.Append(arc);
      pathCurveArray.Append(arc_1);

      // Index 0 with ProfilePlaneLocation.Start puts the profile at the start of the first path
      // arc.
      return famDoc.FamilyCreate.NewSweep(true, pathCurveArray, SketchPlane.Create(famDoc, pathPlane), pPord, 0, ProfilePlaneLocation.Start).Id;
    }
    public static void TestCreateTorus(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateTorus"))
      {
        trans.Start();

        CreateTorus(doc, new XYZ(120, 0, 0), 10, 2);

        trans.Commit();
      }
    }

    /// <summary>
    /// Swept blend from a regular polygon at the bottom to a circle of topRadius at height. Both
    /// shapes are built around the origin and the result is moved by bottomCenter afterward.
    /// </summary>
    public static ElementId CreateSquareToRound(Document famDoc, XYZ bottomCenter,
      int sideNumber, double sideLength, double height, double topRadius)
    {
      CurveArrArray curveArrArray = new CurveArrArray();

      CurveArray pathCurveArray = new CurveArray();
      curveArrArray.Append(pathCurveArray);

      // Same circumradius formula as CreateRegularPrism. Example: 4 sides of 8 give r = 4 / sin(45
      // degrees), about 5.657, with vertices on the axes.
      double distance = sideLength / 2 / Math.Sin(Math.PI / sideNumber);
      for (int i = 0; i < sideNumber; i++)
      {
        XYZ point = new XYZ(distance * Math.Cos(Math.PI / sideNumber * 2 * i),
          distance * Math.Sin(Math.PI / sideNumber * 2 * i), 0);
        XYZ point_1 = new XYZ(distance * Math.Cos(Math.PI / sideNumber * 2 * (i + 1)),
          distance * Math.Sin(Math.PI / sideNumber * 2 * (i + 1)), 0);
        Line curve = Line.CreateBound(point, point_1);
        pathCurveArray.Append(curve);
      }
      SweepProfile pathProfile = famDoc.Application.Create.NewCurveLoopsProfile(curveArrArray);

      XYZ point_2 = new XYZ(0, 0, height);
      CurveArrArray curveArrArray_1 = new CurveArrArray();

      CurveArray profileCurveArray = new CurveArray();
      curveArrArray_1.Append(profileCurveArray);

      Plane plane = new Plane(XYZ.BasisZ, point_2);
      Arc arc = Arc.Create(plane, topRadius, 0, Math.PI);
      Arc arc_1 = Arc.Create(plane, topRadius, Math.PI, 2 * Math.PI);
      profileCurveArray.Append(arc);
      profileCurveArray.Append(arc_1);

      SweepProfile profileProfile = famDoc.Application.Create.NewCurveLoopsProfile(curveArrArray_1);

      // The guide runs straight up from the origin to point_2, the centre of the top circle, so
      // the blend is built around the Z axis.
      Line guideLine = Line.CreateBound(XYZ.Zero, point_2);
      SweptBlend sweptBlend = famDoc.FamilyCreate.NewSweptBlend(true
                                                , guideLine
                                                , SketchPlane.Create(famDoc, plane)
                                                , pathProfile
                                                , profileProfile);

      // Moves by the vector bottomCenter from the origin, placing the polygon's centre at
      // bottomCenter.
      ElementTransformUtils.MoveElement(famDoc, sweptBlend.Id, bottomCenter);

      return sweptBlend.Id;
    }
    public static void TestCreateSquareToRound(UIApplication uiapp)
    {
      Document doc = FamilyTools.GetOpenOrCreateFamilyTestDoc(uiapp);
      using (Transaction trans = new Transaction(doc, "CreateSquareToRound"))
      {
        trans.Start();

        CreateSquareToRound(doc, new XYZ(150, 0, 0), 4, 8, 5, 4);
        CreateSquareToRound(doc, new XYZ(150, 15, 0), 5, 8, 5, 8);
        CreateSquareToRound(doc, new XYZ(150, 30, 0), 6, 8, 5, 4);

        trans.Commit();
      }
    }

    /// <summary>
    /// Creates four connected model lines in a family document and returns them as references for
    /// use as a sweep path. It opens no transaction, so one must be open. The lines go into the
    /// active document of the new UIApplication, so pDoc is expected to be that document.
    /// </summary>
    public static ReferenceArray CreateSweepPath(Document pDoc)
    {
      UIApplication pUIApp = new UIApplication(pDoc.Application);
      ModelCurve modelCurve = null;
      ICollection<ModelCurve> modelCurveArray = new Collection<ModelCurve>();
      ReferenceArray path = pDoc.Application.Create.NewReferenceArray();

      XYZ pStartPt = new XYZ(0.0, 0.0, 0.0);
      XYZ pEndPt = new XYZ(10.0, 0.0, 10.0);
      string pLineStyleName = "<Hidden>";

      // The chain is (0,0,0), (10,0,10), (10,10,20), (0,10,30), (0,0,40), each end reused as the
      // next start so the path is continuous. The segments alternate equal Y and equal X ends, so
      // NewSketchPlanePassLine gives them BasisY and BasisX planes in turn.
      modelCurve = Create3DModelLine(pUIApp, pStartPt, pEndPt,
        pLineStyleName, true, true);

      modelCurveArray.Add(modelCurve);

      pStartPt = pEndPt;
      pEndPt = new XYZ(10.0, 10.0, 20.0);

      modelCurve = Create3DModelLine(pUIApp, pStartPt, pEndPt,
        pLineStyleName, true, true);

      modelCurveArray.Add(modelCurve);

      pStartPt = pEndPt;
      pEndPt = new XYZ(0.0, 10.0, 30.0);
      modelCurve = Create3DModelLine(pUIApp, pStartPt, pEndPt,
        pLineStyleName, true, true);

      modelCurveArray.Add(modelCurve);

      pStartPt = pEndPt;
      pEndPt = new XYZ(0.0, 0.0, 40.0);
      modelCurve = Create3DModelLine(pUIApp, pStartPt, pEndPt,
        pLineStyleName, true, true);

      modelCurveArray.Add(modelCurve);

      // References are added in creation order, which is the order the sweep follows.
      ReferenceArray pathArray = pDoc.Application.Create.NewReferenceArray();
      foreach (ModelCurve mc in modelCurveArray)
      {
        Reference reference = new Reference(mc);
        pathArray.Append(reference);
      }

      return pathArray;
    }

    /// <summary>
    /// Builds one profile loop from every curve element in pDoc, in collector order. The query
    /// casts each to DetailCurve, so a curve element of any other kind throws InvalidCastException,
    /// and the curves must already join into one closed loop.
    /// </summary>
    public static SweepProfile CreateSweepProfileFromProfile(Document pDoc)
    {
      ElementClassFilter curveFilter = new ElementClassFilter(typeof(CurveElement));
      FilteredElementCollector profileCurves = new FilteredElementCollector(pDoc);
      profileCurves.WherePasses(curveFilter);
      List<DetailCurve> profileCurveArray = (from DetailCurve detailCurve in profileCurves select detailCurve).ToList<DetailCurve>();

      CurveArrArray profileSketch = new CurveArrArray();
      CurveArray curveArray = new CurveArray();
      foreach (DetailCurve curve in profileCurveArray)
      {
        curveArray.Append(curve.GeometryCurve);
      }
      profileSketch.Append(curveArray);

      return pDoc.Application.Create.NewCurveLoopsProfile(profileSketch);
    }

    /// <summary>
    /// A 1 by 2 rectangle in the XY plane with a corner at the origin, drawn as one closed loop
    /// p1-p2-p3-p4-p1.
    /// </summary>
    public static SweepProfile CreateSweepProfile(Document pDoc)
    {
      XYZ p1 = new XYZ(0.0, 0.0, 0.0);
      XYZ p2 = new XYZ(1.0, 0.0, 0.0);
      XYZ p3 = new XYZ(1.0, 2.0, 0.0);
      XYZ p4 = new XYZ(0.0, 2.0, 0.0);

      Line line1 = Line.CreateBound(p1, p2);
      Line line2 = Line.CreateBound(p2, p3);
      Line line3 = Line.CreateBound(p3, p4);
      Line line4 = Line.CreateBound(p4, p1);

      CurveArray curveArray = new CurveArray();
      curveArray.Append(line1);
      curveArray.Append(line2);
      curveArray.Append(line3);
      curveArray.Append(line4);

      CurveArrArray profileSketch = new CurveArrArray();
      profileSketch.Append(curveArray);

      return pDoc.Application.Create.NewCurveLoopsProfile(profileSketch);
    }

    /// <summary>
    /// Solid sweep of the profile along the referenced path, with the profile at the start of path
    /// curve 0. Needs an open transaction in a family document.
    /// </summary>
    public static Sweep CreateSweep(Document pDoc, ReferenceArray pSweepPath, SweepProfile pSweepProfile)
    {
      return pDoc.FamilyCreate.NewSweep(true, pSweepPath, pSweepProfile, 0, ProfilePlaneLocation.Start);
    }

    /// <summary>
    /// Examines only solid sweeps; each source (3D path, path sketch, profile sketch, profile
    /// symbol) is checked for null before it is read.
    /// </summary>
    public static void TryToBreakdownSweep(Sweep sweep)
    {
      if (sweep.IsSolid)
      {
        if (sweep.Path3d != null)
        {
          foreach (CurveArray curveArray in sweep.Path3d.AllCurveLoops)
          {
            foreach (Curve curve in curveArray)
            {
            }
          }
        }
        CurveArrArray profileSketch;
        if (sweep.PathSketch != null)
        {
          profileSketch = sweep.PathSketch.Profile;
          foreach (CurveArray curveArray in profileSketch)
          {
            foreach (Curve curve in curveArray)
            {
            }
          }
        }
        if (sweep.ProfileSketch != null)
        {
          profileSketch = sweep.ProfileSketch.Profile;
          foreach (CurveArray curveArray in profileSketch)
          {
            foreach (Curve curve in curveArray)
            {
            }
          }
        }
        if (sweep.ProfileSymbol != null)
        {
          FamilySymbol profileSymbol = sweep.ProfileSymbol;
        }
      }
    }

    /// <summary>
    /// Asks the user to pick edges, copies each as a model curve in one transaction, then sweeps
    /// the _profilepoints cross-section along the copies in a second. The active document must be a
    /// family document because both steps use FamilyCreate.
    /// </summary>
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      UIDocument uidoc = commandData.Application.ActiveUIDocument;
      m_doc = uidoc.Document;

      IList<Reference> pickedObjects = null;
      pickedObjects = uidoc.Selection.PickObjects(ObjectType.Edge, "SelectionNotesAndReferencePlanes");

      ReferenceArray newCurves = new ReferenceArray();

      using (Transaction transaction = new Transaction(m_doc,
          "curvemodel"))
      {
        transaction.Start();

        foreach (Reference eachReference in pickedObjects)
        {
          // ComputeReferences must be true, or the edges from get_Geometry would not carry
          // references to compare or to build sketch planes on.
          Options opt = new Options();
          opt.ComputeReferences = true;

          GeometryObject curveObj = null;
          GeometryElement e4 = m_doc.GetElement(eachReference.ElementId).get_Geometry(opt);

          foreach (GeometryObject o in e4)
          {
            curveObj = o;
            foreach (Edge edg in (curveObj as Solid).Edges)
            {
              // References are matched through their stable string forms, since separate Reference
              // objects for the same edge cannot be compared directly.
              if (edg.Reference.ConvertToStableRepresentation(m_doc)
                == eachReference.ConvertToStableRepresentation(m_doc))
              {
                // The sketch plane sits on the edge's first face, which holds the edge, so the
                // copied curve lies in its plane.
                SketchPlane skPlane
                    = SketchPlane.Create(m_doc, edg.GetFace(0).Reference);
                ModelCurve curve = m_doc.FamilyCreate.NewModelCurve(
                  edg.AsCurve(), skPlane);
                newCurves.Append(curve.GeometryCurve.Reference);
              }
            }
          }
        }
        // Committing here makes the new curves exist before the sweep in the next transaction
        // refers to them.
        transaction.Commit();
      }

      using (Transaction transaction = new Transaction(m_doc,
          "Create Sweep2d"))
      {
        transaction.Start();
        createcurbs(m_doc, newCurves);
        transaction.Commit();
      }


      return Result.Succeeded;
    }

    /// <summary>
    /// Turns _profilepoints into one closed profile loop and creates a solid sweep along path3D
    /// with the profile at the start of path curve 0; the sweep is left in the document and not
    /// returned. It opens no transaction, so one must be open, as in Execute.
    /// </summary>
    public void createcurbs(Document pDoc, ReferenceArray path3D)
    {
      Autodesk.Revit.ApplicationServices.Application app = pDoc.Application;
      Autodesk.Revit.Creation.FamilyItemFactory factory = pDoc.FamilyCreate;

      IList<Curve> profileCurves = new List<Curve>();

      // Create CurveArray profilecurve loop for sweep operation


      for (int idx = 0; idx < _profilepoints.Count; idx = idx + 2)
      {
        // With an odd point count the last pair's second index does not exist; that read throws,
        // and the catch instead joins the last point to point 0. A pair too close for a line also
        // ends up there.
        try
        {
          profileCurves.Add(Line.CreateBound(_profilepoints[idx]
            , _profilepoints[idx + 1]));
        }
        catch (Exception e)
        {
          profileCurves.Add(Line.CreateBound(_profilepoints[idx]
                       , _profilepoints[0]));
        }



      }


      // Create Sweep profile (sweep cross - section)

      CurveArray curveArray = new CurveArray();
      foreach (Curve profileCurve in profileCurves)
      {
        curveArray.Append(profileCurve);
      }
      CurveArrArray curveArrArray = new CurveArrArray();
      curveArrArray.Append(curveArray);
      // The single loop goes into a CurveArrArray because NewCurveLoopsProfile takes a set of
      // loops.
      SweepProfile sketch = app.Create.NewCurveLoopsProfile(curveArrArray);

      // Create Sweep

      Sweep sweep = factory.NewSweep(true, path3D, sketch
        , 0, ProfilePlaneLocation.Start);

    }
  }



}
