using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The base of the add-in's docked tool windows: shows the title and description of the view model's task
    /// above the parts a tool adds to <see cref="Body"/>.
    /// </summary>
    public class RasterUserControlBase : UserControl
    {
        /// <summary>
        /// Creates the window with the task's title and description.
        /// </summary>
        public RasterUserControlBase()
        {
            var title = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(5) };
            title.SetBinding(TextBlock.TextProperty, new Binding("TaskTile"));
            var description = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(5) };
            description.SetBinding(TextBlock.TextProperty, new Binding("TaskDescription"));
            Body = new StackPanel();
            Body.Children.Add(title);
            Body.Children.Add(description);
            Content = Body;
        }

        /// <summary>
        /// The name the window is docked under.
        /// </summary>
        public string ControlName { get; set; }

        /// <summary>
        /// The panel holding the window's parts.
        /// </summary>
        protected StackPanel Body { get; }
    }
}
