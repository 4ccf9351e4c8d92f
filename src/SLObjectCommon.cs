using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Automation.SilverlightPlugin
{
    /// <summary>
    /// Handle extra control object to get and set the data.
    /// </summary>
    internal class SLObjectCommon
    {
        AASLCommon _objAASLCommon;
        public SLObjectCommon()
        {
            _objAASLCommon = new AASLCommon();
        }

        /// <summary>
        /// Sets the value of the specified object.
        /// </summary>
        /// <param name="objectToPlay">The object that has the property to be set.</param>
        /// <param name="value">Value to be set.</param>
        /// <returns>
        /// True if the value is set to the object. Otherwise false.
        /// </returns>
        public bool SetValue(object objectToPlay, double value)
        {
            if (objectToPlay == null)
                return false;
            try
            {
                PropertyInfo pInfo = _objAASLCommon.GetProperty(objectToPlay, "Value");
                return SetValue(objectToPlay, pInfo, value);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLObjectCommon", "SetText(object, string)", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A null property means the control has no Value property, which is reported as false
        /// rather than thrown.
        /// </summary>
        private bool SetValue(object objectToPlay, PropertyInfo pInfo, double value)
        {
            if (pInfo == null)
                return false;

            if (_objAASLCommon.SetPropertyValue(objectToPlay, pInfo, value))
                return true;

            return false;
        }

        /// <summary>
        /// When the control sits inside a ScrollViewer, the viewer is scrolled instead of setting
        /// the control's own Value. Any Orientation other than "Horizontal", including a missing
        /// one that converts to an empty string, scrolls vertically.
        /// </summary>
        public bool SetScrollViewrValue(object objectToPlay, double value)
        {
            if (objectToPlay == null)
                return false;

            object parent = _objAASLCommon.GetParent(objectToPlay, "ScrollViewer");

            // The type-name check guards the cast below, so the cast runs only on a type whose
            // name contains "scrollviewer".
            if (parent == null || !parent.GetType().Name.ToLower().Contains("scrollviewer"))
            {
                return SetValue(objectToPlay, value);
            }
            else
            {
                string strOrientation = Convert.ToString(_objAASLCommon.GetPropertyValue(objectToPlay, "Orientation"));
                ScrollViewer viewer = (ScrollViewer)parent;

                // The offset is passed to the viewer as given. For example, a value of 120 with a
                // horizontal control scrolls the viewer 120 units to the right.
                if (strOrientation == "Horizontal")
                    viewer.ScrollToHorizontalOffset(value);
                else
                    viewer.ScrollToVerticalOffset(value);

                return true;
            }
        }

        /// <summary>
        /// Returns the selected date from the specified object. If not the selected date is not set, it returns 
        /// displaydate property as DateTime.
        /// </summary>
        /// <param name="objectToPlay">The object to retrieve the value.</param>
        /// <returns></returns>
        public DateTime GetSelectedDate(object objectToPlay)
        {
            // Returns the selected date. If the selected date is not set, display date will return.
            object currentDate = _objAASLCommon.GetPropertyValue(objectToPlay, "SelectedDate");
            if (currentDate != null)
                return Convert.ToDateTime(currentDate);

            currentDate = _objAASLCommon.GetPropertyValue(objectToPlay, "DisplayDate");
            if (currentDate == null)
                return DateTime.MinValue;

            return Convert.ToDateTime(currentDate);
        }

        /// <summary>
        /// Returns the current value of the checkbox control object.
        /// </summary>
        /// <param name="chkValue">The checkbox control object.</param>
        /// <returns></returns>
        public string GetCheckBoxStatus(object chkValue)
        {
            if (chkValue == null)
                return "Intermideate";

            if (Convert.ToBoolean(chkValue))
                return "Checked";
            else
                return "Unchecked";
        }

        /// <summary>
        /// Returns the current value of the radiobutton control object.
        /// </summary>
        /// <param name="chkValue">The radiobutton control object.</param>
        /// <returns></returns>
        public string GetRadioButtonStatus(object chkValue)
        {
            if (chkValue == null)
                return "Deselected";

            if (Convert.ToBoolean(chkValue))
                return "Selected";
            else
                return "Deselected";
        }

        /// <summary>
        /// Returns items_source object of the specified control object.
        /// </summary>
        /// <param name="objectToPlay">A interface pointer of Silverlight control.</param>
        /// <returns></returns>
        public object GetItemsSource(object objectToPlay)
        {
            try
            {
                return _objAASLCommon.GetPropertyValue(objectToPlay, "ItemsSource");
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLObjectCommon", "GetItemsSource(object)", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns specified row.
        /// </summary>
        /// <param name="objectToPlay">A interface object pointer of Silverlight control.</param>
        /// <param name="rowIndex">Specified index of the row.</param>
        /// <returns></returns>
        public object GetRowAt(DataGrid objectToPlay, int rowIndex)
        {
            int noOfRows = 0;

            foreach (object dataobject in objectToPlay.ItemsSource)
            {
                noOfRows++;
                if (noOfRows == rowIndex)
                    return dataobject;
            }

            return null;
        }

        /// <summary>
        /// Returns xml text from the AASLObject if it is not null.
        /// </summary>
        /// <param name="itemTextControl">Item property of the AASLObject object.</param>
        /// <returns></returns>
        public string GetItemTextIfNotNull(object itemTextControl)
        {
            if (itemTextControl != null && itemTextControl.GetType() == typeof(string))
                return Convert.ToString(itemTextControl);
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns the selected index of the some control objects.
        /// </summary>
        /// <param name="objectToPlay">Contro object pointer.</param>
        /// <returns></returns>
        public int GetComboBoxSelectedIndex(object objectToPlay)
        {
            object currentItem = _objAASLCommon.GetPropertyValue(objectToPlay, "SelectedIndex");

            if (currentItem == null)
                return 0;

            try
            {
                return (Convert.ToInt32(currentItem) + 1);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns list of selcted items if any. Otherwise null value will be returned.
        /// </summary>
        /// <param name="objectToPlay">A reference pointer of the Silverlight object.</param>
        /// <returns></returns>
        public List<string> GetListBoxSelectedIndexes(object objectToPlay)
        {
            try
            {
                List<string> items = new List<string>();
                int currItem = 1;

                ListBox listbox = (ListBox)objectToPlay;

                foreach (object item in listbox.SelectedItems)
                {
                    currItem = listbox.Items.IndexOf(item) + 1;
                    items.Add(currItem.ToString());
                }

                return items;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLObjectCommon", "GetListBoxSelectedIndexes(object)", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Select an item from the list. For ex: ComboBoxItem, TabItem or ListboxItem or other item
        /// inside the List.
        /// </summary>
        /// <param name="itemObject">Item to be selected.</param>
        /// <returns></returns>
        public bool SelectItem(object itemObject)
        {
            AAOABSLType objType = _objAASLCommon.GetEnumFromString(itemObject.GetType().Name);

            switch (objType)
            {
                case AAOABSLType.ComboBoxItem:
                    return SelectComboBoxItem(itemObject);
                case AAOABSLType.ListBoxItem:
                    return SelectListBoxItem(itemObject);
                case AAOABSLType.TabItem:
                    return SelectTabItem(itemObject);
            }
            return false;

        }

        /// <summary>
        /// Select an have a tree item.
        /// </summary>
        /// <param name="tItem">A reference pointer on the tree item.</param>
        /// <returns>True, if the item is selected. otherwise false.</returns>
        public bool SelectAndExpandTreeViewItem(object tItem)
        {
            // Select the item
            if (!_objAASLCommon.SetPropertyValue(tItem, "IsSelected", true))
                return false;

            // Expand it
            if (!_objAASLCommon.SetPropertyValue(tItem, "IsExpanded", true))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the child objects of the node treeviewitem.
        /// </summary>
        /// <param name="depObject">A reference of the dependency object.</param>
        /// <param name="selectableIndex">Selectable index.</param>
        /// <param name="typeName">TreeViewItem type name.</param>
        /// <param name="currentIndex">Current index.</param>
        /// <param name="treeViewItem">Returns a treeview item.</param>
        public void GetDecendentOfType(DependencyObject depObject, int selectableIndex,
            string typeName, ref int currentIndex, ref object treeViewItem)
        {
            int childCount = _objAASLCommon.GetChildrenCount(depObject);

            for (int i = 0; i < childCount; i++)
            {
                // A match found deeper in the recursion ends the loop at every level, so the first
                // match is never overwritten.
                if (treeViewItem != null)
                    return;

                DependencyObject tmpObject = _objAASLCommon.GetChildAt(depObject, i);

                if (tmpObject.GetType().Name == typeName)
                {
                    currentIndex = currentIndex + 1;
                    if (currentIndex == selectableIndex)
                    {
                        treeViewItem = tmpObject;
                        return;
                    }

                    // Get the treeview item expanded property.
                    bool isExpanded = Convert.ToBoolean(_objAASLCommon.GetPropertyValue(tmpObject, "IsExpanded"));

                    // Children of collapsed items are skipped, so the count follows only items
                    // that can be reached by expanding. Nodes of other types are always descended,
                    // because matching items can sit inside templates and panels.
                    if (isExpanded) // Recursive search
                        GetDecendentOfType(tmpObject, selectableIndex, typeName, ref currentIndex, ref treeViewItem);
                }
                else // Recursive search
                    GetDecendentOfType(tmpObject, selectableIndex, typeName, ref currentIndex, ref treeViewItem);

            }
        }

        /// <summary>
        /// Returns true is multiple selection attribute is on.
        /// </summary>
        /// <param name="objectToPlay">The object to check.</param>
        /// <returns></returns>
        public bool IsMultipleSelection(object objectToPlay)
        {
            // SelectionMode is compared by its enum name, so only "Multiple" counts. Other modes,
            // or a missing property, give false.
            var currObject = _objAASLCommon.GetPropertyValue(objectToPlay, "SelectionMode");
            return Convert.ToString(currObject) == "Multiple";
        }

        /// <summary>
        /// Get the date by parsing the specified value.
        /// </summary>
        /// <param name="date">Date to be set.</param>
        /// <param name="dateValue">Returns the parsed date.</param>
        /// <returns></returns>
        public bool GetDateValue(object date, out DateTime dateValue)
        {
            dateValue = DateTime.MinValue;
            DateTimeFormatInfo formatInfo = new DateTimeFormatInfo();

            return DateTime.TryParse(date.ToString(), formatInfo, DateTimeStyles.None, out dateValue);
        }

        /// <summary>
        /// Returns the specified content from the specified silverlight object.
        /// </summary>
        /// <param name="objectToPlay">The object to get the content.</param>
        /// <param name="propertyName">Property name to retrieve. [The property must be an string or an object (such as textblock)]</param>
        /// <returns></returns>
        public string GetContent(object objectToPlay, string propertyName)
        {
            if (objectToPlay == null)
                return string.Empty;

            try
            {
                object name = _objAASLCommon.GetPropertyValue(objectToPlay, propertyName);
                if (name == null)
                    return string.Empty;

                if (name.GetType() == typeof(string))
                    return Convert.ToString(name);

                string controlName = name.GetType().Name.ToLower();

                if (controlName.Equals("textblock"))
                    return Convert.ToString(_objAASLCommon.GetPropertyValue(name, "Text"));

                List<DependencyObject> allChilds = new List<DependencyObject>();
                // allChilds only collects the visited children; its contents are not used here.
                string strText = TraverseFirstChilds(controlName, name as DependencyObject, ref allChilds);

                if (!strText.Equals(string.Empty))
                    return strText;

                // Try to retrieve the Textblock objects.
                DependencyObject objReq = _objAASLCommon.GetChilOfType(objectToPlay as DependencyObject, "textblock");

                if (objReq == null)
                    return string.Empty;

                return Convert.ToString(_objAASLCommon.GetPropertyValue(objReq, "Text"));
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "GetContent(object, string)", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Recursive method to get the all the content from specified object.
        /// </summary>
        /// <param name="dependencyObject">The object to get the content text.</param>
        /// <returns></returns>
        public string GetVisualDescendants(DependencyObject dependencyObject)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(dependencyObject, i);
                    string controlName = child.GetType().Name.ToLower();

                    if (controlName.Equals("string") && sb.Length == 0)
                        sb.Append(Convert.ToString(child));
                    else if (controlName.Equals("textblock") && sb.Length == 0)
                        sb.Append(Convert.ToString(_objAASLCommon.GetPropertyValue(child, "Text")));
                    else if (IsContainerControl(controlName) && sb.Length == 0)
                        sb.Append(Convert.ToString(GetVisualDescendants(child)));
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Prepare an informative AASLObject.
        /// </summary>
        /// <param name="depObject">A valid dependency object.</param>
        /// <param name="pt">Top-left coordinate of the control.</param>
        /// <returns></returns>
        public AASLObject GetAAObject(DependencyObject depObject, Point pt, bool isExtrProp = true)
        {
            AASLObject aaObject = new AASLObject(pt);

            aaObject.GetProperties(depObject);

            // Get the extra properties too.
            if (isExtrProp)
                aaObject.SetExtraProperties(depObject, string.Empty);

            return aaObject;
        }



        #region Private methods

        private bool SelectComboBoxItem(object comboBoxItem)
        {
            try
            {
                ComboBoxItem item = (ComboBoxItem)comboBoxItem;

                // IsSelected is read back after being set, so the result reflects the state the
                // control actually kept.
                if (!_objAASLCommon.SetPropertyValue(item, "IsSelected", true))
                    return false;

                return IsItemSelect(item);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLObjectCommon", "SelectComboBoxItem(object)", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Selection is applied to the control returned by GetTypeControl. The result is always
        /// true, whatever SetPropertyValue reports.
        /// </summary>
        private bool SelectListBoxItem(object listBoxItem)
        {
            object currObject = _objAASLCommon.GetTypeControl((DependencyObject)listBoxItem);
            _objAASLCommon.SetPropertyValue(currObject, "IsSelected", true);

            return true;
        }

        private bool SelectTabItem(object tabItem)
        {
            try
            {
                TabItem item = (TabItem)tabItem;
                item.IsSelected = true;
                return IsItemSelect(item);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLObjectCommon", "SelectTabItem(object)", ex.Message);
                return false;
            }
        }

        private bool IsItemSelect(object item)
        {
            object isSelected = _objAASLCommon.GetPropertyValue(item, "IsSelected");
            return Convert.ToBoolean(isSelected);
        }

        /// <summary>
        /// Looks only one level down and returns the first TextBlock or string child. A
        /// non-container name returns empty without inspecting any children. Every visited child is
        /// appended to childs.
        /// </summary>
        private string TraverseFirstChilds(string controlName, DependencyObject currentObject, ref List<DependencyObject> childs)
        {
            if (IsContainerControl(controlName))
            {
                for (int index = 0; index < VisualTreeHelper.GetChildrenCount(currentObject); index++)
                {

                    DependencyObject obj = VisualTreeHelper.GetChild(currentObject, index);
                    childs.Add(obj);

                    if (obj.GetType().Name.ToLower().Equals("textblock"))
                        return Convert.ToString(_objAASLCommon.GetPropertyValue(obj, "Text"));

                    if (obj.GetType().Equals(typeof(string)))
                        return Convert.ToString(obj);
                }
            }

            return string.Empty;
        }


        private string TraverseChilds(DependencyObject currentObject, ref List<DependencyObject> childs)
        {
            try
            {
                for (int index = 0; index < VisualTreeHelper.GetChildrenCount(currentObject); index++)
                {

                    DependencyObject obj = VisualTreeHelper.GetChild(currentObject, index);
                    childs.Add(obj);

                    if (obj.GetType().Name.ToLower().Equals("textblock"))
                        return Convert.ToString(_objAASLCommon.GetPropertyValue(obj, "Text"));

                    if (obj.GetType().Equals(typeof(string)))
                        return Convert.ToString(obj);
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// controlName must already be lower-case. The Contains tests match families of names, such
        /// as "stackpanel" or "wrappanel" for "panel".
        /// </summary>
        private bool IsContainerControl(string controlName)
        {
            if (controlName.Equals("contentpresenter")
                || controlName.Contains("panel") // Picks various type of Panel controls from SL and WPF.
                || controlName.Equals("grid")
                || controlName.Equals("uniformgrid")
                || controlName.Contains("canvas")
                || controlName.Equals("viewbox")
                || controlName.Equals("scrollviewer")
                || controlName.Equals("border")
                || controlName.Equals("rectangle")
                || controlName.Equals("contentcontrol"))
                return true;
            else
                return false;
        }
        #endregion
    }
}
