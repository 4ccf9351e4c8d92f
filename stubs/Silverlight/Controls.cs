// Stand-in for Silverlight's controls (System.Windows.Controls and its Primitives): each keeps the
// state its properties name and shows its visual children as Silverlight does, without templates.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace System.Windows.Controls
{
    /// <summary>
    /// Imitates Silverlight's controls without templates: each control lists its own visual
    /// children (content, headers, item containers made on demand) where Silverlight builds them
    /// from control templates, and properties such as IsDropDownOpen or IsExpanded are only stored,
    /// opening or expanding nothing.
    /// </summary>
    public enum Orientation { Horizontal, Vertical }

    public enum ScrollBarVisibility { Disabled, Auto, Hidden, Visible }

    public enum SelectionMode { Single, Multiple, Extended }

    public class Control : FrameworkElement
    {
        public Control() { IsEnabled = true; }

        public bool IsEnabled { get; set; }

        public bool Focus()
        {
            // Only IsEnabled is checked; Silverlight's Focus also returns false for a control that
            // is not visible, not a tab stop or not in the live tree.
            if (!IsEnabled) return false;
            FocusManager.Focused = this;
            return true;
        }
    }

    public sealed class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; }
        public bool IsReadOnly { get; set; }
    }

    public sealed class PasswordBox : Control
    {
        public string Password { get; set; }
    }

    public class RichTextBox : Control
    {
        private readonly TextSelection _selection;

        public RichTextBox() { _selection = new TextSelection(); }

        public bool IsReadOnly { get; set; }
        public TextSelection Selection { get { return _selection; } }

        public void SelectAll()
        {
            _selection.Start = 0;
            _selection.Length = _selection.Document.Length;
        }
    }

    public class UIElementCollection : PresentationFrameworkCollection<UIElement>
    {
        private readonly UIElement _owner;
        internal UIElementCollection(UIElement owner) { _owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, _owner.Adopt(item));
        }
    }

    public abstract class Panel : FrameworkElement
    {
        protected Panel() { Children = new UIElementCollection(this); }

        public UIElementCollection Children { get; private set; }

        internal override List<UIElement> VisualChildren() { return new List<UIElement>(Children); }
    }

    public class Canvas : Panel
    {
        public static void SetLeft(UIElement element, double length) { element.Left = length; }
        public static void SetTop(UIElement element, double length) { element.Top = length; }
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public sealed class Border : FrameworkElement
    {
        public UIElement Child { get; set; }

        internal override List<UIElement> VisualChildren()
        {
            List<UIElement> children = new List<UIElement>();
            if (Child != null) children.Add(Adopt(Child));
            return children;
        }
    }

    public class ContentControl : Control
    {
        private TextBlock _text;

        public object Content { get; set; }

        internal override List<UIElement> VisualChildren()
        {
            // A generated container shows its item through the owner's DisplayMemberPath.
            string memberPath = ItemsOwner != null && Content == Item ? ItemsOwner.DisplayMemberPath : null;
            List<UIElement> children = new List<UIElement>();
            UIElement shown = Present(Content, ref _text, memberPath);
            if (shown != null) children.Add(shown);
            return children;
        }
    }

    public class Button : ButtonBase { }

    /// <summary>
    /// A click here only raises Click through ButtonBase; Silverlight's HyperlinkButton also
    /// navigates to NavigateUri.
    /// </summary>
    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
        public string TargetName { get; set; }
    }

    public class CheckBox : ToggleButton { }

    public class RadioButton : ToggleButton { }

    public class ScrollViewer : ContentControl
    {
        public double HorizontalOffset { get; private set; }
        public double VerticalOffset { get; private set; }

        /// <summary>
        /// The offset is kept from going below 0 but has no upper limit, whereas Silverlight also
        /// keeps it within the scrollable extent that layout gives.
        /// </summary>
        public void ScrollToHorizontalOffset(double offset) { HorizontalOffset = Math.Max(0, offset); }
        public void ScrollToVerticalOffset(double offset) { VerticalOffset = Math.Max(0, offset); }
    }

    public sealed class Slider : RangeBase
    {
        public Slider() { Maximum = 10; }

        public Orientation Orientation { get; set; }
    }

    #region Items

    public sealed class ItemCollection : PresentationFrameworkCollection<object>
    {
        /// <summary>One container a position, made when first asked for.</summary>
        internal readonly List<UIElement> Containers = new List<UIElement>();
        internal ItemsControl Owner;

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            Containers.Insert(index, null);
            // An item that is its own container joins the control at once, so its state goes through it.
            if (Owner.IsOwnContainer(item)) Owner.ContainerAt(index);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Containers.RemoveAt(index);
        }

        protected override void SetItem(int index, object item)
        {
            base.SetItem(index, item);
            Containers[index] = null;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Containers.Clear();
        }
    }

    public sealed class ItemContainerGenerator
    {
        private readonly ItemsControl _owner;
        internal ItemContainerGenerator(ItemsControl owner) { _owner = owner; }

        /// <summary>
        /// A missing container is made and kept on request, so any valid index gives one;
        /// Silverlight gives null for an item whose container has not been generated.
        /// </summary>
        public DependencyObject ContainerFromIndex(int index)
        {
            if (index < 0 || index >= _owner.Items.Count) return null;
            return _owner.ContainerAt(index);
        }

        public DependencyObject ContainerFromItem(object item)
        {
            return ContainerFromIndex(_owner.Items.IndexOf(item));
        }
    }

    public class ItemsControl : Control
    {
        private IEnumerable _itemsSource;

        public ItemsControl()
        {
            Items = new ItemCollection();
            Items.Owner = this;
            ItemContainerGenerator = new ItemContainerGenerator(this);
        }

        public ItemCollection Items { get; private set; }
        public ItemContainerGenerator ItemContainerGenerator { get; private set; }
        public string DisplayMemberPath { get; set; }

        /// <summary>When set, Items holds what the source holds.</summary>
        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            // Items is filled once from the source and stays writable; Silverlight also follows a
            // source that raises collection changes and throws if Items is changed while
            // ItemsSource is set.
            set
            {
                _itemsSource = value;
                Items.Clear();
                if (value != null)
                    foreach (object item in value) Items.Add(item);
            }
        }

        protected virtual bool IsItemItsOwnContainerOverride(object item) { return item is UIElement; }

        protected virtual DependencyObject GetContainerForItemOverride() { return new ContentControl(); }

        protected virtual void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            ContentControl content = element as ContentControl;
            if (content != null) content.Content = item;
        }

        internal bool IsOwnContainer(object item) { return IsItemItsOwnContainerOverride(item); }

        internal UIElement ContainerAt(int index)
        {
            UIElement container = Items.Containers[index];
            if (container != null) return container;
            object item = Items[index];
            FrameworkElement element;
            if (IsItemItsOwnContainerOverride(item))
                element = (FrameworkElement)item;
            else
            {
                element = (FrameworkElement)GetContainerForItemOverride();
                PrepareContainerForItemOverride(element, item);
            }
            element.ItemsOwner = this;
            element.Item = item;
            Items.Containers[index] = Adopt(element);
            return element;
        }

        internal List<UIElement> Containers()
        {
            List<UIElement> containers = new List<UIElement>();
            for (int index = 0; index < Items.Count; index++) containers.Add(ContainerAt(index));
            return containers;
        }

        internal override List<UIElement> VisualChildren() { return Containers(); }
    }

    public class HeaderedItemsControl : ItemsControl
    {
        private TextBlock _headerText;

        public object Header { get; set; }

        internal override List<UIElement> VisualChildren()
        {
            List<UIElement> children = new List<UIElement>();
            UIElement header = Present(Header, ref _headerText);
            if (header != null) children.Add(header);
            children.AddRange(Containers());
            return children;
        }
    }

    public class ListBoxItem : ContentControl
    {
        public bool IsSelected
        {
            get { return SelectedFlag; }
            set { Selector.Select(this, value); }
        }
    }

    public class ComboBoxItem : ListBoxItem { }

    public class ListBox : Selector
    {
        public SelectionMode SelectionMode { get; set; }

        public IList SelectedItems
        {
            get
            {
                List<object> selected = new List<object>();
                for (int index = 0; index < Items.Count; index++)
                    if (((FrameworkElement)ContainerAt(index)).SelectedFlag) selected.Add(Items[index]);
                return selected;
            }
        }

        internal override bool IsMultiple { get { return SelectionMode != SelectionMode.Single; } }
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is ListBoxItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new ListBoxItem(); }
    }

    public class ComboBox : Selector
    {
        public bool IsDropDownOpen { get; set; }

        protected override bool IsItemItsOwnContainerOverride(object item) { return item is ComboBoxItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new ComboBoxItem(); }
    }

    public class TabItem : ContentControl
    {
        private TextBlock _headerText;

        public object Header { get; set; }

        public bool IsSelected
        {
            get { return SelectedFlag; }
            set { Selector.Select(this, value); }
        }

        internal override List<UIElement> VisualChildren()
        {
            List<UIElement> children = new List<UIElement>();
            UIElement header = Present(Header, ref _headerText);
            if (header != null) children.Add(header);
            return children;
        }
    }

    public class TabControl : Selector
    {
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is TabItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new TabItem(); }
    }

    public class TreeView : ItemsControl
    {
        internal TreeViewItem SelectedContainer;

        public object SelectedItem { get { return SelectedContainer == null ? null : SelectedContainer.Item; } }

        protected override bool IsItemItsOwnContainerOverride(object item) { return item is TreeViewItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new TreeViewItem(); }
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item) { ((TreeViewItem)element).Header = item; }
    }

    public class TreeViewItem : HeaderedItemsControl
    {
        public bool IsExpanded { get; set; }

        /// <summary>One item is selected in the whole tree.</summary>
        public bool IsSelected
        {
            get { return SelectedFlag; }
            set
            {
                SelectedFlag = value;
                ItemsControl owner = ItemsOwner;
                while (owner != null && !(owner is TreeView)) owner = owner.ItemsOwner;
                TreeView tree = owner as TreeView;
                if (tree == null) return;
                if (value && tree.SelectedContainer != null && tree.SelectedContainer != this) tree.SelectedContainer.SelectedFlag = false;
                if (value) tree.SelectedContainer = this;
                else if (tree.SelectedContainer == this) tree.SelectedContainer = null;
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item) { return item is TreeViewItem; }
        protected override DependencyObject GetContainerForItemOverride() { return new TreeViewItem(); }
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item) { ((TreeViewItem)element).Header = item; }
    }

    #endregion

    #region Dates

    public class Calendar : Control
    {
        public Calendar() { DisplayDate = DateTime.Today; }

        public DateTime? SelectedDate { get; set; }
        public DateTime DisplayDate { get; set; }
        public DateTime? DisplayDateStart { get; set; }
        public DateTime? DisplayDateEnd { get; set; }
    }

    public class DatePicker : Control
    {
        public DatePicker() { DisplayDate = DateTime.Today; }

        public DateTime? SelectedDate { get; set; }
        public DateTime DisplayDate { get; set; }
        public DateTime? DisplayDateStart { get; set; }
        public DateTime? DisplayDateEnd { get; set; }
        public bool IsDropDownOpen { get; set; }
    }

    #endregion

    #region DataGrid

    public class DataGrid : Control
    {
        public DataGrid() { Columns = new ObservableCollection<DataGridColumn>(); }

        public ObservableCollection<DataGridColumn> Columns { get; private set; }
        public IEnumerable ItemsSource { get; set; }

        /// <summary>
        /// Empty in this stub; Silverlight's DataGrid scrolls the row and column into view.
        /// </summary>
        public void ScrollIntoView(object item, DataGridColumn column) { }
    }

    public abstract class DataGridColumn : DependencyObject
    {
        private readonly Dictionary<object, FrameworkElement> _cells = new Dictionary<object, FrameworkElement>(ReferenceEqualityComparer.Instance);

        public object Header { get; set; }

        /// <summary>The cell's element for the row item, the same element each time.</summary>
        public FrameworkElement GetCellContent(object dataItem)
        {
            // A cell is made for any row item on first request and kept; Silverlight returns null
            // for a row that is not currently displayed.
            FrameworkElement cell;
            if (!_cells.TryGetValue(dataItem, out cell))
                _cells[dataItem] = cell = GenerateElement(dataItem);
            return cell;
        }

        internal abstract FrameworkElement GenerateElement(object dataItem);
    }

    public abstract class DataGridBoundColumn : DataGridColumn
    {
        public Binding Binding { get; set; }

        internal object BoundValue(object dataItem)
        {
            return dataItem.GetType().GetProperty(Binding.Path.Path).GetValue(dataItem, null);
        }
    }

    public class DataGridTextColumn : DataGridBoundColumn
    {
        internal override FrameworkElement GenerateElement(object dataItem)
        {
            TextBlock text = new TextBlock();
            text.Text = Convert.ToString(BoundValue(dataItem));
            return text;
        }
    }

    public class DataGridCheckBoxColumn : DataGridBoundColumn
    {
        internal override FrameworkElement GenerateElement(object dataItem)
        {
            CheckBox check = new CheckBox();
            check.IsChecked = (bool?)BoundValue(dataItem);
            return check;
        }
    }

    #endregion
}

namespace System.Windows.Controls.Primitives
{
    using System.Windows.Controls;

    public abstract class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            if (Click != null) Click(this, new RoutedEventArgs());
        }
    }

    public class ToggleButton : ButtonBase
    {
        public ToggleButton() { IsChecked = false; }

        public bool? IsChecked { get; set; }
        public bool IsThreeState { get; set; }
    }

    public abstract class RangeBase : Control
    {
        private double _value;

        protected RangeBase() { Maximum = 1; }

        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Value
        {
            get { return _value; }
            set { _value = Math.Min(Math.Max(value, Minimum), Maximum); }
        }
    }

    public sealed class ScrollBar : RangeBase
    {
        public Orientation Orientation { get; set; }
    }

    public abstract class Selector : ItemsControl
    {
        internal virtual bool IsMultiple { get { return false; } }

        public int SelectedIndex
        {
            get
            {
                for (int index = 0; index < Items.Count; index++)
                    if (((FrameworkElement)ContainerAt(index)).SelectedFlag) return index;
                return -1;
            }
            set
            {
                if (value < -1 || value >= Items.Count) throw new ArgumentException("SelectedIndex is out of range.");
                foreach (UIElement container in Containers()) ((FrameworkElement)container).SelectedFlag = false;
                if (value >= 0) ((FrameworkElement)ContainerAt(value)).SelectedFlag = true;
            }
        }

        public object SelectedItem
        {
            get { int index = SelectedIndex; return index < 0 ? null : Items[index]; }
            set { SelectedIndex = Items.IndexOf(value); }
        }

        /// <summary>
        /// There is no SelectedValuePath here, so the value is always the selected item;
        /// Silverlight gives that item's property named by SelectedValuePath when one is set.
        /// </summary>
        public object SelectedValue { get { return SelectedItem; } }

        /// <summary>Sets a container's selection; in a single-selection control it is the only one.</summary>
        internal static void Select(FrameworkElement container, bool value)
        {
            Selector owner = container.ItemsOwner as Selector;
            if (value && owner != null && !owner.IsMultiple)
                foreach (UIElement other in owner.Containers()) ((FrameworkElement)other).SelectedFlag = false;
            container.SelectedFlag = value;
        }
    }

    public class Popup : FrameworkElement
    {
        /// <summary>The open popups, in the order they opened.</summary>
        internal static readonly List<Popup> Open = new List<Popup>();

        public UIElement Child { get; set; }

        public bool IsOpen
        {
            get { return Open.Contains(this); }
            set
            {
                Open.Remove(this);
                if (value) Open.Add(this);
            }
        }
    }
}

namespace System.Windows.Documents
{
    public sealed class TextSelection
    {
        internal string Document = string.Empty;
        internal int Start;
        internal int Length;

        /// <summary>The selected text; setting it replaces the selected range and leaves the caret after it.</summary>
        public string Text
        {
            get { return Document.Substring(Start, Length); }
            set
            {
                string text = value ?? string.Empty;
                Document = Document.Substring(0, Start) + text + Document.Substring(Start + Length);
                Start += text.Length;
                Length = 0;
            }
        }
    }
}
