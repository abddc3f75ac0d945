using System.Collections.Generic;
using System.Linq;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// The bands shown in red, green and blue when the active raster is displayed in RGB mode.
    /// </summary>
    public class RgbBandMappingViewModel : ViewModelBase
    {
        private IList<RasterBandInfo> _bandItemSource;
        private RasterBandInfo _redBandInfo;
        private RasterBandInfo _greenBandInfo;
        private RasterBandInfo _blueBandInfo;

        /// <summary>
        /// The bands to choose from.
        /// </summary>
        public IList<RasterBandInfo> BandItemSource
        {
            get { return _bandItemSource; }
            private set { SetProperty(ref _bandItemSource, value); }
        }

        /// <summary>
        /// The band shown in red.
        /// </summary>
        public RasterBandInfo RedBandInfo
        {
            get { return _redBandInfo; }
            set { SetProperty(ref _redBandInfo, value); }
        }

        /// <summary>
        /// The band shown in green.
        /// </summary>
        public RasterBandInfo GreenBandInfo
        {
            get { return _greenBandInfo; }
            set { SetProperty(ref _greenBandInfo, value); }
        }

        /// <summary>
        /// The band shown in blue.
        /// </summary>
        public RasterBandInfo BlueBandInfo
        {
            get { return _blueBandInfo; }
            set { SetProperty(ref _blueBandInfo, value); }
        }

        /// <summary>
        /// Offers the bands and maps the named ones (or the first three, repeating the last) to red, green and blue.
        /// </summary>
        public void SetBands(IList<RasterBandInfo> bands, string red, string green, string blue)
        {
            BandItemSource = bands;
            RedBandInfo = Find(bands, red, 0);
            GreenBandInfo = Find(bands, green, 1);
            BlueBandInfo = Find(bands, blue, 2);
        }

        private static RasterBandInfo Find(IList<RasterBandInfo> bands, string name, int index)
        {
            if (bands == null || bands.Count == 0)
            {
                return null;
            }

            return bands.FirstOrDefault(b => b.Name == name) ?? bands[System.Math.Min(index, bands.Count - 1)];
        }
    }
}
