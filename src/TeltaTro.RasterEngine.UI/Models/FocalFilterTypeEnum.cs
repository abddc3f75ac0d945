namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// The statistic a focal filter takes over its neighbourhood.
    /// </summary>
    public enum FocalFilterTypeEnum
    {
        Minimum,
        Maximum,
        Majority,
        StandardDeviation
    }
}
