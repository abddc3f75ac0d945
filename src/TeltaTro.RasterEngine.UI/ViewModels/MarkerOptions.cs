using System.Drawing;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// How the marker of the profile position is shown on the map.
    /// </summary>
    public class MarkerOptions
    {
        /// <summary>
        /// Whether the marker is shown.
        /// </summary>
        public bool IsShown { get; set; } = true;

        /// <summary>
        /// The colour of the marker.
        /// </summary>
        public Color FillColor { get; set; } = Color.Red;

        /// <summary>
        /// The character of the marker symbol.
        /// </summary>
        public char SelectedSymbolCharCode { get; set; } = (char)34;

        /// <summary>
        /// The size of the marker in points.
        /// </summary>
        public int Size { get; set; } = 12;
    }
}
