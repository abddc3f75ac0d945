/*
 * Checks how filter kernels are built, either read from `.filter` files or computed by the filter
 * classes themselves. `FilterFile` finds the shipped files in the `Filters` folder beside the test
 * assembly. The tests compare each kernel's `Values`, flattened with `Cast<double>()` in row
 * order, with an expected list. The malformed-file test rewrites a single temporary file for each
 * bad input and deletes it at the end.
 */
using System;
using System.IO;
using System.Linq;
using TeltaTro.RasterEngine.UI.Models;
using Xunit;

namespace TeltaTro.RasterEngine.UI.Addin.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// Builds the path `Filters\&lt;folder&gt;\&lt;name&gt;` under the test run's base
        /// directory, so the shipped filter files have to be copied to the output folder.
        /// </summary>
        private static string FilterFile(string folder, string name) =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Filters", folder, name);

        [Fact]
        public void ShippedFilterFiles_GiveTheirKernels()
        {
            // The second argument names the folder; the test expects it to come back as
            // `FolderType`, as the enum value with the same name.
            Filter lowPass = Filter.ParseFilterFile(FilterFile("Smoothing", "LowPass3x3.filter"), "Smoothing");
            Assert.Equal("Low pass 3x3", lowPass.Name);
            Assert.Equal(FilterFolderEnum.Smoothing, lowPass.FolderType);
            // Each weight in this 3x3 kernel is a power of two over 16 (1, 2 and 4 sixteenths), so
            // the nine weights sum exactly to 1.
            Assert.Equal(new[] { 0.0625, 0.125, 0.0625, 0.125, 0.25, 0.125, 0.0625, 0.125, 0.0625 }, lowPass.Values.Cast<double>());

            Filter sharpen = Filter.ParseFilterFile(FilterFile("Enhancement", "Sharpen3x3.filter"), "Enhancement");
            Assert.Equal(FilterFolderEnum.Enhancement, sharpen.FolderType);
            Assert.Equal(new double[] { 0, -1, 0, -1, 5, -1, 0, -1, 0 }, sharpen.Values.Cast<double>());
            // An edge-detect kernel whose weights sum to 0 gives 0 on a flat area; the test checks
            // only that sum, not the single weights.
            Assert.Equal(0, Filter.ParseFilterFile(FilterFile("Enhancement", "EdgeDetect3x3.filter"), "Enhancement").Values.Cast<double>().Sum());
        }

        [Fact]
        public void MalformedFilterFile_IsRefused()
        {
            string file = Path.GetTempFileName();
            try
            {
                // Each input breaks one rule: the first has no `Name` line, the second declares 2
                // rows but gives only one, the third gives 3 values for 2 columns, and the fourth
                // has a value that is not a number. Each of them must raise `FormatException`.
                foreach (string text in new[]
                {
                    "Rows=1\nColumns=2\n1 2",
                    "Name=a\nRows=2\nColumns=2\n1 2",
                    "Name=a\nRows=1\nColumns=2\n1 2 3",
                    "Name=a\nRows=1\nColumns=2\n1 x"
                })
                {
                    // The same temp file is overwritten on each pass, so every case is parsed from
                    // its own text alone.
                    File.WriteAllText(file, text);
                    Assert.Throws<FormatException>(() => Filter.ParseFilterFile(file, "UserDefinedFilter"));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ComputedFilters_FillTheirKernels()
        {
            var average = new AverageFilter { Rows = 3, Columns = 3 };
            average.Populatevalues();
            // A 3x3 average gives every cell 1/9. The comparison uses 12 decimal places because
            // 1/9 has no exact binary value.
            Assert.All(average.Values.Cast<double>(), value => Assert.Equal(1.0 / 9, value, 12));

            var general = new GeneralUserDefinedFilter { Rows = 3, Columns = 5 };
            general.Populatevalues();
            // Of the 15 cells in a 3x5 kernel, only flat index 7 (row 1, column 2, the centre) is
            // 1, so the kernel passes each cell through unchanged.
            Assert.Equal(new double[] { 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0 }, general.Values.Cast<double>());

            var gaussian = new CustomGaussianFilter { Rows = 3, Columns = 3, StandardDeviation = 1 };
            gaussian.Populatevalues();
            Assert.Equal(1, gaussian.Values.Cast<double>().Sum(), 12);
            // With standard deviation 1, a cell at distance 1 from the centre weighs exp(-1²/2) =
            // exp(-0.5) times the centre. The corner at `[2, 2]` is at squared distance 2, which
            // gives exp(-2/2) = exp(-1).
            Assert.Equal(Math.Exp(-0.5), gaussian.Values[0, 1] / gaussian.Values[1, 1], 12);
            Assert.Equal(Math.Exp(-1), gaussian.Values[2, 2] / gaussian.Values[1, 1], 12);

            foreach (FocalFilter focal in new FocalFilter[] { new MinimumFilter(), new MaximumFilter(), new MajorityFilter(), new StandardDeviationFilter() })
            {
                focal.Rows = 3;
                focal.Columns = 5;
                focal.Populatevalues();
                // For these focal filters the kernel only marks which cells are in the window, so
                // a 3x5 window becomes 15 ones.
                Assert.Equal(Enumerable.Repeat(1.0, 15), focal.Values.Cast<double>());
            }
        }
    }
}
