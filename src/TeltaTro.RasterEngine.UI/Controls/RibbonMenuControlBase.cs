using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The base of the menus hosted in the ribbon's custom controls: a popup below the control that the ribbon
    /// button beside it opens and closes, showing what the view model (the DataContext) has.
    /// </summary>
    public class RibbonMenuControlBase : UserControl
    {
        private readonly Popup _popup;

        /// <summary>
        /// Creates the closed popup.
        /// </summary>
        public RibbonMenuControlBase()
        {
            Items = new StackPanel { Margin = new Thickness(5) };
            _popup = new Popup
            {
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false,
                Child = new Border { Background = SystemColors.MenuBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1), Child = Items }
            };
            Content = _popup;
        }

        /// <summary>
        /// The panel of the popup's items.
        /// </summary>
        protected StackPanel Items { get; }

        /// <summary>
        /// Opens the popup when it is closed, else closes it; only closes it when <paramref name="close"/> is true.
        /// </summary>
        protected void TogglePopup(bool close)
        {
            _popup.IsOpen = !close && !_popup.IsOpen;
        }

        /// <summary>
        /// Adds a button that runs the view model's command at the path and closes the popup.
        /// </summary>
        protected void AddButton(string caption, string commandPath)
        {
            var button = new Button { Content = caption, Margin = new Thickness(2) };
            button.SetBinding(ButtonBase.CommandProperty, new Binding(commandPath));
            button.Click += (sender, e) => _popup.IsOpen = false;
            Items.Children.Add(button);
        }

        /// <summary>
        /// Adds a text showing the view model's value at the path.
        /// </summary>
        protected void AddLabel(string path)
        {
            var text = new TextBlock { Margin = new Thickness(2) };
            text.SetBinding(TextBlock.TextProperty, new Binding(path));
            Items.Children.Add(text);
        }
    }
}
