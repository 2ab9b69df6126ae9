using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.EditorInput
{
  /// <summary>
  /// Second part of EditorExtensions: opening the entity of a pick.
  /// </summary>
  public static partial class EditorExtensions
  {
    /// <summary>
    /// Gets the normalized entity from the given PromptEntityResult: a polyline vertex gives its
    /// polyline. The entity is opened for read outside any transaction, so the caller disposes it.
    /// With xform, a nested pick gives a copy transformed out of its blocks into world
    /// coordinates.
    /// </summary>
    /// <returns>The entity, or null when it is not a T.</returns>
    public static T GetNormalizedEntity<T>(this PromptEntityResult result, bool xform) where T : Entity
    {
      result.CheckIsValid();

      var dbObject = result.GetNormalizedObjectId().Open(OpenMode.ForRead);
      var entity = dbObject as T;
      if (entity == null)
      {
        dbObject.Dispose();
        return null;
      }

      if (xform && result is PromptNestedEntityResult nestedResult && nestedResult.GetContainers().Length > 0)
      {
        using (entity)
        {
          return (T)entity.GetTransformedCopy(nestedResult.Transform);
        }
      }

      return entity;
    }
  }
}
