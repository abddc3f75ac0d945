using System;
using System.Collections.Generic;
using System.Windows;

namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// The map objects selected in the host changed.
    /// </summary>
    public class MiObjSelChangeEventArgs : EventArgs
    {
        /// <summary>
        /// What the change was.
        /// </summary>
        public TableActionType SelectionType { get; set; }

        /// <summary>
        /// Describes the selected object.
        /// </summary>
        public string SelectedObjInfo { get; set; }

        /// <summary>
        /// The vertices of the selected object.
        /// </summary>
        public List<Point> Points { get; set; }

        /// <summary>
        /// The raster tables shown in the map.
        /// </summary>
        public List<string> VisibleRasterLayers { get; set; }

        /// <summary>
        /// The index of the selected object.
        /// </summary>
        public int SelectedObjIndex { get; set; }

        /// <summary>
        /// The kind of the selected object.
        /// </summary>
        public MapBasicEnums.OBJ_INFO_TYPE ObjectType { get; set; }

        /// <summary>
        /// Whether the selection cannot be profiled.
        /// </summary>
        public bool IsObjSelectionInvalid { get; set; }
    }
}
