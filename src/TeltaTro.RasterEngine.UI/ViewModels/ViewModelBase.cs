using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Models;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The base of the add-in's view models: change notification, the task a tool window shows and the rasters open in the host.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        private const string LicensedFeature = "AdvancedRaster";
        private static readonly List<RasterItem> OpenRasterItems = new List<RasterItem>();
        private string _taskTile;
        private string _taskDescription;
        private string _taskImageName;

        /// <summary>
        /// Raised when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the view model asks for its output to be shown in a new map window.
        /// </summary>
        public event EventHandler RequestNewDocumentWindow;

        /// <summary>
        /// The rasters open in the host.
        /// </summary>
        public static List<RasterItem> RasterItems
        {
            get { return OpenRasterItems; }
        }

        /// <summary>
        /// The title of the tool's task.
        /// </summary>
        public string TaskTile
        {
            get { return _taskTile; }
            set { SetProperty(ref _taskTile, value); }
        }

        /// <summary>
        /// The description of the tool's task.
        /// </summary>
        public string TaskDescription
        {
            get { return _taskDescription; }
            set { SetProperty(ref _taskDescription, value); }
        }

        /// <summary>
        /// The image of the tool's task.
        /// </summary>
        public string TaskImageName
        {
            get { return _taskImageName; }
            set { SetProperty(ref _taskImageName, value); }
        }

        /// <summary>
        /// Whether the view model is being set up.
        /// </summary>
        public bool IsInitializing { get; set; }

        /// <summary>
        /// The file the view model asks to show in a new map window.
        /// </summary>
        public string OutputFileName { get; private set; }

        /// <summary>
        /// Hands a raster operation to the host's task manager and answers the task id.
        /// </summary>
        public Func<RasterEngine.RasterOperationTracker, int> AddTaskToTaskManager { get; set; }

        /// <summary>
        /// Whether the user's licence covers the add-in's licensed features; the host answers.
        /// </summary>
        public static bool IsFeatureLicensed()
        {
            return MiApplication.MiApp.IsFeatureLicensed(LicensedFeature);
        }

        /// <summary>
        /// Asks for a file to be shown in a new map window.
        /// </summary>
        protected void ShowInNewDocumentWindow(string fileName)
        {
            OutputFileName = fileName;
            RequestNewDocumentWindow?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets a field and raises <see cref="PropertyChanged"/> when the value changes.
        /// </summary>
        protected bool SetProperty<TValue>(ref TValue field, TValue value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<TValue>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/>.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
