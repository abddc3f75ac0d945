using System;
using System.IO;

namespace TeltaTro.RasterEngine.UI.Helpers
{
    /// <summary>
    /// Writes errors of the add-in to a log file in the temp folder.
    /// </summary>
    public static class LogUtil
    {
        private static readonly string _logFile = Path.Combine(Path.GetTempPath(), "TeltaTroRasterAddIn.log");

        /// <summary>
        /// Appends the exception with the time to the log file.
        /// </summary>
        public static void WriteLog(Exception ex)
        {
            File.AppendAllText(_logFile, $"{DateTime.Now:s} {ex}{Environment.NewLine}");
        }
    }
}
