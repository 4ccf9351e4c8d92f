/*
 * Reads and drives Rad-family items controls and tree views through reflection, on top of
 * SLBasicObjects. GetItems supplies the item collection for nearly every operation, taking Items
 * or else the Items of DropDownContent, and GetItemText turns an item into text, first from the
 * control type and then through DisplayMemberPath. Tree operations recurse through GetItems and
 * enter only expanded nodes. Where they number nodes, a counter passed by ref gives each node a
 * 1-based depth-first position. Selection by text first resolves to a 1-based position and then
 * goes through SelectItemByIndex. Several methods log exceptions and return null, an empty value,
 * false or 0 instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Windows.Controls.Primitives;

namespace Automation.SilverlightPlugin
{
    /// <summary>
    /// Also supplies protected helpers (GetItems, GetItemText, the list-box and combo-box readers
    /// and the tree walkers) that SLComponentOne calls.
    /// </summary>
    public class SLRadObjects : SLBasicObjects
    {
        /// <summary>
        /// These helper instances are private, so SLComponentOne creates its own separate pair.
        /// </summary>
        AASLCommon _objAASLCommon;
        SLObjectCommon _objSLObjectCommon;
        public SLRadObjects()
        {
            _objAASLCommon = new AASLCommon();
            _objSLObjectCommon = new SLObjectCommon();
        }

        /// <summary>
        /// For a tree with three top-level items where the second is expanded and holds two
        /// children, the count is 3 + 2 = 5.
        /// </summary>
        public override int GetTotalItem(object objectToPlay)
        {
            if (objectToPlay.GetType().Name.ToLower().Contains("treeview"))
            {
                int totalCount = 0;
                GetTotalTreeItem(objectToPlay, ref totalCount);
                return totalCount;
            }
            else
                return GetTotalListBoxItem(objectToPlay);
        }

        public override List<string> GetSelectedIndexes(object objectToPlay)
        {
            try
            {
         
                // Dispatch uses the runtime type name as mapped by GetEnumFromString; types that
                // fall outside these Rad cases get an empty list.
                switch (_objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name))
                {
                    case AAOABSLType.RadComboBox:
                    case AAOABSLType.RadTabControl:
                        List<string> listCount = new List<string>();
                        listCount.Add(_objSLObjectCommon.GetComboBoxSelectedIndex(objectToPlay).ToString());
                        return listCount;
                    case AAOABSLType.RadListBox:
                        return GetListBoxSelectedIndexes(objectToPlay);
                    case AAOABSLType.RadTreeView:
                    case AAOABSLType.RadTreeViewItem:
                        List<string> selectedIndex = new List<string>();
                        int currentIndex = 0;
                        // In index mode each entry is the node's 1-based depth-first position
                        // among nodes reachable through expanded parents.
                        GetTreeViewSelectedIndexOrText(objectToPlay, ref currentIndex, ref selectedIndex, true);
                        return selectedIndex;
                    default:
                        return new List<string>();
                }

            }
                   catch(Exception ex)
            {
                // Any failure in the switch gives null rather than an empty list.
                Logger.WriteLine( "SLRadObjects", "GetListBoxSelectedIndexes(object)", ex.Message );
                return null;
            }
       
        }

        public override List<string> GetSelectedTextes(object objectToPlay)
        {
            try
            {

                switch (_objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name))
                {
                    case AAOABSLType.RadComboBox:
                    case AAOABSLType.RadTabControl:
                        List<string> listCount = new List<string>();
                        listCount.Add(GetComboBoxSelectedText(objectToPlay));
                        return listCount;
                    case AAOABSLType.RadListBox:
                        return GetListBoxSelectedTextes(objectToPlay);
                    case AAOABSLType.RadTreeView:
                    case AAOABSLType.RadTreeViewItem:
                        List<string> selectedIndex = new List<string>();
                        int currentIndex = 0;
                        // Text mode here always reports the node's Header.
                        GetTreeViewSelectedIndexOrText(objectToPlay, ref currentIndex, ref selectedIndex, false);
                        return selectedIndex;
                    default:
                        return new List<string>();
                }
   
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLRadObjects", "GetListBoxSelectedIndexes(object)", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// index is 1-based and, for trees, counts only nodes reachable through expanded parents.
        /// </summary>
        public override bool SelectItemByIndex(object objectToPlay, int index)
        {
            if (objectToPlay.GetType().Name.ToLower().Contains("treeview"))
            {
                int currentIndex = 0;
                object searchedTreItem = null;
                // SelectTreeViewItem receives the index boxed as an int, so it matches by
                // position, not by text.
                SelectTreeViewItem(objectToPlay, index, ref searchedTreItem, ref currentIndex);
                // A null or unselectable result from the walk leads into the else branch below.
                if (_objSLObjectCommon.SelectAndExpandTreeViewItem(searchedTreItem)) return true;
                else {
                    // This second search runs only when the item walk found nothing. It numbers
                    // the nodes afresh, from 1.
                    currentIndex = 0;
                    if (searchedTreItem == null) _objSLObjectCommon.GetDecendentOfType((DependencyObject)objectToPlay, index, AAOABSLType.RadTreeViewItem.ToString(),ref currentIndex, ref searchedTreItem);
                    if (searchedTreItem != null) return _objSLObjectCommon.SelectAndExpandTreeViewItem(searchedTreItem);
                    else return false;
                }
            }
            else if (_objSLObjectCommon.IsMultipleSelection(objectToPlay)) return SelectItemByIndexByCollection(objectToPlay, index);
            else
           {
             // Controls that are neither trees nor multi-selection fall back to SLBasicObjects.
             return base.SelectItemByIndex(objectToPlay, index);
             }
        }

        public override bool SelectItemByText(object objectToPlay, string text)
        {
            // Tree nodes are matched by the text GetItemText gives each node, and the first match
            // in depth-first order wins.
            if (objectToPlay.GetType().Name.ToLower().Contains("treeview"))
            {
                int currentIndex = 0;
                object searchedTreItem = null;
                SelectTreeViewItem(objectToPlay, text, ref searchedTreItem, ref currentIndex);
                if (searchedTreItem == null)
                    return false;
                else
                    return _objSLObjectCommon.SelectAndExpandTreeViewItem(searchedTreItem);
            }
            else
            {
                ItemCollection itemCollection = GetItems(objectToPlay);
                if (itemCollection == null || itemCollection.Count == 0)
                    return false;
                else
                {
                    int index=1;
                    foreach (var item in itemCollection)
                    {
                        // The text comes from the item's control type first and from the
                        // container's DisplayMemberPath otherwise.
                        string val = GetItemText(item, objectToPlay);
                        if (val == text)
                            return SelectItemByIndex(objectToPlay, index);
                        index++;
                    }
                    object itemSource = _objAASLCommon.GetPropertyValue(objectToPlay, "ItemsSource");
                    if (itemSource != null)
                    {
                        // Any enumerable source is walked; it need not be a collection.
                        IEnumerable col = (IEnumerable)itemSource;
                        if (col != null)
                        {
                            // Positions count from 1 again for the source entries, so the index
                            // given to SelectItemByIndex is the entry's place in the source.
                            index = 1;
                            var enumerator = col.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                if (enumerator.Current.ToString() == text)
                                    return SelectItemByIndex(objectToPlay, index);
                                index++;
                            }
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns an empty list when GetItems fails. Otherwise blank item texts are dropped, and
        /// source entries are used only when no item produced any text.
        /// </summary>
        public override List<string> GetItemTextes(object containerItem)
        {
            ItemCollection itemCollection = GetItems(containerItem);
            if (itemCollection == null) return new List<string>();
            else {
                List<string> lstItemTexts = new List<string>();
                int textCount = 0;
                string val = string.Empty;
                foreach (var item in itemCollection)
                {
                    val=GetItemText(item , containerItem);
                    if (val.Equals(string.Empty)) textCount++;
                        else
                        lstItemTexts.Add(val);
                }
                if (textCount == itemCollection.Count)
                {
                    object itemSource = _objAASLCommon.GetPropertyValue(containerItem, "ItemsSource");
                    if (itemSource != null)
                    {
                      IEnumerable col = (IEnumerable)itemSource;
                        if (col != null)
                        {
                            var enumerator = col.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                // Entries are escaped like the item texts; null entries become
                                // empty strings.
                                lstItemTexts.Add(_objAASLCommon.ConvertToString(enumerator.Current));
                            }
                        }
                    }
                }
                return lstItemTexts;
            }
        }

        /// <summary>
        /// Gives 0 when GetItems returns null, that is, when neither Items nor DropDownContent
        /// could be read.
        /// </summary>
        protected int GetTotalListBoxItem(object objectToPlay)
        {
            ItemCollection itemCollection = GetItems(objectToPlay);
            if (itemCollection == null) return 0;
            return itemCollection.Count;
        }

        protected ItemCollection GetItems(object objectToPlay)
        {
            try
            {
                // Items is tried first, and DropDownContent is consulted only when Items reads as
                // null.
                object items = _objAASLCommon.GetPropertyValue(objectToPlay, "Items");
                if (items == null)
                    return ((ItemsControl)_objAASLCommon.GetPropertyValue(objectToPlay, "DropDownContent")).Items;
                return (ItemCollection)items;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLRadObjects", "GetItems()", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// For five items with the second and fourth selected the result is ["2", "4"]. An item
        /// without IsSelected reads as null, which converts to false. A null collection throws
        /// inside the try, so the method returns null.
        /// </summary>
        protected List<string> GetListBoxSelectedIndexes(object objectToPlay)
        {
            try
            {
                List<string> lstIndex = new List<string>();
                int index=1;
                ItemCollection itemCollection = GetItems(objectToPlay);
               
                foreach (var item in itemCollection)
                {
                    bool isSelected = Convert.ToBoolean(_objAASLCommon.GetPropertyValue(item, "IsSelected"));
                    if(isSelected) lstIndex.Add(index.ToString());
                    index++;
                }
                return lstIndex;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLRadObjects", "GetListBoxSelectedIndexes(object)", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Each selected item contributes its Content as text. Unlike the index version, failure
        /// returns an empty list, not null.
        /// </summary>
        protected List<string> GetListBoxSelectedTextes(object objectToPlay)
        {
            try
            {
                List<string> lstSelectedTexts = new List<string>();
                ItemCollection itemCollection = GetItems(objectToPlay);

                foreach (var item in itemCollection)
                {
                    bool isSelected = Convert.ToBoolean(_objAASLCommon.GetPropertyValue(item, "IsSelected"));
                    if (isSelected) lstSelectedTexts.Add(Convert.ToString(_objAASLCommon.GetPropertyValue(item, "Content")));
                }
                return lstSelectedTexts;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLRadObjects", "GetListBoxSelectedTextes(object)", ex.Message);
                return new List<string>();
            }
        }
        
        /// <summary>
        /// No SelectedItem gives an empty string. When the selected item yields no text,
        /// SelectedValue is converted instead.
        /// </summary>
        protected string GetComboBoxSelectedText(object objectToPlay)
        {
            try
            {
                object value = _objAASLCommon.GetPropertyValue(objectToPlay, "SelectedItem");
                if (value == null) return string.Empty;
                string selectedtext = GetItemText(value, objectToPlay);
                if (selectedtext != string.Empty)
                    return selectedtext;
                value = _objAASLCommon.GetPropertyValue(objectToPlay, "SelectedValue");
                return _objAASLCommon.ConvertToString(value);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLRadObjects", "GetComboBoxSelectedText(object)", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Both outcomes pass through ConvertToString, so control text and display-member text come
        /// back in the same form.
        /// </summary>
        protected string GetItemText(object itemObject, object itemContainer)
        {
            string strVal = GetItemTextByControl(itemObject);
            if(strVal!=string.Empty) return _objAASLCommon.ConvertToString(strVal);
            return _objAASLCommon.ConvertToString(GetItemByDisplayMember(itemObject, itemContainer));
        }
        
        /// <summary>
        /// The container's DisplayMemberPath is used as a property name on the item: with "Name",
        /// the item's Name property is read. A null path or any exception gives an empty string.
        /// </summary>
        private string GetItemByDisplayMember(object itemObject, object itemContainer)
        {
            try
            {
                object dispMemberObj = _objAASLCommon.GetPropertyValue(itemContainer, "DisplayMemberPath");
                if (dispMemberObj == null) return string.Empty;
                return Convert.ToString(_objAASLCommon.GetPropertyValue(itemObject, Convert.ToString(dispMemberObj)));
            }
            catch (Exception ex)
            {
                Logger.WriteLine( "SLRadObjects", "GetItemByDisplayMember(object object)" , ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// The enum name is tested by substring in a fixed order (combobox, listbox, tab or
        /// treeview, textbox or textblock), and the first match decides which property is read. A
        /// plain string item is returned as itself; anything else gives an empty string.
        /// </summary>
        private string GetItemTextByControl(object itemObject)
        {
            try
            {
                AAOABSLType enumCtrlType=_objAASLCommon.GetEnumFromString(itemObject.GetType().Name);
                string str = enumCtrlType.ToString();

                if (str.ToLower().Contains("combobox"))
                {
                    return _objSLObjectCommon.GetContent(itemObject, "Content");
                }
                if (str.ToLower().Contains("listbox"))
                {
                    return Convert.ToString(_objAASLCommon.GetPropertyValue(itemObject, "Content"));
                }
                if (str.ToLower().Contains("tab") || str.ToLower().Contains("treeview"))
                {
                    return _objSLObjectCommon.GetContent(itemObject, "Header");
                }
                if (str.ToLower().Contains("textbox") || str.ToLower().Contains("textblock"))
                {
                    return GetText(itemObject);
                }
                if (itemObject.GetType() == typeof(string)) return Convert.ToString(itemObject);
                return string.Empty;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLRadObjects", "GetItemText(object)", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Each level adds its own item count before recursing, so totalCount includes collapsed
        /// nodes but not their children. An exception inside the loop is logged, and the total
        /// keeps what was added so far.
        /// </summary>
        protected void GetTotalTreeItem(object objectToPlay, ref int totalCount)
        {
            ItemCollection items = GetItems(objectToPlay); 
            if (items.Count == 0) return;
            totalCount = totalCount + items.Count;
            try
            {
                foreach (var item in items)
                {
                    object childObject = Convert.ChangeType(item, item.GetType());
                    object val = _objAASLCommon.GetPropertyValue(childObject, "IsExpanded");
                    // A node whose IsExpanded value is null has no expand state and is treated as
                    // a leaf.
                    if (val == null) continue;
                    if (!Convert.ToBoolean(val)) continue;
                    GetTotalTreeItem(childObject, ref totalCount);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLBasicObjects", "GetTotalTreeItem(object, ref int)", ex.Message);
                return;
            }
        }

        /// <summary>
        /// Counterpart of the SLComponentOne walk: the shared counter advances for every visited
        /// node, a node whose IsSelected is null is skipped along with its children, and text mode
        /// reads only Header.
        /// </summary>
        private void GetTreeViewSelectedIndexOrText(object objectToPlay, ref int index, ref List<string> selectedIndex, bool IsIndex = true)
        {
             ItemCollection tcCol = GetItems(objectToPlay); 
            if (tcCol.Count == 0) return;
            foreach (var item in tcCol)
            {
                index = index + 1;
                object childObject = Convert.ChangeType(item, item.GetType());
                object isSelecte = _objAASLCommon.GetPropertyValue(item, "IsSelected");
                if (isSelecte == null) continue;
                if (Convert.ToBoolean(isSelecte))
                {
                    if (IsIndex) selectedIndex.Add(index.ToString());
                    else selectedIndex.Add(Convert.ToString(_objAASLCommon.GetPropertyValue(childObject,"Header")));
                    
                }
                 object val=_objAASLCommon.GetPropertyValue(childObject, "IsExpanded");
                 if (Convert.ToBoolean(val)) GetTreeViewSelectedIndexOrText(childObject, ref index, ref selectedIndex, IsIndex);
            }

        }

        /// <summary>
        /// value is matched as a position when it is an int and as item text when it is a string;
        /// any other type never matches, but nodes are still counted. Searching for 3 among A
        /// (expanded, child B) followed by C numbers A=1, B=2, C=3 and stores C.
        /// </summary>
        protected void SelectTreeViewItem(object objectToPlay, object value, ref object searchedTreItem , ref int currentIndex)
        {
           ItemCollection tcCol = GetItems(objectToPlay);
            if (tcCol.Count == 0) return;
            foreach (var item in tcCol)
            {
                // Once a match is stored, every level of the recursion stops at its next
                // iteration, so the first match in depth-first order is kept.
                if (searchedTreItem != null) return;
               currentIndex = currentIndex + 1;
             object childObject = Convert.ChangeType(item, item.GetType());
            if (value.GetType() == typeof(int))
            {
                if (currentIndex == Convert.ToInt32(value))
                {
                    searchedTreItem = item;
                    return;
                }
            }
            else if (value.GetType() == typeof(string))
            {
                string str = GetItemText(item,objectToPlay);
                if (str == Convert.ToString(value))
                {
                    searchedTreItem = item;
                    return;
                }
            }
             // Only expanded nodes are searched below, and currentIndex carries on through them.
             object val=_objAASLCommon.GetPropertyValue(item, "IsExpanded");
             if (val == null) continue;
             if (!Convert.ToBoolean(val)) continue;
             SelectTreeViewItem(item, value, ref searchedTreItem, ref currentIndex);
            }
              
        }

        /// <summary>
        /// Used for controls reporting multiple selection; index 2 selects itemCollection[1]
        /// through SelectItem.
        /// </summary>
        protected bool SelectItemByIndexByCollection(object objectToPlay, int index)
        {
            ItemCollection itemCollection = GetItems(objectToPlay);
            if (itemCollection==null) return false;
            else if (index < 1 || index > itemCollection.Count) return false;
            // index is 1-based; one outside the items fails above.
            return _objSLObjectCommon.SelectItem(itemCollection[index - 1]);
        }
    }
}
