/*
 * Maps Silverlight visual-tree elements to the abstract AAOABObjectType roles used for automation,
 * and supplies the helpers that locate those elements. A short type name is first screened against
 * an exclusion list. It is then classified by substring rules, by an optional external TypeMapper
 * keyed by full type name, or by a dictionary from AAOABSLType that is filled on first use.
 * Reflection helpers read and write properties by name and turn errors into null or false.
 * Visual-tree helpers climb to parents and roots or search down through children, and hit testing
 * tries the top-most open popup before the application root. The same type names choose the
 * wrapper object for a control, and UpdateLocation derives the plug-in's page offset from the
 * hosting HTML document.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Reflection;
using System.Windows.Browser;
using System.Windows.Input;
using System.Windows.Media;
#endregion
namespace Automation.SilverlightPlugin
{
    /// <summary>
    /// Each instance keeps its own lookup tables and fills them on first use, so a freshly created
    /// AASLCommon, such as the ones GetParent creates, starts with empty tables. The static popUp
    /// is the only state shared across instances, and it is written by GetTopMostPopUp when an open
    /// popup has content.
    /// </summary>
    class AASLCommon
    {
        //Collect control collection
        private Dictionary<AAOABSLType, AAOABObjectType> _listOfControls = new Dictionary<AAOABSLType, AAOABObjectType>();

        //Collect all the control types
        private List<string> _TypeName = new List<string>();

        //To set the pop up
        static public object popUp;

        //Collection of not supported controls
        private List<string> _notSupportedControls;

        /// <summary>
       /// Initializes the list of controls.
        /// </summary>
        private void InitializeControlList()
        {
            // Fills the AAOABSLType to AAOABObjectType map read by GetControlType and
            // IsTypeMatched(AAOABSLType). Keys must be unique: Dictionary.Add throws
            // ArgumentException on a repeated key, and the catch only logs it, so every entry
            // after that one is left out.
            try
            {
                // The Count guard makes the table fill once per instance, and every later call
                // returns at once, even if an earlier fill stopped partway.
                if (_listOfControls.Count > 0)
                    return;

                // Several Silverlight types share one abstract role. For example, DataGridRow and
                // DataGridRowHeader both map to Row, and ScrollViewer maps to Client, the same
                // value GetControlType returns for anything unmapped.
                _listOfControls.Add(AAOABSLType.Application, AAOABObjectType.Application);
                _listOfControls.Add(AAOABSLType.DataGridRow, AAOABObjectType.Row);
                _listOfControls.Add(AAOABSLType.DataGridCell, AAOABObjectType.Cell);
                _listOfControls.Add(AAOABSLType.CheckBox, AAOABObjectType.CheckBox);
                _listOfControls.Add(AAOABSLType.DataGridColumnHeader, AAOABObjectType.ColumnHeader);
                _listOfControls.Add(AAOABSLType.ComboBox, AAOABObjectType.ComboBox);
                _listOfControls.Add(AAOABSLType.ComboBoxItem, AAOABObjectType.ComboBoxItem);
                _listOfControls.Add(AAOABSLType.RichTextBox, AAOABObjectType.Document);
                _listOfControls.Add(AAOABSLType.Frame, AAOABObjectType.Group);
                _listOfControls.Add(AAOABSLType.Image, AAOABObjectType.Image);
                _listOfControls.Add(AAOABSLType.Indicator, AAOABObjectType.Indicator);
                _listOfControls.Add(AAOABSLType.Label, AAOABObjectType.Label);
                _listOfControls.Add(AAOABSLType.HyperlinkButton, AAOABObjectType.Link);
                _listOfControls.Add(AAOABSLType.ListBoxItem, AAOABObjectType.ListItem);
                _listOfControls.Add(AAOABSLType.ListBox, AAOABObjectType.ListView);
                _listOfControls.Add(AAOABSLType.TabControl, AAOABObjectType.PageTab);
                _listOfControls.Add(AAOABSLType.TabItem, AAOABObjectType.PageTabItem);
                _listOfControls.Add(AAOABSLType.ProgressBar, AAOABObjectType.ProgressBar);
                _listOfControls.Add(AAOABSLType.Button, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.RadioButton, AAOABObjectType.RadioButton);
                _listOfControls.Add(AAOABSLType.DataGridRowHeader, AAOABObjectType.Row);
                _listOfControls.Add(AAOABSLType.ScrollBar, AAOABObjectType.ScrollBar);
                _listOfControls.Add(AAOABSLType.Client, AAOABObjectType.Separator);
                _listOfControls.Add(AAOABSLType.Slider, AAOABObjectType.Slider);
                _listOfControls.Add(AAOABSLType.NumericUpDown, AAOABObjectType.SpinButton);
                _listOfControls.Add(AAOABSLType.SplitButton, AAOABObjectType.SplitButton);
                _listOfControls.Add(AAOABSLType.TextBlock, AAOABObjectType.StaticText);
                _listOfControls.Add(AAOABSLType.StatusBar, AAOABObjectType.StatusBar);
                _listOfControls.Add(AAOABSLType.DataGrid, AAOABObjectType.Table);
                _listOfControls.Add(AAOABSLType.TextBox, AAOABObjectType.TextBox);
                _listOfControls.Add(AAOABSLType.TitleBar, AAOABObjectType.TitleBar);
                _listOfControls.Add(AAOABSLType.ToggleButton, AAOABObjectType.ToggleButton);
                _listOfControls.Add(AAOABSLType.ToolBar, AAOABObjectType.ToolBar);
                _listOfControls.Add(AAOABSLType.ToolTip, AAOABObjectType.ToolTip);
                _listOfControls.Add(AAOABSLType.TreeView, AAOABObjectType.TreeView);
                _listOfControls.Add(AAOABSLType.TreeViewItem, AAOABObjectType.TreeViewItem);
                _listOfControls.Add(AAOABSLType.PasswordBox, AAOABObjectType.PasswordBox);
                _listOfControls.Add(AAOABSLType.DatePicker, AAOABObjectType.DatePicker);
                _listOfControls.Add(AAOABSLType.Calendar, AAOABObjectType.Calendar);
                _listOfControls.Add(AAOABSLType.CalendarDayButton, AAOABObjectType.CalendarDayButton);
                _listOfControls.Add(AAOABSLType.ScrollViewer, AAOABObjectType.Client);

                // The entries from here on map third-party and derived control types onto the same
                // roles as the built-in controls. GetControlType only reaches them when a short
                // name parses as an AAOABSLType and none of its substring rules matched first.
                _listOfControls.Add(AAOABSLType.RepeatButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.RadButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.RadListBox, AAOABObjectType.ListView);
                _listOfControls.Add(AAOABSLType.RadListBoxItem, AAOABObjectType.ListItem);
                _listOfControls.Add(AAOABSLType.RadComboBox, AAOABObjectType.ComboBox);
                _listOfControls.Add(AAOABSLType.RadDropDownButton, AAOABObjectType.ComboBox);
                _listOfControls.Add(AAOABSLType.RadComboBoxItem, AAOABObjectType.ListItem);
                _listOfControls.Add(AAOABSLType.RadSlider, AAOABObjectType.Slider);
                _listOfControls.Add(AAOABSLType.RadWatermarkTextBox, AAOABObjectType.TextBox);
                _listOfControls.Add(AAOABSLType.RadRadioButton, AAOABObjectType.RadioButton);
                _listOfControls.Add(AAOABSLType.RadToggleButton, AAOABObjectType.ToggleButton);
                _listOfControls.Add(AAOABSLType.RadTabControl, AAOABObjectType.PageTab);
                _listOfControls.Add(AAOABSLType.RadTabItem, AAOABObjectType.PageTabItem);
                _listOfControls.Add(AAOABSLType.RadTreeView, AAOABObjectType.TreeView);
                _listOfControls.Add(AAOABSLType.RadTreeViewItem, AAOABObjectType.TreeViewItem);
                _listOfControls.Add(AAOABSLType.RadCalendar, AAOABObjectType.Calendar);
                _listOfControls.Add(AAOABSLType.RadDatePicker, AAOABObjectType.DatePicker);

                // This group maps every button variant, including drop-down, split, stack and
                // toggle buttons, to PushButton rather than to SplitButton or ToggleButton.
                _listOfControls.Add(AAOABSLType.UXButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.UXDropDownButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.UXFlatButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.UXRepeatButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.UXSplitButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.UXStackButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.UXToggleButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.UXComboBox, AAOABObjectType.ComboBox);
                _listOfControls.Add(AAOABSLType.UXTextBox, AAOABObjectType.TextBox);
                _listOfControls.Add(AAOABSLType.UXPasswordBox, AAOABObjectType.PasswordBox);
                _listOfControls.Add(AAOABSLType.UXCheckBox, AAOABObjectType.CheckBox);
                _listOfControls.Add(AAOABSLType.UXRadioButton, AAOABObjectType.RadioButton);
                _listOfControls.Add(AAOABSLType.UXToolBarButton, AAOABObjectType.PushButton);
                _listOfControls.Add(AAOABSLType.UXToolGroup, AAOABObjectType.ToolBar);
                _listOfControls.Add(AAOABSLType.UXGridView, AAOABObjectType.Table);
                _listOfControls.Add(AAOABSLType.UXListBox, AAOABObjectType.ListView);
                _listOfControls.Add(AAOABSLType.UXTreeView, AAOABObjectType.TreeView);
                _listOfControls.Add(AAOABSLType.UXTabControl, AAOABObjectType.PageTab);
                _listOfControls.Add(AAOABSLType.UXMenuBar, AAOABObjectType.MenuBar);
                _listOfControls.Add(AAOABSLType.GlassLabel, AAOABObjectType.Label);
                _listOfControls.Add(AAOABSLType.UXHyperlinkButton, AAOABObjectType.Link);

                // Names in this group that contain combobox, treeview, tabitem or tabcontrol are
                // classified by the substring rules in GetControlType before this map is read.
                // Only the date picker, text box, slider, panel, calendar, grid and list box
                // entries decide the result through the map.
                _listOfControls.Add(AAOABSLType.C1DateTimePicker, AAOABObjectType.DatePicker);
                _listOfControls.Add(AAOABSLType.C1TextBoxBase, AAOABObjectType.TextBox);
                _listOfControls.Add(AAOABSLType.C1RangeSlider, AAOABObjectType.Slider);
                _listOfControls.Add(AAOABSLType.C1ComboBox, AAOABObjectType.ComboBox);
                _listOfControls.Add(AAOABSLType.C1TreeView, AAOABObjectType.TreeView);
                _listOfControls.Add(AAOABSLType.C1TreeViewItem, AAOABObjectType.TreeViewItem);

                _listOfControls.Add(AAOABSLType.C1HyperPanel, AAOABObjectType.Link);
                _listOfControls.Add(AAOABSLType.C1TabControl, AAOABObjectType.PageTab);
                _listOfControls.Add(AAOABSLType.C1TabItem, AAOABObjectType.PageTabItem);
                _listOfControls.Add(AAOABSLType.C1Calendar, AAOABObjectType.Calendar);
                _listOfControls.Add(AAOABSLType.C1DataGrid, AAOABObjectType.Table);
                _listOfControls.Add(AAOABSLType.C1ListBox, AAOABObjectType.ListView);

                // These grid and text box names contain none of the substrings GetControlType
                // tests first, so their map entry is what decides the role.
                _listOfControls.Add(AAOABSLType.XamlDataGrid, AAOABObjectType.Table);
                _listOfControls.Add(AAOABSLType.CubeDataGrid, AAOABObjectType.Table);
                _listOfControls.Add(AAOABSLType.WatermarkedTextBox, AAOABObjectType.TextBox);

                // TabStrip and TabStripTab contain neither tabitem nor tabcontrol, so these two
                // are classified only through this map, as PageTab and PageTabItem.
                _listOfControls.Add(AAOABSLType.TabStrip, AAOABObjectType.PageTab);
                _listOfControls.Add(AAOABSLType.TabStripTab, AAOABObjectType.PageTabItem);
                _listOfControls.Add(AAOABSLType.InputTextBox, AAOABObjectType.TextBox);

            }
            catch (Exception ex)
            {
                // A failure is only logged, and the map keeps whatever entries were added before
                // it.
                Logger.WriteLine("AASLCommon", "InitializeControlList", ex.Message);
            }
        }

        #region Initialize TypeName

        /// <summary>
        /// Method to initialize all the type name
        /// </summary>
        private void InitializeTypeName()
        {
            // Builds the list of built-in type names, each produced by the enum's ToString, that
            // IsTypeNameFound checks against. Like the control map, it is filled once per
            // instance.
            try
            {
                if (_TypeName.Count > 0)
                    return;

                // The entries are enum names and List.Contains compares strings exactly, so a
                // lookup matches "CheckBox" but not "checkbox".
                _TypeName.Add(AAOABSLType.Application.ToString());
                _TypeName.Add(AAOABSLType.DataGridCell.ToString());
                _TypeName.Add(AAOABSLType.CheckBox.ToString());
                _TypeName.Add(AAOABSLType.DataGridColumnHeader.ToString());
                _TypeName.Add(AAOABSLType.ComboBox.ToString());
                _TypeName.Add(AAOABSLType.RichTextBox.ToString());
                _TypeName.Add(AAOABSLType.Frame.ToString());
                _TypeName.Add(AAOABSLType.Image.ToString());
                _TypeName.Add(AAOABSLType.Indicator.ToString());
                _TypeName.Add(AAOABSLType.Label.ToString());
                _TypeName.Add(AAOABSLType.HyperlinkButton.ToString());
                _TypeName.Add(AAOABSLType.ListBoxItem.ToString());
                _TypeName.Add(AAOABSLType.ListBox.ToString());
                _TypeName.Add(AAOABSLType.Menu.ToString());
                _TypeName.Add(AAOABSLType.MenuBar.ToString());
                _TypeName.Add(AAOABSLType.MenuItem.ToString());
                _TypeName.Add(AAOABSLType.TabControl.ToString());
                _TypeName.Add(AAOABSLType.TabItem.ToString());
                _TypeName.Add(AAOABSLType.ProgressBar.ToString());
                _TypeName.Add(AAOABSLType.Button.ToString());
                _TypeName.Add(AAOABSLType.RadioButton.ToString());
                _TypeName.Add(AAOABSLType.DataGridRowHeader.ToString());
                _TypeName.Add(AAOABSLType.ScrollBar.ToString());
                _TypeName.Add(AAOABSLType.Client.ToString());
                _TypeName.Add(AAOABSLType.Slider.ToString());
                _TypeName.Add(AAOABSLType.NumericUpDown.ToString());
                _TypeName.Add(AAOABSLType.SplitButton.ToString());
                _TypeName.Add(AAOABSLType.TextBlock.ToString());
                _TypeName.Add(AAOABSLType.StatusBar.ToString());
                _TypeName.Add(AAOABSLType.DataGrid.ToString());
                _TypeName.Add(AAOABSLType.TextBox.ToString());
                _TypeName.Add(AAOABSLType.TitleBar.ToString());
                _TypeName.Add(AAOABSLType.ToggleButton.ToString());
                _TypeName.Add(AAOABSLType.ToolBar.ToString());
                _TypeName.Add(AAOABSLType.ToolTip.ToString());
                _TypeName.Add(AAOABSLType.TreeView.ToString());
                _TypeName.Add(AAOABSLType.TreeViewItem.ToString());

            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "InitializeControlList", ex.Message);
            }
        }


        #endregion


        #region Reflection Related

        /// <summary>
        /// Method returns the property of an object
        /// </summary>
        /// <param name="objectToPlay">Object to play</param>
        /// <param name="property">Object property</param>
        /// <returns></returns>
        public PropertyInfo GetProperty(object objectToPlay, string property)
        {
            // Looks up a public instance property by exact name on the runtime type. A null
            // objectToPlay, or a name that matches more than one property, throws inside the try,
            // so both come back as null, the same as a name that is not found.
            try
            {
                Type objectType = objectToPlay.GetType();
                return objectType.GetProperty(property);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetProperty", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get the property value of an object
        /// </summary>
        /// <param name="pInfo">Property Information</param>
        /// <param name="dObject">Dependency Object</param>
        /// <returns></returns>
        public object GetPropertyValue(object dObject, PropertyInfo pInfo)
        {
            // Reads the property without index arguments. An indexer, a null pInfo, a write-only
            // property or a getter that throws all yield null, which callers cannot tell apart
            // from a property whose value really is null.
            try
            {
                return pInfo.GetValue(dObject, null);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetPropertyValue", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Get the value of a property
        /// </summary>
        /// <param name="depObject">dependency object</param>
        /// <param name="propertyName">property name</param>
        /// <returns></returns>
        public object GetPropertyValue(object depObject, string propertyName)
        {
            // A null object returns null before any reflection is tried, and GetProperty already
            // maps a missing or ambiguous name to null, which is checked next.
            if (depObject == null)
                return null;

            PropertyInfo pInfo = GetProperty(depObject, propertyName);

            try
            {
                if (pInfo == null)
                    return null;

                // The PropertyInfo overload catches its own read failures and returns null.
                return GetPropertyValue(depObject, pInfo);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetPropertyValue", ex.Message);
                return null;
            }
        }




        /// <summary>
        /// Sets the property value
        /// </summary>
        /// <param name="objectToPlay">Object to play</param>
        /// <param name="pInfo">Object Property info</param>
        /// <param name="valueToSet">Property value</param>
        /// <returns></returns>
        public bool SetPropertyValue(Object objectToPlay, PropertyInfo pInfo, Object valueToSet)
        {
            // Writes with no index arguments and reports success as true. A read-only property, a
            // value of the wrong type or a null pInfo throws, and the catch turns that into false,
            // so the caller learns only that the write failed and the reason goes to the log.
            try
            {
                pInfo.SetValue(objectToPlay, valueToSet, null);
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "SetPropertyValue", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets the property value
        /// </summary>
        public bool SetPropertyValue(object objectToPlay, string propertyName, object valueToSet)
        {
            // Same contract by name: it returns false for a null target, for a name GetProperty
            // cannot resolve, or for any write the PropertyInfo overload rejects.
            try
            {
                if (objectToPlay == null)
                    return false;

                PropertyInfo pInfo = GetProperty(objectToPlay, propertyName);

                if (pInfo == null)
                    return false;

                return SetPropertyValue(objectToPlay, pInfo, valueToSet);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "SetPropertyValue", ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Get the type of an object
        /// </summary>
        /// <param name="dControl">Control to play</param>
        /// <returns></returns>
        public object GetTypeControl(DependencyObject dControl)
        {
            // dControl must not be null, because GetType runs before the try block, so a null
            // argument throws to the caller instead of returning null.
            Type tType = dControl.GetType();

            try
            {
                // The conversion targets the object's own runtime type. If it throws, the failure
                // is logged and null is returned.
                return Convert.ChangeType(dControl, tType, null);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetTypeControl", ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Wraps VisualTreeHelper.GetChildrenCount. On any exception, such as one caused by a null
        /// object, it returns 0, so the callers' child loops run zero times.
        /// </summary>
        public int GetChildrenCount(DependencyObject dObject)
        {
            try
            {
                return VisualTreeHelper.GetChildrenCount(dObject);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetChildrenCount", ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Wraps VisualTreeHelper.GetChild. An index outside 0 to count minus 1, or a null parent,
        /// is logged and returns null.
        /// </summary>
        public DependencyObject GetChildAt(DependencyObject dObject, int cIndex)
        {
            try
            {
                return VisualTreeHelper.GetChild(dObject, cIndex);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetChildAt", ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Returns Application.Current.MainWindow. Any exception is swallowed without logging and
        /// gives null, which makes GetRootObject fall back to the focused element.
        /// </summary>
        private DependencyObject GetMeinWindow()
        {
            try
            {
                return Application.Current.MainWindow;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Only the first entry of the open-popup collection is examined. When it has content, the
        /// Popup itself is stored in the static popUp field and its Child is returned as the tree
        /// to search.
        /// </summary>
        public DependencyObject GetTopMostPopUp()
        {
            try
            {
                // The as cast yields null when the collection from GetOpenPopups is not a
                // List<Popup>, and that case is reported the same way as no open popup.
                List<Popup> popups = VisualTreeHelper.GetOpenPopups() as List<Popup>;
                if (popups == null)
                    return null;

                if (popups.Count == 0)
                    return null;

                // A first popup with no Child gives null without touching popUp, so the field
                // keeps whatever an earlier call stored.
                if (popups[0].Child != null)
                {
                    popUp = popups[0];
                    return popups[0].Child;
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetTopMostPopUp()", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the root element dependency object
        /// </summary>
        /// <returns></returns>
        public DependencyObject GetRootObject()
        {
            // Picks a starting element in a fixed order: the main window, then the focused
            // element, then the RootVisual. It climbs from either of the first two to their
            // topmost visual ancestor.
            try
            {
                DependencyObject rootObject = GetMeinWindow();
                // GetFocusedElement returns an object, and the as cast keeps only a
                // DependencyObject and turns anything else into null.
                if (rootObject == null)
                    rootObject = FocusManager.GetFocusedElement() as DependencyObject;

                //At this stage, root object should be Visual Root
                if (rootObject == null)
                    return Application.Current.RootVisual;

                // Climbing is needed because the focused element can sit deep in the tree.
                // GetRootElement returns the element itself when it has no parent.
                return GetRootElement(rootObject);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetRootObject", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets the root element
        /// </summary>
        /// <param name="focusedObject"></param>
        /// <returns></returns>
        public DependencyObject GetRootElement(DependencyObject focusedObject)
        {
            // Recurses one level per ancestor until VisualTreeHelper.GetParent returns null, so
            // the call depth equals the element's depth in the tree. For a TextBox in a Grid that
            // has no parent, the calls go TextBox then Grid, and the Grid is returned.
            try
            {
                DependencyObject parentElement = VisualTreeHelper.GetParent(focusedObject);
                if (parentElement == null)
                    return focusedObject;

                return GetRootElement(parentElement);
            }
            catch (Exception ex)
            {
                // An exception at any level returns null, and the outer calls pass that null back
                // unchanged.
                Logger.WriteLine("AASLCommon", "GetRootElement", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns whether a control has been installed for playback
        /// </summary>
        /// <param name="cType"></param>
        /// <returns></returns>
        private bool IsTypeNameFound(string cType)
        {
            // Checks for an exact, case-sensitive match against the built-in names from
            // InitializeTypeName, filling that list first if needed.
            try
            {
                InitializeTypeName();
                return (_TypeName.Contains(cType));
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLConstants", "IsTypeNameFound", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// get enum value
        /// </summary>
        /// <param name="cType">Control type</param>
        /// <returns></returns>
        public AAOABSLType GetEnumFromString(string cType)
        {
            // Parses ignoring case, so "checkbox" and "CheckBox" give the same value. An unknown
            // name, an empty string or null throws and is mapped to None, which IsTypeMatched
            // rejects and GetControlType turns into Client.
            try
            {
                return (AAOABSLType)Enum.Parse(typeof(AAOABSLType), cType, true);
            }
            catch (Exception)
            {
                return AAOABSLType.None;
            }
        }

        /// <summary>
        /// Returns whether a control is supported or not.
        /// </summary>
        /// <param name="cType">Control name</param>
        /// <returns></returns>
        public bool IsTypeMatched(string cType)
        {
            // A short type name counts as supported unless it is on the exclusion list, so any
            // unlisted name, including an unknown custom control, returns true. The match is exact
            // and case-sensitive: "Grid" returns false but "grid" returns true.
            try
            {
              // The exclusion list is rebuilt as a new List on each call, so it holds exactly the
              // names added in InitializeNotSupportedControlsList.
              InitializeNotSupportedControlsList();
               return !_notSupportedControls.Contains(cType);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "IsTypeMatched", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns whether a control is supported on AASLPlugin.
        /// </summary>
        /// <param name="ctrlType">Control type</param>
        /// <returns></returns>
        public bool IsTypeMatched(AAOABSLType ctrlType)
        {
            // Unlike the string overload, this one is an inclusion test: only types present as
            // keys in the control map count as supported. None is rejected before the map is even
            // filled.
            try
            {
                if (ctrlType == AAOABSLType.None) return false;
                InitializeControlList();
                return _listOfControls.ContainsKey(ctrlType);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "IsTypeMatched(AAOABSLType)", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// className must not be null when TypeMapper is set, because ToLower is called on it
        /// outside any try block. ctype is passed on unchanged to the one-argument overload.
        /// </summary>
        public AAOABObjectType GetControlType(string ctype, string className)
        {
            // An entry in TypeMapper, keyed by the lower-cased full type name, overrides the
            // name-based mapping. Without a mapper or a matching key, GetControlType(string)
            // decides from the short name.
            if (AASLExecutorEngine.TypeMapper == null)
                return GetControlType(ctype);

            else if (AASLExecutorEngine.TypeMapper.ContainsKey(className.ToLower()))
                return AASLExecutorEngine.TypeMapper[className.ToLower()];

            return GetControlType(ctype);
        }

        /// <summary>
        /// Return Abstracted objecttype
        /// </summary>
        /// <param name="cType"></param>
        /// <returns></returns>
        public AAOABObjectType GetControlType(string cType)
        {
            // The substring rules run on the lower-cased name before the dictionary is read, and
            // their order matters because item names contain container names. "listboxitem"
            // contains "listbox", so the item test comes first. Likewise ComboBoxItem comes before
            // "combo", TabItem before TabControl, and TreeViewItem or "node" before "tree".
            try
            {
                // For example, "RadListBoxItem" lower-cases to "radlistboxitem", contains
                // "listboxitem" and returns ListItem without reaching the map.
                if (cType.ToLower().Contains(AAOABSLType.ListBoxItem.ToString().ToLower()) || cType.ToLower().Contains("listitem"))
                    return AAOABObjectType.ListItem;

                // This test matches the role name "listview" as well as "listbox", so a type named
                // like a ListView is caught here too.
                if (cType.ToLower().Contains(AAOABObjectType.ListView.ToString().ToLower()) || cType.ToLower().Contains("listbox"))
                    return AAOABObjectType.ListView;

                if (cType.ToLower().Contains(AAOABSLType.ComboBoxItem.ToString().ToLower()) || cType.ToLower().Contains("comboitem"))
                    return AAOABObjectType.ComboBoxItem;

                // Any name containing "combo" lands here once the item test above has failed, for
                // example "RadComboBox". "RadDropDownButton" does not contain it and is resolved
                // by the map instead.
                if (cType.ToLower().Contains(AAOABObjectType.ComboBox.ToString().ToLower()) || cType.ToLower().Contains("combo"))
                    return AAOABObjectType.ComboBox;
                
                // Only "tabitem" is tested for items, so "RadTabItem" and "C1TabItem" match here,
                // while "TabStripTab" falls through to the map.
                if (cType.ToLower().Contains(AAOABSLType.TabItem.ToString().ToLower()))
                    return AAOABObjectType.PageTabItem;

                if (cType.ToLower().Contains(AAOABSLType.TabControl.ToString().ToLower()) || cType.ToLower().Contains("pagetab"))
                    return AAOABObjectType.PageTab;

                // "node" is matched anywhere in the name, so any type whose name contains it is
                // classified as TreeViewItem.
                if (cType.ToLower().Contains("treeitem") || cType.ToLower().Contains(AAOABSLType.TreeViewItem.ToString().ToLower()) || cType.ToLower().Contains("node"))
                    return AAOABObjectType.TreeViewItem;

                // After the item test, any remaining name containing "tree" becomes a TreeView,
                // for example "UXTreeView".
                if (cType.ToLower().Contains(AAOABSLType.TreeView.ToString().ToLower()) || cType.ToLower().Contains("tree"))
                    return AAOABObjectType.TreeView;

                // Only names that escaped every substring rule reach the map, so the control map
                // is filled here rather than at the top.
                InitializeControlList();

                //Return Abstracted content
                AAOABSLType ctrlType = GetEnumFromString(cType);
                // A name that does not parse and a parsed value missing from the map both fall
                // back to Client.
                if (ctrlType == AAOABSLType.None)
                    return AAOABObjectType.Client;

                if (!_listOfControls.ContainsKey(ctrlType))
                    return AAOABObjectType.Client;

        
                return _listOfControls[ctrlType];
            }
            catch (Exception ex)
            {
                // A null cType throws at the first ToLower and also ends here, so a null name
                // comes back as Client.
                Logger.WriteLine("AASLCommon", "GetControlType", ex.Message);
                return AAOABObjectType.Client;
            }

        }

        /// <summary>
        /// To convert the propery value to an xml-escaped string
        /// </summary>
        /// <param name="propertyValue">Property value</param>
        /// <returns></returns>
        public string ConvertToString(object propertyValue)
        {
            // Null, and values whose string form is empty, both give an empty string before any
            // replacement is tried.
            if (propertyValue == null)
                return string.Empty;

            // Non-string values are escaped as their text form, so the integer 5 becomes "5".
            string prValue = Convert.ToString(propertyValue);
            if (prValue == string.Empty)
                return string.Empty;

            try
            {
                // The ampersand is replaced first so the entities added afterwards are not escaped
                // a second time. For example, "a<b" becomes "a&lt;b" and not "a&amp;lt;b".
                // Character code 2 is removed outright.
                return prValue.Replace("&", "&amp;").Replace("'", "&apos;").Replace(">", "&gt;").Replace("<", "&lt;").Replace(Convert.ToString('"'), "&quot;").Replace(Convert.ToString(Convert.ToChar(2)), string.Empty);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "ConvertToString", ex.Message);
                return string.Empty;
            }
        }


        /// <summary>
        /// To convert an xml-escaped string back to plain text
        /// </summary>
        /// <param name="propertyValue"></param>
        /// <returns></returns>
        public string ReplaceXMLCharecter(object propertyValue)
        {
            // Same null and empty handling as ConvertToString. For string input, the pair restores
            // the original text, except for the removed character code 2.
            if (propertyValue == null)
                return string.Empty;

            string prValue = Convert.ToString(propertyValue);
            if (prValue == string.Empty)
                return string.Empty;

            try
            {
                // Reverses the five entities that ConvertToString produces, the ampersand last so
                // that a decoded "&amp;lt;" stays "&lt;". The character removed there cannot be
                // restored.
                return prValue.Replace("&apos;", "'").Replace("&gt;", ">").Replace("&lt;", "<").Replace("&quot;", Convert.ToString('"')).Replace("&amp;", "&");
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "ReplaceXMLCharecter", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the visual parent of a control
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public DependencyObject GetVisualParent(object control)
        {
            // Unlike GetParent, this returns the immediate parent whatever its type. A null
            // control gives null, and a non-DependencyObject argument throws InvalidCastException
            // inside the try, which is logged and also gives null.
            try
            {
                if (control == null) return null;

                return VisualTreeHelper.GetParent((DependencyObject)control);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetVisualParent", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns parent object
        /// </summary>
        /// <param name="control">Control</param>
        /// <returns></returns>
        public DependencyObject GetParent(object control)
        {
            // Climbs the visual tree until it finds a parent whose short type name is not on the
            // exclusion list, skipping layout elements such as Grid or Border. The cast is outside
            // any try block, so control must be a DependencyObject.
            if (control == null) return null;

            DependencyObject parent = VisualTreeHelper.GetParent((DependencyObject)control);
            // Reaching the top without a supported ancestor returns the root object, found by a
            // separate AASLCommon instance, rather than null.
            if (parent == null) return new AASLCommon().GetRootObject();

            // Example: for a TextBlock inside a Border inside a Button, the Border is excluded and
            // skipped, and the Button is returned.
            if (IsTypeMatched(parent.GetType().Name))
                return parent;

            return GetParent(parent);
        }

        /// <summary>
        /// Applies only to silverlight
        /// </summary>
        /// <returns></returns>
        public Grid GetRootLayout()
        {
            // Takes the first visual child of the RootVisual and returns it only when its type is
            // exactly Grid. A subclass of Grid gives null, and so does a root with no children,
            // the latter through the logged exception.
            try
            {
                DependencyObject rootObject = Application.Current.RootVisual;

                DependencyObject childRoot = VisualTreeHelper.GetChild(rootObject, 0);
                if (childRoot.GetType() == typeof(Grid))
                    return childRoot as Grid;

                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetRootLayout", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the parent object of the specified type
        /// </summary>
        /// <param name="control">Control</param>
        /// <param name="controlType">Control type</param>
        /// <returns></returns>
        public object GetParent(object control, string controlType)
        {
            // Searches upward for the first ancestor whose short type name equals controlType
            // exactly, case included. Running out of ancestors returns the root object rather than
            // null, so a non-null result alone does not show that a match was found.
            try
            {
                if (control == null) return null;

                DependencyObject parent = VisualTreeHelper.GetParent((DependencyObject)control);
                if (parent == null) return new AASLCommon().GetRootObject();

                if (parent.GetType().Name == controlType)
                    return parent;

                return GetParent(parent, controlType);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetParent(object, string)", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Finds the child of a particular type of control
        /// </summary>
        /// <param name="objectToPlay">Dependency object</param>
        /// <param name="type">Type of control</param>
        /// <returns></returns>
        public DependencyObject GetChilOfType(DependencyObject objectToPlay, string type)
        {
            // Depth-first, pre-order search: each child is tested before its own descendants, and
            // the first match is returned, comparing short type names without regard to case. The
            // child at index 0 and its whole subtree are searched before the child at index 1.
            int cnt = GetChildrenCount(objectToPlay);
            for (int i = 0; i < cnt; i++)
            {
                DependencyObject rootObject = GetChildAt(objectToPlay, i);
                if (rootObject.GetType().Name.ToLower() == type.ToLower()) return rootObject;

                DependencyObject data = GetChilOfType(rootObject, type);
                if (data != null)
                    return data;
            }
            // Null means no descendant matched, including when objectToPlay has no children or
            // GetChildrenCount failed.
            return null;
        }


        /// <summary>
        /// Returns the top-most supported dependency object under cursor
        /// </summary>
        /// <param name="coordinate">cursor coordinate</param>
        /// <returns>Top-most supported dependency object</returns>
        public DependencyObject DetectObject(Point coordinate, AAOABObjectType targetType)
        {
            // Searches the top-most open popup first, so an element in the popup is preferred over
            // one beneath it at the same point. Only when the popup yields nothing is the root
            // object searched.
            DependencyObject data = null;
            // This local shadows the static popUp field, and GetTopMostPopUp updates that field as
            // a side effect.
            DependencyObject popUp = GetTopMostPopUp();
            if (popUp != null)
            {
                data = DetectObject(popUp as UIElement, coordinate, targetType);
                if (data == null)
                {
                    popUp = GetRootObject();
                    return DetectObject(popUp as UIElement, coordinate, targetType);
                }
                else
                    return data;
            }
            else
            {
                popUp = GetRootObject();
                return DetectObject(popUp as UIElement, coordinate, targetType);
            }
        }

        /// <summary>
        /// Returns the top-most supported dependency object under cursor
        /// </summary>
        /// <param name="coordinate">cursor coordinate</param>
        /// <returns>Top-most supported dependency object</returns>
        public DependencyObject DetectObject(UIElement rootObject, Point Coordinate, AAOABObjectType targetType)
        {
            // minValue starts at int.MaxValue so that any role value below it replaces it.
            int minValue = int.MaxValue;
            UIElement selectedObject= null;            

            try
            {
                // Collects the elements under the point within rootObject's subtree. The as cast
                // gives null if the result is not a List<UIElement>, and the foreach then throws
                // into the catch, which returns null.
                List<UIElement> objMultiple = VisualTreeHelper.FindElementsInHostCoordinates(Coordinate, rootObject) as List<UIElement>;
                foreach (UIElement d in objMultiple)
                {
                    string ctype = d.GetType().Name;
                    // Excluded layout types such as Grid or Border are skipped before
                    // classification.
                    if (!IsTypeMatched(ctype))
                    {
                        continue;
                    }
                    AAOABObjectType otype = GetControlType(ctype, d.GetType().FullName);
                    // With a specific target, the first element in the returned order that
                    // classifies as that role wins at once. With Client as the target there is no
                    // early return, and the element with the lowest numeric role value is chosen.
                    if (targetType != AAOABObjectType.Client)
                    {
                        if (otype == targetType)
                            return d;
                    }

                    // Example: if the hit list holds elements with role values 12, 5 and 5, the
                    // first 5 is kept, because the comparison is strict and a later equal value
                    // does not replace it.
                    int cont = Convert.ToInt32(otype);
                    if (cont < minValue)
                    {
                        minValue = cont;
                        selectedObject = d;
                    }
                }               

                // Null when nothing under the point got past the exclusion list.
                if (selectedObject == null) return null;

                return selectedObject;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "DetectObject(Point)", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Initializes not supported controls
        /// </summary>
        private void InitializeNotSupportedControlsList()
        {
            // These names are compared with GetType().Name exactly, so they are short class names,
            // not full names. Adding one makes IsTypeMatched(string) skip that type during hit
            // testing, parent climbing and selected-item searches.
            _notSupportedControls = new List<string>();

            _notSupportedControls.Add("Border");
            _notSupportedControls.Add("Canvas");
            _notSupportedControls.Add("ContentControl");
            _notSupportedControls.Add("DataPager");
            _notSupportedControls.Add("Ellipse");
            _notSupportedControls.Add("Grid");
            _notSupportedControls.Add("GridSplitter");
            _notSupportedControls.Add("MediaElement");
            _notSupportedControls.Add("MultiScaleImage");
            _notSupportedControls.Add("Rectangle");
            _notSupportedControls.Add("ScrollViewer");
            _notSupportedControls.Add("StackPanel");
            _notSupportedControls.Add("ViewBox");
            _notSupportedControls.Add("WebBrowser");
            _notSupportedControls.Add("DomainDataSource");
            _notSupportedControls.Add("ScrollContentPresenter");
            _notSupportedControls.Add("ContentPresenter");
            _notSupportedControls.Add("ItemsPresenter");
            _notSupportedControls.Add("Path");
            _notSupportedControls.Add("ButtonSpinner");
            _notSupportedControls.Add("DomainUpDown");
            _notSupportedControls.Add("WrapPanel");
            _notSupportedControls.Add("BusyIndicator");
            // Menu, MenuBar and MenuItem are excluded here, so hit testing and parent climbing
            // pass over them, and the control map has no key for them either.
            _notSupportedControls.Add("Menu");
            _notSupportedControls.Add("MenuBar");
            _notSupportedControls.Add("MenuItem");
            _notSupportedControls.Add("TextBoxView");
            _notSupportedControls.Add("ButtonChrome");

        }

        /// <summary>
        /// Returns the type of base object
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public SLBasicObjects TypeBasedObjectInitialization(Object objectToPlay)
        {
            // objectToPlay must not be null, since GetType is called with no try block. Both names
            // are lower-cased, so every prefix test ignores case. The Silverlight RadioButton
            // gives "radiobutton", which starts with "rad" but is excluded by the second test, and
            // its "system." namespace leads to SLBasicObjects.
            string ctype = objectToPlay.GetType().Name.ToLower();
            string fullName = objectToPlay.GetType().FullName.ToLower();
            // The order matters. A type in a Telerik namespace, or one named with "rad" other than
            // Silverlight's RadioButton, takes the Telerik handler before the other prefixes are
            // checked. C1 is checked by type name only, ComponentWays needs both a "xaml" type name
            // and its namespace, and everything else gets the basic handler.
            if ((ctype.StartsWith("rad") && !ctype.StartsWith("radiobutton")) || fullName.StartsWith("telerik"))
                return new SLRadObjects();
            else if (fullName.StartsWith("componentart"))
                return new SLComponentArtObjects();
            else if (ctype.StartsWith("c1"))
                return new SLComponentOne();
            else if (ctype.StartsWith("xaml") && fullName.StartsWith("componentways"))
                return new SLComponentWays();
            else
                return new SLBasicObjects();
        }

        /// <summary>
        /// Updates mouse location
        /// </summary>
        /// <returns></returns>
        public Point UpdateLocation()
        {
            // Computes the page position of the Silverlight plug-in minus the page scroll: it
            // reads the scroll offset first, then measures the hosting object element.
            string ext = "";
            double x = 0;
            double y = 0;

            // The scroll offset comes from window.pageXOffset and pageYOffset when present. The
            // casts expect the browser bridge to return doubles and throw otherwise, since this
            // part is outside any try block.
            if (HtmlPage.Window.GetProperty("pageXOffset") != null)
            {
                x = (double)HtmlPage.Window.GetProperty("pageXOffset");
                y = (double)HtmlPage.Window.GetProperty("pageYOffset");
            }

            // When both window offsets are zero or absent, the document element's scrollLeft and
            // scrollTop are tried, each falling back to the body's value when the element's value
            // is missing or zero.
            if (x == 0 && y == 0)
            {
                if (HtmlPage.Document.DocumentElement != null)
                {
                    if (HtmlPage.Document.DocumentElement.GetProperty("scrollLeft") != null && (double)HtmlPage.Document.DocumentElement.GetProperty("scrollLeft") != 0)
                        x = (double)HtmlPage.Document.DocumentElement.GetProperty("scrollLeft");
                    else
                        x = (double)HtmlPage.Document.Body.GetProperty("scrollLeft");
                    if (HtmlPage.Document.DocumentElement.GetProperty("scrollTop") != null && (double)HtmlPage.Document.DocumentElement.GetProperty("scrollTop") != 0)
                        y = (double)HtmlPage.Document.DocumentElement.GetProperty("scrollTop");
                    else
                        y = (double)HtmlPage.Document.Body.GetProperty("scrollTop");

                    // As a last step, the body's parent element is read when both values are still
                    // zero.
                    if (x == 0 && y == 0)
                    {
                        x = (double)HtmlPage.Document.Body.Parent.GetProperty("scrollLeft");
                        y = (double)HtmlPage.Document.Body.Parent.GetProperty("scrollTop");
                    }
                }
            }

            Point tp = new Point(0, 0);
            try
            {
                // Every object element on the page is visited, and those whose type lacks
                // "silverlight" are skipped. Each qualifying element overwrites tp, so the last
                // such element in document order decides the result.
                ScriptObjectCollection so = HtmlPage.Document.GetElementsByTagName("object");
                if (so.Count > 0)
                {
                    for (int j = 0; j < so.Count; j++)
                    {
                        int pageX = 0;
                        int pageY = 0;
                        ScriptObject myParent = so[j];
                        try
                        {
                            // If reading the type fails, the empty catch lets the element be
                            // measured anyway instead of skipped.
                            ext = myParent.GetProperty("type").ToString();
                            if (!ext.ToLower().Contains("silverlight"))
                                continue;
                        }
                        catch (Exception) { }

                        try
                        {
                            // Sums offsetLeft and offsetTop up the offsetParent chain to get the
                            // element's page position. Example: an object at offsetLeft 20 inside
                            // a parent at offsetLeft 100, with horizontal scroll 30, gives pageX
                            // 120 and a point x of 90.
                            do
                            {
                                pageX += Convert.ToInt32(myParent.GetProperty("offsetLeft"));
                                pageY += Convert.ToInt32(myParent.GetProperty("offsetTop"));
                                myParent = (ScriptObject)myParent.GetProperty("offsetParent");
                            } while (myParent != null);
                            // Convert.ToInt32 rounds fractional scroll values to the nearest
                            // integer, with halves going to the even neighbour, before the
                            // subtraction.
                            tp = new Point((pageX - Convert.ToInt32(x)), (pageY - Convert.ToInt32(y)));
                        }
                        catch (Exception) { }



                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "UpdateLocation()", ex.Message);
            }

            // Returns (0, 0) when no qualifying element was measured successfully.
            return tp;
        }

        /// <summary>
        /// Returns the selected item
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public DependencyObject GetSelectedItem(DependencyObject parent, AAOABObjectType type)
        {
            // Depth-first search for the first descendant of the requested role whose IsSelected
            // property is true.
            int cnt = GetChildrenCount(parent);

            for (int j = 0; j < cnt; j++)
            {
                DependencyObject child = GetChildAt(parent, j);
                if (child == null)
                    continue;

                DependencyObject data = null;

                // Excluded layout children, and supported children of another role, are searched
                // through. A child of the requested role is not searched into, and it is returned
                // only when IsSelected converts to true. A missing IsSelected property reads as
                // null, and Convert.ToBoolean(null) gives false.
                if (!IsTypeMatched(child.GetType().Name))
                    data = GetSelectedItem(child, type);
                else if (type != GetControlType(child.GetType().Name, child.GetType().FullName))
                    data = GetSelectedItem(child, type);
                else if (Convert.ToBoolean(GetPropertyValue(child, "IsSelected")))
                    data = child;

                // The first selected match in pre-order is returned, so a selected item inside an
                // earlier sibling is found before one in a later sibling.
                if (data != null)
                    return data;
            }
            return null;
        }

        /// <summary>
        /// Return the item type
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        public AAOABSLType GetItemType(string role)
        {
            // Maps a container role name to the Silverlight type of its items. The role must be
            // spelled exactly as the AAOABObjectType name, case included, and any other string
            // gives None.
            try
            {
                if (role == AAOABObjectType.ComboBox.ToString())
                    return AAOABSLType.ComboBoxItem;

                if (role == AAOABObjectType.ListView.ToString())
                    return AAOABSLType.ListBoxItem;

                if (role == AAOABObjectType.TreeView.ToString())
                    return AAOABSLType.TreeViewItem;

                if (role == AAOABObjectType.PageTab.ToString())
                    return AAOABSLType.TabItem;

                // Calendar roles map to the day-button type, so their items are CalendarDayButton
                // elements.
                if (role == AAOABObjectType.Calendar.ToString())
                    return AAOABSLType.CalendarDayButton;

                return AAOABSLType.None;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObjectNode", "GetItemType()", ex.Message);
                return AAOABSLType.None;
            }
        }

        #endregion


    }
}
