/*
 * Extends SLBasicObjects with reflection-driven handling for tab strips, combo boxes and a data
 * grid. Each selection override turns the object's runtime type name into an AAOABSLType through
 * GetEnumFromString, handles the members it knows and passes the rest to the base class. Grid work
 * goes through GetCellAt, which finds the grid's GetRow, ScrollTo and RecordOffset members by name
 * and turns the caller's one-based row and column into the grid's own indexes. Failures are mostly
 * logged and become an empty list, an empty string, false or "0,0", but ExtractTable and
 * SetCellByIndex let exceptions out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows;
using System.Collections;

namespace Automation.SilverlightPlugin
{
    public class SLComponentArtObjects : SLBasicObjects
    {
        #region Variables 
        private AASLCommon _objAASLCommon;
        private SLObjectCommon _objSLObjectCommon;
        #endregion

        #region Constructor
        public SLComponentArtObjects()
        {
            _objAASLCommon = new AASLCommon();
            _objSLObjectCommon = new SLObjectCommon();
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Only TabStrip is handled here. It returns the one-based positions of items whose
        /// IsSelected is true, e.g. ["2"] when the second of three tabs is selected. Other types go
        /// to the base class, and any exception is logged and yields an empty list.
        /// </summary>
        public override List<string> GetSelectedIndexes(object objectToPlay)
        {
            try
            {
                AAOABSLType objectType = _objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name);
                switch (objectType)
                {
                    case AAOABSLType.TabStrip:
                        return GetSelectedTabIndexesOrText(objectToPlay, true);
                }
                return base.GetSelectedIndexes(objectToPlay);
            }
            catch (Exception exe) { Logger.WriteLine("SLComponentArtObjects", "GetSelectedIndexes(object objectToPlay)", exe.Message); }
            return new List<string>();
        }

        public override List<string> GetSelectedTextes(object objectToPlay)
        {
            try
            {
                AAOABSLType objectType = _objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name);
                switch (objectType)
                {
                    // ComboBox shares the tab-strip path, so its selected texts come from each
                    // item's Text property rather than from the base class.
                    case AAOABSLType.ComboBox:
                    case AAOABSLType.TabStrip:
                        return GetSelectedTabIndexesOrText(objectToPlay, false);
                    default:
                        return base.GetSelectedTextes(objectToPlay);
                }
            }
            catch (Exception exe) { Logger.WriteLine("SLComponentArtObjects", "GetSelectedIndexes(object objectToPlay)", exe.Message); }
            return new List<string>();
        }

        /// <summary>
        /// TreeView goes to the base class, and for TabStrip the tab helper's result is returned.
        /// Types not listed, and a ComboBox without SelectItem(int), do nothing and still return
        /// true; false comes only from an exception or from the tab helper.
        /// </summary>
        public override bool SelectItemByIndex(object objectToPlay, int index)
        {
            try
            {
                AAOABSLType objectType = _objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name);
                switch (objectType)
                {
                    case AAOABSLType.TreeView:
                        return base.SelectItemByIndex(objectToPlay, index);
                    case AAOABSLType.TabStrip:
                        return SetSelectedTabIndexesOrText(objectToPlay, true, index, string.Empty);
                    case AAOABSLType.ComboBox:
                        // SelectItem is found by its exact signature, and the one-based index is
                        // lowered by one, so index 1 selects the control's item 0.
                        MethodInfo selectItem = objectToPlay.GetType().GetMethod("SelectItem", new Type[] { typeof(int) });
                        if (selectItem != null)
                            selectItem.Invoke(objectToPlay, new object[1] { index - 1 });
                        break;
                }
            }
            catch (Exception exe) { Logger.WriteLine("SLComponentArtObjects", "SelectItemByIndex(object objectToPlay, int index)", exe.Message); return false; }
            return true;
        }

        /// <summary>
        /// Uses the same dispatch as SelectItemByIndex, but the text is passed on unchanged. For
        /// TabStrip the match ignores case; for ComboBox it follows whatever SelectItem(string)
        /// does.
        /// </summary>
        public override bool SelectItemByText(object objectToPlay, string text)
        {
            try
            {
                AAOABSLType objectType = _objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name);
                switch (objectType)
                {
                    case AAOABSLType.TreeView:
                        return base.SelectItemByText(objectToPlay, text);
                    case AAOABSLType.TabStrip:
                        return SetSelectedTabIndexesOrText(objectToPlay, false, 0, text);
                    case AAOABSLType.ComboBox:
                        MethodInfo selectItem = objectToPlay.GetType().GetMethod("SelectItem", new Type[] { typeof(string) });
                        if (selectItem != null)
                            selectItem.Invoke(objectToPlay, new object[1] { text });
                        break;
                }
            }
            catch (Exception exe) { Logger.WriteLine("SLComponentArtObjects", "SelectItemByIndex(object objectToPlay, string text)", exe.Message); return false; }
            return true;
        }
        
        //DataGrid
        public override int GetRowCount(object objectToPlay)
        {
            // The RecordCount value becomes the row count. A null value converts to 0, and any
            // exception also gives 0.
            try { return Convert.ToInt32(_objAASLCommon.GetPropertyValue(objectToPlay, "RecordCount")); }
            catch (Exception) { }
            return 0;
            
        }

        /// <summary>
        /// Row and col are one-based and go straight to GetCellAt; the result is the text
        /// GetVisualDescendants builds from the cell. A missing cell or any exception gives an
        /// empty string.
        /// </summary>
        public override string GetCellByIndex(object objectToPlay, int row, int col)
        {
            try
            {
                object objCell = GetCellAt(objectToPlay, row, col);
                if (objCell == null) return string.Empty;
                return _objSLObjectCommon.GetVisualDescendants((DependencyObject)objCell);
            }
            catch (Exception) { }
            return string.Empty;
        }

        public override string GetCellByText(object objectToPlay, string text)
        {
            try
            {                
                object loadedRows = _objAASLCommon.GetPropertyValue(objectToPlay, "LoadedRows");
                // The search covers the full RecordCount when the grid scrolls vertically with its
                // footer collapsed, and otherwise only PageSize rows.
                int rowCount = IsScrollingAvailble(objectToPlay) ? GetRowCount(objectToPlay) : Convert.ToInt32(_objAASLCommon.GetPropertyValue(objectToPlay, "PageSize"));
                int colCount = Convert.ToInt32(_objAASLCommon.GetPropertyValue(_objAASLCommon.GetPropertyValue(objectToPlay, "Columns"), "Count"));

                // Searches row by row, then column by column, and returns the first exact,
                // case-sensitive match as "row,col", e.g. "3,2" for row 3, column 2. "0,0" means
                // no match or an error, and it is never a real cell.
                for (int row = 1; row <= rowCount; row++)
                {
                    for (int col = 1; col <= colCount; col++)
                    {
                        if (text == GetCellByIndex(objectToPlay, row, col)) return row + "," + col;
                    }
                }
                return "0,0";
            }
            catch (Exception exe) { Logger.WriteLine("SLComponentArtObjects", "GetCellByText", exe.Message); return "0,0"; }
        }

        public override string[,] ExtractTable(object objectToPlay)
        {
            int rowCount = IsScrollingAvailble(objectToPlay) ? GetRowCount(objectToPlay) : Convert.ToInt32(_objAASLCommon.GetPropertyValue(objectToPlay, "PageSize"));
            object columns = _objAASLCommon.GetPropertyValue(objectToPlay, "Columns");
            int colCount = Convert.ToInt32(_objAASLCommon.GetPropertyValue(columns, "Count"));
            IEnumerator colEnumator = ((IEnumerable)columns).GetEnumerator();
            // Row 0 holds the headers, so the array has one more row than the grid: 2 data rows
            // and 3 columns give a 3-by-3 array. Columns are zero-based in the array but one-based
            // for GetCellByIndex, hence col - 1 below.
            string[,] returnTable = new string[rowCount + 1, colCount];

            int colPos = 0;
            while (colEnumator.MoveNext())
            {
                object colHeader = _objAASLCommon.GetPropertyValue(colEnumator.Current, "Header");
                // String headers are copied as they are; any other header is cast to
                // DependencyObject and its descendants' text is used.
                if (colHeader.GetType().Name.ToLower() == "string")
                {
                    returnTable[0, colPos] = colHeader.ToString();
                }
                else
                {
                    returnTable[0, colPos] = _objSLObjectCommon.GetVisualDescendants((DependencyObject)colHeader);
                }
                colPos++;
            }

            for (int row = 1; row <= rowCount; row++)
            {
                for (int col = 1; col <= colCount; col++)
                {
                    returnTable[row, col - 1] = GetCellByIndex(objectToPlay, row, col);
                }
            }
            return returnTable;
        }

        /// <summary>
        /// Returns false for a null grid or a missing cell, and otherwise whatever SetCellText
        /// returns for the cell's Content.
        /// </summary>
        public override bool SetCellByIndex(object objectToPlay, int row, int col, string text)
        {
            if (objectToPlay == null) return false;
            object objCell = GetCellAt(objectToPlay, row, col);
            if (objCell == null) return false;
            return SetCellText(_objAASLCommon.GetPropertyValue(objCell, "Content"), text);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the object's Items as an ItemCollection, or null when the value is null or the
        /// cast throws; an exception is logged.
        /// </summary>
        private ItemCollection GetItems(object objectToPlay)
        {
            try
            {
                object objItems = _objAASLCommon.GetPropertyValue(objectToPlay, "Items");
                if (objItems == null) return null;
                return (ItemCollection)objItems;
            }
            catch (Exception exe) { Logger.WriteLine("SLBasicObjects", "GetItems()", exe.Message); }
            return null;
        }

        /// <summary>
        /// Positions count from 1 in enumeration order. Convert.ToBoolean turns a null IsSelected
        /// into false, so items without that property are skipped.
        /// </summary>
        private List<string> GetSelectedTabIndexesOrText(object objectToPlay, bool isSelectIndex)
        {
            List<string> lstTabs = new List<string>();
            ItemCollection Items = GetItems(objectToPlay);
            if (Items == null || Items.Count == 0) return lstTabs;
            int nPosition = 0;
            foreach (object item in Items)
            {
                nPosition++;
                object isSelected = _objAASLCommon.GetPropertyValue(item, "IsSelected");
                if (Convert.ToBoolean(isSelected))
                {
                    if (isSelectIndex)
                        lstTabs.Add(nPosition.ToString());
                    else
                        lstTabs.Add(_objAASLCommon.GetPropertyValue(item, "Text").ToString());
                }
            }
            return lstTabs;
        }

        /// <summary>
        /// Finds the first item whose one-based position equals index, or whose Text equals text
        /// ignoring case, and selects it through the control's SetSelected. A matching read-only
        /// item ends the search with false at once, and an index of 0 or below never matches.
        /// </summary>
        private bool SetSelectedTabIndexesOrText(object objectToPlay, bool isSelectIndex, int index, string text)
        {
            List<string> lstTabs = new List<string>();
            ItemCollection Items = GetItems(objectToPlay);
            if (Items == null || Items.Count == 0) return false;
            int nPosition = 0;
            object selectedTab = null;
            foreach (object item in Items)
            {
                nPosition++;
                if (isSelectIndex)
                {
                    if (nPosition == index)
                    {
                        if (IsReadOnly(item)) return false;
                        selectedTab = item;
                        break;
                    }
                }
                else
                {
                    var itemText = _objAASLCommon.GetPropertyValue(item, "Text");
                    // A null text or a null item Text throws here; SelectItemByText catches the
                    // exception and returns false.
                    if (text.ToLower() == itemText.ToString().ToLower())
                    {
                        if (IsReadOnly(item)) return false;
                        selectedTab = item;
                        break;
                    }
                }
            }
            if (selectedTab != null)
            {
                // SetSelected is looked up with the item's exact runtime type as its parameter; if
                // none is found nothing is selected, yet true is still returned.
                MethodInfo selectMethod = objectToPlay.GetType().GetMethod("SetSelected", new Type[] { selectedTab.GetType() });
                if (selectMethod != null)
                    selectMethod.Invoke(objectToPlay, new object[1] { selectedTab });
                return true;
            }
            else return false;
        }

        #region Datagrid methods

        /// <summary>
        /// True only when the vertical scroll bar is Visible or Auto and the footer is Collapsed:
        /// Auto with a collapsed footer gives true, and Visible with a visible footer gives false.
        /// The casts unbox the values read, so a null or differently typed value throws.
        /// </summary>
        private bool IsScrollingAvailble(object objectToPlay)
        {
            var verticalScrollBarVisibility = (ScrollBarVisibility)_objAASLCommon.GetPropertyValue(objectToPlay, "VerticalScrollBarVisibility");

            var footerVisibility = (Visibility)_objAASLCommon.GetPropertyValue(objectToPlay, "FooterVisibility");

            return (verticalScrollBarVisibility == ScrollBarVisibility.Visible || verticalScrollBarVisibility == ScrollBarVisibility.Auto) && footerVisibility == Visibility.Collapsed;
        }

        private object GetCellAt(object objGrid, int row, int col)
        {
            MethodInfo scrollTo = null;
            if (IsScrollingAvailble(objGrid))
                scrollTo = objGrid.GetType().GetMethod("ScrollTo", new Type[] { typeof(int) });
            // RecordOffset is added and one is subtracted below, which turns the one-based visible
            // row into the grid's zero-based record: row 1 with RecordOffset 20 calls ScrollTo(20)
            // and GetRow(20).
            row = row + Convert.ToInt32(_objAASLCommon.GetPropertyValue(objGrid, "RecordOffset"));
            MethodInfo rowMethod = objGrid.GetType().GetMethod("GetRow", new Type[] { typeof(int) });
            object rowItem = null;
            if (rowMethod != null)
            {
                if (scrollTo != null)
                    scrollTo.Invoke(objGrid, new object[1] { row - 1 });
                rowItem = rowMethod.Invoke(objGrid, new object[1] { row - 1 });
            }
            IEnumerable columnItems = null;
            if (rowItem != null)
            {
                columnItems = (IEnumerable)_objAASLCommon.GetPropertyValue(rowItem, "Cells");
            }
            if (columnItems == null) return null;

            // Cells are walked in order against a one-based counter; a col of 0 or below, or one
            // past the last cell, gives null.
            var cells = columnItems.GetEnumerator();
            int count = 1;
            while (cells.MoveNext())
            {
                if (col == count) return cells.Current;
                count++;
            }
            return null;
        }
        #endregion
        #endregion
    }
}
