/*
 * Holds the fixed strings the add-in's tool windows use: one name each window is docked under and
 * one icon file for it. Each name is AdvancedRaster, then the tool, then Window; each icon is a
 * bare file name under Images. All values are const, so assemblies that use them embed the text
 * when compiled and must be rebuilt after a change.
 */
namespace TeltaTro.RasterEngine.UI.Addin
{
    /// <summary>
    /// The names the add-in's tool windows are docked under, and their icons (files in the Images folder).
    /// </summary>
    public static class RasterAddInConstants
    {
        /// <summary>
        /// The window names begin here; RasterAddInWindowType names the same tools, but nothing
        /// ties these strings to it, so a new tool needs its enum member and its name added by
        /// hand.
        /// </summary>
        public const string RASTERADDIN_WINDOWNAME_ALIGN = "AdvancedRasterAlignWindow";
        public const string RASTERADDIN_WINDOWNAME_CALCULATOR = "AdvancedRasterCalculatorWindow";
        public const string RASTERADDIN_WINDOWNAME_CELLVALUE = "AdvancedRasterCellValueWindow";
        public const string RASTERADDIN_WINDOWNAME_CLASSIFY = "AdvancedRasterClassifyWindow";
        public const string RASTERADDIN_WINDOWNAME_CLIP = "AdvancedRasterClipWindow";
        public const string RASTERADDIN_WINDOWNAME_COLOR = "AdvancedRasterColorWindow";
        public const string RASTERADDIN_WINDOWNAME_COMBINE = "AdvancedRasterCombineWindow";
        public const string RASTERADDIN_WINDOWNAME_CONTOURS = "AdvancedRasterContoursWindow";
        public const string RASTERADDIN_WINDOWNAME_CONVERT = "AdvancedRasterConvertWindow";
        /// <summary>
        /// The cross-section window's name; the selection announcement checks the enum kind
        /// CrossSection, never this string.
        /// </summary>
        public const string RASTERADDIN_WINDOWNAME_CROSSSECTION = "AdvancedRasterCrossSectionWindow";
        public const string RASTERADDIN_WINDOWNAME_EXPORT = "AdvancedRasterExportWindow";
        public const string RASTERADDIN_WINDOWNAME_FILTER = "AdvancedRasterFilterWindow";
        /// <summary>
        /// The value says Gridding, as does the icon constant, while the icon file is
        /// CreateRasterMenu_16x16.png.
        /// </summary>
        public const string RASTERADDIN_WINDOWNAME_GRIDDING = "AdvancedRasterGriddingWindow";
        public const string RASTERADDIN_WINDOWNAME_HILLSHADE = "AdvancedRasterHillShadeWindow";
        public const string RASTERADDIN_WINDOWNAME_IMPORT = "AdvancedRasterImportWindow";
        public const string RASTERADDIN_WINDOWNAME_INFO = "AdvancedRasterInfoWindow";
        public const string RASTERADDIN_WINDOWNAME_LINEINSPECTION = "AdvancedRasterLineInspectionWindow";
        public const string RASTERADDIN_WINDOWNAME_LINEOFSIGHT = "AdvancedRasterLineOfSightWindow";
        public const string RASTERADDIN_WINDOWNAME_MERGE = "AdvancedRasterMergeWindow";
        public const string RASTERADDIN_WINDOWNAME_POINTINSPECTION = "AdvancedRasterPointInspectionWindow";
        /// <summary>
        /// Polygonise keeps this spelling in the constant, the value and the icon file alike, so a
        /// search for Polygonize misses it.
        /// </summary>
        public const string RASTERADDIN_WINDOWNAME_POLYGONISE = "AdvancedRasterPolygoniseWindow";
        public const string RASTERADDIN_WINDOWNAME_RASTERIZE = "AdvancedRasterRasterizeWindow";
        public const string RASTERADDIN_WINDOWNAME_RASTERPROCESSOR = "AdvancedRasterRasterProcessorWindow";
        public const string RASTERADDIN_WINDOWNAME_REGIONINSPECTION = "AdvancedRasterRegionInspectionWindow";
        public const string RASTERADDIN_WINDOWNAME_RENDERTOFILE = "AdvancedRasterRenderToFileWindow";
        public const string RASTERADDIN_WINDOWNAME_REPROJECT = "AdvancedRasterReprojectWindow";
        public const string RASTERADDIN_WINDOWNAME_RESAMPLE = "AdvancedRasterResampleWindow";
        public const string RASTERADDIN_WINDOWNAME_SLOPEASPECT = "AdvancedRasterSlopeAspectWindow";
        public const string RASTERADDIN_WINDOWNAME_STATISTICS = "AdvancedRasterStatisticsWindow";
        /// <summary>
        /// The constant reads TEMPLATE_RENDER but the value reads RenderingTemplate, the only name
        /// whose word order differs from its constant.
        /// </summary>
        public const string RASTERADDIN_WINDOWNAME_TEMPLATE_RENDER = "AdvancedRasterRenderingTemplateWindow";
        public const string RASTERADDIN_WINDOWNAME_TEMPORALRENDER = "AdvancedRasterTemporalRenderWindow";
        public const string RASTERADDIN_WINDOWNAME_VIEWSHED = "AdvancedRasterViewShedWindow";
        public const string RASTERADDIN_WINDOWNAME_VOLUME = "AdvancedRasterVolumeWindow";
        public const string RASTERADDIN_WINDOWNAME_WARPIMAGE = "AdvancedRasterWarpImageWindow";

        /// <summary>
        /// The icon files begin here, each a 16 by 16 image; a value must equal its file's name
        /// exactly, letter case included, since the names mix forms such as cellValue_16x16.png and
        /// SlopeAndAspect_16x16.png.
        /// </summary>
        public const string RASTERADDIN_WINDOWICON_ALIGN = "align_16x16.png";
        public const string RASTERADDIN_WINDOWICON_CALCULATOR = "calculator_16x16.png";
        public const string RASTERADDIN_WINDOWICON_CELLVALUE = "cellValue_16x16.png";
        public const string RASTERADDIN_WINDOWICON_CLASSIFY = "classifyReclassify_16x16.png";
        public const string RASTERADDIN_WINDOWICON_CLIP = "clip_16x16.png";
        public const string RASTERADDIN_WINDOWICON_COLOR = "colorTool_16x16.png";
        public const string RASTERADDIN_WINDOWICON_COMBINE = "combine_16x16.png";
        public const string RASTERADDIN_WINDOWICON_CONTOURS = "regionContours_16x16.png";
        public const string RASTERADDIN_WINDOWICON_CONVERT = "convert_16x16.png";
        public const string RASTERADDIN_WINDOWICON_CROSSSECTION = "crossSectionTool_16x16.png";
        public const string RASTERADDIN_WINDOWICON_EXPORT = "exportToASCII_16x16.png";
        /// <summary>
        /// This constant ends in FILTERS, while the window name constant ends in FILTER.
        /// </summary>
        public const string RASTERADDIN_WINDOWICON_FILTERS = "filterTool_16x16.png";
        public const string RASTERADDIN_WINDOWICON_GRIDDING = "CreateRasterMenu_16x16.png";
        public const string RASTERADDIN_WINDOWICON_IMPORT = "importASCII_16x16.png";
        public const string RASTERADDIN_WINDOWICON_INFO = "rasterInfo_16x16.png";
        /// <summary>
        /// Line inspection shows LineStatistics_16x16.png, a file named apart from the tool.
        /// </summary>
        public const string RASTERADDIN_WINDOWICON_LINEINSPECTION = "LineStatistics_16x16.png";
        public const string RASTERADDIN_WINDOWICON_LINEOFSIGHT = "lineOfSightTool_16x16.png";
        public const string RASTERADDIN_WINDOWICON_MERGE = "merge_16x16.png";
        public const string RASTERADDIN_WINDOWICON_POINTINSPECTION = "pointInspection_16x16.png";
        public const string RASTERADDIN_WINDOWICON_POLYGONISE = "polygonise_16x16.png";
        public const string RASTERADDIN_WINDOWICON_RASTERIZE = "rasterize_16x16.png";
        public const string RASTERADDIN_WINDOWICON_RASTERPROCESSOR = "rasterprocessor_16x16.png";
        public const string RASTERADDIN_WINDOWICON_REGIONINSPECTION = "regionInspection_16x16.png";
        /// <summary>
        /// Render to file reuses exportToASCII_16x16.png, the export icon, so replacing that one
        /// file changes both windows' icons.
        /// </summary>
        public const string RASTERADDIN_WINDOWICON_RENDERTOFILE = "exportToASCII_16x16.png";
        public const string RASTERADDIN_WINDOWICON_REPROJECT = "reproject_16x16.png";
        public const string RASTERADDIN_WINDOWICON_RESAMPLE = "resample_16x16.png";
        public const string RASTERADDIN_WINDOWICON_SLOPEASPECT = "SlopeAndAspect_16x16.png";
        public const string RASTERADDIN_WINDOWICON_STATISTICS = "statistics_16x16.png";
        public const string RASTERADDIN_WINDOWICON_TEMPORALRENDER = "temporalRender_16x16.png";
        public const string RASTERADDIN_WINDOWICON_VIEWSHED = "viewshed_16x16.png";
        public const string RASTERADDIN_WINDOWICON_VOLUME = "volume_16x16.png";
        /// <summary>
        /// Both blocks run in alphabetical order of constant name, so a new tool's name and icon go
        /// at the matching place in each.
        /// </summary>
        public const string RASTERADDIN_WINDOWICON_WARPIMAGE = "warpimage_16x16.png";
    }
}
