using System.Collections.ObjectModel;
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The gridding tool: the vector table a raster is created from, chosen among the open tables.
    /// </summary>
    public class GridCreationViewModel : ViewModelBase
    {
        private string _inputFileName;

        /// <summary>
        /// A tool offering the given tables, for single- or multi-file gridding.
        /// </summary>
        public GridCreationViewModel(ObservableCollection<string> gridNames, GridCreationMethodTypes creationType, bool isMultiFileView)
        {
            OpenedFileNames = gridNames;
            GridCreationMethod = creationType;
            IsMultiFileView = isMultiFileView;
        }

        /// <summary>
        /// How the grid is created.
        /// </summary>
        public GridCreationMethodTypes GridCreationMethod { get; }

        /// <summary>
        /// Whether the grid is created from several input files.
        /// </summary>
        public bool IsMultiFileView { get; }

        /// <summary>
        /// The tables that can be gridded.
        /// </summary>
        public ObservableCollection<string> OpenedFileNames { get; set; }

        /// <summary>
        /// The chosen input table.
        /// </summary>
        public string InputFileName
        {
            get { return _inputFileName; }
            set { SetProperty(ref _inputFileName, value); }
        }

        /// <summary>
        /// The add-in that opened the tool.
        /// </summary>
        public object AddIn { get; set; }

        /// <summary>
        /// The multi-file input.
        /// </summary>
        public MultiInputFileUploadVm MultiInputFileUpload { get; } = new MultiInputFileUploadVm();

        /// <summary>
        /// Chooses the input table.
        /// </summary>
        public void SelectInputGridItem(string fileName)
        {
            InputFileName = fileName;
        }

        /// <summary>
        /// Offers a further table (e.g. the saved map selection) and chooses it.
        /// </summary>
        public void SetOpenFileName(string fileName)
        {
            if (!OpenedFileNames.Contains(fileName))
            {
                OpenedFileNames.Add(fileName);
            }

            SelectInputGridItem(fileName);
        }
    }
}
