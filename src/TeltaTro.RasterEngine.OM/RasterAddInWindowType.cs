/*
 * Lists the add-in's tools and windows; members take values 0 upward in declaration order, so
 * inserting one renumbers every member after it.
 */
namespace TeltaTro.RasterEngine.OM
{
    /// <summary>
    /// The windows and tools of the add-in.
    /// </summary>
    public enum RasterAddInWindowType
    {
        /// <summary>
        /// Value 0; a MiWindow read from the host by its id gets this kind.
        /// </summary>
        None,
        AddinCommunicationWindow,
        Align,
        Calculator,
        CellValue,
        CellValueControl,
        CellValueFullControl,
        Classify,
        Clip,
        ColorTool,
        Combine,
        Contours,
        Convert,
        Copy,
        CrossSection,
        DisplaySettingsTemplate,
        Export,
        Filter,
        GridCreation,
        HillShade,
        ImagePointInspection,
        Import,
        Info,
        LineInspection,
        /// <summary>
        /// When this is docked without a CrossSection window, selections are announced as
        /// ObjectSelection.
        /// </summary>
        LineOfSight,
        Merge,
        Polygonise,
        RasterControlPoint,
        Rasterize,
        RasterProcessor,
        RegionInspection,
        RenameRaster,
        RenderToFileWindow,
        ReprojectWindow,
        ReSampleWindow,
        SlopeAspectWindow,
        StatisticsWindow,
        TemporalRender,
        ViewShed,
        Volume,
        WarpImage
    }
}
