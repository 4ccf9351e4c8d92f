// Stand-in for ComponentArt's Silverlight controls: a tab strip and a combo box whose items carry
// their own text and selection, a tree view like Silverlight's, and a paged data grid read row by
// row.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ComponentArt.Silverlight.UI.Navigation
{
    public class TabStrip : ItemsControl
    {
        public void SetSelected(TabStripTab tab)
        {
            foreach (object item in Items)
                if (item is TabStripTab) ((TabStripTab)item).IsSelected = item == tab;
        }
    }

    public class TreeView : System.Windows.Controls.TreeView { }

    public class TabStripTab : Control
    {
        public string Text { get; set; }
        public bool IsSelected { get; set; }
    }
}

namespace ComponentArt.Silverlight.UI.Input
{
    public class ComboBox : ItemsControl
    {
        public int SelectedIndex
        {
            get
            {
                for (int index = 0; index < Items.Count; index++)
                    if (((ComboBoxItem)Items[index]).IsSelected) return index;
                return -1;
            }
        }

        public void SelectItem(int index)
        {
            for (int position = 0; position < Items.Count; position++)
                ((ComboBoxItem)Items[position]).IsSelected = position == index;
        }

        public void SelectItem(string text)
        {
            foreach (object item in Items)
                if (((ComboBoxItem)item).Text == text)
                {
                    SelectItem(Items.IndexOf(item));
                    return;
                }
        }
    }

    public class ComboBoxItem : Control
    {
        public string Text { get; set; }
        public bool IsSelected { get; set; }
    }
}

namespace ComponentArt.Silverlight.UI.Data
{
    /// <summary>A grid that shows PageSize records from RecordOffset on, or scrolls through all of them.</summary>
    public class DataGrid : System.Windows.Controls.DataGrid
    {
        public DataGrid()
        {
            PageSize = 10;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            FooterVisibility = Visibility.Visible;
        }

        public int PageSize { get; set; }
        public int RecordOffset { get; set; }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public Visibility FooterVisibility { get; set; }

        public int RecordCount
        {
            get
            {
                int count = 0;
                if (ItemsSource != null)
                    foreach (object record in ItemsSource) count++;
                return count;
            }
        }

        public void ScrollTo(int index) { }

        /// <summary>The row of the record at the given index, or null past the last record.</summary>
        public DataGridRow GetRow(int index)
        {
            int position = 0;
            if (ItemsSource != null)
                foreach (object record in ItemsSource)
                    if (position++ == index) return new DataGridRow(this, record);
            return null;
        }
    }

    public class DataGridColumn : DataGridTextColumn { }

    public class DataGridRow
    {
        internal DataGridRow(DataGrid grid, object record)
        {
            Cells = new List<DataGridCell>();
            foreach (System.Windows.Controls.DataGridColumn column in grid.Columns)
                Cells.Add(new DataGridCell { Content = column.GetCellContent(record) });
        }

        public List<DataGridCell> Cells { get; private set; }
    }

    public class DataGridCell : ContentControl { }
}
