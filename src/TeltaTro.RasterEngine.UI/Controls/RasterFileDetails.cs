using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TeltaTro.RasterEngine.UI.ViewModels;
using TeltaTro.RasterEngine.UI.Resources;

namespace TeltaTro.RasterEngine.UI.Controls
{
    /// <summary>
    /// The content of the Copy, Rename and Delete dialogs: the open rasters (data context: a CommonDialogViewModel),
    /// a new-name column when editable, and the name to save a copy as.
    /// </summary>
    public class RasterFileDetails : UserControl
    {
        /// <summary>
        /// The selected row, or in extended selection mode the list of selected rows.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(RasterFileDetails));

        /// <summary>
        /// All rows.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(IEnumerable), typeof(RasterFileDetails));

        private readonly DataGrid _grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, SelectionMode = DataGridSelectionMode.Single, MaxHeight = 300 };
        private readonly DataGridTextColumn _targetColumn = new DataGridTextColumn { Header = Strings.Column_NewName, Visibility = Visibility.Collapsed, IsReadOnly = true };

        /// <summary>
        /// Builds the content.
        /// </summary>
        public RasterFileDetails()
        {
            _grid.Columns.Add(new DataGridTextColumn { Header = Strings.Column_Name, Binding = new Binding("FileName"), IsReadOnly = true });
            _grid.Columns.Add(new DataGridTextColumn { Header = Strings.Column_Folder, Binding = new Binding("Folder"), IsReadOnly = true });
            _targetColumn.Binding = new Binding("TargetName") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            _grid.Columns.Add(_targetColumn);
            _grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("FileDetails"));
            _grid.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding("ActiveRasterItem") { Mode = BindingMode.TwoWay });
            _grid.SelectionChanged += (sender, e) => SelectedItem = _grid.SelectionMode == DataGridSelectionMode.Extended
                ? _grid.SelectedItems.Cast<object>().ToList()
                : _grid.SelectedItem;
            SetBinding(ItemsProperty, new Binding("FileDetails"));
            var saveAs = new TextBox { Margin = new Thickness(0, 5, 0, 0) };
            saveAs.SetBinding(TextBox.TextProperty, new Binding("TargetFileName") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            var saveAsPanel = new DockPanel { Visibility = Visibility.Collapsed };
            saveAsPanel.Children.Add(new TextBlock { Text = Strings.Dialog_SaveAs, Margin = new Thickness(0, 5, 5, 0) });
            saveAsPanel.Children.Add(saveAs);
            DataContextChanged += (sender, e) => saveAsPanel.Visibility = e.NewValue is CopyRasterViewModel ? Visibility.Visible : Visibility.Collapsed;
            var layout = new StackPanel();
            layout.Children.Add(_grid);
            layout.Children.Add(saveAsPanel);
            Content = layout;
        }

        /// <summary>
        /// The selected row, or in extended selection mode the list of selected rows.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// All rows.
        /// </summary>
        public IEnumerable Items
        {
            get { return (IEnumerable)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// Single or extended row selection.
        /// </summary>
        public DataGridSelectionMode GridViewSelectionMode
        {
            get { return _grid.SelectionMode; }
            set { _grid.SelectionMode = value; }
        }

        /// <summary>
        /// Whether the rows are read only; when not, the new-name column is shown for editing.
        /// </summary>
        public bool IsDataGridReadOnly
        {
            get { return _targetColumn.IsReadOnly; }
            set
            {
                _targetColumn.IsReadOnly = value;
                _targetColumn.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// The dialog the content is shown in.
        /// </summary>
        public RasterDialogueWindow AssociatedWindow { get; set; }
    }
}
