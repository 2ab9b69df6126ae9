// Stand-in for System.IO.Log (a .NET Framework assembly that Mono lacks). The Revit add-in only
// declares a field of this type (ExtDBApp.cs), so the type is all it holds.
namespace System.IO.Log
{
    /// <summary>A record of a log sequence.</summary>
    public sealed class LogRecord
    {
    }
}
