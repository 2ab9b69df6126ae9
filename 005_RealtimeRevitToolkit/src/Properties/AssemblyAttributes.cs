using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Realtime.Revit.Toolkit")]
[assembly: AssemblyDescription("Realtime Toolkit add-in for Revit")]
[assembly: AssemblyCompany("Realtime International")]
[assembly: AssemblyProduct("Realtime Toolkit")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
