/*
 * Reads and drives C1-family list, combo, tab and tree controls and data grids through reflection,
 * on top of SLRadObjects. The item, selection and text methods follow the SLRadObjects versions
 * but route on the C1 members of AAOABSLType. Every grid cell is reached through GetCellElement,
 * which scrolls the grid, refreshes its layout and then asks for the cell by zero-based row and
 * column. GetCellByText and ExtractTable set the shared fields _totalRow, _totalCol and
 * _searchText before calling GetOrCompareCellsValue. That helper fills a table when given an array
 * and searches for text when given null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Reflection;

namespace Automation.SilverlightPlugin
{
    /// <summary>
    /// Public methods take 1-based rows, columns and item positions and turn them into the 0-based
    /// values the controls use.
    /// </summary>
    public class SLComponentOne : SLRadObjects
    {
        AASLCommon _objAASLCommon;
        SLObjectCommon _objSLObjectCommon;
        object _objecttoPlay = null;
        /// <summary>
        /// _totalRow and _totalCol bound both loops in GetOrCompareCellsValue and the header loop
        /// in GetTableTitle, so they must be set before either runs.
        /// </summary>
        int _totalRow = 0;
        int _totalCol = 0;
        /// <summary>
        /// _searchText is compared only in search mode (null table), and it keeps its last value
        /// between calls.
        /// </summary>
        string _searchText = null;
        public SLComponentOne() 
        {
            _objAASLCommon = new AASLCommon();
            _objSLObjectCommon = new SLObjectCommon();
        }

        /// <summary>
        /// A runtime type name containing "treeview", in any case, counts items level by level,
        /// descending only into expanded nodes; any other control counts its direct items.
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

        /// <summary>
        /// Returns an empty list for types outside these cases and null when any step throws, so
        /// callers must handle both.
        /// </summary>
        public override List<string> GetSelectedIndexes(object objectToPlay)
        {
            try
            {

                switch (_objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name))
                {
                    case AAOABSLType.C1ComboBox:
                    case AAOABSLType.C1TabControl:
                        List<string> listCount = new List<string>();
                        // Combo boxes and tab controls give a one-element list holding the index
                        // that GetComboBoxSelectedIndex reports.
                        listCount.Add(_objSLObjectCommon.GetComboBoxSelectedIndex(objectToPlay).ToString());
                        return listCount;
                    case AAOABSLType.C1ListBox:
                        return GetListBoxSelectedIndexes(objectToPlay);
                    case AAOABSLType.C1TreeView:
                    case AAOABSLType.C1TreeViewItem:
                        List<string> selectedIndex = new List<string>();
                        int currentIndex = 0;
                        // currentIndex is passed by ref through the recursion, so nested nodes
                        // continue the parent's numbering: for root A (expanded, children B and C)
                        // followed by D, the numbers are A=1, B=2, C=3, D=4.
                        GetTreeViewSelectedIndexOrText(objectToPlay, ref currentIndex, ref selectedIndex, true);
                        return selectedIndex;
                    default:
                        return new List<string>();
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLComponentOne", "GetSelectedIndexes(object)", ex.Message);
                return null;
            }

        }

        /// <summary>
        /// Same dispatch as GetSelectedIndexes, but each entry is the item's text instead of its
        /// position.
        /// </summary>
        public override List<string> GetSelectedTextes(object objectToPlay)
        {
            try
            {

                switch (_objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name))
                {
                    case AAOABSLType.C1ComboBox:
                    case AAOABSLType.C1TabControl:
                        List<string> listCount = new List<string>();
                        listCount.Add(GetComboBoxSelectedText(objectToPlay));
                        return listCount;
                    case AAOABSLType.C1ListBox:
                        return GetListBoxSelectedTextes(objectToPlay);
                    case AAOABSLType.C1TreeView:
                    case AAOABSLType.C1TreeViewItem:
                        List<string> selectedIndex = new List<string>();
                        int currentIndex = 0;
                        // In text mode a selected tree node with visual children yields the text
                        // from GetVisualDescendants, and one without children yields its Header.
                        GetTreeViewSelectedIndexOrText(objectToPlay, ref currentIndex, ref selectedIndex, false);
                        return selectedIndex;
                    default:
                        return new List<string>();
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLine("SLComponentOne", "GetListBoxSelectedIndexes(object)", ex.Message);
                return null;
            }
        }
 

        /// <summary>
        /// index is 1-based; for trees it counts only nodes reachable through expanded parents, in
        /// depth-first order.
        /// </summary>
        public override bool SelectItemByIndex(object objectToPlay, int index)
        {
            if (objectToPlay.GetType().Name.ToLower().Contains("treeview"))
            {
                int currentIndex = 0;
                object searchedTreItem = null;
                SelectTreeViewItem(objectToPlay, index, ref searchedTreItem, ref currentIndex);
                // If the item walk found a node but it could not be selected, the descendant
                // search below is skipped and the same node is tried once more.
                if (_objSLObjectCommon.SelectAndExpandTreeViewItem(searchedTreItem)) return true;
                else {
                    currentIndex = 0;
                    // The fallback search restarts numbering at zero and looks for visual
                    // descendants whose type matches the given enum name.
                    if (searchedTreItem == null) _objSLObjectCommon.GetDecendentOfType((DependencyObject)objectToPlay, index, AAOABSLType.RadTreeViewItem.ToString(), ref currentIndex, ref searchedTreItem);
                    if (searchedTreItem != null) return _objSLObjectCommon.SelectAndExpandTreeViewItem(searchedTreItem);
                    else return false;
                }
            }
            else if (_objSLObjectCommon.IsMultipleSelection(objectToPlay)) return SelectItemByIndexByCollection(objectToPlay, index);
            else
            {
                // Single-selection, non-tree controls use the base implementation.
                return base.SelectItemByIndex(objectToPlay, index);
            }
        }

        /// <summary>
        /// A tree is searched by node text across expanded nodes. Other controls are matched first
        /// against item texts and then against the ToString of each ItemsSource entry, and the
        /// first match is selected by its 1-based position.
        /// </summary>
        public override bool SelectItemByText(object objectToPlay, string text)
        {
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
                // An empty Items collection returns false before ItemsSource is checked.
                if (itemCollection == null || itemCollection.Count == 0)
                    return false;
                else
                {
                    int index = 1;
                    foreach (var item in itemCollection)
                    {
                        string val = base.GetItemText(item, objectToPlay);
                        if (val == text)
                            return SelectItemByIndex(objectToPlay, index);
                        index++;
                    }
                    object itemSource = _objAASLCommon.GetPropertyValue(objectToPlay, "ItemsSource");
                    if (itemSource != null)
                    {
                        IEnumerable col = (IEnumerable)itemSource;
                        if (col != null)
                        {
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
        /// Non-empty item texts are kept and blanks dropped. Only when every item gives an empty
        /// text is ItemsSource used: for items giving "", "B" and "" the result is ["B"] with no
        /// fallback. A zero-item collection also takes the fallback, because 0 equals 0.
        /// </summary>
        public override List<string> GetItemTextes(object containerItem)
        {
            ItemCollection itemCollection = GetItems(containerItem);
            if (itemCollection == null) return new List<string>();
            else
            {
                List<string> lstItemTexts = new List<string>();
                int textCount = 0;
                string val = string.Empty;
                foreach (var item in itemCollection)
                {
                    val = base.GetItemText(item, containerItem);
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
                                lstItemTexts.Add(_objAASLCommon.ConvertToString(enumerator.Current));
                            }
                        }
                    }
                }
                return lstItemTexts;
            }
        }

            public override int GetRowCount(object objectToPlay)
            {
          
            // A control with no items source reports zero rows without asking the base class.
            object ctrlCol = _objSLObjectCommon.GetItemsSource(objectToPlay);
            if (ctrlCol == null) return 0;
            
            try
            {
                // Convert.ToInt32 of a null property value gives 0, so a missing TotalItemCount
                // also falls through to base.GetRowCount.
                int val=Convert.ToInt32(_objAASLCommon.GetPropertyValue(ctrlCol, "TotalItemCount"));
                if (val == 0)
                    val = base.GetRowCount(objectToPlay);
                return val;
            }
            catch (Exception)
            {
                return base.GetRowCount(objectToPlay);
            }
           
        }


        /// <summary>
        /// Row 1, column 1 becomes GetCell(0, 0); an empty string is returned when the grid yields
        /// no cell.
        /// </summary>
        public override string GetCellByIndex(object objectToPlay, int row, int col)
        {
            string cellValue=string.Empty;
            object oCell = GetCellElement(objectToPlay, row - 1, col - 1);
            if (oCell != null) return cellValue=GetCellText(_objAASLCommon.GetPropertyValue(oCell, "Text"));
            return cellValue;
        }

        public override bool SetCellByIndex(object objectToPlay, int row, int col, string text)
        {
            // The value is written through the chain cell, Presenter, Content, and false is
            // returned as soon as any link is null.
            object oCell = GetCellElement(objectToPlay, row - 1, col -1);
            if (oCell == null) return false;
            object oPres = _objAASLCommon.GetPropertyValue(oCell, "Presenter");
            if (oPres == null) return false;
            object ocont = _objAASLCommon.GetPropertyValue(oPres, "Content");
            if (ocont == null) return false;
            return SetCellText(ocont,text);
        }

        public override string GetCellByText(object objectToPlay, string text)
        {
            string[,] FillTable = null;
            // The row count here comes from base.GetRowCount, not from the TotalItemCount override
            // above.
            _totalRow = base.GetRowCount(objectToPlay);
            _totalCol = GetColumnCount(objectToPlay);
            _searchText = text;
            // Passing a null table puts GetOrCompareCellsValue into search mode, so the result is
            // "row,col" (1-based) or "0,0".
            return GetOrCompareCellsValue(objectToPlay, ref FillTable);
        }

        public override bool SetCellByText(object objectToPlay, string newText, string oldtext)
        {
            // A found cell such as "3,2" leads to SetCellByIndex(…, 3, 2, …) and so to GetCell(2,
            // 1).
            string row_Col = GetCellByText(objectToPlay, oldtext);
            int row = 0;
            int col=0;
            if (row_Col.Contains(","))
            {
               try
	{
                    string[] str = row_Col.Split(new char[]{','});
		            row=Convert.ToInt32(str[0]);
                    col=Convert.ToInt32(str[1]);
	}
	catch (Exception ex)
	{
		 // A parse failure is only logged; row and col stay 0 and the check below returns false.
		 Logger.WriteLine("ERROR:-"+ ex.Message);
	}   
            }
            else
            {
                return false;
            }
            // A miss comes back as "0,0", which parses to zeros and fails this check.
            if (row > 0 && col > 0)
            {
                return SetCellByIndex(objectToPlay, row, col, newText);
            }
            return false;
        }

        /// <summary>
        /// Get table data fromm datagrid
        /// </summary>
        public override string[,] ExtractTable(object objectToPlay)
        {
            _totalRow = base.GetRowCount(objectToPlay);
            _totalCol = GetColumnCount(objectToPlay); 
            // One extra row is reserved for column headers: a 3-row, 2-column grid gives a 4 x 2
            // array.
            string[,] FillTable = new string[_totalRow + 1, _totalCol];

            bool containTableHeader = false;
            // GetTableTitle writes headers into row 0. With no header found, the array is
            // reallocated without that row, and the flag tells the fill step whether to shift data
            // rows down by one.
            containTableHeader = GetTableTitle(objectToPlay, ref FillTable); 
            if (!containTableHeader)
            {
                    FillTable = null;
                    FillTable = new string[_totalRow , _totalCol];
            }
            
            GetOrCompareCellsValue(objectToPlay, ref FillTable, containTableHeader);
                
            return FillTable;
        }

        /// <summary>
        /// Every visited item increments the shared index before its selection is checked. An item
        /// whose IsSelected value is null is skipped together with its children, because continue
        /// also skips the recursion.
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
                    else
                    {
                        string val = string.Empty;
                        int childCount = _objAASLCommon.GetChildrenCount((DependencyObject)childObject);
                        if (childCount > 0)
                        {
                            try
                            {
                                val = _objSLObjectCommon.GetVisualDescendants((DependencyObject)childObject);
                            }
                            catch { }
                            selectedIndex.Add(val);
                        }
                        else
                        {

                            val = Convert.ToString(_objAASLCommon.GetPropertyValue(childObject, "Header"));
                            selectedIndex.Add(val);
                        }
                    }
                }
                object isExpanded = _objAASLCommon.GetPropertyValue( childObject, "IsExpanded");
                // Convert.ToBoolean of a null IsExpanded value is false, so such nodes are not
                // descended into.
                if (Convert.ToBoolean(isExpanded)) GetTreeViewSelectedIndexOrText(childObject, ref index, ref selectedIndex, IsIndex);
            }

        }

        /// <summary>
        /// Returns true if any column gives a non-null header. The first exception logs and returns
        /// at once, leaving later header slots null.
        /// </summary>
        private bool GetTableTitle(object MyTable, ref string[,] MyData)
        {
            bool containTableTitle = false;
            for (int ColSearcher = 0; ColSearcher < _totalCol; ColSearcher++)
            {
                try
                {

                
                Object ObjColumn = null;
                Object oColumnHead = null;
                // The cell at row 0 serves only as a way to reach its Column and that column's
                // Header.
                Object oGetCell = MyTable.GetType().GetMethod("GetCell").Invoke(MyTable, new Object[] { 0, ColSearcher });
                if (oGetCell != null) ObjColumn = _objAASLCommon.GetPropertyValue(oGetCell, "Column");
                if (ObjColumn != null) oColumnHead = _objAASLCommon.GetPropertyValue(ObjColumn, "Header");
                if (oColumnHead != null)
                {
                    MyData[0, ColSearcher] = Convert.ToString(oColumnHead);
                    containTableTitle = true;
                }
                }
                catch (Exception ex)
                {
                    Logger.WriteLine("Error:-" + ex.Message);
                    return containTableTitle;
                }
            }
            return containTableTitle;
        }

        private object GetCellElement(object MyGrid, int LookingRow, int LookingCol)
        {
            MethodInfo miScrollIntoView;
            try
            {
                // GetMethod returns null when the grid has no ScrollIntoView(int, int); the Invoke
                // call then throws, and that is caught and logged so the lookup goes on.
                miScrollIntoView = MyGrid.GetType().GetMethod("ScrollIntoView", new Type[] { typeof(Int32), typeof(Int32) });
                miScrollIntoView.Invoke(MyGrid, new Object[] { LookingRow, LookingCol });
            }
            catch(Exception ex) { Logger.WriteLine("ExtractTable.ScrollIntoView :Error:-"+ ex.Message); }
            
          
            // UpdateLayout and GetCell are invoked outside any try, so their exceptions reach the
            // caller.
            miScrollIntoView = MyGrid.GetType().GetMethod("UpdateLayout");
            miScrollIntoView.Invoke(MyGrid, null);

            Object objCell = MyGrid.GetType().GetMethod("GetCell").Invoke(MyGrid, new Object[] { LookingRow, LookingCol });
            return objCell;
        }

        /// <summary>
        /// Walks cells row by row. With a table it stores each cell's text and always returns
        /// "0,0". With null it returns the first cell equal to _searchText, in 1-based form, e.g.
        /// "3,1" for a match at RowSearcher 2, ColSearcher 0. An empty or null search text never
        /// matches.
        /// </summary>
        private string GetOrCompareCellsValue(object MyTable, ref string[,] FillTable, bool ContainTableHeader = false)
        {
            string cellValue=string.Empty;
            for (int RowSearcher = 0; RowSearcher < _totalRow; RowSearcher++)
            {
                for (int ColSearcher = 0; ColSearcher < _totalCol; ColSearcher++)
                { 
                    Object objCell = GetCellElement(MyTable, RowSearcher, ColSearcher);
                    if (objCell != null) cellValue = GetCellText(_objAASLCommon.GetPropertyValue(objCell, "Text")); else cellValue = string.Empty;
                    if (FillTable != null)
                    {
                        if ( !ContainTableHeader)
                        {
                            FillTable[RowSearcher, ColSearcher] = cellValue;
                        }
                        else
                        {
                            // With a header row present, grid row 0 lands in array row 1.
                            FillTable[RowSearcher + 1, ColSearcher] = cellValue;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(_searchText)) if (cellValue == _searchText) return (RowSearcher + 1) + "," +  (ColSearcher+1);
                    }
                  
                }
            }
            return "0,0";
        }
            
        }
        
    }
