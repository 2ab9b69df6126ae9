/*
 * Caches an RXClass lookup for each type in a generic struct's static field, and lets an
 * ErrorStatus throw a runtime Exception when a condition is false.
 */
namespace Autodesk.AutoCAD.Runtime
{
  public struct RXClass<T> where T : RXObject
  {
    public static readonly RXClass Value = RXObject.GetClass(typeof(T));
  }

  public static class RuntimeExtensions
  {
    public static void Check(this ErrorStatus es, bool condition, string msg = null)
    {
      if (!condition)
      {
        if (msg == null)
        {
          throw new Exception(es);
        }

        throw new Exception(es, msg);
      }
    }
  }
}
