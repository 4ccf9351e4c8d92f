/*
 * Reads a Silverlight data grid through reflection and returns cell texts. Rows come from the
 * CollectionView property and columns from Columns. Each cell's text comes from invoking the
 * column's GetCellContent with the row item and passing the result to GetCellText. All three
 * public overrides share GetGridElements, which either fills a whole table or scans row by row
 * until a cell matches and returns a 1×1 array. Each override turns any exception into null.
 */
using System;

namespace Automation.SilverlightPlugin
{
    public class SLComponentWays : SLBasicObjects
    {
        private AASLCommon _objAASLCommon;
        private SLObjectCommon _objSLObjectCommon;

        public SLComponentWays()
        {
            _objAASLCommon = new AASLCommon();
            _objSLObjectCommon = new SLObjectCommon();
        }

        /// <summary>
        /// Null on failure, and also when no cell matches, because the 1×1 array's only element is
        /// then left unset.
        /// </summary>
        public override string GetCellByIndex(object objectToPlay, int row, int col)
        {
            try
            {
                return (GetGridElements(objectToPlay, AAOABObjectAction.GetCellByIndex, row, col))[0, 0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns "row,col" for the first cell, in row-major order, whose text equals the
        /// argument. Example: a match in the second data row's third column gives "2,3".
        /// </summary>
        public override string GetCellByText(object objectToPlay, string text)
        {
            try
            {
                return (GetGridElements(objectToPlay, AAOABObjectAction.GetCellByText, text: text))[0, 0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Row 0 of the result holds the headers, and data rows follow from row 1.
        /// </summary>
        public override string[,] ExtractTable(object objectToPlay)
        {
            try
            {
                return GetGridElements(objectToPlay, AAOABObjectAction.ExtractToCSV);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Row 0 is reserved for headers, so data rows are 1-based in rowIndex, and the caller's col
        /// is matched against columnIndex + 1, making both indexes 1-based. With
        /// GetCellByIndex(o, 1, 1) the first cell of the first data row is returned.
        /// </summary>
        private string[,] GetGridElements(object objectToPlay, AAOABObjectAction actionType, int? row = null, int? col = null, string text = null)
        {
            // The rows are enumerated twice, once to count them and once to read them, so the
            // collection must give the same sequence both times.
            var rows = (System.Collections.IEnumerable)_objAASLCommon.GetPropertyValue(objectToPlay, "CollectionView");
            var columns = (System.Collections.IEnumerable)_objAASLCommon.GetPropertyValue(objectToPlay, "Columns");
            int rowCount = 0;
            // The row count needs a full pass because rows is only an IEnumerable; rowCount + 1
            // leaves room for the header row.
            int columnCount = Convert.ToInt32(_objAASLCommon.GetPropertyValue(columns, "Count"));

            foreach (var rowItem in rows)
            {
                rowCount += 1;
            }

            string[,] value = null;

            // Lookups need only one cell, so they get a 1×1 array.
            if (actionType == AAOABObjectAction.ExtractToCSV)
                value = new string[rowCount + 1, columnCount];
            else
                value = new string[1, 1];

            int rowIndex = 0;
            int columnIndex = 0;

            // heading
            if (actionType == AAOABObjectAction.ExtractToCSV)
            {
                foreach (var column in columns)
                {
                    var header = _objAASLCommon.GetPropertyValue(column, "Header");
                    string headerText = string.Empty;
                    
                    // A string header is used as is, and a missing one gives an empty text; any
                    // other header is treated as a DependencyObject and its visual descendants
                    // give the text.
                    if (header == null || header.GetType().Name.ToLower() == "string")
                        headerText = Convert.ToString(header);
                    else
                        headerText = _objSLObjectCommon.GetVisualDescendants((System.Windows.DependencyObject)header);

                    value[rowIndex, columnIndex] = headerText;
                    columnIndex += 1;
                }
            }

            // Data rows are numbered from 1 for every action, including lookups, which write no
            // header row.
            rowIndex += 1;

            // rows
            foreach (var rowItem in rows)
            {
                columnIndex = 0;

                foreach (var column in columns)
                {
                    System.Windows.FrameworkElement cellElement = null;
                    string content = string.Empty;
                    
                    try
                    {
                        // If the column has no GetCellContent, its result is not a
                        // FrameworkElement, or reading the text fails, the exception is swallowed
                        // and the cell's content stays empty.
                        System.Reflection.MethodInfo method = column.GetType().GetMethod("GetCellContent", new Type[] { typeof(object) });
                        cellElement = (System.Windows.FrameworkElement)method.Invoke(column, new object[] { rowItem });
                        content = GetCellText(cellElement);
                    }
                    catch (Exception)
                    { }

                    if (actionType == AAOABObjectAction.ExtractToCSV)
                    {
                        value[rowIndex, columnIndex] = content;
                    }
                    else
                    {
                        // Example: row 2 and col 1 match at rowIndex 2 and columnIndex 0, and that
                        // cell's text is returned at once.
                        if (actionType == AAOABObjectAction.GetCellByIndex && row == rowIndex && col == columnIndex + 1)
                        {
                            value[0, 0] = content;
                            return value;
                        }
                        else
                            if (actionType == AAOABObjectAction.GetCellByText && content == text)
                            {
                                value[0, 0] = rowIndex + "," + (columnIndex + 1);
                                return value;
                            }
                    }

                    columnIndex += 1;
                }

                rowIndex += 1;
            }

            // For a lookup with no match, value[0,0] is still null here.
            return value;
        }
    }
}
