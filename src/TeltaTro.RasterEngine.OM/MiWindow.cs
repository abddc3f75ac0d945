using System.Collections.Generic;
using System.Linq;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// A window of the host: a map window, or a tool window the add-in docked.
    /// </summary>
    public class MiWindow : IMiWindow
    {
        /// <summary>
        /// Describes a tool window the add-in docked.
        /// </summary>
        public MiWindow(IWindowInfo dockedWindow, string documentName, RasterAddInWindowType addInWindowType, string name)
        {
            WindowId = dockedWindow.WindowId;
            WindowType = dockedWindow.WindowType;
            WindowDocumentName = documentName;
            AddInWindowType = addInWindowType;
            Name = name;
            AssociatedLayers = new List<MiLayer>();
        }

        /// <summary>
        /// Reads a window of the host, with its layers, from the host.
        /// </summary>
        public MiWindow(int windowId)
        {
            WindowId = windowId;
            Name = MiMapBasicUtility.EvalMapBasicCommand(string.Format("WindowInfo({0}, 1)", windowId));
            WindowType = (WindowType)int.Parse(MiMapBasicUtility.EvalMapBasicCommand(string.Format("WindowInfo({0}, 3)", windowId)));
            AddInWindowType = RasterAddInWindowType.None;
            AssociatedLayers = new List<MiLayer>();
            if (WindowType == WindowType.Map)
            {
                int layerCount = int.Parse(MiMapBasicUtility.EvalMapBasicCommand(string.Format("MapperInfo({0}, 9)", windowId)));
                for (int layer = 1; layer <= layerCount; layer++)
                {
                    AssociatedLayers.Add(new MiLayer(layer, MiMapBasicUtility.EvalMapBasicCommand(string.Format("LayerInfo({0}, {1}, 1)", windowId, layer))));
                }
            }

            WindowDocumentName = AssociatedLayers
                .Select(x => MiMapBasicUtility.EvalMapBasicCommand(string.Format("TableInfo(\"{0}\", 4)", x.LayerName)))
                .FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }

        /// <summary>
        /// The host's id of the window.
        /// </summary>
        public int WindowId { get; }

        /// <summary>
        /// The raster file shown on top in a map window, or the one a tool window was opened for.
        /// </summary>
        public string WindowDocumentName { get; }

        /// <summary>
        /// The add-in window it is, or None for a host window.
        /// </summary>
        public RasterAddInWindowType AddInWindowType { get; }

        /// <summary>
        /// The name of the window.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The kind of window.
        /// </summary>
        public WindowType WindowType { get; }

        /// <summary>
        /// The layers of a map window.
        /// </summary>
        public List<MiLayer> AssociatedLayers { get; }
    }
}
