namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// Maximum of the neighbourhood.
    /// </summary>
    public class MaximumFilter : FocalFilter
    {
    }
}
