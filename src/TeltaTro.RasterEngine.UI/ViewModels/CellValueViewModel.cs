using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Common.Commands;
using TeltaTro.Types;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The cell values of the open rasters at the point clicked on the map.
    /// </summary>
    public class CellValueViewModel : ViewModelBase
    {
        private double _mapCoordinateX;
        private double _mapCoordinateY;
        private bool _trackCursor;

        /// <summary>
        /// Creates the view model when no map window shows a raster.
        /// </summary>
        public CellValueViewModel()
            : this(string.Empty, new string[0])
        {
        }

        /// <summary>
        /// Creates the view model for the raster of the active map window, listing the open rasters.
        /// </summary>
        public CellValueViewModel(string windowDocumentName, string[] openedFileNames)
        {
            WindowDocumentName = windowDocumentName;
            CellValues = new ObservableCollection<KeyValuePair<string, double?>>(openedFileNames.Select(x => new KeyValuePair<string, double?>(x, null)));
            SwitchToStatusBarModeCommand = new RelayCommand(x => MiApplication.MiApp.SetCurrentCustomTool(CellValueStatusBarModeToolId));
        }

        /// <summary>
        /// The raster of the map window the view model was opened for.
        /// </summary>
        public string WindowDocumentName { get; }

        /// <summary>
        /// The tool id of the status-bar mode.
        /// </summary>
        public int CellValueStatusBarModeToolId { get; set; }

        /// <summary>
        /// The tool id of the full (window) mode.
        /// </summary>
        public int CellValueFullModeToolId { get; set; }

        /// <summary>
        /// Whether the values are being read for a map click.
        /// </summary>
        public bool IsMapClicked { get; set; }

        /// <summary>
        /// The map x coordinate of the point.
        /// </summary>
        public double MapCoordinateX
        {
            get { return _mapCoordinateX; }
            set { SetProperty(ref _mapCoordinateX, value); }
        }

        /// <summary>
        /// The map y coordinate of the point.
        /// </summary>
        public double MapCoordinateY
        {
            get { return _mapCoordinateY; }
            set { SetProperty(ref _mapCoordinateY, value); }
        }

        /// <summary>
        /// Whether the window follows the cursor.
        /// </summary>
        public bool TrackCursor
        {
            get { return _trackCursor; }
            set { SetProperty(ref _trackCursor, value); }
        }

        /// <summary>
        /// Each raster file with its value at the point (null outside it or on no data).
        /// </summary>
        public ObservableCollection<KeyValuePair<string, double?>> CellValues { get; }

        /// <summary>
        /// Arms the status-bar mode tool.
        /// </summary>
        public ICommand SwitchToStatusBarModeCommand { get; }

        /// <summary>
        /// Reads the values at the point from the host's open rasters, or only the window's raster.
        /// </summary>
        public void GetCellValues(bool documentOnly)
        {
            IEnumerable<string> files = documentOnly
                ? new[] { WindowDocumentName }
                : MiUtility.Instance.TableList.Where(x => !x.IsVectorTable).Select(x => x.ImageFileName);
            CellValues.Clear();
            foreach (string file in files)
            {
                CellValues.Add(new KeyValuePair<string, double?>(file, Raster.IsSupported(file) ? Raster.Open(file).GetCellValue(MapCoordinateX, MapCoordinateY) : null));
            }
        }

        /// <summary>
        /// Reads the values (see <see cref="GetCellValues"/>) and writes them to the status bar.
        /// </summary>
        public void GetCellValueInfoRandom(bool documentOnly)
        {
            GetCellValues(documentOnly);
            ITeltaTroControl label = MiApplication.MiApp.StatusBar.Controls["CellValueStatus"];
            if (label != null)
            {
                label.Caption = string.Join("; ", CellValues.Where(x => x.Value.HasValue)
                    .Select(x => Path.GetFileName(x.Key) + ": " + x.Value.Value.ToString(CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Forgets the values read.
        /// </summary>
        public void ResetData()
        {
            CellValues.Clear();
        }

        /// <summary>
        /// Forgets what a closed window showed: the values and the cursor tracking.
        /// </summary>
        public void ResetDataOnWindowClose()
        {
            ResetData();
            TrackCursor = false;
        }
    }
}
