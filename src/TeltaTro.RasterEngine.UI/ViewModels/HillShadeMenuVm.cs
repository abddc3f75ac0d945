using System;
using System.Windows.Input;
using TeltaTro.RasterEngine.UI.Common.Commands;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The hillshade ribbon menu: opens the hillshade tool for the active raster.
    /// </summary>
    public class HillShadeMenuVm : ViewModelBase
    {
        /// <summary>
        /// A menu that runs the given hillshade command.
        /// </summary>
        public HillShadeMenuVm(ICommand hillShadeCommand)
        {
            HillShadeCommand = new RelayCommand(_ => hillShadeCommand.Execute(ActiveFileNameExtractor?.Invoke()));
            HelpCommand = new RelayCommand(_ => HelpInvoker?.Invoke(HelpTopic.Adv_Misc_Float_Converter_Dialog_Desc));
        }

        /// <summary>
        /// Opens the hillshade tool with the active raster's file as parameter.
        /// </summary>
        public ICommand HillShadeCommand { get; }

        /// <summary>
        /// Shows the help.
        /// </summary>
        public ICommand HelpCommand { get; }

        /// <summary>
        /// Answers the active raster's file.
        /// </summary>
        public Func<string> ActiveFileNameExtractor { get; set; }

        /// <summary>
        /// Runs a MapBasic statement in the host.
        /// </summary>
        public Action<string> ExecuteMapBasicCommand { get; set; }

        /// <summary>
        /// Shows a help topic.
        /// </summary>
        public Action<HelpTopic> HelpInvoker { get; set; }
    }
}
