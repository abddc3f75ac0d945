using System;

namespace TeltaTro.RasterEngine.UI.ViewModels.Processing
{
    /// <summary>
    /// The input rasters of a tool that takes several of them.
    /// </summary>
    public class GridFileNamesVm
    {
        /// <summary>
        /// The host window that owns the dialogs opened to pick the rasters.
        /// </summary>
        public IntPtr NativeOwner { get; set; }
    }
}
