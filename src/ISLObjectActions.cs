/*
 * Declares a contract for reading and driving UI controls that are passed in as untyped objects.
 * It covers text, position, dates, check state, list and combo box selection, table cells and
 * child names. The internal enum gives property identifiers fixed numeric values.
 */
using System.Reflection;
using System.Collections.Generic;

namespace Automation.SilverlightPlugin
{
    public interface ISLObjectActions
    {
        /// <summary>
        /// The PropertyInfo overloads let the caller choose, through reflection metadata, which
        /// property is read or written. The shorter overloads leave that choice to the
        /// implementation.
        /// </summary>
        bool SetText(object objectToPlay, PropertyInfo pInfo, string text);
        bool SetText(object objectToPlay,string text);
        bool AppendText(object objectToPlay, string text);

        string GetName(object objectToPlay);
        string GetText(object objectToPlay, PropertyInfo pInfo);
        string GetText(object objectToPlay);

        string GetPosition(object objectToPlay, PropertyInfo pInfo);
        bool SetPosition(object objectToPlay, double value);

        bool SetDateRange(object objectToPlay, PropertyInfo pInfo, string value, bool isGettingStartDate);
        bool SetDateRange(object objectToPlay, object value, object value1);

        bool SetMonth(object objectToPlay, int month);
        bool SetYear(object objectToPlay, int year);

        string GetDate(object objectToPlay, PropertyInfo pInfo);
        string GetDate(object objectToPlay);
        string GetDateRange(object objectToPlay, bool isGettingStartDate);
        bool SetDisplayDate(object objectToPlay, object value);

        bool IsChecked(object objectToPlay, bool value);

        string GetStatus(object objectToPlay);

        int GetTotalItem(object objectToPlay);
        /// <summary>
        /// Selected indexes come back as strings, not ints, so callers must parse them before doing
        /// arithmetic.
        /// </summary>
        List<string> GetSelectedIndexes(object objectToPlay);
        List<string> GetSelectedTextes(object objectToPlay);
        bool SelectItemByIndex(object objectToPlay, int index);
        bool SelectItemByText(object objectToPlay, string text);
        bool ExpandComboBox(object objectToPlay);
        bool CollapsComboBox(object objectToPlay);

        int GetRowCount(object objectToPlay);
        int GetColumnCount(object objectToPlay);
        string GetCellByIndex(object objectToPlay, int row, int col);
        bool SetCellByIndex(object objectToPlay, int row, int col, string text);
        string GetCellByText(object objectToPlay, string text);
        bool SetCellByText(object objectToPlay, string oldtext,string newText);
        /// <summary>
        /// The result is a rectangular string array, so every row has the same column count.
        /// </summary>
        string[,] ExtractTable(object objectToPlay);

        /// <summary>
        /// Results are written into the caller's list through ref. Callers that omit IsName get the
        /// true variant.
        /// </summary>
        void GetNameOfAllChildren(object objectToPlay, ref List<string> outputName, bool IsName = true);
    }
    /// <summary>
    /// Each member has an explicit value from 0 to 9, so stored or cast numbers stay the same even
    /// if members are reordered.
    /// </summary>
    internal enum Properties
    {
        AutomationID = 0,
        Name = 1,
        Text = 2,
        Class = 3,
        Parent = 4,
        Margin = 5,
        ActualWidth = 6,
        ActualHeight = 7,
        Type = 8,
        Content=9
    }
}
