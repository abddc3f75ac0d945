using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.UI.Resources;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The base of the colour view models: a raster's render settings, kept in a file of key=value lines beside the raster.
    /// </summary>
    public class ColorVMBase : ViewModelBase
    {
        /// <summary>
        /// Appended to a raster's file name to name its render settings file.
        /// </summary>
        public const string SettingsExtension = ".render";

        /// <summary>
        /// The key of the render style in the render settings file.
        /// </summary>
        protected const string StyleKey = "RenderStyle";

        private static ColorViewModel _toolContext;

        /// <summary>
        /// Raised with the view model that replaces this one when the raster's render style has changed.
        /// </summary>
        public event EventHandler<ColorVMBase> ViewModelChanged;

        /// <summary>
        /// The host.
        /// </summary>
        public ITeltaTroPro CurrTeltaTroApplication { get; set; }

        /// <summary>
        /// Creates the colour tool's view model of a raster shown in the given render style.
        /// </summary>
        public static ColorVMBase CreateViewModelContext(RenderStyleType renderStyle, string fileName, bool isRasterHandlerUsed)
        {
            var context = new ColorViewModel(null);
            context.SetActiveRenderSettings(fileName, isRasterHandlerUsed);
            context.SelectedRenderStyleType = renderStyle;
            context.TaskTile = Strings.WindowCaption_Color;
            context.TaskDescription = fileName + " (" + renderStyle + ")";
            return _toolContext = context;
        }

        /// <summary>
        /// The raster's saved render style, else the default style of its first field.
        /// </summary>
        public static RenderStyleType GetRenderStyle(string fileName)
        {
            if (ReadRenderSettings(fileName).TryGetValue(StyleKey, out string saved))
            {
                return (RenderStyleType)Enum.Parse(typeof(RenderStyleType), saved);
            }

            RasterField field = OpenRaster(fileName)?.Fields.FirstOrDefault();
            return field == null ? RenderStyleType.Pseudocolor : DefaultRenderStyle(field.Type);
        }

        /// <summary>
        /// The render style a field is shown in by default.
        /// </summary>
        protected static RenderStyleType DefaultRenderStyle(RasterFieldType fieldType)
        {
            switch (fieldType)
            {
                case RasterFieldType.Multiband:
                    return RenderStyleType.Multiband;
                case RasterFieldType.Thematic:
                case RasterFieldType.Classified:
                    return RenderStyleType.Classified;
                default:
                    return RenderStyleType.Pseudocolor;
            }
        }

        /// <summary>
        /// The raster read through the engine, or null when there is none it can read.
        /// </summary>
        protected static Raster OpenRaster(string fileName)
        {
            return Raster.IsSupported(fileName) ? Raster.Open(fileName) : null;
        }

        /// <summary>
        /// The raster's saved render settings (empty values left out).
        /// </summary>
        protected static Dictionary<string, string> ReadRenderSettings(string fileName)
        {
            string file = fileName + SettingsExtension;
            return string.IsNullOrEmpty(fileName) || !File.Exists(file)
                ? new Dictionary<string, string>()
                : File.ReadAllLines(file).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2 && p[1].Length > 0)
                    .ToDictionary(p => p[0], p => p[1]);
        }

        /// <summary>
        /// Writes the raster's render settings; a new render style replaces the colour tool's view model of that raster.
        /// </summary>
        protected static void WriteRenderSettings(string fileName, IDictionary<string, string> settings, ColorChangeType changeType)
        {
            File.WriteAllLines(fileName + SettingsExtension, settings.Select(p => p.Key + "=" + p.Value));
            ColorViewModel context = _toolContext;
            RenderStyleType style = (RenderStyleType)Enum.Parse(typeof(RenderStyleType), settings[StyleKey]);
            if (changeType == ColorChangeType.DisplayMode && context != null && context.ActiveFileName == fileName && context.SelectedRenderStyleType != style)
            {
                context.ViewModelChanged?.Invoke(context, CreateViewModelContext(style, fileName, context.IsRasterHandlerUsed));
            }
        }
    }
}
