using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The RGB band mapping menu: the bands shown in red, green and blue.
    /// </summary>
    public class ColorBandMapping : RibbonMenuControlBase
    {
        /// <summary>
        /// Creates the menu.
        /// </summary>
        public ColorBandMapping()
        {
            AddChoice(Strings.Band_Red, "RedBandInfo");
            AddChoice(Strings.Band_Green, "GreenBandInfo");
            AddChoice(Strings.Band_Blue, "BlueBandInfo");
        }

        /// <summary>
        /// Opens or closes the menu; only closes it when <paramref name="close"/> is true.
        /// </summary>
        public void ToggleColorPopup(bool close)
        {
            TogglePopup(close);
        }

        private void AddChoice(string caption, string selectedPath)
        {
            var choice = new ComboBox { DisplayMemberPath = "Name", Margin = new Thickness(2) };
            choice.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("BandItemSource"));
            choice.SetBinding(Selector.SelectedItemProperty, new Binding(selectedPath) { Mode = BindingMode.TwoWay });
            Items.Children.Add(new Label { Content = caption });
            Items.Children.Add(choice);
        }
    }
}
