using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// Asks the host through MapBasic.
    /// </summary>
    public class MiMapBasicUtility
    {
        private const int MapWindowType = 1;
        private const int RasterLayerClass = 2;
        private const int ThematicLayerClass = 3;
        private const int GridLayerClass = 4;
        private const int LayerDisplayOff = 0;

        /// <summary>
        /// The id of the host's front window, as text ("0" when none).
        /// </summary>
        public static string GetFrontWindowId
        {
            get { return EvalMapBasicCommand("FrontWindow()"); }
        }

        /// <summary>
        /// Evaluates a MapBasic expression in the host.
        /// </summary>
        public static string EvalMapBasicCommand(string expression)
        {
            return MiApplication.MiApp.EvalMapBasicCommand(expression);
        }

        /// <summary>
        /// Runs a MapBasic statement in the host.
        /// </summary>
        public static void ExecuteMapBasicCommand(string command)
        {
            MiApplication.MiApp.RunMapBasicCommand(command, true);
        }

        /// <summary>
        /// Whether the layer of that number in the front map window is a thematic layer.
        /// </summary>
        public static bool IsLayerThematic(int layerNumber)
        {
            string window = GetFrontWindowId;
            // Short-circuit order matters. The layer count is asked for only in a map window, and
            // the class only for a layer number within that count.
            return IsMapWindow(window) && layerNumber <= LayerCount(window) &&
                   LayerClass(window, layerNumber) == ThematicLayerClass;
        }

        /// <summary>
        /// Brings a docked window of the add-in to the front.
        /// </summary>
        public static void SetUserControlActive(int windowId)
        {
            ExecuteMapBasicCommand(string.Format("Set Window {0} Front", windowId));
        }

        /// <summary>
        /// Hides a docked window of the add-in.
        /// </summary>
        public static void HideUserControl(int windowId)
        {
            ExecuteMapBasicCommand(string.Format("Set Window {0} Hide", windowId));
        }

        /// <summary>
        /// The tables of the grid layers of the front map window, top first; null when the front window is no map.
        /// </summary>
        /// <param name="visibleOnly">Leave out the layers that are not displayed.</param>
        /// <param name="includeRasterImages">Take raster image layers too.</param>
        public List<string> GetCurrentVisibleGridLayers(bool visibleOnly, bool includeRasterImages)
        {
            string window = GetFrontWindowId;
            if (!IsMapWindow(window))
            {
                return null;
            }

            var tables = new List<string>();
            int layerCount = LayerCount(window);
            // Layers are numbered from 1, top first. Every host answer here must parse as an
            // integer, or int.Parse throws.
            for (int layer = 1; layer <= layerCount; layer++)
            {
                int layerClass = LayerClass(window, layer);
                // The display state is queried only when visibleOnly is set; otherwise every layer
                // counts as shown.
                bool isShown = !visibleOnly || int.Parse(EvalMapBasicCommand(string.Format("LayerInfo({0}, {1}, 9)", window, layer))) != LayerDisplayOff;
                if (isShown && (layerClass == GridLayerClass || (includeRasterImages && layerClass == RasterLayerClass)))
                {
                    tables.Add(EvalMapBasicCommand(string.Format("LayerInfo({0}, {1}, 1)", window, layer)));
                }
            }

            return tables;
        }

        /// <summary>
        /// The nodes of the line the user drew with the last drawing map tool.
        /// </summary>
        public static List<Point> InteractiveCrossSectionPolyLinePoints()
        {
            return GetObjectPoints(0);
        }

        /// <summary>
        /// The nodes of the n-th selected object (0: the line drawn with the last drawing map tool).
        /// </summary>
        public static List<Point> GetObjectPoints(int objectNumber)
        {
            // This value is taken as the node count; 0 gives an empty list. Only nodes 1 to count
            // of the first section (second argument 1) are read.
            int count = int.Parse(EvalMapBasicCommand(string.Format("ObjectInfo({0}, 20)", objectNumber)));
            return Enumerable.Range(1, count).Select(k => new Point(
                double.Parse(EvalMapBasicCommand(string.Format("ObjectNodeX({0}, 1, {1})", objectNumber, k)), NumberStyles.Any, CultureInfo.InstalledUICulture),
                double.Parse(EvalMapBasicCommand(string.Format("ObjectNodeY({0}, 1, {1})", objectNumber, k)), NumberStyles.Any, CultureInfo.InstalledUICulture)))
                .ToList();
        }

        /// <summary>
        /// The map coordinates (x, y) where the map tool last clicked, as the host writes them.
        /// </summary>
        public string[] GetClickedCoordinates()
        {
            return new[] { EvalMapBasicCommand("CommandInfo(1)"), EvalMapBasicCommand("CommandInfo(2)") };
        }

        private static bool IsMapWindow(string window)
        {
            // "0" is tested first, so WindowInfo is never evaluated when there is no front window.
            return window != "0" && int.Parse(EvalMapBasicCommand(string.Format("WindowInfo({0}, 3)", window))) == MapWindowType;
        }

        private static int LayerCount(string window)
        {
            return int.Parse(EvalMapBasicCommand(string.Format("MapperInfo({0}, 9)", window)));
        }

        private static int LayerClass(string window, int layer)
        {
            return int.Parse(EvalMapBasicCommand(string.Format("LayerInfo({0}, {1}, 24)", window, layer)));
        }
    }
}
