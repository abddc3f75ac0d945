namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// The kinds of raster the add-in lists.
    /// </summary>
    public enum RasterItemType
    {
        Raster,
        Grid,

        // The commands ask for these names; they alias the two kinds the add-in assigns: raster images (Raster)
        // and grids read by the raster engine (Grid).
        Image = Raster,
        SingleImageItem = Raster,
        MIRasterTable = Grid,
        Standard = Grid
    }
}
