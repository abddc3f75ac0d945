// Stand-in for the raster engine (TeltaTro.RasterEngine.Common); not the real engine. See README.md.
using System;
using System.IO;

namespace TeltaTro.RasterEngine.Common
{
    /// <summary>
    /// The engine's configuration: user preferences kept in a file of key=value lines, and the resource locale.
    /// </summary>
    public static class RasterConfig
    {
        private const string BlockAccessKey = "Handler.BlockAccess";
        private const string TempDirectoryKey = "Common.TempDirectory";

        /// <summary>
        /// The preferences file.
        /// </summary>
        public static string PreferencesFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TeltaTro", "Raster", "RasterPreferences.txt");

        /// <summary>
        /// The locale of the engine's resources.
        /// </summary>
        public static string ResourceLocale { get; private set; }

        /// <summary>
        /// Reads the user preferences; defaults stand for a missing file or key.
        /// </summary>
        public static UserPreferences GetUserPreferences()
        {
            var preferences = new UserPreferences();
            if (!File.Exists(PreferencesFile))
            {
                return preferences;
            }
            foreach (string line in File.ReadAllLines(PreferencesFile))
            {
                int equals = line.IndexOf('=');
                if (equals < 0)
                {
                    continue;
                }
                string key = line.Substring(0, equals).Trim();
                string value = line.Substring(equals + 1).Trim();
                if (key == BlockAccessKey)
                {
                    preferences.Handler.BlockAccess = bool.TryParse(value, out bool block) && block;
                }
                else if (key == TempDirectoryKey)
                {
                    preferences.Common.TempDirectory = value;
                }
            }
            return preferences;
        }

        /// <summary>
        /// Writes the user preferences.
        /// </summary>
        public static void SaveUserPreferences(UserPreferences preferences)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(PreferencesFile)));
            File.WriteAllLines(PreferencesFile, new[]
            {
                BlockAccessKey + "=" + preferences.Handler.BlockAccess,
                TempDirectoryKey + "=" + preferences.Common.TempDirectory
            });
        }

        /// <summary>
        /// Sets the locale of the engine's resources.
        /// </summary>
        public static void SetResourceLocale(string locale)
        {
            ResourceLocale = locale;
        }
    }
}
