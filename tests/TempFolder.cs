using System;
using System.IO;

namespace Realtime.Tests
{
    internal static class TempFolder
    {
        /// <summary>A new empty folder under the system's temporary folder.</summary>
        public static string Make()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RealtimeTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
