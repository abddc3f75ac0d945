namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// An m x n filter whose kernel is computed from its size and settings.
    /// </summary>
    public abstract class CustomFilter : Filter
    {
        /// <summary>Kind of the filter.</summary>
        public CustomFilterTypeEnum CustomFilterType { get; set; }

        /// <summary>Computes the kernel values.</summary>
        public abstract void Populatevalues();
    }
}
