using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using TeltaTro.RasterEngine.UI.Common.Commands;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The Copy, Rename and Delete dialogs: an operation on raster files (each with its companion files of the
    /// same base name) run as a task of the host's task manager.
    /// </summary>
    public abstract class CommonDialogViewModel : ViewModelBase
    {
        private readonly string _operationName;
        private RasterFileDetail _activeRasterItem;

        /// <summary>
        /// Lists the open rasters.
        /// </summary>
        protected CommonDialogViewModel(string operationName)
        {
            _operationName = operationName;
            // The list is copied from the open rasters once, here; rasters opened after the dialog
            // is created are not in it.
            FileDetails = new ObservableCollection<RasterFileDetail>(RasterItems.Select(x => new RasterFileDetail(x)));
            ExecuteCommand = new RelayCommand(Execute);
        }

        /// <summary>
        /// The open rasters.
        /// </summary>
        public ObservableCollection<RasterFileDetail> FileDetails { get; }

        /// <summary>
        /// The raster selected first (that of the active window).
        /// </summary>
        public RasterFileDetail ActiveRasterItem
        {
            get { return _activeRasterItem; }
            set { SetProperty(ref _activeRasterItem, value); }
        }

        /// <summary>
        /// Runs the operation on a <see cref="RasterFileDetail"/> or a list of them (none: the active raster).
        /// </summary>
        public ICommand ExecuteCommand { get; }

        /// <summary>
        /// Whether the result is opened in a new map window.
        /// </summary>
        public bool DoDisplay { get; set; }

        /// <summary>
        /// The operation on one raster; answers the resulting raster file, or null.
        /// </summary>
        protected abstract string Operate(RasterFileDetail detail);

        /// <summary>
        /// Copies (or moves) the raster file and its companions to the target name in the raster's folder (or the
        /// target's own folder); answers the new raster file.
        /// </summary>
        protected static string Transfer(string rasterFile, string targetName, Action<string, string> transfer)
        {
            string folder = Path.GetDirectoryName(rasterFile);
            string sourceBase = Path.Combine(folder, Path.GetFileNameWithoutExtension(rasterFile));
            // Path.Combine gives back a rooted target name unchanged, so a full path sends the
            // files to the target's own folder.
            string targetBase = Path.Combine(folder, targetName);
            // A target that already ends in the raster's extension (compared ignoring case) loses
            // it, so adding the extension back does not double it: "a.tif" with target "b.tif"
            // gives base "b" and so "b.tif", not "b.tif.tif".
            if (string.Equals(Path.GetExtension(targetBase), Path.GetExtension(rasterFile), StringComparison.OrdinalIgnoreCase))
            {
                targetBase = Path.ChangeExtension(targetBase, null);
            }

            foreach (string file in CompanionFiles(rasterFile))
            {
                // Every companion name starts with the source base, so the rest of the name is its
                // extension(s): "a.tif.aux" with target base "b" becomes "b.tif.aux".
                transfer(file, targetBase + file.Substring(sourceBase.Length));
            }

            return targetBase + Path.GetExtension(rasterFile);
        }

        /// <summary>
        /// The raster file and the files beside it with the same base name and one extension, or with the raster's
        /// own file name and one more extension.
        /// </summary>
        protected static string[] CompanionFiles(string rasterFile)
        {
            string[] ownNames = { Path.GetFileNameWithoutExtension(rasterFile), Path.GetFileName(rasterFile) };
            // "a.*" also finds names like "a.b.c"; the filter keeps only "a.x" and "a.tif.x" for
            // "a.tif", the raster itself included.
            return Directory.GetFiles(Path.GetDirectoryName(rasterFile), ownNames[0] + ".*")
                .Where(x => ownNames.Contains(Path.GetFileNameWithoutExtension(x), StringComparer.OrdinalIgnoreCase))
                .ToArray();
        }

        private void Execute(object parameter)
        {
            // A list keeps only its RasterFileDetail items, and an empty list runs nothing rather
            // than falling back to the active raster; a single item or null uses ActiveRasterItem,
            // and gives no work if that is null too.
            List<RasterFileDetail> details = parameter is IEnumerable list
                ? list.OfType<RasterFileDetail>().ToList()
                : new[] { parameter as RasterFileDetail ?? ActiveRasterItem }.Where(x => x != null).ToList();
            // Read once, when the command runs, so changing the option later does not affect a
            // task already queued.
            bool display = DoDisplay;
            AddTaskToTaskManager(new RasterOperationTracker(_operationName, tracker =>
            {
                foreach (RasterFileDetail detail in details)
                {
                    string output = Operate(detail);
                    if (display && output != null)
                    {
                        ShowInNewDocumentWindow(output);
                    }
                }
            }));
        }
    }
}
