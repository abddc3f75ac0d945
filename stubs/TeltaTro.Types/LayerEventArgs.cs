// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System;

namespace TeltaTro.Types
{
    /// <summary>
    /// A layer of a map window was added, removed or unloaded.
    /// </summary>
    public class LayerEventArgs : EventArgs
    {
        /// <summary>
        /// Describes the happening.
        /// </summary>
        public LayerEventArgs(LayerEventTypes eventType, IWindowInfo windowInfo, int layerNumber)
        {
            EventType = eventType;
            WindowInfo = windowInfo;
            LayerNumber = layerNumber;
        }

        /// <summary>
        /// What happened.
        /// </summary>
        public LayerEventTypes EventType { get; }

        /// <summary>
        /// The map window.
        /// </summary>
        public IWindowInfo WindowInfo { get; }

        /// <summary>
        /// The number of the layer in the window.
        /// </summary>
        public int LayerNumber { get; }
    }
}
