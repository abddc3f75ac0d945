using System;
using System.Windows;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The cross-section window: profiles of the raster layers along lines.
    /// </summary>
    public class CrossSectionViewModel : ProfilingBaseVM
    {
        /// <summary>
        /// Creates the view model (see <see cref="ProfilingBaseVM"/>).
        /// </summary>
        public CrossSectionViewModel(Action<ProfilingBaseVM, Point?> showMarkerOnMap, Action<ProfilingBaseVM> changeMarkerStyle, Action callSelChangeHandler, bool lineOfSightApplicable)
            : base(showMarkerOnMap, changeMarkerStyle, callSelChangeHandler, lineOfSightApplicable)
        {
        }
    }
}
