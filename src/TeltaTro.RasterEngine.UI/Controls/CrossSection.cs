/*
 * Builds the cross-section window below the base title and description. The lock toggle is visible
 * only while DisplayLockProfileButton is true. The series list and the sample grid both write
 * their selection back to the data context. The grid's rows come from the selected series, so
 * picking another series refills it. When the data context is a LineOfSightViewModel, its message
 * requests appear in message boxes, and the handler moves from the old view model to the new one
 * whenever the context changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using TeltaTro.RasterEngine.Common.Events;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The cross-section and line-of-sight tool window: the series, the samples of the selected one (selecting a
    /// sample marks it on the map) and, for a sight line, whether the destination is seen.
    /// </summary>
    public class CrossSection : RasterUserControlBase
    {
        /// <summary>
        /// Builds the window; its data context is a ProfilingBaseVM.
        /// </summary>
        public CrossSection()
        {
            var lockProfile = new ToggleButton { Content = Strings.CrossSection_LockProfile, Margin = new Thickness(5) };
            lockProfile.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsProfileLocked"));
            // The converter maps false to Collapsed, so a hidden button takes no space in the
            // panel.
            lockProfile.SetBinding(VisibilityProperty, new Binding("DisplayLockProfileButton") { Converter = new BooleanToVisibilityConverter() });
            var series = new ListBox { DisplayMemberPath = "LayerName", Margin = new Thickness(5) };
            series.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Series"));
            series.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedSeries") { Mode = BindingMode.TwoWay });
            var destination = new TextBlock { Margin = new Thickness(5) };
            // The path goes through SelectedSeries, so the text stays empty while no series is
            // selected; otherwise the visibility flag is put into the resource format string.
            destination.SetBinding(TextBlock.TextProperty, new Binding("SelectedSeries.IsDestinationVisible") { StringFormat = Strings.CrossSection_DestinationVisible });
            var samples = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true, MaxHeight = 300, Margin = new Thickness(5) };
            samples.Columns.Add(new DataGridTextColumn { Header = Strings.Column_Distance, Binding = new Binding("Distance") });
            samples.Columns.Add(new DataGridTextColumn { Header = Strings.Column_Value, Binding = new Binding("Value") });
            samples.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("SelectedSeries.Samples"));
            // Two-way, so a row picked in the grid becomes the view model's SelectedSample.
            samples.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedSample") { Mode = BindingMode.TwoWay });
            Body.Children.Add(lockProfile);
            Body.Children.Add(series);
            Body.Children.Add(destination);
            Body.Children.Add(samples);
            // The handler is swapped on every context change, so a replaced view model no longer
            // opens boxes here and repeated assignments do not stack handlers.
            DataContextChanged += (sender, e) =>
            {
                if (e.OldValue is LineOfSightViewModel old)
                {
                    old.RequestMessageDisplay -= ShowMessage;
                }

                if (e.NewValue is LineOfSightViewModel current)
                {
                    current.RequestMessageDisplay += ShowMessage;
                }
            };
        }

        /// <summary>
        /// Static, since it uses only the event's text; the box is modal and the call returns once
        /// the user closes it.
        /// </summary>
        private static void ShowMessage(object sender, MessageUIEventArgs e)
        {
            MessageBox.Show(e.Message);
        }
    }
}
