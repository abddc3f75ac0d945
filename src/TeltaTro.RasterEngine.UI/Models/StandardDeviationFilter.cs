namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// Standard deviation of the neighbourhood.
    /// </summary>
    public class StandardDeviationFilter : FocalFilter
    {
    }
}
