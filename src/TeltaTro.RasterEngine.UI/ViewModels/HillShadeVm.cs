using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The hillshade tool: the raster to shade, chosen among the open rasters.
    /// </summary>
    public class HillShadeVm : ViewModelBase
    {
        /// <summary>
        /// A tool without rasters read through the raster handler.
        /// </summary>
        public HillShadeVm()
            : this(new List<string>())
        {
        }

        /// <summary>
        /// A tool that knows the front map's rasters read through the raster handler.
        /// </summary>
        public HillShadeVm(List<string> linkedFiles)
        {
            LinkedFiles = linkedFiles;
        }

        /// <summary>
        /// The front map's rasters read through the raster handler.
        /// </summary>
        public List<string> LinkedFiles { get; }

        /// <summary>
        /// The input raster box.
        /// </summary>
        public RecentInputFileUploadVm RecentInputFileUpload { get; } = new RecentInputFileUploadVm();

        /// <summary>
        /// The open rasters.
        /// </summary>
        public ObservableCollection<string> OpenedFileNames { get; set; }

        /// <summary>
        /// Chooses the raster to shade.
        /// </summary>
        public void SelectInputGridItem(string fileName)
        {
            RecentInputFileUpload.EditableText = fileName;
        }
    }
}
