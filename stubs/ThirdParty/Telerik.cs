// Stand-in for Telerik's Silverlight controls (Telerik.Windows.Controls): the lists, tree and tab
// control the plug-in drives, behaving as the Silverlight controls they derive from here.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadComboBox : ComboBox
    {
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is RadComboBoxItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new RadComboBoxItem(); }
    }

    public class RadComboBoxItem : ComboBoxItem { }

    public class RadListBox : ListBox
    {
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is RadListBoxItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new RadListBoxItem(); }
    }

    public class RadListBoxItem : ListBoxItem { }

    public class RadTreeView : TreeView
    {
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is RadTreeViewItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new RadTreeViewItem(); }
    }

    public class RadTreeViewItem : TreeViewItem
    {
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is RadTreeViewItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new RadTreeViewItem(); }
    }

    public class RadTabControl : TabControl
    {
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is RadTabItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new RadTabItem(); }
    }

    public class RadTabItem : TabItem { }
}
