namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// A table open in the host.
    /// </summary>
    public interface IMiTable
    {
        /// <summary>
        /// The raster or grid file of the table; empty for a vector table.
        /// </summary>
        string ImageFileName { get; }

        /// <summary>
        /// The .tab file.
        /// </summary>
        string TableFileName { get; }

        /// <summary>
        /// The name of the table in the session.
        /// </summary>
        string TableAlias { get; }

        /// <summary>
        /// Whether the table is a raster image.
        /// </summary>
        bool IsRasterImage { get; }

        /// <summary>
        /// Whether the host reads the table through the raster handler.
        /// </summary>
        bool IsRasterHandlerUsed { get; }

        /// <summary>
        /// Whether the table holds vector objects.
        /// </summary>
        bool IsVectorTable { get; }
    }
}
