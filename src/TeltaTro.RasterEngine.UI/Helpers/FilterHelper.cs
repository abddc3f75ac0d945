using System.Collections.Generic;
using TeltaTro.RasterEngine.UI.Models;

namespace TeltaTro.RasterEngine.UI.Helpers
{
    /// <summary>
    /// Holds the filters loaded at start-up.
    /// </summary>
    public static class FilterHelper
    {
        /// <summary>
        /// The loaded filters.
        /// </summary>
        public static List<Filter> Filters { get; set; }
    }
}
