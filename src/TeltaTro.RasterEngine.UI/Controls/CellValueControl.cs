/*
 * Builds a tool window that shows a map point's coordinates and a value per raster, below the base
 * class's title and description, with every shown value and input bound to the data context by
 * property path. The view model supplies the coordinates, the value list, a cursor-tracking flag
 * and a command for switching to status-bar mode; the code here only builds and orders the layout.
 */
using System.Windows.Controls;
using System.Windows.Data;
using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The cell-value tool window: the clicked point and the value of each open raster there.
    /// </summary>
    public class CellValueControl : RasterUserControlBase
    {
        /// <summary>
        /// Builds the window; its data context is a CellValueViewModel.
        /// </summary>
        public CellValueControl()
        {
            var point = new TextBlock();
            // Both coordinates go into one text, so X 12.5 and Y 40 show as "X: 12.5  Y: 40".
            point.SetBinding(TextBlock.TextProperty, new MultiBinding
            {
                StringFormat = "X: {0}  Y: {1}",
                Bindings = { new Binding("MapCoordinateX"), new Binding("MapCoordinateY") }
            });
            // Column generation is off, so each CellValues item must expose Key and Value
            // properties for the two columns, as dictionary entries do.
            var values = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true };
            values.Columns.Add(new DataGridTextColumn { Header = Strings.Column_Raster, Binding = new Binding("Key") });
            values.Columns.Add(new DataGridTextColumn { Header = Strings.Column_Value, Binding = new Binding("Value") });
            values.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CellValues"));
            var track = new CheckBox { Content = Strings.CellValue_TrackCursor };
            track.SetBinding(CheckBox.IsCheckedProperty, new Binding("TrackCursor"));
            var statusBarMode = new Button { Content = Strings.CellValue_StatusBarMode };
            statusBarMode.SetBinding(Button.CommandProperty, new Binding("SwitchToStatusBarModeCommand"));
            // The coordinate text is left out, so it alone keeps no margin.
            foreach (Control child in new Control[] { track, statusBarMode, values })
            {
                child.Margin = new System.Windows.Thickness(5);
            }

            // The order of adding sets the vertical order, so the button goes below the grid
            // although it was created before it.
            Body.Children.Add(point);
            Body.Children.Add(track);
            Body.Children.Add(values);
            Body.Children.Add(statusBarMode);
        }
    }
}
