using System;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Calculator tool window.
    /// </summary>
    public class Calculator : RasterUserControlBase
    {
        /// <summary>
        /// The host window that owns the dialogs the calculator opens.
        /// </summary>
        public IntPtr NativeOwner { get; set; }

        /// <summary>
        /// Readies the open window for a new calculation: the previous one's view model is let go.
        /// </summary>
        public void Init()
        {
            DataContext = null;
        }
    }
}
