namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// An m x n kernel that the user edits.
    /// </summary>
    public class GeneralUserDefinedFilter : CustomFilter
    {
        /// <summary>Starts from the identity kernel: 1 in the centre cell, 0 elsewhere.</summary>
        public override void Populatevalues()
        {
            FillValues((row, column) => row == (Rows - 1) / 2 && column == (Columns - 1) / 2 ? 1 : 0);
        }
    }
}
