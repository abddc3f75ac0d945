using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TeltaTro.RasterEngine.UI.Models
{
    /// <summary>
    /// A raster filter: a kernel of Rows x Columns values.
    /// </summary>
    public class Filter
    {
        /// <summary>Name shown to the user.</summary>
        public string Name { get; set; }

        /// <summary>Description shown to the user.</summary>
        public string Description { get; set; }

        /// <summary>Folder or group the filter belongs to.</summary>
        public FilterFolderEnum FolderType { get; set; }

        /// <summary>Number of kernel rows.</summary>
        public int Rows { get; set; }

        /// <summary>Number of kernel columns.</summary>
        public int Columns { get; set; }

        /// <summary>The kernel values, [row, column].</summary>
        public double[,] Values { get; set; }

        /// <summary>
        /// Reads a filter file: lines "Name=", optional "Description=", "Rows=", "Columns=", then
        /// Rows lines of Columns numbers (invariant culture, blank or tab separated); lines starting
        /// with '#' are comments. Throws a FormatException for a malformed file.
        /// </summary>
        public static Filter ParseFilterFile(string fileName, string folderName)
        {
            var header = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var rows = new List<double[]>();
            foreach (string line in File.ReadAllLines(fileName).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    header[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
                else
                {
                    rows.Add(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(value => double.Parse(value, CultureInfo.InvariantCulture)).ToArray());
                }
            }

            string Get(string key) => header.TryGetValue(key, out string value) ? value : throw new FormatException($"{fileName}: {key} is missing.");

            var filter = new Filter
            {
                Name = Get("Name"),
                Rows = int.Parse(Get("Rows"), CultureInfo.InvariantCulture),
                Columns = int.Parse(Get("Columns"), CultureInfo.InvariantCulture),
                FolderType = (FilterFolderEnum)Enum.Parse(typeof(FilterFolderEnum), folderName)
            };
            filter.Description = header.TryGetValue("Description", out string description) ? description : filter.Name;
            if (filter.Rows < 1 || rows.Count != filter.Rows || rows.Any(row => row.Length != filter.Columns))
            {
                throw new FormatException($"{fileName}: the kernel is not {filter.Rows} x {filter.Columns} values.");
            }
            filter.FillValues((row, column) => rows[row][column]);
            return filter;
        }

        /// <summary>
        /// Sets Values to a new Rows x Columns kernel with the given value of each cell.
        /// </summary>
        protected void FillValues(Func<int, int, double> value)
        {
            Values = new double[Rows, Columns];
            for (int row = 0; row < Rows; row++)
            {
                for (int column = 0; column < Columns; column++)
                {
                    Values[row, column] = value(row, column);
                }
            }
        }
    }
}
