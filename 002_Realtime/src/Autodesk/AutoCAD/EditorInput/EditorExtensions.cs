using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.MyDiagnostics;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.EditorInput
{
  public static class EditorInputExtensionMethods
  {
    /// <summary>
    /// Binds Editor's RunCommand by reflection, public or not, and compiles it into a delegate so
    /// later calls avoid reflection invocation.
    /// </summary>
    private static Func<Editor, object[], PromptStatus> GenerateRunCommand()
    {
      var internalMethod = typeof(Editor).GetMethod("RunCommand",
        BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

      var instance = Expression.Parameter(typeof(Editor), "instance");
      var args = Expression.Parameter(typeof(object[]), "args");

      // The whole args array is passed as RunCommand's single argument, not spread into separate
      // parameters.
      return Expression.Lambda<Func<Editor, object[], PromptStatus>>(
        Expression.Call(instance, internalMethod, args),
        instance, args).Compile();
    }

    /// <summary>
    /// Built once when the class is first used. If RunCommand cannot be bound, that initialization
    /// throws and every Command call fails.
    /// </summary>
    private static Func<Editor, object[], PromptStatus> runCommand = GenerateRunCommand();

    public static PromptStatus Command(this Editor editor, params object[] args)
    {
      if (editor == null)
        throw new ArgumentNullException("editor");

      // Arguments are consumed as successive command-line inputs, so their order must match the
      // command's prompts.
      return runCommand(editor, args);
    }
  }

  /// <summary>
  /// Provides static extension methods for Editor, PromptPointOptions, PromptResult.
  /// </summary>
  public static partial class EditorExtensions
  {
    #region private fields

    private static readonly RXClass curveClass = RXObject.GetClass(typeof(Curve));

    // need to test OwnerId for subclasses of Vertex
    private static readonly RXClass vertex2dClass = RXObject.GetClass(typeof(Vertex2d));
    /// <summary>
    /// Vertex checks compare exact classes, so only these two vertex types are recognised as
    /// polyline vertices.
    /// </summary>
    private static readonly RXClass vertex3dClass = RXObject.GetClass(typeof(PolylineVertex3d));
    private static readonly RXClass polyline2dClass = RXObject.GetClass(typeof(Polyline2d));
    private static readonly RXClass polyline3dClass = RXObject.GetClass(typeof(Polyline3d));

    private const string checkIsValidCurveMessage = "invalid selected object type";
    private const string checkIsValidStatusMessage = "null or invalid PromptResult";


    #endregion

    #region GetClosestPointTo methods

    /// <summary>
    /// Gets the closest point to a given point, along a given curve.
    /// </summary>
    /// <param name="editor">The editor in which to perform the validation.</param>
    /// <param name="curve">The given curve.</param>
    /// <param name="pickPoint">The given point.</param>
    /// <returns>The closest point along the curve to the given point.</returns>
    public static Point3d GetClosestPointTo(this Editor editor, Curve curve, Point3d pickPoint)
    {
      Assert.IsNotNull(editor, "editor");
      Assert.IsNotNull(curve, "curve");

      // Pick points arrive in UCS, so they are moved to WCS first. Projecting along the view
      // direction matches what the user saw in a non-plan view, and false keeps the result within
      // the curve's ends.
      return curve.GetClosestPointTo(pickPoint.TransformBy(editor.CurrentUserCoordinateSystem),
        editor.GetCurrentViewDirection(), false);

    }
    /// <summary>
    /// Gets the closest point to a given point, along an entity referenced by a given ObjectId.
    /// </summary>
    /// <param name="editor">The editor in which to perform the validation.</param>
    /// <param name="curveId">The id of entity including the curve.</param>
    /// <param name="pickPoint">The given point.</param>
    /// <returns>The closest point along the curve to the given point.</returns>
    public static Point3d GetClosestPointTo(this Editor editor, ObjectId curveId, Point3d pickPoint)
    {
      Assert.IsNotNull(editor, "editor");
      ErrorStatus.NullObjectId.Check(!curveId.IsNull);
      // Vertex ids fail here because vertices are not curves. Pass a PromptEntityResult to have a
      // vertex resolved to its polyline.
      ErrorStatus.WrongObjectType.Check(curveId.ObjectClass.IsDerivedFrom(curveClass));

      // Opened outside any transaction. Disposing closes the object again, so the point is
      // computed before the using block ends.
      using (var curve = (Curve)curveId.Open(OpenMode.ForRead))
      {
        return curve.GetClosestPointTo(pickPoint.TransformBy(editor.CurrentUserCoordinateSystem),
          editor.GetCurrentViewDirection(), false);
      }
    }
    /// <summary>
    /// Gets the closest point to the picked point, along the curve in the given PromptEntityResult.
    /// </summary>
    /// <param name="editor">The editor in which to perform the validation.</param>
    /// <param name="result">The given PromptEntityResult.</param>
    /// <param name="otherPickPoint">An optional point to use instead of the picked point.</param>
    /// <returns>The closest point along the curve to the given point.</returns>
    public static Point3d GetClosestPointTo(this Editor editor, PromptEntityResult result,
      Point3d? otherPickPoint = null)
    {
      Assert.IsNotNull(editor, "editor");
      Assert.IsNotNull(result, "result");
      // Throws ArgumentException for a null or non-OK result before any type check.
      result.CheckIsValid();
      // Accepts polyline vertices as well as curves; they are replaced by their polyline below.
      ErrorStatus.WrongObjectType.Check(result.IsValidCurveOrVertex());

      // GetPointOn supplies its own prompted point here in place of the entity's pick point.
      var pickPoint = otherPickPoint != null ? otherPickPoint.Value : result.PickedPoint;

      // A nested result with no containers is a top-level pick and takes the plain ObjectId path.
      if (!(result is PromptNestedEntityResult nestedResult) || nestedResult.GetContainers().Length == 0)
      {
        return editor.GetClosestPointTo(result.GetNormalizedObjectId(), pickPoint);
      }
      else
      {
        Point3d retval;
        // Not transformed, so the curve is in the coordinates of its block definition. It is
        // disposed before returning.
        using (var curve = result.GetNormalizedCurve())
        {
          var xform = nestedResult.Transform;
          var invXform = xform.Inverse();
          // The UCS point goes to WCS, then into block space through the inverse transform. The
          // view direction is mapped the same way, and the result is mapped back to WCS. For
          // example, for a block inserted at (10,0,0) without rotation, WCS (12,1,0) is searched
          // as (2,1,0) and the result is returned shifted +10 in X.
          retval = curve.GetClosestPointTo(pickPoint.TransformBy(invXform * editor.CurrentUserCoordinateSystem),
            editor.GetCurrentViewDirection().TransformBy(invXform), false).TransformBy(nestedResult.Transform);
        }

        return retval;
      }
    }
    #endregion

    #region GetCurve methods

    /// <summary>
    /// Gets an entity based on the PromptEntityOptions, and returns this and the closest point to the picked location, if the entity is a curve or vertex.
    /// </summary>
    /// <param name="editor">The editor.</param>
    /// <param name="options">The PromptEntityOptions.</param>
    /// <param name="pointOnCurve">When this method returns, contains the closest point on the curve, if the entity is a curve or vertex.</param>
    /// <returns>A PromptEntityResult</returns>
    /// <remarks>if the returned entity is not a curve or a vertex, then the pointOnCurve parameter is assigned the value (0, 0, 0)</remarks>
    public static PromptEntityResult GetCurve(this Editor editor, PromptEntityOptions options, out Point3d pointOnCurve)
    {
      Assert.IsNotNull(editor, "editor");
      Assert.IsNotNull(options, "options");

      var result = editor.GetEntity(options);
      // Cancelled picks and non-curve entities return the result with pointOnCurve at the origin,
      // so callers must check the result, not the point.
      if (result.IsValidCurveOrVertex())
      {
        pointOnCurve = editor.GetClosestPointTo(result);
      }
      else
      {
        pointOnCurve = new Point3d();
      }

      return result;
    }

    /// <summary>
    /// Gets an entity based on the PromptNestedEntityOptions, and returns this and the closest point to the picked location, if the entity is a curve or vertex.
    /// </summary>
    /// <param name="editor">The editor.</param>
    /// <param name="options">The PromptNestedEntityOptions.</param>
    /// <param name="pointOnCurve">When this method returns, contains the closest point on the curve, if the entity is a curve or vertex.</param>
    /// <returns>A PromptNestedEntityResult</returns>
    /// <remarks>if the returned entity is not a curve or a vertex, then the pointOnCurve parameter is assigned the value (0, 0, 0)</remarks>
    public static PromptNestedEntityResult GetNestedCurve(this Editor editor, PromptNestedEntityOptions options, out Point3d pointOnCurve)
    {
      Assert.IsNotNull(editor, "editor");
      Assert.IsNotNull(options, "options");

      // The origin is the fallback when the pick fails or is not a curve or vertex.
      pointOnCurve = new Point3d();
      var result = editor.GetNestedEntity(options);
      if (result.IsValidCurveOrVertex())
      {
        pointOnCurve = editor.GetClosestPointTo(result);
      }

      return result;
    }

    #endregion

    #region GetPointOn methods

    /// <summary>
    /// Asks the user to enter a point in the drawing editor that lies on a specified curve.
    /// </summary>
    /// <param name="editor">The editor.</param>
    /// <param name="curve">The curve.</param>
    /// <param name="options">A PromptPointOptions object defining the behavior and display of this query.</param>
    /// <param name="pointOnCurve">When this method returns, contains the closest point on the curve.</param>
    /// <returns>A PromptPointResult object representing the user input. 
    /// If the Status property is not OK, the pointOnCurve parameter is assigned (0, 0, 0).</returns>
    public static PromptPointResult GetPointOn(this Editor editor, Curve curve,
      PromptPointOptions options, out Point3d pointOnCurve)
    {
      Assert.IsNotNull(editor, "editor");
      Assert.IsNotNull(options, "options");
      Assert.IsNotNull(curve, "curve");

      // The prompt itself is not restricted to the curve. Any accepted point is snapped to the
      // nearest point on it afterwards.
      var result = editor.GetPoint(options);
      pointOnCurve = new Point3d();
      if (result.Status == PromptStatus.OK)
      {
        pointOnCurve = editor.GetClosestPointTo(curve, result.Value);
      }

      return result;
    }

    /// <summary>
    /// Asks the user to enter a point in the drawing editor that lies on a specified curve.
    /// </summary>
    /// <param name="editor">The editor.</param>
    /// <param name="message">A message asking the user to enter a point.</param>
    /// <param name="curve">The curve.</param>
    /// <param name="pointOnCurve">When this method returns, contains the closest point on the curve.</param>
    /// <returns>A PromptPointResult object representing the user input. 
    /// If the Status property is not OK, the pointOnCurve parameter is assigned (0, 0, 0).</returns>
    public static PromptPointResult GetPointOn(this Editor editor, Curve curve, string message,
      out Point3d pointOnCurve)
    {
      // Builds default options from message; validation and the origin fallback come from the
      // options overload.
      return editor.GetPointOn(curve, new PromptPointOptions(message), out pointOnCurve);
    }

    /// <summary>
    /// Asks the user to enter a point in the drawing editor that lies on a curve referenced by an ObjectId.
    /// </summary>
    /// <param name="editor">The editor.</param>
    /// <param name="options">A PromptPointOptions object defining the behavior and display of this query.</param>
    /// <param name="curveId">The id of the curve.</param>
    /// <param name="pointOnCurve">When this method returns, contains the closest point on the curve.</param>
    /// <returns>A PromptPointResult object representing the user input. 
    /// If the Status property is not OK, the pointOnCurve parameter is assigned (0, 0, 0).</returns>
    public static PromptPointResult GetPointOn(this Editor editor, ObjectId curveId,
      PromptPointOptions options, out Point3d pointOnCurve)
    {
      Assert.IsNotNull(editor, "editor");
      Assert.IsNotNull(options, "options");
      ErrorStatus.NullObjectId.Check(!curveId.IsNull);
      // Checked before prompting, so a bad id throws without asking the user for anything.
      ErrorStatus.WrongObjectType.Check(curveId.ObjectClass.IsDerivedFrom(curveClass));

      pointOnCurve = new Point3d();
      var result = editor.GetPoint(options);
      if (result.Status == PromptStatus.OK)
      {
        pointOnCurve = editor.GetClosestPointTo(curveId, result.Value);
      }

      return result;
    }

    /// <summary>
    /// Asks the user to enter a point in the drawing editor that lies on a curve referenced by an ObjectId.
    /// </summary>
    /// <param name="editor">The editor.</param>
    /// <param name="curveId">The id of the curve.</param>
    /// <param name="message">A message asking the user to enter a point.</param>
    /// <param name="pointOnCurve">When this method returns, contains the closest point on the curve.</param>
    /// <returns>A PromptPointResult object representing the user input. 
    /// If the Status property is not OK, the pointOnCurve parameter is assigned (0, 0, 0).</returns>
    public static PromptPointResult GetPointOn(this Editor editor, ObjectId curveId, string message,
      out Point3d pointOnCurve)
    {
      return editor.GetPointOn(curveId, new PromptPointOptions(message), out pointOnCurve);
    }

    /// <summary>
    /// Asks the user to enter a point in the drawing editor that lies on a given PromptEntityResult.
    /// </summary>
    /// <param name="editor">The editor.</param>
    /// <param name="result">The given PromptEntityResult that must be valid and referenced a valid curve.</param>
    /// <param name="options">A PromptPointOptions object defining the behavior and display of this query.</param>
    /// <param name="pointOnCurve">When this method returns, contains the closest point on the curve.</param>
    /// <returns>A PromptPointResult object representing the user input. 
    /// If the Status property is not OK, the pointOnCurve parameter is assigned (0, 0, 0).</returns>
    /// <exception cref="ArgumentException">The given PromptEntityResult is not valid or does not reference a curve.</exception>
    public static PromptPointResult GetPointOn(this Editor editor, PromptEntityResult result,
      PromptPointOptions options, out Point3d pointOnCurve)
    {
      Assert.IsNotNull(editor, "editor");
      Assert.IsNotNull(options, "options");
      Assert.IsNotNull(result, "result");
      // Validated before prompting. T is Curve, so polyline vertex picks are accepted.
      result.CheckIsValidCurve<Curve>(checkIsValidCurveMessage);

      pointOnCurve = new Point3d();
      var pointResult = editor.GetPoint(options);
      if (pointResult.Status == PromptStatus.OK)
      {
        // The prompted point replaces the entity's pick point; nested picks are still mapped
        // through their block transform.
        pointOnCurve = editor.GetClosestPointTo(result, pointResult.Value);
      }

      return pointResult;
    }

    /// <summary>
    /// Asks the user to enter a point in the drawing editor that lies on a given PromptEntityResult.
    /// </summary>
    /// <param name="editor">The editor.</param>
    /// <param name="result">The given PromptEntityResult that must be valid and referenced a valid curve.</param>
    /// <param name="message">A message asking the user to enter a point.</param>
    /// <param name="pointOnCurve">When this method returns, contains the closest point on the curve.</param>
    /// <returns>A PromptPointResult object representing the user input. 
    /// If the Status property is not OK, the pointOnCurve parameter is assigned (0, 0, 0).</returns>
    /// <exception cref="ArgumentException">The given PromptEntityResult is not valid or does not reference a curve.</exception>
    public static PromptPointResult GetPointOn(this Editor editor, PromptEntityResult result, string message,
      out Point3d pointOnCurve)
    {
      return editor.GetPointOn(result, new PromptPointOptions(message), out pointOnCurve);
    }
    #endregion

    /// <summary>
    /// Gets the normalized entity from the given PromptEntityResult.
    /// If result is a polyline vertex, the normalized entity will be the polyline.
    /// </summary>
    /// <param name="result">The result that may contain an entity.</param>
    /// <param name="xform">Whether to transform the entity.</param>
    /// <returns>The normalized entity, if exists</returns>
    public static Entity GetNormalizedEntity(this PromptEntityResult result, bool xform = false)
    {
      return result.GetNormalizedEntity<Entity>(xform);
    }

    /// <summary>
    /// Gets the normalized curve from the given PromptEntityResult.
    /// If result is a polyline vertex, the normalized curve will be the polyline.
    /// </summary>
    /// <param name="result">The result that may contain a curve.</param>
    /// <param name="xform">Whether to transform the curve.</param>
    /// <returns>The normalized curve, if exists</returns>
    public static Curve GetNormalizedCurve(this PromptEntityResult result, bool xform = false)
    {
      return result.GetNormalizedEntity<Curve>(xform);
    }

    #region extension methods

    /// <summary>
    /// Determines whether the object referenced by the given ObjectId is a Curve or a polyline vertex.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <returns>false for a null ObjectId, otherwise true if the referenced object is a Curve or a polyline vertex.</returns>
    private static bool IsCurveOrVertex(this ObjectId id)
    {
      return id.IsCurveOrVertex<Curve>();
    }

    /// <summary>
    /// A vertex counts only when T can hold the matching polyline. With T = Curve a Vertex2d
    /// passes; with T = Line it does not.
    /// </summary>
    private static bool IsCurveOrVertex<T>(this ObjectId id) where T : Entity
    {
      // A null id is never a curve or vertex and is never queried for its class.
      if (id.IsNull)
      {
        return false;
      }

      var subclass = typeof(T);
      var actualClass = id.ObjectClass;
      if (!actualClass.IsDerivedFrom(RXClass.GetClass(typeof(T))))
      {
        if (!(actualClass == vertex2dClass && subclass.IsAssignableFrom(typeof(Polyline2d))))
        {
          return (actualClass == vertex3dClass && subclass.IsAssignableFrom(typeof(Polyline3d)));
        }
      }

      return true;
    }

    /// <summary>
    /// Gets the ObjectId of the entity containing a curve. In the case of a curve referenced by a polyline vertex, this will be a polyline, and not the vertex itself. 
    /// </summary>
    /// <param name="result">the object containing the ObjectId of the curve or vertex.</param>
    /// <returns>An ObjectId referencing the entity containing a curve.</returns>
    /// <exception cref="ArgumentException">result is not valid.</exception>
    public static ObjectId GetNormalizedObjectId(this PromptEntityResult result)
    {
      result.CheckIsValid();

      var targetClass = result.ObjectId.ObjectClass;
      // Polylines are already normalized and need no database access.
      if (targetClass == polyline2dClass || targetClass == polyline3dClass )
      {
        return result.ObjectId;
      }

      var ret = result.ObjectId;
      if (targetClass == vertex2dClass || targetClass == vertex3dClass)
      {
        // Only vertices are opened, to read their owner polyline; any other id is returned
        // unchanged.
        using (var dbo = ret.Open(OpenMode.ForRead))
        {
          ret = dbo.OwnerId;
        }
      }

      return ret;
    }
    #endregion

    #region static methods

    /// <summary>
    /// Returns true, if the given result has a status of OK and references a curve or polyline vertex.
    /// </summary>
    /// <param name="result">The PromptEntityResult</param>
    /// <returns>true if valid curve or vertex, otherwise, false.</returns>
    public static bool IsValidCurveOrVertex(this PromptEntityResult result)
    {
      Assert.IsNotNull(result, "result");
      // Status is tested first, so a cancelled pick never reads the ObjectId's class.
      return result.Status == PromptStatus.OK &&
        result.ObjectId.IsCurveOrVertex();
    }

    /// <summary>
    /// Returns true if the given result has a status of OK and references a curve.
    /// </summary>
    /// <param name="result">The PromptEntityResult to check.</param>
    /// <returns>true if curve, otherwise, return false.</returns>
    public static bool IsCurve(this PromptEntityResult result)
    {
      Assert.IsNotNull(result, "result");
      // Unlike IsValidCurveOrVertex, a polyline vertex pick gives false here.
      return result.Status == PromptStatus.OK && result.ObjectId.ObjectClass.IsDerivedFrom(curveClass);
    }

    /// <summary>
    /// Gets the current view direction vector.
    /// </summary>
    /// <param name="editor">The editor in which to perform the validation.</param>
    /// <param name="xform">Optional Matrix3d</param>
    /// <returns>The 3d vector that represents the current view direction.</returns>
    public static Vector3d GetCurrentViewDirection(this Editor editor, Matrix3d? xform= null)
    {
      // The view record is disposed on return; only the direction vector is kept.
      using (var currentView = editor.GetCurrentView())
      {
        return xform.HasValue
          ? currentView.ViewDirection.TransformBy(xform.Value)
          : currentView.ViewDirection;
      }
    }

    /// <summary>
    /// Determines whether the given PromptResult instance is not null and has a value of Ok.
    /// </summary>
    /// <param name="result">The PrompResult instance.</param>
    /// <returns>true if the result is not null and has a status of Ok.</returns>
    public static bool IsValid(this PromptResult result)
    {
      // A null result gives false rather than throwing.
      return result != null && (result.Status == PromptStatus.OK);
    }

    /// <summary>
    /// Checks a selected entity is not null, has status of OK, and referenced a curve.
    /// </summary>
    /// <typeparam name="T">The type of curve.</typeparam>
    /// <param name="result">The PromptEntityResult containing an entity.</param>
    /// <param name="message">The message to use as the exception message, if an exception is thrown.</param>
    /// <exception cref="ArgumentException">if the given result is null or invalid, or ObjectId does not reference a curve.</exception>
    public static void CheckIsValidCurve<T>(this PromptEntityResult result,
      string message = checkIsValidCurveMessage) where T : Curve
    {
      // Status failures always use the fixed status message. The message parameter applies only to
      // the type failure and falls back to the default when null.
      result.CheckIsValid(checkIsValidStatusMessage);
      if (!result.ObjectId.IsCurveOrVertex<T>())
      {
        throw new ArgumentException(message ?? checkIsValidCurveMessage);
      }
    }

    /// <summary>
    /// Checks that the given PromptResult is not null and has a status of Ok.
    /// </summary>
    /// <param name="result">The PromptResult to check.</param>
    /// <param name="message">The message to use for an exception, if one is thrown.</param>
    /// <exception cref="ArgumentException">if the given result is null or has a status other than Ok.</exception>
    public static void CheckIsValid(this PromptResult result,
      string message = checkIsValidStatusMessage)
    {
      if ((result == null) || (result.Status != PromptStatus.OK))
      {
        // A null message falls back to the default text.
        throw new ArgumentException(message ?? checkIsValidStatusMessage);
      }
    }
    #endregion
  }
}
