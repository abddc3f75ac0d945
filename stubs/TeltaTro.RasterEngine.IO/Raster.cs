// Stand-in for the raster engine (TeltaTro.RasterEngine.IO): reads ESRI ASCII grids; not the real engine. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using TeltaTro.RasterEngine.Common;

namespace TeltaTro.RasterEngine.IO
{
    /// <summary>
    /// A raster read from an ESRI ASCII grid file (.asc): header lines, then the rows of cells, northernmost first.
    /// </summary>
    public class Raster
    {
        private static readonly string[] HeaderKeys =
            { "ncols", "nrows", "xllcorner", "xllcenter", "yllcorner", "yllcenter", "cellsize", "nodata_value" };

        private double[] _cells;

        private Raster()
        {
        }

        /// <summary>
        /// The file the raster was read from.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// The number of columns.
        /// </summary>
        public int Columns { get; private set; }

        /// <summary>
        /// The number of rows.
        /// </summary>
        public int Rows { get; private set; }

        /// <summary>
        /// The width and height of a cell in map units.
        /// </summary>
        public double CellSize { get; private set; }

        /// <summary>
        /// The x of the grid's lower-left corner.
        /// </summary>
        public double XMin { get; private set; }

        /// <summary>
        /// The y of the grid's lower-left corner.
        /// </summary>
        public double YMin { get; private set; }

        /// <summary>
        /// The x of the grid's right edge.
        /// </summary>
        public double XMax => XMin + Columns * CellSize;

        /// <summary>
        /// The y of the grid's top edge.
        /// </summary>
        public double YMax => YMin + Rows * CellSize;

        /// <summary>
        /// The value that marks a cell without data, if any.
        /// </summary>
        public double? NoDataValue { get; private set; }

        /// <summary>
        /// The smallest valid cell value, or null when no cell is valid.
        /// </summary>
        public double? Minimum { get; private set; }

        /// <summary>
        /// The largest valid cell value, or null when no cell is valid.
        /// </summary>
        public double? Maximum { get; private set; }

        /// <summary>
        /// The fields of the raster: an ASCII grid has one continuous field with one band.
        /// </summary>
        public IList<RasterField> Fields { get; } = new List<RasterField>
        {
            new RasterField("Field 1", RasterFieldType.Continuous,
                new List<RasterBand> { new RasterBand("Band 1", RasterBandType.Continuous) })
        };

        /// <summary>
        /// Reads a raster; throws InvalidDataException when the header or the cells are malformed.
        /// </summary>
        public static Raster Open(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            var raster = new Raster { FileName = fileName };
            int dataStart = raster.ReadHeader(lines);
            string[] tokens = lines.Skip(dataStart)
                .SelectMany(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            if (tokens.Length != raster.Columns * raster.Rows)
            {
                throw new InvalidDataException(string.Format(CultureInfo.InvariantCulture,
                    "{0}: {1} cell values found, {2} x {3} expected.", fileName, tokens.Length, raster.Rows, raster.Columns));
            }
            raster._cells = tokens.Select(t => ParseNumber(t, "cell value", fileName)).ToArray();
            double[] valid = raster._cells.Where(v => v != raster.NoDataValue).ToArray();
            if (valid.Length > 0)
            {
                raster.Minimum = valid.Min();
                raster.Maximum = valid.Max();
            }
            return raster;
        }

        /// <summary>
        /// True for an existing file whose header reads as an ASCII grid.
        /// </summary>
        public static bool IsSupported(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            try
            {
                new Raster { FileName = fileName }.ReadHeader(File.ReadLines(fileName).Take(HeaderKeys.Length).ToArray());
                return true;
            }
            catch (InvalidDataException)
            {
                return false;
            }
        }

        /// <summary>
        /// The value of the cell that holds the map coordinate; null outside the grid or on NODATA.
        /// </summary>
        public double? GetCellValue(double x, double y)
        {
            if (x < XMin || x > XMax || y < YMin || y > YMax)
            {
                return null;
            }
            int column = Math.Min((int)Math.Floor((x - XMin) / CellSize), Columns - 1);
            int row = Math.Min((int)Math.Floor((YMax - y) / CellSize), Rows - 1);
            double value = _cells[row * Columns + column];
            return value == NoDataValue ? (double?)null : value;
        }

        /// <summary>
        /// Samples the raster along a polyline: every half cell size from each vertex, and at each vertex.
        /// </summary>
        public IList<ProfileSample> GetValuesAlongLine(IList<Point> points)
        {
            var samples = new List<ProfileSample>();
            double step = CellSize / 2;
            double start = 0;
            for (int i = 0; i + 1 < points.Count; i++)
            {
                Point from = points[i];
                Vector segment = points[i + 1] - from;
                double length = segment.Length;
                for (int k = 0; k * step < length; k++)
                {
                    Point p = from + segment * (k * step / length);
                    samples.Add(new ProfileSample(start + k * step, p.X, p.Y, GetCellValue(p.X, p.Y)));
                }
                start += length;
            }
            if (points.Count > 0)
            {
                Point last = points[points.Count - 1];
                samples.Add(new ProfileSample(start, last.X, last.Y, GetCellValue(last.X, last.Y)));
            }
            return samples;
        }

        private int ReadHeader(IList<string> lines)
        {
            var header = new Dictionary<string, double>();
            int index = 0;
            for (; index < lines.Count; index++)
            {
                string[] parts = lines[index].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || !char.IsLetter(parts[0][0]))
                {
                    break;
                }
                string key = parts[0].ToLowerInvariant();
                if (!HeaderKeys.Contains(key) || parts.Length != 2)
                {
                    throw new InvalidDataException(FileName + ": malformed header line '" + lines[index] + "'.");
                }
                header[key] = ParseNumber(parts[1], key, FileName);
            }
            CellSize = Require(header, "cellsize");
            Columns = RequireCount(header, "ncols");
            Rows = RequireCount(header, "nrows");
            XMin = header.ContainsKey("xllcorner") ? header["xllcorner"] : Require(header, "xllcenter") - CellSize / 2;
            YMin = header.ContainsKey("yllcorner") ? header["yllcorner"] : Require(header, "yllcenter") - CellSize / 2;
            NoDataValue = header.ContainsKey("nodata_value") ? header["nodata_value"] : (double?)null;
            if (CellSize <= 0)
            {
                throw new InvalidDataException(FileName + ": cellsize must be positive.");
            }
            return index;
        }

        private double Require(Dictionary<string, double> header, string key)
        {
            if (!header.TryGetValue(key, out double value))
            {
                throw new InvalidDataException(FileName + ": header has no " + key + ".");
            }
            return value;
        }

        private int RequireCount(Dictionary<string, double> header, string key)
        {
            double value = Require(header, key);
            if (value < 1 || value != Math.Floor(value))
            {
                throw new InvalidDataException(FileName + ": " + key + " must be a positive whole number.");
            }
            return (int)value;
        }

        private static double ParseNumber(string text, string what, string fileName)
        {
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                throw new InvalidDataException(fileName + ": " + what + " '" + text + "' is not a number.");
            }
            return value;
        }
    }
}
