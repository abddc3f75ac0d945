namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// Where a filter comes from: a filter folder or the filters built in code.
    /// </summary>
    public enum FilterFolderEnum
    {
        Smoothing,
        Enhancement,
        UserDefinedFilter,
        Customized,
        FocalFilters
    }
}
