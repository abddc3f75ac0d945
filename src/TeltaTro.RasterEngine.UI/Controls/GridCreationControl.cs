using System.Windows.Controls;
using System.Windows.Data;
using TeltaTro.RasterEngine.UI.ViewModels;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The gridding tool window: the tables to grid, in a container whose footer shows the chosen one.
    /// </summary>
    public class GridCreationControl : RasterUserControlBase
    {
        /// <summary>
        /// The list of the tables to grid (inside a panel, inside a grid, inside the container).
        /// </summary>
        public ListBox _propertyGrid;

        /// <summary>
        /// Creates the window.
        /// </summary>
        public GridCreationControl()
        {
            _propertyGrid = new ListBox();
            _propertyGrid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("OpenedFileNames"));
            _propertyGrid.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding("InputFileName") { Mode = BindingMode.TwoWay });
            var panel = new StackPanel();
            panel.Children.Add(_propertyGrid);
            var grid = new Grid();
            grid.Children.Add(panel);
            var footer = new TextBlock();
            footer.SetBinding(TextBlock.TextProperty, new Binding("InputFileName"));
            Body.Children.Add(new RasterContainer { Content = grid, Footer = footer });
            DataContextChanged += (sender, e) =>
            {
                if (e.NewValue is GridCreationViewModel viewModel)
                {
                    viewModel.MultiInputFileUpload.MultiFileGriddingInputView = new MultiFileGriddingInputViewHost(_propertyGrid.Items.Refresh);
                }
            };
        }
    }
}
