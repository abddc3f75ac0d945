using System.Collections.Generic;
using TeltaTro.RasterEngine.UI.Helpers;
using TeltaTro.RasterEngine.UI.Models;

namespace TeltaTro.RasterEngine.UI.ViewModels.Analysis
{
    /// <summary>
    /// The view model of the Filter tool window.
    /// </summary>
    public class FilterViewModel : ViewModelBase
    {
        /// <summary>
        /// The filters loaded at start-up; empty while they are still loading.
        /// </summary>
        public List<Filter> Filters
        {
            get { return FilterHelper.Filters ?? new List<Filter>(); }
        }
    }
}
