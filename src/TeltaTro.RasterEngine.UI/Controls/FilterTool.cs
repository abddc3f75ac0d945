using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Filter tool window.
    /// </summary>
    public class FilterTool : RasterUserControlBase
    {
        /// <summary>
        /// Creates the window with the list of its view model's filters, by name.
        /// </summary>
        public FilterTool()
        {
            var filters = new ListBox { DisplayMemberPath = "Name", Margin = new Thickness(5) };
            filters.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Filters"));
            Body.Children.Add(filters);
        }
    }
}
