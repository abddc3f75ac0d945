namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// Kinds of the m x n filters whose kernel is computed.
    /// </summary>
    public enum CustomFilterTypeEnum
    {
        GeneralUDFmxn,
        Average,
        GaussianMxn
    }
}
