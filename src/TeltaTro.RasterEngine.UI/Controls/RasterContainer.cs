using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The frame of a tool's content, with a footer below it that can be hidden.
    /// </summary>
    public class RasterContainer : ContentControl
    {
        /// <summary>
        /// The footer property.
        /// </summary>
        public static readonly DependencyProperty FooterProperty =
            DependencyProperty.Register(nameof(Footer), typeof(object), typeof(RasterContainer));

        /// <summary>
        /// The footer visibility property.
        /// </summary>
        public static readonly DependencyProperty FooterVisibilityProperty =
            DependencyProperty.Register(nameof(FooterVisibility), typeof(Visibility), typeof(RasterContainer), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Lays out the content above the footer.
        /// </summary>
        public RasterContainer()
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var footer = new FrameworkElementFactory(typeof(ContentPresenter));
            footer.SetValue(DockPanel.DockProperty, Dock.Bottom);
            footer.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Footer)) { RelativeSource = RelativeSource.TemplatedParent });
            footer.SetBinding(VisibilityProperty, new Binding(nameof(FooterVisibility)) { RelativeSource = RelativeSource.TemplatedParent });
            panel.AppendChild(footer);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            Template = new ControlTemplate(typeof(RasterContainer)) { VisualTree = panel };
        }

        /// <summary>
        /// What the footer shows.
        /// </summary>
        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }

        /// <summary>
        /// Whether the footer is shown.
        /// </summary>
        public Visibility FooterVisibility
        {
            get { return (Visibility)GetValue(FooterVisibilityProperty); }
            set { SetValue(FooterVisibilityProperty, value); }
        }
    }
}
