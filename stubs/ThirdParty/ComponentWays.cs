// Stand-in for ComponentWays' Silverlight data grid: rows come from its collection view, cells from
// its columns, as in the Silverlight DataGrid it derives from here.
using System.Collections;
using System.Windows.Controls;

namespace ComponentWays.Windows.Controls
{
    public class XamlDataGrid : DataGrid
    {
        public IEnumerable CollectionView { get { return ItemsSource; } }
    }
}
