using System.Collections.Generic;
using System.IO;
using System.Linq;
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The add-in's own preferences, kept in a file beside the raster engine's preferences.
    /// </summary>
    public static class PreferenceProvider
    {
        private const string ShowColorNameKey = "ShowColorNameEnabled";
        private const string SequentialKey = "RunTaskInSequentialMode";

        /// <summary>
        /// Whether the colour button shows the name of the active colour table.
        /// </summary>
        public static bool ShowColorNameEnabled { get; set; }

        /// <summary>
        /// Whether the add-in's tasks run one after the other instead of in parallel.
        /// </summary>
        public static bool RunTaskInSequentialMode { get; set; }

        /// <summary>
        /// The file the preferences are kept in.
        /// </summary>
        public static string PreferencesFile
        {
            get { return Path.Combine(Path.GetDirectoryName(RasterConfig.PreferencesFile), "AdvancedRasterPreferences.txt"); }
        }

        /// <summary>
        /// Reads the preferences; a missing file or key leaves the default (off).
        /// </summary>
        public static void Init()
        {
            Dictionary<string, string> values = File.Exists(PreferencesFile)
                ? File.ReadAllLines(PreferencesFile).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim())
                : new Dictionary<string, string>();
            ShowColorNameEnabled = values.TryGetValue(ShowColorNameKey, out string showColorName) && bool.Parse(showColorName);
            RunTaskInSequentialMode = values.TryGetValue(SequentialKey, out string sequential) && bool.Parse(sequential);
        }

        /// <summary>
        /// Writes the preferences.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(PreferencesFile));
            File.WriteAllLines(PreferencesFile, new[]
            {
                ShowColorNameKey + "=" + ShowColorNameEnabled,
                SequentialKey + "=" + RunTaskInSequentialMode
            });
        }
    }
}
