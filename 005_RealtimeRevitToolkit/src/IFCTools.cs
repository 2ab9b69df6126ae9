/*
 * Declares an empty internal class that has no members in this namespace.
 */
namespace Realtime.Revit.Toolkit
{
    class IFCTools
    {
    }
}
