namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// A window of the host or of the add-in.
    /// </summary>
    public interface IMiWindow
    {
        /// <summary>
        /// The host's id of the window.
        /// </summary>
        int WindowId { get; }

        /// <summary>
        /// The raster file the window shows or was opened for.
        /// </summary>
        string WindowDocumentName { get; }

        /// <summary>
        /// The add-in window it is, or None for a host window.
        /// </summary>
        RasterAddInWindowType AddInWindowType { get; }
    }
}
