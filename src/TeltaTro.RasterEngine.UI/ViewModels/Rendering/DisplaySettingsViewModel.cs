using System;
using System.Windows.Input;
using TeltaTro.RasterEngine.UI.Common.Commands;

namespace TeltaTro.RasterEngine.UI.ViewModels.Rendering
{
    /// <summary>
    /// The display-template ribbon menu and tool window of the active raster.
    /// </summary>
    public class DisplaySettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// A menu whose load action runs the given command with this view model.
        /// </summary>
        public DisplaySettingsViewModel(ICommand loadTemplateCommand)
        {
            LoadTemplateCommand = new RelayCommand(_ => loadTemplateCommand.Execute(this));
        }

        /// <summary>
        /// Opens the display-template tool window.
        /// </summary>
        public ICommand LoadTemplateCommand { get; }

        /// <summary>
        /// The active raster's file.
        /// </summary>
        public string ActiveFileName
        {
            get { return ActiveFileNameExtractor?.Invoke(); }
        }

        /// <summary>
        /// Answers the active raster's file.
        /// </summary>
        public Func<string> ActiveFileNameExtractor { get; set; }

        /// <summary>
        /// Runs a MapBasic statement in the host.
        /// </summary>
        public Action<string> ExecuteMapBasicCommand { get; set; }
    }
}
