/*
 * Keeps the string constants the plugin uses to build XML replies, name control properties and
 * types, mark object states and escape XML characters. Every member is a const, so its value is
 * copied into each use at compile time. Several members share a value, and many member names
 * differ from the strings they hold, so code that matches text must go by the value, not by the
 * member name.
 */
namespace Automation.SilverlightPlugin
{
    /// <summary>
    /// Internal, so these constants are visible only inside this assembly.
    /// </summary>
    internal class AASLConstants
    {
        #region XML Constants

        /// <summary>
        /// Composite format string with two placeholders: string.Format(_xmlPropertyString, "Text",
        /// "abc") gives &lt;Prop Nam='Text' Val='abc'/&gt;. Both values land inside apostrophes, so
        /// a value holding an apostrophe, ampersand or angle bracket must first be replaced with
        /// the entities below, or the element is no longer well-formed XML.
        /// </summary>
        public const string _xmlPropertyString = "<Prop Nam='{0}' Val='{1}'/>";

        #region XML TAGS

        #region Node Property Constants

        /// <summary>
        /// Tags come in open and close pairs; a child block, a PluginObject and a PluginObjectNode
        /// each start with the first tag of its pair and end with the second.
        /// </summary>
        public const string _xmlChildOpen = "<Chld>";
        public const string _xmlChildClose = "</Chld>";
        public const string PluginObjStart = "<PluginObject>";
        public const string PluginObjEnd = "</PluginObject>";
        public const string PluginObjNodeStart = "<PluginObjectNode>";
        public const string PluginObjNodeEnd = "</PluginObjectNode>";

        #endregion

        #endregion
        #endregion

        #region Object Action Constants
        public const string Prop_MultiSelectionMode = "Multiple";

        #endregion

        #region Property and Functions Names

        /// <summary>
        /// Each value is the exact name of a property, and in several the member name differs from
        /// it: Checked holds "IsChecked", IsSelect "IsSelected", IsEnable "IsEnabled",
        /// DisplayMember "DisplayMemberPath" and Column "Columns".
        /// </summary>
        public const string Text = "Text";
        public const string Password = "Password";
        public const string Name = "Name";
        public const string Checked = "IsChecked";
        public const string Items = "Items";
        public const string SelectedIndex = "SelectedIndex";
        public const string SelectionMode = "SelectionMode";
        public const string IsSelect = "IsSelected";
        public const string SelectedItem = "SelectedItem";
        public const string SelectedValue = "SelectedValue";
        public const string Content = "Content";
        public const string IsDropDownOpen = "IsDropDownOpen";
        public const string IsExpanded = "IsExpanded";
        public const string Header = "Header";
        public const string ItemsSource = "ItemsSource";
        public const string Matrix = "Matrix";
        public const string Item = "Item";
        public const string Parent = "Parent";
        public const string TargetType = "TargetType";
        public const string Chars = "Chars";
        public const string Child = "Child";
        public const string Children = "Children";
        public const string Template = "Template";
        public const string Tag = "Tag";
        public const string Cursor = "Cursor";
        public const string Language = "Language";
        public const string Clip = "Clip";
        public const string Effect = "Effect";
        public const string Projection = "Projection";
        public const string OpacityMask = "OpacityMask";
        public const string RenderTransformOrigin = "RenderTransformOrigin";
        public const string CacheMode = "CacheMode";
        public const string Dispatcher = "Dispatcher";
        public const string CaretBrush = "CaretBrush";
        public const string Command = "Command";
        public const string CommandParameter = "CommandParameter";
        public const string TextDecorations = "TextDecorations";
        public const string Style = "Style";
        public const string DataContext = "DataContext";
        public const string BorderBrush = "BorderBrush";
        public const string ColumnWidth = "ColumnWidth";
        public const string DisplayMember = "DisplayMemberPath";
        public const string IsReadOnly = "IsReadOnly";
        public const string IsEnable = "IsEnabled";
        public const string Value = "Value";
        public const string SelectedDate = "SelectedDate";
        public const string DisplayDate = "DisplayDate";
        public const string DisplayDateStart = "DisplayDateStart";
        public const string DisplayDateEnd = "DisplayDateEnd";
        public const string Count = "Count";
        public const string Selection = "Selection";
        public const string Column = "Columns";
        
        #endregion

        #region Control Event

        /// <summary>
        /// These hold control type names; CtrlTab holds "TabControl", not "Tab".
        /// </summary>
        public const string CtrlComboBox = "ComboBox";
        public const string CtrlListBox = "ListBox";
        public const string CtrlTab = "TabControl";

        #endregion

        #region Special Characters In XML

        /// <summary>
        /// Each raw symbol is followed by its XML entity. When escaping, the ampersand must be
        /// replaced first: if "&lt;" is replaced first it becomes "&amp;lt;", and a later ampersand
        /// pass would turn that into "&amp;amp;lt;".
        /// </summary>
        public const string Spcl_SymbolAmp = "&";
        public const string Spcl_Ampersand = "&amp;";
        public const string Spcl_SymbolLt = "<";
        public const string Spcl_LessThen = "&lt;";
        public const string Spcl_SymbolGt = ">";
        public const string Spcl_GreaterThen = "&gt;";
        /// <summary>
        /// Unlike its neighbours this is a char, not a string, so using it with Spcl_Quotation in
        /// string.Replace needs ToString() first.
        /// </summary>
        public const char Spcl_SymbolQuot = '\"';
        public const string Spcl_Quotation = "&quot;";
        public const string Spcl_SymbolApos = "'";
        public const string Spcl_Apostrophe = "&apos;";
        /// <summary>
        /// Holds the entity-escaped form of "&lt;sep&gt;", the marker as it reads inside text that
        /// has already been escaped.
        /// </summary>
        public const string Seperator = "&lt;sep&gt;";
        
        #endregion

        #region Silverlight Constants

        /// <summary>
        /// Several of these share values with the property names above: ObjProp_Name and Name both
        /// hold "Name", and the same goes for Value, Parent and Path, which also equals the Path
        /// type name further down, so a string alone cannot tell which constant it came from.
        /// </summary>
        public const string ObjProp_UniqueID = "UniqueID";
        public const string ObjProp_ID = "ID";
        public const string ObjProp_Name = "Name";
        public const string ObjProp_Value = "Value";
        public const string ObjProp_Class = "Class";
        public const string ObjProp_Parent = "Parent";
        /// <summary>
        /// ObjProp_WindowTitle and ObjProp_DefaultAction contain a space, so neither can serve as
        /// an XML element or attribute name.
        /// </summary>
        public const string ObjProp_WindowTitle = "Window Title";
        public const string ObjProp_Role = "Role";
        public const string ObjProp_Type = "Type";
        public const string ObjProp_Path = "Path";
        public const string ObjProp_Index = "Index";
        public const string ObjProp_Left = "Left";
        public const string ObjProp_Top = "Top";
        public const string ObjProp_Width = "Width";
        public const string ObjProp_Height = "Height";
        public const string ObjProp_ClickX = "ClickX";
        public const string ObjProp_ClickY = "ClickY";
        public const string ObjProp_Description = "Description";
        public const string ObjProp_States = "States";
        public const string ObjProp_DefaultAction = "Default Action";
        public const string ObjProp_CustomType = "CustomType";

        public const string PlayProp_Action = "ActionToPlay";
        public const string PlayProp_Value1 = "PlayValue1";
        public const string PlayProp_Value2 = "PlayValue2";

        /// <summary>
        /// State_Checked holds "Checked", while the property constant Checked holds "IsChecked";
        /// state texts and property names are separate sets.
        /// </summary>
        public const string State_Checked = "Checked";
        public const string State_Unchecked = "Unchecked";
        public const string State_Intermideate = "Intermideate";
        public const string State_Selected = "Selected";
        public const string State_Deselected = "Deselected";

        #region Custom controls

        #region SilverlightToolkit composite controls Type
        /// <summary>
        /// Each type constant is a bare name without a namespace, the form Type.Name gives for a
        /// type of that name.
        /// </summary>
        public const string Border = "Border";
        public const string Canvas = "Canvas";
        public const string ContentControl = "ContentControl";
        public const string DataPager = "DataPager";
        public const string Ellipse = "Ellipse";
        public const string Grid = "Grid";
        public const string GridSplitter = "GridSplitter";
        public const string MediaElement = "MediaElement";
        public const string MultiScaleImage = "MultiScaleImage";
        public const string Rectangle = "Rectangle";
        public const string ScrollViewer = "ScrollViewer";
        public const string StackPanel = "StackPanel";
        public const string ViewBox = "ViewBox";
        public const string WebBrowser = "WebBrowser";
        public const string DomainDataSource = "DomainDataSource";
        public const string ScrollContentPresenter = "ScrollContentPresenter";
        public const string ContentPresenter = "ContentPresenter";
        public const string ItemsPresenter = "ItemsPresenter";
        public const string Path = "Path";
        #endregion

        #region ComponentArt controls Type
        public const string ButtonSpinner = "ButtonSpinner";
        public const string DomainUpDown = "DomainUpDown";
        public const string WrapPanel = "WrapPanel";
        public const string BusyIndicator = "BusyIndicator";        
        public const string Menu = "Menu";
        public const string MenuBar = "MenuBar";
        public const string MenuItem = "MenuItem";
        #endregion

        #region Microsoft internal controls Type
        public const string TextBoxView = "TextBoxView";
        public const string ButtonChrome = "ButtonChrome";
        
        #endregion

        #endregion
        
        #endregion
    }
}
