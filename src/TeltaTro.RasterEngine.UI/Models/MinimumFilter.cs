namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// Minimum of the neighbourhood.
    /// </summary>
    public class MinimumFilter : FocalFilter
    {
    }
}
