// Stand-in for the outside logging library SimpleLogger, which no package registry serves.
// Only the members that the Realtime code calls: SetLogFile, Log and Info. It writes a real
// plain-text log file, one line an entry, in the folder and under the name SetLogFile gives.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleLogger
{
    /// <summary>Kinds of log entry.</summary>
    public enum MessageType { Debug, Info, Exception }

    /// <summary>Static file logger.</summary>
    public static class SimpleLog
    {
        private static readonly object _lock = new object();
        private static string _logDir = Path.GetTempPath();
        private static string _prefix = "Log_";
        private static string _suffix = string.Empty;
        private static string _extension = "log";
        private static string _dateFormat = "yyyy_MM_dd";

        /// <summary>The full name of the file that entries are written to now.</summary>
        private static string FileName
        {
            get
            {
                string lstrName = _prefix + DateTime.Now.ToString(_dateFormat, CultureInfo.InvariantCulture) + _suffix + "." + _extension;
                return Path.Combine(_logDir, lstrName);
            }
        }

        /// <summary>
        /// Sets where the log is written: the folder, the file name's prefix and suffix, its
        /// extension and the date pattern between them. A null keeps the current value.
        /// </summary>
        public static void SetLogFile(string logDir = null, string prefix = null, string suffix = null, string extension = null,
            string dateFormat = null, MessageType? logLevel = null, bool? startExplicitly = null, bool? check = null,
            bool? writeText = null, bool? ignoreErrors = null)
        {
            if (logDir != null) _logDir = logDir;
            if (prefix != null) _prefix = prefix;
            if (suffix != null) _suffix = suffix;
            if (extension != null) _extension = extension;
            if (dateFormat != null) _dateFormat = dateFormat;
            if (check == true) Directory.CreateDirectory(_logDir);
        }

        /// <summary>Writes an exception with its type, message and, when asked, its stack trace.</summary>
        public static void Log(Exception ex, bool withStackTrace = true, int framesToSkip = 0)
        {
            if (ex == null) return;
            StringBuilder lsbText = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                lsbText.Append(e.GetType().FullName).Append(": ").Append(e.Message);
                if (withStackTrace && e.StackTrace != null) lsbText.Append(Environment.NewLine).Append(e.StackTrace);
                if (e.InnerException != null) lsbText.Append(Environment.NewLine).Append("Inner: ");
            }
            Log(lsbText.ToString(), MessageType.Exception);
        }

        /// <summary>Writes a text entry of the given kind.</summary>
        public static void Log(string message, MessageType messageType = MessageType.Info)
        {
            string lstrLine = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}",
                DateTime.Now, messageType, message, Environment.NewLine);
            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(_logDir);
                    File.AppendAllText(FileName, lstrLine);
                }
            }
            catch (IOException)
            {
                // A log that cannot be written must not stop the program.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>Writes an information entry.</summary>
        public static void Info(string message)
        {
            Log(message, MessageType.Info);
        }
    }
}
