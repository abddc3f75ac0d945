using System.Collections.Generic;
using System.Linq;
using TeltaTro.RasterEngine.OM;
using TeltaTro.RasterEngine.UI.Models;

namespace TeltaTro.RasterEngine.UI.ViewModels
{
    /// <summary>
    /// What the add-in's view models share.
    /// </summary>
    public class CommonVM
    {
        /// <summary>
        /// The rasters open in the host.
        /// </summary>
        public static class GlobalRasterContainer
        {
            /// <summary>
            /// The raster and grid files of the host's open tables; the kind is that of the listed raster item, else
            /// raster or grid as the table says.
            /// </summary>
            public static List<GlobalRasterItem> GlobalRasterList
            {
                get
                {
                    return MiUtility.Instance.TableList.Where(x => !x.IsVectorTable).Select(x => new GlobalRasterItem(x.ImageFileName,
                        ViewModelBase.RasterItems.FirstOrDefault(r => r.RasterItemFullName == x.ImageFileName)?.RasterImageType ??
                        (x.IsRasterImage ? RasterItemType.Raster : RasterItemType.Grid))).ToList();
                }
            }
        }
    }
}
