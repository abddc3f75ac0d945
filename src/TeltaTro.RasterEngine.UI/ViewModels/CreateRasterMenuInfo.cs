using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// What the Create Raster menu asks the gridding tool to open.
    /// </summary>
    public class CreateRasterMenuInfo
    {
        /// <summary>
        /// Whether the grid is created from several input files.
        /// </summary>
        public bool IsMultiFileView { get; set; }

        /// <summary>
        /// How the grid is created.
        /// </summary>
        public GridCreationMethodTypes GridCreationMethod { get; set; }
    }
}
