// Stand-in for the raster engine (TeltaTro.RasterEngine.Common.Events); not the real engine. See README.md.
using System;

namespace TeltaTro.RasterEngine.Common.Events
{
    /// <summary>
    /// A message the engine asks the user interface to show.
    /// </summary>
    public class MessageUIEventArgs : EventArgs
    {
        /// <summary>
        /// The text of the message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The buttons to show.
        /// </summary>
        public MessageUIButton Buttons { get; set; }

        /// <summary>
        /// The image to show.
        /// </summary>
        public MessageBoxUIImage Image { get; set; }
    }
}
