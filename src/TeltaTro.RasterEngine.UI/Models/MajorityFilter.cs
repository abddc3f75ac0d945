namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// Most frequent value of the neighbourhood.
    /// </summary>
    public class MajorityFilter : FocalFilter
    {
    }
}
