using System.Windows.Input;
using TeltaTro.RasterEngine.Common;
using TeltaTro.RasterEngine.UI.Common.Commands;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The Create Raster ribbon menu: opens the gridding tool for one or for several input files.
    /// </summary>
    public class CreateRasterMenuViewModel : ViewModelBase
    {
        /// <summary>
        /// A single-file menu.
        /// </summary>
        public CreateRasterMenuViewModel(ICommand griddingCommand)
            : this(griddingCommand, false)
        {
        }

        /// <summary>
        /// A single- or multi-file menu.
        /// </summary>
        public CreateRasterMenuViewModel(ICommand griddingCommand, bool isMultiFile)
        {
            var info = new CreateRasterMenuInfo
            {
                IsMultiFileView = isMultiFile,
                GridCreationMethod = isMultiFile ? GridCreationMethodTypes.MultiFile : GridCreationMethodTypes.SingleFile
            };
            CreateRasterCommand = new RelayCommand(_ => griddingCommand.Execute(info));
        }

        /// <summary>
        /// Opens the gridding tool.
        /// </summary>
        public ICommand CreateRasterCommand { get; }
    }
}
