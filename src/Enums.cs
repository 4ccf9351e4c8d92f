/*
 * Defines the enumerations the plugin shares: error codes, the actions a play request can name,
 * generic object roles, the concrete control types that are recognised, and command types. None of
 * them assigns values explicitly, so each member's value is its zero-based position in its enum,
 * and inserting or reordering members changes the numbers of every member after it.
 */
namespace Automation.SilverlightPlugin
{
    /// <summary>
    /// Error codes reported by the Object Agent
    /// </summary>
    public enum AAOABErrorCode
    {
        /// <summary>
        /// None is 0 and UnKnownTechnology is 6; a default-initialised AAOABErrorCode reads as
        /// None.
        /// </summary>
        None,
        NullObject,
        NullObjectNode,
        NullPlayObject,
        ReadOnlyObject,
        UnAvailableObject,
        UnKnownTechnology
    };

    /// <summary>
    /// Click is 0. The comments group actions by the kind of control they serve, but the numbering
    /// runs on across the groups, so Check follows AppendText as 10.
    /// </summary>
    internal enum AAOABObjectAction
    {
        //Performs an action on the object
        Click,
        LeftClick,
        RightClick,
        DoubleClick,
        MiddleClick,
        SetText,
        SendKeystroke,
        SetFocus,
        GetText,
        AppendText,        

        //Checkbox likes object
        Check,
        UnCheck,
        SetIntermideateState,
        Toggle,

        //List and comboboxes
        Select,
        GetSelectedIndex,
        GetSelectedText,
        SelectItemByIndex,
        SelectItemByText,
        GetTextByIndex,
        GetIndexByText,
        
        //Properties
        GetName,
        GetValue,
        GetStatus,
        GetProperty,
        GetChildrenName,
        GetChildrenValue,
        GetTotalItems,

        //DataGrid
        GetTotalRows,
        GetTotalColumns,
        GetCellByIndex,
        GetCellByText,
        SetCellByIndex,
        SetCellByText,
        ExtractToCSV,
        ExtractToArray,

        //Tree
        Expand,
        Collaps,
        GetItemObject,

        //Scroll bar
        SetPosition,

        //Datepicker
        SetDate,
        SetDateRange,

        //Calendar
        SetMonth,
        SetYear
    };

    /// <summary>
    /// Names that appear here and in AAOABSLType do not share values: ComboBox is 21 here and 43
    /// there. Converting between the two enums must therefore go by name, never by casting the
    /// number.
    /// </summary>
    public enum AAOABObjectType
    {
        TitleBar,
        DatePicker,
        TextBox,
        PasswordBox,
        Document,
        Calendar,
        CalendarDayButton,
        ProgressBar,
        ScrollBar,
        Separator,
        PushButton,
        SplitButton,
        CheckBox,
        RadioButton,
        StatusBar,
        Indicator,
        SpinButton,
        Link,
        Slider,
        ToolBar,
        ToolTip,
        ComboBox,
        TreeView,
        ListView,
        ToggleButton,
        ComboBoxItem,
        ListItem,
        TreeViewItem,
        Table,
        ColumnHeader,
        Cell,
        Row,
        Label,
        StaticText,
        PageTab,
        PageTabItem,
        Menu,
        MenuBar,
        MenuItem,
        Image,
        Pane,
        Group,
        Window,
        Application,
        ScrollViewer,
        Client
    };

    /// <summary>
    /// Members are spelled like control class names, because SLComponentArtObjects passes a runtime
    /// type name to GetEnumFromString and compares the result with members such as TabStrip,
    /// ComboBox and TreeView. None is 0 and ComboBox is 43.
    /// </summary>
    internal enum AAOABSLType  : int
    {
        None,
        TitleBar,
        DatePicker,
        RadDatePicker,
        C1DateTimePicker,
        TextBox,
        UXTextBox,
        C1TextBoxBase,
        InputTextBox,
        PasswordBox,
        UXPasswordBox,
        RadWatermarkTextBox,
        RichTextBox,
        WatermarkedTextBox,
        Calendar,
        CalendarDayButton,
        RadCalendar,
        C1Calendar,
        ProgressBar,
        ScrollBar,
        Separator,
        RepeatButton,
        UXRepeatButton,
        Button,
        SplitButton,
        UXSplitButton,
        RadButton,
        UXButton,
        CheckBox,
        UXCheckBox,
        RadioButton,
        RadRadioButton,
        UXRadioButton,
        StatusBar,
        Indicator,
        NumericUpDown,
        Slider,
        RadSlider,
        C1RangeSlider,
        ToolBar,
        UXToolBarButton,
        UXToolGroup,
        ToolTip,
        ComboBox,
        RadComboBox,
        RadDropDownButton,
        UXComboBox,
        C1ComboBox,
        TreeView,
        RadTreeView,
        C1TreeView,
        ListBox,
        RadListBox,
        C1ListBox,
        ComboBoxItem,
        RadComboBoxItem,
        ToggleButton,
        RadToggleButton,
        UXToggleButton,
        GlassButton,
        UXDropDownButton,
        UXFlatButton,
        UXStackButton,
        ListBoxItem,
        RadListBoxItem,
        UXListBox,
        TreeViewItem,
        RadTreeViewItem,
        UXTreeView,
        C1TreeViewItem,
        DataGrid,
        UXGridView,
        CubeDataGrid,
        C1DataGrid,
        XamlDataGrid,
        DataGridColumnHeader,
        DataGridRowHeader,
        DataGridRow,
        DataGridCell,
        HyperlinkButton,
        UXHyperlinkButton,
        C1HyperPanel,
        Label,
        GlassLabel,
        TextBlock,
        TabControl,
        RadTabControl,
        UXTabControl,
        C1TabControl,
        TabStrip,
        TabItem,
        RadTabItem,
        C1TabItem,
        TabStripTab,
        Menu,
        MenuBar,
        UXMenuBar,
        C1Menu,
        MenuItem,
        C1MenuItem,
        Image,
        Pane,
        Frame,
        Window,
        Application,
        ScrollViewer,
        Client
    };


    /// <summary>
    /// NONE is 0 and GET_SEARCHED_OBJECT is 9; a default value reads as NONE.
    /// </summary>
    public enum AASLCommandType
    {
        NONE,
        CREATE_AVATAR ,
        DETECT_OBJECT_NODE,
        CAPTURE_OBJECT_NODE,
        START_RECORDING ,
        STOP_RECORDING ,
        PLAY_OBJECT_ACTION ,
        SEARCH_OBJECT ,
        TYPE_MAPPING ,
        GET_SEARCHED_OBJECT 
    }
}
