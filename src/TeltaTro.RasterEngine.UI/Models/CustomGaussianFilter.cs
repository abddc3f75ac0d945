using System;
using System.Linq;

namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// Gaussian smoothing over an m x n neighbourhood.
    /// </summary>
    public class CustomGaussianFilter : CustomFilter
    {
        /// <summary>Standard deviation of the Gaussian, in cells.</summary>
        public double StandardDeviation { get; set; }

        /// <summary>Sets the Gaussian weights of the cell distances from the centre, summing to 1.</summary>
        public override void Populatevalues()
        {
            double rowCentre = (Rows - 1) / 2.0;
            double columnCentre = (Columns - 1) / 2.0;
            double twoVariance = 2 * StandardDeviation * StandardDeviation;
            FillValues((row, column) => Math.Exp(-(Math.Pow(row - rowCentre, 2) + Math.Pow(column - columnCentre, 2)) / twoVariance));
            double[,] weights = Values;
            double sum = weights.Cast<double>().Sum();
            FillValues((row, column) => weights[row, column] / sum);
        }
    }
}
