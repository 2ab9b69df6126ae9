using System;
using System.IO;
using Xunit;

// The parts show WinForms dialogs on the test's thread; tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Realtime.Tests
{
    internal static class AssemblySetup
    {
        /// <summary>
        /// Before any test: what the parts keep for the user (settings, user files, form states) goes to a temp
        /// folder, not the home folder (Mono reads XDG_CONFIG_HOME and XDG_DATA_HOME).
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void PointUserFoldersAtTemp()
        {
            string folder = TempFolder.Make();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(folder, "data"));
        }
    }
}
