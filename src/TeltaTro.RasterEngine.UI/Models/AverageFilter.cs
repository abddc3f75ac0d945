namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// Mean of the m x n neighbourhood.
    /// </summary>
    public class AverageFilter : CustomFilter
    {
        /// <summary>Sets every kernel value to 1 / (Rows x Columns).</summary>
        public override void Populatevalues()
        {
            FillValues((row, column) => 1.0 / (Rows * Columns));
        }
    }
}
