// Stand-in for ComponentOne's Silverlight controls (C1.Silverlight): lists, tree and tab control
// behaving as the Silverlight controls they derive from here, and a data grid read cell by cell.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace C1.Silverlight
{
    public class C1ComboBox : ComboBox { }

    public class C1ListBox : ListBox { }

    public class C1TabControl : TabControl { }

    public class C1TreeView : TreeView
    {
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is C1TreeViewItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new C1TreeViewItem(); }
    }

    public class C1TreeViewItem : TreeViewItem
    {
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is C1TreeViewItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new C1TreeViewItem(); }
    }
}

namespace C1.Silverlight.DataGrid
{
    /// <summary>A grid whose cells are reached by row and column, 0-based.</summary>
    public class C1DataGrid : System.Windows.Controls.DataGrid
    {
        private readonly Dictionary<(object, System.Windows.Controls.DataGridColumn), DataGridCell> _cells = new Dictionary<(object, System.Windows.Controls.DataGridColumn), DataGridCell>();

        /// <summary>
        /// Does nothing in this stub, unlike C1DataGrid, which scrolls the cell at that row and
        /// column into view.
        /// </summary>
        public void ScrollIntoView(int row, int column) { }

        public DataGridCell GetCell(int row, int column)
        {
            object item = null;
            int index = 0;
            if (ItemsSource != null)
                foreach (object record in ItemsSource)
                    if (index++ == row) item = record;
            if (item == null || column < 0 || column >= Columns.Count) return null;
            var key = (item, Columns[column]);
            DataGridCell cell;
            if (!_cells.TryGetValue(key, out cell))
                _cells[key] = cell = new DataGridCell(Columns[column], Columns[column].GetCellContent(item));
            return cell;
        }
    }

    public class DataGridCell
    {
        internal DataGridCell(System.Windows.Controls.DataGridColumn column, FrameworkElement content)
        {
            Column = column;
            Presenter = new DataGridCellPresenter { Content = content };
        }

        public System.Windows.Controls.DataGridColumn Column { get; private set; }
        public DataGridCellPresenter Presenter { get; private set; }

        /// <summary>The text the cell shows.</summary>
        public string Text
        {
            get
            {
                TextBlock text = Presenter.Content as TextBlock;
                return text == null ? string.Empty : text.Text;
            }
        }
    }

    public class DataGridCellPresenter : ContentControl { }
}
