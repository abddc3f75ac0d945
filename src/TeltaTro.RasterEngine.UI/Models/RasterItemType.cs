namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// The kinds of raster the add-in lists.
    /// </summary>
    public enum RasterItemType
    {
        Raster,
        Grid,
        Image,
        SingleImageItem,
        MIRasterTable,
        Standard
    }
}
