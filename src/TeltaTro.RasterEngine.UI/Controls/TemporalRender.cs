using System.Windows.Controls;
using System.Windows.Data;
using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The Temporal Analysis tool window: plays the animation of its view model.
    /// </summary>
    public class TemporalRender : RasterUserControlBase
    {
        /// <summary>
        /// Creates the window with its Play button.
        /// </summary>
        public TemporalRender()
        {
            var play = new Button { Content = Strings.TemporalRender_Play };
            play.SetBinding(Button.CommandProperty, new Binding("PlayCommand"));
            Body.Children.Add(play);
        }
    }
}
