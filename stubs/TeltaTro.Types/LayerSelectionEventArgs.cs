// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System;
using System.Collections.Generic;

namespace TeltaTro.Types
{
    /// <summary>
    /// The layers selected in the layer list changed.
    /// </summary>
    public class LayerSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Describes the selection.
        /// </summary>
        public LayerSelectionEventArgs(IEnumerable<KeyValuePair<int, int>> items)
        {
            Items = items;
        }

        /// <summary>
        /// Window id and layer number of each selected layer; layer -1 for a window with none.
        /// </summary>
        public IEnumerable<KeyValuePair<int, int>> Items { get; }
    }
}
