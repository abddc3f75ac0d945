using System.Collections.Generic;
using System.IO;
using TeltaTro.RasterEngine.IO;
using TeltaTro.RasterEngine.UI.Models;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The view model of the Raster Information window: the metadata of each given raster, read by the engine.
    /// </summary>
    public class RasterInformationVM : ViewModelBase
    {
        /// <summary>
        /// Reads the metadata of the rasters.
        /// </summary>
        /// <param name="fileNames">The raster files.</param>
        /// <param name="listUnreadableFiles">Whether files the engine cannot read are listed, with the reason.</param>
        /// <param name="readStatistics">Whether the smallest and largest cell values are given.</param>
        public RasterInformationVM(string[] fileNames, bool listUnreadableFiles, bool readStatistics)
        {
            foreach (string fileName in fileNames)
            {
                RasterMetadata metadata = Read(fileName, readStatistics);
                if (metadata.Error == null || listUnreadableFiles)
                {
                    Rasters.Add(metadata);
                }
            }
        }

        /// <summary>
        /// The metadata of each listed raster.
        /// </summary>
        public List<RasterMetadata> Rasters { get; } = new List<RasterMetadata>();

        private static RasterMetadata Read(string fileName, bool readStatistics)
        {
            Raster raster;
            try
            {
                raster = Raster.Open(fileName);
            }
            catch (IOException ex)
            {
                return new RasterMetadata { FileName = fileName, Error = ex.Message };
            }
            catch (InvalidDataException ex)
            {
                return new RasterMetadata { FileName = fileName, Error = ex.Message };
            }

            return new RasterMetadata
            {
                FileName = fileName,
                Raster = raster,
                Minimum = readStatistics ? raster.Minimum : null,
                Maximum = readStatistics ? raster.Maximum : null
            };
        }
    }
}
