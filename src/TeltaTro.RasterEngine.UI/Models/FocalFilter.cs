namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// A filter that takes a statistic (FocalFilterType) over an m x n neighbourhood.
    /// </summary>
    public abstract class FocalFilter : Filter
    {
        /// <summary>The statistic taken over the neighbourhood.</summary>
        public FocalFilterTypeEnum FocalFilterType { get; set; }

        /// <summary>Sets the kernel to the neighbourhood mask: all cells 1.</summary>
        public void Populatevalues()
        {
            FillValues((row, column) => 1);
        }
    }
}
