using System.Collections.Generic;
using System.Linq;
using TeltaTro.RasterEngine.IO;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The bands shown in red, green and blue when the active raster is displayed in RGB mode.
    /// </summary>
    public class RgbBandMappingViewModel : ViewModelBase
    {
        private IList<RasterBand> _bandItemSource;
        private RasterBand _redBandInfo;
        private RasterBand _greenBandInfo;
        private RasterBand _blueBandInfo;

        /// <summary>
        /// The bands to choose from.
        /// </summary>
        public IList<RasterBand> BandItemSource
        {
            get { return _bandItemSource; }
            private set { SetProperty(ref _bandItemSource, value); }
        }

        /// <summary>
        /// The band shown in red.
        /// </summary>
        public RasterBand RedBandInfo
        {
            get { return _redBandInfo; }
            set { SetProperty(ref _redBandInfo, value); }
        }

        /// <summary>
        /// The band shown in green.
        /// </summary>
        public RasterBand GreenBandInfo
        {
            get { return _greenBandInfo; }
            set { SetProperty(ref _greenBandInfo, value); }
        }

        /// <summary>
        /// The band shown in blue.
        /// </summary>
        public RasterBand BlueBandInfo
        {
            get { return _blueBandInfo; }
            set { SetProperty(ref _blueBandInfo, value); }
        }

        /// <summary>
        /// Offers the bands and maps the named ones (or the first three, repeating the last) to red, green and blue.
        /// </summary>
        public void SetBands(IList<RasterBand> bands, string red, string green, string blue)
        {
            BandItemSource = bands;
            RedBandInfo = Find(bands, red, 0);
            GreenBandInfo = Find(bands, green, 1);
            BlueBandInfo = Find(bands, blue, 2);
        }

        private static RasterBand Find(IList<RasterBand> bands, string name, int index)
        {
            if (bands == null || bands.Count == 0)
            {
                return null;
            }

            return bands.FirstOrDefault(b => b.Name == name) ?? bands[System.Math.Min(index, bands.Count - 1)];
        }
    }
}
