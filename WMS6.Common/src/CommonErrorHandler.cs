/*
 * Appends an error, with a timestamp and its log type, to a file per day in a Log folder under the
 * application's base directory, then throws it again with its original stack trace.
 */
using System;
using System.IO;
using System.Runtime.ExceptionServices;

namespace WMS6.Common
{
    /// <summary>
    /// Writes an error to the log and throws it again, so that the caller sees it.
    /// </summary>
    public class CommonErrorHandler
    {
        private static readonly object logLock = new object();

        public static void ErrorHandler(Exception ex)
        {
            ErrorHandler(ex, LogType.Error);
        }

        public static void ErrorHandler(Exception ex, LogType logType)
        {
            string logDir = Path.Combine(AppContext.BaseDirectory, "Log");
            // The lock keeps callers in this process from interleaving their writes to the same
            // day's file.
            lock (logLock)
            {
                Directory.CreateDirectory(logDir);
                File.AppendAllText(Path.Combine(logDir, "WMS6_" + DateTime.Now.ToString("yyyyMMdd") + ".log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + logType + "] " + ex + Environment.NewLine);
            }
            ExceptionDispatchInfo.Capture(ex).Throw();
        }
    }
}
