using System;
using System.Diagnostics;
using System.Windows;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// The host the add-in was loaded by.
    /// </summary>
    public static class MiApplication
    {
        /// <summary>
        /// The host program.
        /// </summary>
        public static ITeltaTroPro MiApp { get; set; }

        /// <summary>
        /// The host's happenings, as events.
        /// </summary>
        public static ITeltaTroPro MiAppEvents
        {
            get { return MiApp; }
        }

        /// <summary>
        /// Records a usage event of the add-in.
        /// </summary>
        public static void LogEvent(string message, object data)
        {
            Trace.TraceInformation("Advanced Raster: {0} {1}", message, data);
        }

        /// <summary>
        /// Shows errors and warnings to the user.
        /// </summary>
        public static class ExceptionUtility
        {
            /// <summary>
            /// Shows an error.
            /// </summary>
            public static void DisplayMessage(Exception ex)
            {
                MessageBox.Show(ex.Message, Caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            /// <summary>
            /// Shows a warning.
            /// </summary>
            public static void DisplayWarningMessage(string message)
            {
                MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            private static string Caption
            {
                get { return UI.Resources.Strings.ResourceManager.GetString("TeltaTro_Raster_Title"); }
            }
        }
    }
}
