// SKELETON (compile only): the behaviour comes with issue 4; replace this whole file.
using System.Windows;
using System.Windows.Controls;

namespace TeltaTro.RasterEngine.UI.Controls
{
    public class GridCreationControl : RasterUserControlBase
    {
        public FrameworkElement _propertyGrid;
        public GridCreationControl()
        {
            var grid = new Grid();
            var panel = new StackPanel();
            _propertyGrid = new ContentControl();
            panel.Children.Add(_propertyGrid);
            grid.Children.Add(panel);
            Body.Children.Add(new RasterContainer { Content = grid });
        }
    }
}
