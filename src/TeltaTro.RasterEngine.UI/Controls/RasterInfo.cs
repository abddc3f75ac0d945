using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Raster Information tool window.
    /// </summary>
    public class RasterInfo : RasterUserControlBase
    {
        /// <summary>
        /// Creates the window with the list of its view model's rasters: file, size, cell size, extent, smallest and largest value.
        /// </summary>
        public RasterInfo()
        {
            var text = new MultiBinding { StringFormat = Strings.RasterInfo_Format };
            foreach (string path in new[] { "FileName", "Raster.Columns", "Raster.Rows", "Raster.CellSize", "Raster.XMin", "Raster.YMin", "Raster.XMax", "Raster.YMax", "Minimum", "Maximum" })
            {
                text.Bindings.Add(new Binding(path));
            }

            var item = new FrameworkElementFactory(typeof(TextBlock));
            item.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);
            item.SetBinding(TextBlock.TextProperty, text);
            var rasters = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = item }, Margin = new Thickness(5) };
            rasters.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Rasters"));
            Body.Children.Add(rasters);
        }
    }
}
