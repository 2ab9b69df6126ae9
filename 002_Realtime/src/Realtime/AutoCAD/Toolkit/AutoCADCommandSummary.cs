/*
 * Declares an empty internal class that has no members or behaviour.
 */
namespace Realtime.AutoCAD.Toolkit
{
    internal class AutoCADCommandSummary
    {
    }
}
