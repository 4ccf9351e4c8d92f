/*
 * Drives Silverlight controls through reflection: it reads and writes text, passwords, dates,
 * check states, slider and scrollbar positions, list, combo, tab and tree selections, and DataGrid
 * cells. Most property access goes through the shared _objAASLCommon helper by property name,
 * while control-specific steps such as date parsing, visual-text lookup and item selection are
 * handed to _objSLObjectCommon. Many methods turn an exception into a logged failure value: false,
 * an empty string, null or an empty list. The control kind is picked either by an exact type
 * comparison or by a lowercase substring of the runtime type name, so any type whose name
 * contains, say, "combobox" takes that branch. Selecting by text finds a 1-based position and
 * funnels into SelectItemByIndex, and grid cell access scrolls the record into view before reading
 * cell content.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Reflection;
using System.Windows.Automation.Peers;
using System.Globalization;
using System.Collections;
using System.Windows.Controls.Primitives;

namespace Automation.SilverlightPlugin
{
    public partial class SLBasicObjects : ISLObjectActions
    {
        /// <summary>
        /// Reflection helper for looking up, reading and writing named properties. It is created
        /// once in the constructor and shared by every method, none of which checks it for null.
        /// </summary>
        private AASLCommon _objAASLCommon = null;
        /// <summary>
        /// Helper for control-specific work: date conversion, selected dates and indexes, visual
        /// text of containers, item selection and the tree expand step.
        /// </summary>
        private SLObjectCommon _objSLObjectCommon = null;

        /// <summary>
        /// Both helpers must exist before any method runs, because every method calls them without
        /// a null check.
        /// </summary>
        public SLBasicObjects()
        {
            _objAASLCommon = new AASLCommon();
            _objSLObjectCommon = new SLObjectCommon();
        }

        /// <summary>
        /// To set text in controls that have text.
        /// </summary>
        /// <param name="objectToPlay">controls, primitives, automation </param>
        /// <param name="text">The text to set.</param>
        /// <returns>True,if success else false</returns>
        public bool SetText(object objectToPlay, string text)
        {
            // A null control cannot be given text, so the call fails before any reflection lookup.
            if (objectToPlay == null)
                return false;

            // Holds the property chosen for the control's type. The RichTextBox branch reuses it
            // first for Selection and then for the selection's Text.
            PropertyInfo objTextProperty = null;

            try
            {
                // This is an exact type comparison, so a class derived from RichTextBox does not
                // match here and falls through to the plain "Text" lookup below.
                if (objectToPlay.GetType() == typeof(RichTextBox))
                {
                    // Text is written through the current Selection, so all of the content is
                    // selected first and the new text replaces the whole document.
                    ((RichTextBox)objectToPlay).SelectAll();
                    // If the Selection property is not found, calling GetValue on null throws, and
                    // the catch below turns that into false.
                    objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "Selection");
                    object objSelection = objTextProperty.GetValue(objectToPlay, null);
                    objTextProperty = _objAASLCommon.GetProperty(objSelection, "Text");
                    // The selection object, not the RichTextBox, is the target of the write.
                    // Because everything was selected first, the new text replaces the whole
                    // document.
                    return SetText(objSelection, objTextProperty, text);
                }
                else
                    if (objectToPlay.GetType() == typeof(PasswordBox))
                        objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "Password");
                    else
                        objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "Text");

                // PasswordBox keeps its value in Password. Every other type is looked up by
                // "Text", and when the control has no such property the overload below receives
                // null and returns false.
                return SetText(objectToPlay, objTextProperty, text);
            }
            catch (Exception exp)
            {
                // Any reflection failure is logged under this method's signature and reported as
                // false, so callers never see the exception.
                Logger.WriteLine("SLBasicObjects", "SetText(object, string)", exp.Message);
                return false;
            }
        }

        /// <summary>
        /// To set text through the given text property
        /// </summary>
        /// <param name="objectToPlay">The control, or the selection of a RichTextBox</param>
        /// <param name="pInfo">The text property to set</param>
        /// <param name="text">The text to set.</param>
        /// <returns>True,if success else false</returns>
        public bool SetText(object objectToPlay, PropertyInfo pInfo, string text)
        {
            // A null property means the lookup by name found nothing on the control, so there is
            // nothing to write.
            if (pInfo == null)
                return false;

            try
            {
                // The helper's own success flag is passed straight back. No read-back check is
                // made here.
                return _objAASLCommon.SetPropertyValue(objectToPlay, pInfo, text);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "SetText(object, PropertyInfo, string)", exp.Message);
                return false;
            }
        }

        /// <summary>
        /// To append text 
        /// </summary>
        /// <param name="objectToPlay">TextBlock, TextBox, TxtBlock, RichTextBox, AutoCompleteBox, NumericUpDown</param>
        /// <param name="text">text to append</param>
        /// <returns>true, if success. else false.</returns>
        public bool AppendText(object objectToPlay, string text)
        {
            // A null control cannot be read or written, so appending fails at once.
            if (objectToPlay == null)
                return false;

            try
            {
                // This is a read-modify-write. With existing text "abc" and text "de", SetText
                // writes "abcde". For a RichTextBox both the read and the write select all content
                // first, so the whole document becomes old plus new text. If the read yields null,
                // C# string concatenation treats it as empty, so only the appended text is
                // written.
                string strExistingValue = GetText(objectToPlay);
                strExistingValue += text;
                return SetText(objectToPlay, strExistingValue);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "AppendText(object, string)", exp.Message);
                return false;
            }
        }

        #region SLBasicObjectCommon

        /// <summary>
        /// To get name
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public string GetName(object objectToPlay)
        {
            // There is no null guard, so a null control is left to the helper and to the catch
            // below, which both end in an empty string.
            try
            {
                // A control without a Name property yields an empty string rather than an error.
                PropertyInfo NameProperty = _objAASLCommon.GetProperty(objectToPlay, "Name");
                if(NameProperty == null)
                    return string.Empty;

                object name = _objAASLCommon.GetPropertyValue(objectToPlay, NameProperty);
                if(name == null)
                    return string.Empty;

                // Convert.ToString covers a non-string Name value, giving its string form.
                return Convert.ToString(name);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetName(object)", exp.Message);
                return string.Empty;
            }
        }

        #endregion

        

        #region SLBasic

        /// <summary>
        /// To get text from subitems as well
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public string GetText(object objectToPlay, PropertyInfo pInfo)
        {
            // A null property means the named text property was not found on the control, which
            // reads as empty text.
            if (pInfo == null)
                return string.Empty;

            try
            {
                // Reads whichever property the caller resolved, such as Text, Password, or the
                // Text of a RichTextBox selection.
                object objText = _objAASLCommon.GetPropertyValue(objectToPlay, pInfo);
                if (objText == null)
                    return string.Empty;

                // A missing or null value reads as empty, while any other value is turned into its
                // string form.
                return Convert.ToString(objText);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetText(string, PropertyInfo)", exp.Message);
                // When reading throws, this overload returns null rather than an empty string, so
                // callers have to handle both.
                return null;
            }

        }

        /// <summary>
        /// To get text
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public string GetText(object objectToPlay)
        {
            // A null control reads as empty text instead of throwing.
            if (objectToPlay == null)
                return string.Empty;

            try
            {
                PropertyInfo objTextProperty = null;
                
                if (objectToPlay.GetType() == typeof(RichTextBox))
                {
                    //Have to call Select method first, to retrieve SelectionObject
                    ((RichTextBox)objectToPlay).SelectAll();
                    objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "Selection");
                    // The control variable is replaced by its selection here, so the Text lookup
                    // and the final read both act on the selection object.
                    objectToPlay = objTextProperty.GetValue(objectToPlay, null);
                    objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "Text");
                }
                else
                    if (objectToPlay.GetType() == typeof(PasswordBox))
                        objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "Password");
                    else
                        objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "Text");

                // The property was chosen per type above: Text of the selection for RichTextBox,
                // Password for PasswordBox, and Text for everything else.
                return GetText(objectToPlay, objTextProperty);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetText(object)", exp.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// To get position
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="pInfo"></param>
        /// <returns></returns>
        public string GetPosition(object objectToPlay, PropertyInfo pInfo)
        {
            // This works like the text reader: it takes any resolved property, returns empty when
            // that property is missing or its value is null, and returns null when the read
            // throws.
            if (pInfo == null)
                return string.Empty;

            try
            {
                // The value is read through the helper and turned into its string form below, so a
                // numeric position comes back in the current culture's number format.
                object objText = _objAASLCommon.GetPropertyValue(objectToPlay, pInfo);
                if (objText == null)
                    return string.Empty;

                return Convert.ToString(objText);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetPosition(string, PropertyInfo)", exp.Message);
                return null;
            }
        }

        /// <summary>
        /// To set position
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetPosition(object objectToPlay, double value)
        {
            // A null control cannot be moved, so the call fails.
            if (objectToPlay == null)
                return false;

            try
            {
                // The match is a lowercase substring of the type name. "Slider" and "DatePicker"
                // both contain their key, so they are sent to the value setter with the same
                // number.
                if (objectToPlay.GetType().Name.ToLower().Contains("slider") || objectToPlay.GetType().Name.ToLower().Contains("datepicker"))
                    return _objSLObjectCommon.SetValue(objectToPlay, value);
                // Any type whose name contains "scrollbar" goes to the scroll-viewer setter
                // instead of the plain value setter.
                if (objectToPlay.GetType().Name.ToLower().Contains("scrollbar"))
                    return _objSLObjectCommon.SetScrollViewrValue(objectToPlay, value);

                // A type that matches none of the name keys is left unchanged and reported as
                // false.
                return false;
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "SetText(object, string)", exp.Message);
                return false;
            }
        }
        /// <summary>
        /// Decides whether the popup is showing a calendar. The popup's child qualifies either when
        /// its own type name contains the calendar name, or when it is a Canvas whose second
        /// child's type name equals that name exactly.
        /// </summary>
        private bool IsCalenderOnPopUp(object popup)
        {
            if (popup == null)
                return false;
            // The cast to Popup has no catch in this method, so a non-Popup argument throws to the
            // caller. SetDisplayDate catches it there.
            object child = ((Popup)popup).Child;
            if (child.GetType().Name.ToLower().Contains(AAOABObjectType.Calendar.ToString().ToLower()))
                return true;
            if (child.GetType() != typeof(Canvas))
                return false;
            Canvas popupChild = (Canvas)child;
            // The Canvas needs at least two children, because index 1 is read directly. This test
            // uses exact equality, while the direct-child test above uses Contains.
            return popupChild.Children[1].GetType().Name.ToLower() == AAOABObjectType.Calendar.ToString().ToLower();
        }

        /// <summary>
        /// Writes one end of a date range and checks it by reading it back. The string is parsed
        /// month first, with the en-US date format.
        /// </summary>
        public bool SetDateRange(object objectToPlay, PropertyInfo pInfo, string value, bool isGettingStartDate)
        {
            if (pInfo == null)
                return false;

            try
            {
                //If Month is not there, 12/02/2012 - month and day interchanged
                if (!_objAASLCommon.SetPropertyValue(objectToPlay, pInfo, Convert.ToDateTime(value, new CultureInfo("en-US").DateTimeFormat)))
                {
                    // If the helper could not write the parsed date, the read-back check is
                    // skipped.
                    return false;
                }
                // The flag must match the property that pInfo refers to. Otherwise the value read
                // back comes from the other end of the range and the comparison checks the wrong
                // date.
                string formattedDate = GetDateRange(objectToPlay, isGettingStartDate);
                // The read-back string is parsed without a format provider and reduced to
                // month/day/year, so any time of day is dropped.
                formattedDate = Convert.ToDateTime(formattedDate).ToString("MM/dd/yyyy");
                // Only a date that survives the round trip gives true. With "12/02/2012", both
                // sides become 2 December 2012 at midnight. A value that also carries a time of
                // day would parse to a later moment than the stored date and compare false.
                return (Convert.ToDateTime(formattedDate, new CultureInfo("en-US").DateTimeFormat) == Convert.ToDateTime(value, new CultureInfo("en-US").DateTimeFormat));
            }   
                
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "SetDateRange(object, PropertyInfo, string,bool)", exp.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets the visible date bounds of a calendar-like control from two values of any type that
        /// GetDateValue can convert.
        /// </summary>
        public bool SetDateRange(object objectToPlay,object dateFromValue,object dateToValue)
        {
            if (objectToPlay == null)
                return false;

            // MinValue only initialises the out variables. The converted values overwrite them
            // before use.
            DateTime dtFromDate = DateTime.MinValue;
            DateTime dtToDate = DateTime.MinValue;
            
            // Both values are converted before anything is written, so a bad "to" value leaves the
            // control completely unchanged.
            if (!_objSLObjectCommon.GetDateValue(dateFromValue, out dtFromDate))
                return false;
           
            if (!_objSLObjectCommon.GetDateValue(dateToValue, out dtToDate))
                return false;

            try
            {
                // The start bound is written before the end bound. If the end write fails, the
                // start has already changed and the method still reports false. No ordering
                // between the two dates is checked.
                if (!_objAASLCommon.SetPropertyValue(objectToPlay, "DisplayDateStart", dtFromDate))
                    return false;
                if (!_objAASLCommon.SetPropertyValue(objectToPlay, "DisplayDateEnd", dtToDate))
                    return false;
                
                return true;
            }           
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "SetDateRange(object, string,string)", exp.Message);
                return false;
            }
        }

        /// <summary>
        /// The month is moved by the difference from the current selected date. With 15 March 2012
        /// and month 7, the difference is 4, giving 15 July 2012. AddMonths clamps the day, so 31
        /// January with month 2 gives 29 February 2012. A month of 13 from March gives January of
        /// the next year.
        /// </summary>
        public bool SetMonth(object objectToPlay, int month)
        {
            DateTime selectedDate = _objSLObjectCommon.GetSelectedDate(objectToPlay);
            int monthdifference;
            monthdifference = (month - selectedDate.Month);
            selectedDate = selectedDate.AddMonths(monthdifference);
            // A DateTime argument binds to the private SetDisplayDate overload, so the combo box
            // collapse done by the public overload is not run on this path.
            return SetDisplayDate(objectToPlay, selectedDate);
        }

        /// <summary>
        /// Works like SetMonth but by whole years. 29 February 2012 moved to 2013 becomes 28
        /// February, because AddYears clamps the day.
        /// </summary>
        public bool SetYear(object objectToPlay, int year)
        {
            DateTime selectedDate = _objSLObjectCommon.GetSelectedDate(objectToPlay);
            int yeardifference;
            yeardifference = (year - selectedDate.Year);
            selectedDate = selectedDate.AddYears(yeardifference);
            // Like SetMonth, this goes straight to the private overload with the shifted date.
            return SetDisplayDate(objectToPlay, selectedDate);
        }

        /// <summary>
        /// Turns a date property into text. A boxed DateTime is converted with the current culture,
        /// and an unset nullable date reads as empty.
        /// </summary>
        public string GetDate(object objectToPlay, PropertyInfo pInfo)
        {
            if (pInfo == null)
               return string.Empty;

            try
            {
                // A null value, such as no date selected, becomes an empty string just below.
                object objText = _objAASLCommon.GetPropertyValue(objectToPlay, pInfo);
                if (objText == null)
                    return string.Empty;

                return Convert.ToString(objText);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetDate(string, PropertyInfo)", exp.Message);
                // When reading throws, this method returns null rather than an empty string, like
                // the other reading overloads.
                return null;
            }
        }

        /// <summary>
        /// A null control reads as empty, while a failure during lookup returns null.
        /// </summary>
        public string GetDate(object objectToPlay)
        {
            if (objectToPlay == null)
                return string.Empty;

            try
            {
                // The control's current date is read from SelectedDate. If that property is
                // missing, the overload receives null and returns empty.
                PropertyInfo objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "SelectedDate");
                return GetDate(objectToPlay, objTextProperty);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetText(object)", exp.Message);
                return null;
            }
        }

        /// <summary>
        /// To Get StartDateRange OR EndDateRange
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="isGettingStartDate"></param>
        /// <returns></returns>
        public string GetDateRange(object objectToPlay, bool isGettingStartDate)
        {
            if (objectToPlay == null)
                return string.Empty;

            try
            {
                PropertyInfo objTextProperty;

                if (isGettingStartDate)
                    objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "DisplayDateStart");
                else
                    objTextProperty = _objAASLCommon.GetProperty(objectToPlay, "DisplayDateEnd");


                // The reading overload handles a missing property as empty and a failure as null.
                return GetDate(objectToPlay, objTextProperty);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetText(object)", exp.Message);
                return null;
            }
        }

        /// <summary>
        /// Accepts any value that GetDateValue can convert. A value that does not convert fails
        /// before the control is touched.
        /// </summary>
        public bool SetDisplayDate(object objectToPlay, object value)
        {
            DateTime dtToDate = DateTime.MinValue;
            //Added here to close combobox, if the object is date picker
            if ((!_objSLObjectCommon.GetDateValue(value, out dtToDate)))
                return false;
            else
            {
                // The result of collapsing is ignored. A control without IsDropDownOpen, such as a
                // plain Calendar, just leaves it false, and the date is still set.
                CollapsComboBox(objectToPlay);
                return SetDisplayDate(objectToPlay, dtToDate);
            }        
        }
        
        /// <summary>
        /// SelectedDate is written first and DisplayDate second, so the shown month follows the new
        /// selection. If the first write fails, DisplayDate is left as it was.
        /// </summary>
        private bool SetDisplayDate(object objectToPlay, DateTime value)
        {
            if (objectToPlay == null)
                return false;

            try
            {
                if (!_objAASLCommon.SetPropertyValue(objectToPlay, "SelectedDate", value))
                    return false;
                if (!_objAASLCommon.SetPropertyValue(objectToPlay, "DisplayDate",value ))
                    return false;

                // Only controls whose type name contains the calendar name close the popup. The
                // popup itself is the static AASLCommon.popUp, which is shared by all instances.
                if (objectToPlay.GetType().Name.ToLower().Contains(AAOABObjectType.Calendar.ToString().ToLower()))
                {
                    // A shared popup that holds no calendar is left open. If it is not a Popup at
                    // all, the cast throws and the catch below returns false.
                    if (IsCalenderOnPopUp(AASLCommon.popUp))
                        ((Popup)AASLCommon.popUp).IsOpen = false;
                }

                return true;
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "DisplayDate(object, string)", exp.Message);
                return false;
            }
        }

        /// <summary>
        /// To set Check/Uncheck 
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsChecked(object objectToPlay, bool value)
        {
            // Despite its name, this method sets the check state to the given value and then
            // reports whether the control now holds it.
            try
            {
                // This read guards the write. A control without IsChecked, or a three-state box
                // that is currently indeterminate (boxed null), returns false and is left
                // unchanged.
                object isChecked = _objAASLCommon.GetPropertyValue(objectToPlay, "IsChecked");
                if (isChecked == null)
                    return false;
                if (!_objAASLCommon.SetPropertyValue(objectToPlay, "IsChecked", value))
                    return false;
                // The state is read back after the write, so true means the control really holds
                // the requested value.
                isChecked = _objAASLCommon.GetPropertyValue(objectToPlay, "IsChecked");
                return (Convert.ToBoolean(isChecked) == value);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "IsChecked(object, bool)", exp.Message);
                return false;
            }
        }

        /// <summary>
        /// To Get Checked Value
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public string GetStatus(object objectToPlay)
        {
            // A null control ends in the catch, so its status reads as empty.
            try
            {
                // The boxed check state is read once and passed to the type-specific formatter
                // below.
                object objIsChecked = _objAASLCommon.GetPropertyValue(objectToPlay, "IsChecked");

                //if status is CheckBox
                if (objectToPlay.GetType().Name.ToLower().Contains("checkbox") || objectToPlay.GetType().Name.ToLower().Contains("togglebutton"))
                    return _objSLObjectCommon.GetCheckBoxStatus(objIsChecked);
                else if (objectToPlay.GetType().Name.ToLower().Contains("radiobutton"))
                    return _objSLObjectCommon.GetRadioButtonStatus(objIsChecked); 
                // Only type names containing "checkbox", "togglebutton" or "radiobutton" produce a
                // status. Any other control returns empty.
                return string.Empty;
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetStatus(object)", exp.Message);
                return string.Empty;
            }
        }

        #endregion

        #region SLListObjects

        /// <summary>
        /// To get total no of items
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public virtual int GetTotalItem(object objectToPlay)
        {
            // Only the exact type names "TreeView" and "TreeViewItem" use the tree count. Every
            // other control counts its top-level Items.
            try
            {
                if (objectToPlay.GetType().Name == "TreeViewItem" || objectToPlay.GetType().Name == "TreeView")
                {
                    // The total is built up by reference through the recursion, starting from
                    // zero.
                    int totalCount = 0;
                    GetTotalTreeItem(objectToPlay, ref totalCount);
                    return totalCount;
                }
                else
                    return GetTotalListBoxItem(objectToPlay);
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetTotalItem(object)", exp.Message);
                return 0;
            }
        }

        /// <summary>
        /// To get SelectedIndex
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public virtual List<string> GetSelectedIndexes(object objectToPlay)
        {
            // The type name is mapped to an AAOABSLType value. This method has no catch, so a null
            // control or a failing lookup throws to the caller.
            switch (_objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name))
            {
                case AAOABSLType.ComboBox:
                case AAOABSLType.TabControl:
                    List<string> iSelectedIndex = new List<string>();
                    // ComboBox and TabControl have a single selection, so the list holds at most
                    // one index, as text.
                    iSelectedIndex.Add(_objSLObjectCommon.GetComboBoxSelectedIndex(objectToPlay).ToString());
                    return iSelectedIndex;
                case AAOABSLType.ListBox:
                    return _objSLObjectCommon.GetListBoxSelectedIndexes(objectToPlay);                   
                case AAOABSLType.TreeView:
                case AAOABSLType.TreeViewItem:
                    List<string> selectedIndex = new List<string>();
                    int index = 0;
                    // Tree indexes are 1-based, in preorder through expanded nodes only. With top
                    // items A and B, where A is expanded with A1 and A2, the numbering is A=1,
                    // A1=2, A2=3, B=4.
                    GetTreeViewSelectedIndexOrText(objectToPlay, ref index, ref selectedIndex);
                    return selectedIndex;
                default:
                    return new List<string>();
            }
        }

        /// <summary>
        /// To get SelectedText
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public virtual List<string> GetSelectedTextes(object objectToPlay)
        {
            try
            {
                // Uses the same type dispatch as GetSelectedIndexes, but returns text, and any
                // exception gives an empty list.
                switch (_objAASLCommon.GetEnumFromString(objectToPlay.GetType().Name))
                {
                    case AAOABSLType.ComboBox:
                    case AAOABSLType.TabControl:
                        List<string> selectedText = new List<string>();
                        // The combo box or tab control's selected item text is wrapped in a
                        // one-entry list.
                        selectedText.Add(GetComboBoxSelectedText(objectToPlay));
                        return selectedText;                        
                    case AAOABSLType.ListBox:
                        return GetListBoxSelectedTextes(objectToPlay);
                    case AAOABSLType.TreeView:
                    case AAOABSLType.TreeViewItem:
                         List<string> selectedIndex = new List<string>();
                         int index = 0;
                         // Passing false makes the tree walk collect the visible text of each
                         // selected container instead of its position.
                         GetTreeViewSelectedIndexOrText(objectToPlay, ref index, ref selectedIndex, false);
                         return selectedIndex;   
                    default:
                        return new List<string>();
                }
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetSelectedTextes(object)", exp.Message);
                return new List<string>();
            }
        }

        /// <summary>
        /// To select item by index
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual bool SelectItemByIndex(object objectToPlay, int index)
        {
            // Only the exact type name "TreeView" takes the tree branch. There is no null guard or
            // catch here, so the control must not be null.
            if (objectToPlay.GetType().Name == "TreeView")
            {
                int currentIndex = 0;
                object searchedTreItem = null;                
                // Walks the top levels in preorder, counting items and descending only into
                // expanded nodes, until the counter reaches index.
                SelectTreeViewItem(objectToPlay, index, ref searchedTreItem, ref currentIndex);
                // If the preorder walk did not find the item, this call does not succeed and the
                // fallback search below runs.
                if (_objSLObjectCommon.SelectAndExpandTreeViewItem(searchedTreItem))
                    return true;
                //could not find tree items, at the first level, so recursive search, numbered afresh
                currentIndex = 0;
                if (searchedTreItem == null)
                    _objSLObjectCommon.GetDecendentOfType((DependencyObject)objectToPlay, index, AAOABSLType.TreeViewItem.ToString(), ref currentIndex, ref searchedTreItem);
                if (searchedTreItem != null)
                    return _objSLObjectCommon.SelectAndExpandTreeViewItem(searchedTreItem);
                // Neither search produced an item, so the selection fails.
                return false;
            }
            else
                if (_objSLObjectCommon.IsMultipleSelection(objectToPlay))
                    return SelectItemByIndexByCollection(objectToPlay, index);
                else
                {
                    // For tab controls, a target tab that is read-only or disabled fails before
                    // anything is set.
                    if (objectToPlay.GetType().Name.ToLower().Contains("pagetab") || objectToPlay.GetType().Name.ToLower().Contains("tabcontrol"))
                    {

                         //we are checking whether that paritcular tabitem is locked or not . we need not consder that as
                        //part of our index calculation
                        ItemCollection objColection = GetItems(objectToPlay);
                        // With no items there is nothing to select, so the call fails.
                        if (objColection == null || objColection.Count == 0)
                            return false;
                        // The counter is 1-based to match index, so index 3 tests the third item.
                        int counter = 0;
                        foreach (object objItemObject in objColection)
                        {
                            counter++;
                            if (index == counter)
                                if (IsReadOnly(objItemObject))
                                    return false;
                        }
                    }
                    // The result of this set is returned, so an index the control refuses fails.
                    bool isSelected = _objAASLCommon.SetPropertyValue(objectToPlay, "SelectedIndex", index - 1);
                    // Collapsing runs whatever the control type, and its result is ignored. For
                    // index 1 the SelectedIndex written above is 0.
                    CollapsComboBox(objectToPlay);
                    return isSelected;
                }
        }

        /// <summary>
        /// To select item by text
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public virtual bool SelectItemByText(object objectToPlay, string text)
        {
            // The tree search matches each container's visible text exactly, in preorder. The
            // first match wins.
            if (objectToPlay.GetType().Name == "TreeView")
            {
                int currentIndex = 0;
                object searchedTreItem = null;
                
                SelectTreeViewItem(objectToPlay, text, ref searchedTreItem, ref currentIndex);
                if (searchedTreItem == null)
                    return false;                
                // The matched container is handed to the helper to be selected and expanded.
                return _objSLObjectCommon.SelectAndExpandTreeViewItem(searchedTreItem);
            }
            else
                return SelectComboBoxItemByText(objectToPlay, _objAASLCommon.ConvertToString(text));
        }

        /// <summary>
        /// To Expand ComboBox
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public bool ExpandComboBox(object objectToPlay)
        {
            // Opens the drop-down and confirms it by reading IsDropDownOpen back. Any exception
            // gives false without logging.
            try
            {
                if (_objAASLCommon.SetPropertyValue(objectToPlay, "IsDropDownOpen", true))
                {
                    object isDropDownOpen = _objAASLCommon.GetPropertyValue(objectToPlay, "IsDropDownOpen");
                    if (isDropDownOpen == null)
                        return false;
                    // True only if the control reports itself open after the write.
                    return Convert.ToBoolean(isDropDownOpen);
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// To Collaps ComboBox
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public bool CollapsComboBox(object objectToPlay)
        {
            // The mirror of ExpandComboBox: true only if the control reports itself closed after
            // the write. Controls without IsDropDownOpen give false.
            try
            {
                if (_objAASLCommon.SetPropertyValue(objectToPlay, "IsDropDownOpen", false))
                {
                    object isDropDownOpen = _objAASLCommon.GetPropertyValue(objectToPlay, "IsDropDownOpen");
                    if (isDropDownOpen == null)
                        return false;
                    // The read-back is negated, so a drop-down that is still open yields false.
                    return !Convert.ToBoolean(isDropDownOpen);
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// To get ItemTextes
        /// </summary>
        /// <param name="containerItem"></param>
        /// <returns></returns>
        public virtual List<string> GetItemTextes(object containerItem)
        {
            // Collects the display text of each item. A control without readable Items gives an
            // empty list.
            ItemCollection listOfItemTextes = GetItems(containerItem);

            if (listOfItemTextes == null)
                return new List<string>();

            List<string> itemTextes = new List<string>();
            // The lowercase type name drives every branch below. A name containing "item", such as
            // a TreeViewItem, skips them all and returns an empty list.
            string controlName = containerItem.GetType().Name.ToLower();

            try
            {
                // The cast is inside the try, so a control that is not an ItemsControl returns the
                // list gathered so far, which is empty at this point.
                ItemsControl objItemsControl = (ItemsControl)containerItem;
                if (!controlName.Contains("item"))
                {
                    //if it is combobox expand it after collection
                    if (controlName.Contains("combobox"))
                    {
                        // A closed combo box is opened, laid out and closed again, so that item
                        // containers exist before their text is read.
                        object isComboBoxOpen = _objAASLCommon.GetPropertyValue(containerItem, "IsDropDownOpen");
                        if (isComboBoxOpen != null)
                        {
                            if (!Convert.ToBoolean(isComboBoxOpen))
                            {
                                ExpandComboBox(containerItem);
                                objItemsControl.UpdateLayout();
                                CollapsComboBox(containerItem);
                            }
                        }
                    }

                    //Combobox, listview, listbox
                    if (controlName.Contains("combobox") || controlName.Contains("listview") || controlName.Contains("listbox"))
                    {
                        int itemIndex = 0;
                        foreach (object itemObject in listOfItemTextes)
                        {
                            // Containers are fetched by position. The cast to ContentControl means
                            // a container of another kind throws, and the list gathered so far is
                            // returned.
                            ContentControl itemContainer = (ContentControl)objItemsControl.ItemContainerGenerator.ContainerFromIndex(itemIndex);
                            // Items whose container was never generated are skipped, so the list
                            // can be shorter than Items and later texts shift to earlier
                            // positions.
                            if (itemContainer != null)
                                itemTextes.Add(_objAASLCommon.ConvertToString(_objSLObjectCommon.GetVisualDescendants(itemContainer)));

                            itemIndex++;
                        }
                    }   
                    //pagetab, tab, treeview
                    else
                        if (controlName.Contains("pagetab") || controlName.Contains("tabcontrol") || controlName.Contains("treeview"))
                        {
                            int itemIndex = 0;
                            foreach (object itemObject in listOfItemTextes)
                            {
                                // Tab and tree items take their text from Header. A string header
                                // is used directly, and any other header is read through its
                                // visible text.
                                object header = _objAASLCommon.GetPropertyValue(itemObject, "Header");
                                if (header != null)
                                {
                                    if (header.GetType() == typeof(string))
                                        itemTextes.Add(_objAASLCommon.ConvertToString(header));
                                    else
                                        itemTextes.Add(_objAASLCommon.ConvertToString(_objSLObjectCommon.GetVisualDescendants(header as DependencyObject)));
                                }
                                else
                                    itemTextes.Add(string.Empty);
                                itemIndex++;
                            }
                        }
                }


                // Texts are returned in the same order as the control's items.
                return itemTextes;
            }
            catch
            {
                // On a failure part way through, the texts collected before it are still returned.
                return itemTextes;
            }
        }

        /// <summary>
        /// To get total number of Rows
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public virtual int GetRowCount(object objectToPlay)
        {
            // Rows are counted from the bound ItemsSource, not from generated rows, so a grid with
            // no source gives 0.
            object objitemSource = _objSLObjectCommon.GetItemsSource(objectToPlay);
            if (objitemSource == null)
                return 0;

            // Collections that expose Count are read directly.
            object totalRows = _objAASLCommon.GetPropertyValue(objitemSource, "Count");
            if (totalRows == null)
            {
                // Without Count, the source is enumerated once to count it. A plain sequence of 3
                // records gives 3.
                IEnumerable iRows = (IEnumerable)_objSLObjectCommon.GetItemsSource(objectToPlay);
                IEnumerator iIEnumRows = iRows.GetEnumerator();
                int count = 0;
                while (iIEnumRows.MoveNext())
                {
                    count++;
                }
                return count;

            }
            else
                return Convert.ToInt32(totalRows);
        }

        /// <summary>
        /// To get total number of columns
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public int GetColumnCount(object objectToPlay)
        {
            // Convert.ToInt32 turns a null Count into 0.
            object objColumns = _objAASLCommon.GetPropertyValue(objectToPlay, "Columns");
            return Convert.ToInt32(_objAASLCommon.GetPropertyValue(objColumns, "Count"));
        }

        /// <summary>
        /// To get Cell by index
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public virtual string GetCellByIndex(object objectToPlay, int row, int col)
        {
            // A null grid returns empty text. Any other object must be a DataGrid, because the
            // cast below is not guarded.
            if (objectToPlay == null)
                return string.Empty;
            
            DataGrid objGrid = (DataGrid)objectToPlay;
            // The helper finds the record for the given row. Without a record, the cell reads as
            // empty.
            object record = _objSLObjectCommon.GetRowAt(objGrid, row);
            if (record == null)
                return string.Empty;

            // Columns are 1-based, so col 1 is Columns[0]. A col of 0 or above the column count
            // throws out of the method. The record is scrolled into view first, because the grid
            // only creates content for realized rows.
            objGrid.ScrollIntoView(record, objGrid.Columns[col - 1]);
            // The cell's content element is turned into text according to its type.
            return GetCellText(objGrid.Columns[col - 1].GetCellContent(record));
        }

        /// <summary>
        /// To Set Cell by index
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public virtual bool SetCellByIndex(object objectToPlay, int row, int col, string text)
        {
            // A null grid cannot be written, so the call fails.
            if (objectToPlay == null)
                return false;

            DataGrid objGrid = (DataGrid)objectToPlay;
            // Without a record for the given row there is no cell to write, so the call fails.
            object record = _objSLObjectCommon.GetRowAt(objGrid, row);
            if (record == null)
                return false;

            // Same 1-based column and scroll step as GetCellByIndex. The write then goes through
            // the per-type cell setter.
            objGrid.ScrollIntoView(record, objGrid.Columns[col - 1]);
            return SetCellText(objGrid.Columns[col - 1].GetCellContent(record), text);
        }

        /// <summary>
        /// To get Cell by Text
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public virtual string GetCellByText(object objectToPlay, string text)
        {
            // Scans rows and then columns for the first cell whose text equals the given text
            // exactly. ItemsSource must be set, because the foreach enumerates it directly.
            DataGrid objGrid = (DataGrid)objectToPlay;
            int row = 0;
            foreach (object objRecord in objGrid.ItemsSource)
            {
                // The row counter is 1-based, so the first record is row 1.
                row++;
                for (int col = 0; col < objGrid.Columns.Count;col++ )
                {
                    objGrid.ScrollIntoView(objRecord, objGrid.Columns[col]);
                    // Forcing layout after scrolling makes sure the cell content exists before it
                    // is read.
                    objGrid.UpdateLayout();

                    string objectText = GetCellText(objGrid.Columns[col].GetCellContent(objRecord));
                     // The result is "row,col" with both parts 1-based. A match in the second
                     // record's first column gives "2,1".
                     if (objectText == text)
                        return row.ToString() + "," + (col + 1).ToString();
                }
            }
            // "0,0" means no cell matched.
            return "0,0";
        }

        /// <summary>
        /// To set cell by text
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="newText"></param>
        /// <param name="oldtext"></param>
        /// <returns></returns>
        public virtual bool SetCellByText(object objectToPlay, string newText, string oldtext)
        {
            // Finds the first cell whose text equals oldtext and tries to write newText into it.
            // The scan stops at that first match, whether the write succeeds or not.
            DataGrid objGrid = (DataGrid)objectToPlay;
            int row = 0;
            foreach (object objRecord in objGrid.ItemsSource)
            {
                row++;
                for (int col = 0; col < objGrid.Columns.Count; col++)
                {
                    // Scrolling and layout come before reading, so the content of off-screen rows
                    // is generated.
                    objGrid.ScrollIntoView(objRecord, objGrid.Columns[col]);
                    objGrid.UpdateLayout();
                    FrameworkElement cellObject = objGrid.Columns[col].GetCellContent(objRecord);
                    string objectText = GetCellText(cellObject);
                    // Only the first matching cell is changed, and its write result is returned.
                    if (objectText == oldtext)
                        return SetCellText(cellObject, newText);
                }
            }
            // No cell held oldtext.
            return false;
        }
        /// <summary>
        /// To Get Table
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        public virtual string[,] ExtractTable(object objectToPlay)
        {
            // One extra row is reserved for headers. The number of records in ItemsSource must not
            // exceed GetRowCount, or the rows below would write past the array.
            int row = GetRowCount(objectToPlay) + 1;
            int col = GetColumnCount(objectToPlay);
            // With 3 records and 2 columns, the table starts as 4 by 2.
            string[,] arTable = new string[row, col];

            DataGrid objGrid = (DataGrid)objectToPlay;
            //Get Header
            int rowIndex = 0;
            bool headerExist = false;
            for (int colIndex = 0; colIndex < objGrid.Columns.Count; colIndex++)
            {
                if (objGrid.Columns[colIndex].Header != null)
                {
                    // A non-null header is cast to string, so a header that is not a string throws
                    // out of the method.
                    arTable[0, colIndex] = (string)objGrid.Columns[colIndex].Header;
                    headerExist = true;
                }
                else
                {
                    arTable[0, colIndex] = string.Empty;
                }
                // After the first column, data starts at row 1, below the header row.
                rowIndex = 1;
            }
            // If no column has a header, the array is rebuilt without the header row: 3 by 2 in
            // the example. Data then starts at row 0.
            if (!headerExist)
            {
                arTable = null;
                arTable = new string[row - 1, col];
                rowIndex = 0;
            }
            // Each record fills one row, column by column, in ItemsSource order.
            foreach (object objRecord in objGrid.ItemsSource)
            {
                for (int colIndex = 0; colIndex < objGrid.Columns.Count; colIndex++)
                {
                    // Each cell is scrolled into view and laid out before its content is read.
                    objGrid.ScrollIntoView(objRecord, objGrid.Columns[colIndex]);
                    objGrid.UpdateLayout();                   
                    FrameworkElement cellObject = objGrid.Columns[colIndex].GetCellContent(objRecord);
                    arTable[rowIndex, colIndex] = GetCellText(cellObject);
                }
                rowIndex++;
            }
            return arTable;
        }
        /// <summary>
        /// To get all names
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="outputList"></param>
        /// <param name="IsName">whether to get name or text</param>
        public void GetNameOfAllChildren(object objectToPlay, ref List<string> outputList, bool IsName = true)
        {
            // Visits the control and then its visual children depth-first, in preorder, adding
            // every non-empty name or text to the shared list.
            string name = string.Empty;
            // The flag chooses between the Name property and the type-aware text reader.
            if (IsName)
                name = GetName(objectToPlay);
            else 
                name = GetText(objectToPlay);
            if (!string.IsNullOrEmpty(name))
            {
                outputList.Add(name);
            }
            // The cast means the starting object and all its children must be DependencyObjects.
            DependencyObject objDepObj = (DependencyObject)objectToPlay;
            // The child count is read again on every pass through the loop.
            for (int i = 0; i < _objAASLCommon.GetChildrenCount(objDepObj); i++)
            {
                DependencyObject objChild = _objAASLCommon.GetChildAt(objDepObj, i);
                // The same list and flag are passed down, so the results come out in preorder
                // across the whole subtree.
                GetNameOfAllChildren(objChild, ref outputList,IsName);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Writes a cell's new value according to the exact type of its content element. Unknown
        /// types give false.
        /// </summary>
        protected bool SetCellText(object cellObject, string text)
        {
            if (cellObject == null)
                return false;

            if (cellObject.GetType() == typeof(string))
            {
                cellObject = text;
                return true;
            }
            else if (cellObject.GetType() == typeof(TextBlock))
                return SetText(cellObject, text);
            else if (cellObject.GetType() == typeof(ComboBox))
                return SelectComboBoxItemByText(cellObject, _objAASLCommon.ConvertToString(text));
            else if (cellObject.GetType() == typeof(RadioButton))
            {
                // A radio button cell accepts only "selected", in any letter case. It can be
                // turned on but not off.
                if (text.ToLower() == "Selected".ToLower())
                    return IsChecked(cellObject, true);  
                return false;
            }
            else if (cellObject.GetType() == typeof(CheckBox))
            {
                // Text is compared in lowercase, so "Checked" and "UNCHECKED" both work. Any other
                // word gives false.
                text = text.ToLower();
                if (text.ToLower() == "Checked".ToLower())
                {
                    return IsChecked(cellObject, true);
                }
                else if (text.ToLower() == "Unchecked".ToLower())
                    return IsChecked(cellObject, false);
                return false;
            }
            else
                return false;

        }
        /// <summary>
        /// Finds the first item whose text equals the given text exactly. It then selects that item
        /// through SelectItemByIndex, using the item's 1-based position.
        /// </summary>
        private bool SelectComboBoxItemByText(object objectToPlay, string text)
        {
            ItemCollection listOfItemObjects = GetItems(objectToPlay);
            // Without items there is nothing to match, so the call fails.
            if (listOfItemObjects == null || listOfItemObjects.Count == 0)
                return false;

            // Positions are 1-based, so the first item is position 1.
            int totalNoOfItems = 1;
            //no need to expand combobox here as we are getting in getitemtext for all pagetab, tabcontrol, tabitem, combobox !!!
            //For PageTab and TabControl Locked indexes are considered for getting selectedIndex but not for getting total item.
            string controlName = objectToPlay.GetType().Name.ToLower();
            //pagetab or combox items retriving text becomes blank so we need to dpand combobox and collapse it
            if (!controlName.Contains("item"))
            {
                //if it is combobox expand it after collection
                if (controlName.Contains("combobox"))
                {
                    // Opening and closing a closed combo box once makes its item containers exist
                    // for the visible-text fallback below.
                    object isComboBoxOpen = _objAASLCommon.GetPropertyValue(objectToPlay, "IsDropDownOpen");
                    if (isComboBoxOpen != null)
                    {
                        if (!Convert.ToBoolean(isComboBoxOpen))
                        {
                            ExpandComboBox(objectToPlay);
                            ((ItemsControl)objectToPlay).UpdateLayout();
                            CollapsComboBox(objectToPlay);
                        }
                    }
                }                
                foreach (object itemObject in listOfItemObjects)
                {
                    // The text is tried first from the item itself: its control content, then the
                    // DisplayMemberPath property, then a TextBlock child.
                    string itemText = GetItemText(itemObject,objectToPlay);
                    if (string.IsNullOrEmpty(itemText))
                    {
                        if (controlName.Contains("combobox") || controlName.Contains("listview") || controlName.Contains("listbox"))
                        {
                            //implicit case where combobox and listview's containers myt no be generated
                            ContentControl itemContainer = (ContentControl)((ItemsControl)objectToPlay).ItemContainerGenerator.ContainerFromIndex(totalNoOfItems - 1);
                            if (itemContainer != null)
                                itemText = _objAASLCommon.ConvertToString(_objSLObjectCommon.GetVisualDescendants(itemContainer));
                        }
                        else
                            if (controlName.Contains("pagetab") || controlName.Contains("tabcontrol"))
                            {
                                // Tab items fall back to their Header, read the same way as in
                                // GetItemTextes.
                                object header = _objAASLCommon.GetPropertyValue(itemObject, "Header");
                                if (header != null)
                                {
                                    if (header.GetType() == typeof(string))
                                        itemText = _objAASLCommon.ConvertToString(header);
                                    else
                                        itemText = _objAASLCommon.ConvertToString(_objSLObjectCommon.GetVisualDescendants(header as DependencyObject));
                                }
                                else
                                    itemText = string.Empty;
                            }
                    }
                    // The comparison is exact and case-sensitive.
                    if (itemText == text)
                    {
                        if (controlName.Contains("pagetab") || controlName.Contains("tabcontrol"))
                        {
                            if (IsReadOnly(itemObject))
                            {
                                // A read-only or disabled tab with matching text is skipped, but
                                // still counted, so a later match keeps its real place.
                                totalNoOfItems++;
                                continue;
                            }
                        }
                        // With items "A", "B" and "C" and text "B", this selects position 2, which
                        // becomes SelectedIndex 1 for a single-selection control.
                        return SelectItemByIndex(objectToPlay, totalNoOfItems);
                    }
                    // Every item that is not selected still advances the position, so positions
                    // keep matching item order.
                    totalNoOfItems++;

                }
            }
            // No match was found, or the type name contains "item", so nothing was searched.
            return false;
        }
        /// <summary>
        /// To get ItemText
        /// </summary>
        /// <param name="itemObject">ItemObject</param>
        /// <returns></returns>
        public string GetItemText(object itemObject,object itemContainer)
        {
            // Three sources are tried in order, and the first non-empty one wins. These are the
            // item's own control content, the container's DisplayMemberPath property, and the
            // item's first TextBlock child.
            string itemText = GetItemTextByControl(itemObject);
            if (itemText != string.Empty)
                return _objAASLCommon.ConvertToString(itemText);
            // For a data item, the property named by the container's DisplayMemberPath is read.
            itemText = _objAASLCommon.ConvertToString(GetItemByDisplayMember(itemObject, itemContainer));
            if (itemText != string.Empty)
                return itemText;
            // A plain data object is not a DependencyObject, so the TextBlock search receives
            // null.
            return Convert.ToString(GetItemTextByTextBlock(itemObject as DependencyObject));
        }
        /// <summary>
        /// To get ItemText by displaymember
        /// </summary>
        /// <param name="itemObject"></param>
        /// <param name="itemContainer"></param>
        /// <returns></returns>
        private string GetItemByDisplayMember(object itemObject, object itemContainer)
        {
            // Reads the property name stored in the container's DisplayMemberPath and then reads
            // that property on the item. With DisplayMemberPath "Color" and an item whose Color is
            // "Red", the result is "Red".
            try
            {
                object displayMember = _objAASLCommon.GetPropertyValue(itemContainer, "DisplayMemberPath");
                // A container without a DisplayMemberPath value gives empty, so the TextBlock
                // fallback runs.
                if(displayMember == null)
                    return string.Empty;
                return Convert.ToString(_objAASLCommon.GetPropertyValue(itemObject, Convert.ToString(displayMember)));
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetItemByDisplayMember(object object)", exp.Message);
                return string.Empty;
            }
        }
        private string GetItemTextByTextBlock(DependencyObject itemObject)
        {
            // The first child of TextBlock type, as found by the helper, supplies the text.
            // Without one, the result is empty.
            DependencyObject objTxtBlock = _objAASLCommon.GetChilOfType(itemObject, AAOABSLType.TextBlock.ToString());
            if (objTxtBlock == null)
                return string.Empty;
            object objectText = _objAASLCommon.GetPropertyValue(objTxtBlock, "Text");
            return Convert.ToString(objectText);
        }
        /// <summary>
        /// To get item text
        /// </summary>
        /// <param name="itemObject"></param>
        /// <returns></returns>
        private string GetItemTextByControl(object itemObject)
        {
            // Content controls, header controls and TextBlocks each have their own text source.
            // Any failure is logged and gives an empty string.
            try
            {
                switch (_objAASLCommon.GetEnumFromString(itemObject.GetType().Name))
                {
                    case AAOABSLType.ComboBoxItem:
                    case AAOABSLType.ListBoxItem:
                        // ComboBoxItem and ListBoxItem show their text through Content.
                        return _objSLObjectCommon.GetContent(itemObject, "Content");
                    case AAOABSLType.TreeViewItem:
                    case AAOABSLType.TabItem:
                        // TreeViewItem and TabItem show their text through Header.
                        return _objSLObjectCommon.GetContent(itemObject, "Header");
                    case AAOABSLType.TextBlock:
                        return this.GetText(itemObject);
                    default:
                        // A string item is its own text. Any other data object gives empty, so
                        // GetItemText moves on to its other sources.
                        if (itemObject.GetType() == typeof(string))
                            return Convert.ToString(itemObject);
                        return String.Empty;
                }
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetItemText(object)", exp.Message);
                return string.Empty;
            }
        }
        private ItemCollection GetItems(object objectToPlay)
        {
            try
            {
                // A missing Items property gives null rather than an exception.
                object items = _objAASLCommon.GetPropertyValue(objectToPlay, "Items");
                if (items == null)
                    return null;
                // A value that is not an ItemCollection throws on this cast and is caught below as
                // null.
                return (ItemCollection)items;
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetItems()", exp.Message);
                return null;
            }

        }

        /// <summary>
        /// To get cell text
        /// </summary>
        /// <param name="cellObject"></param>
        /// <returns></returns>
        protected string GetCellText(object cellObject)
        {
            // Turns a cell's content element into text according to its exact type. A missing or
            // unknown element gives empty.
            if (cellObject == null)
                return string.Empty;

            if (cellObject.GetType() == typeof(string))
                return cellObject.ToString();
            else if (cellObject.GetType() == typeof(TextBlock))
                return GetText(cellObject);
            else if (cellObject.GetType() == typeof(ComboBox))
                    //get Selected Item Text
                return GetSelectedTextes(cellObject)[0];
            else if (cellObject.GetType() == typeof(RadioButton) || cellObject.GetType() == typeof(CheckBox))
                return GetStatus(cellObject);
            else if (cellObject.GetType() == typeof(HyperlinkButton))
                return _objSLObjectCommon.GetContent(cellObject, "Content");
            else
                return string.Empty;
        }

        /// <summary>
        /// To get Total no of items in TreeView / TreeViewItem
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        private void GetTotalTreeItem(object objectToPlay, ref int totalCount)
        {
            // Counts the items at this level and then recurses into each expanded item. A root
            // with 3 items, where the second is expanded with 2 children, gives 5.
            ItemCollection listOfItemObjects = GetItems(objectToPlay);
            // There is no null check before Count, so this relies on GetItems returning a
            // collection for every level visited.
            if (listOfItemObjects.Count == 0)
                return;
            totalCount = totalCount + listOfItemObjects.Count ;
            try
            {
                //Dynamic cast
                foreach (object itemObject in listOfItemObjects)
                {
                    // Converting to the item's own runtime type gives back the same object, which
                    // is then probed for IsExpanded.
                    object objDyna = Convert.ChangeType(itemObject, itemObject.GetType(), null);
                    object objectIsExpanded = _objAASLCommon.GetPropertyValue(objDyna, "IsExpanded");
                    // Items that do not report IsExpanded are counted but never descended into.
                    if (objectIsExpanded == null)
                        continue;
                    if (!Convert.ToBoolean(objectIsExpanded))
                        continue;
                    // Only expanded items add their children, matching what the tree visibly
                    // shows.
                    GetTotalTreeItem(objDyna, ref totalCount);
                }
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetTotalTreeItem(object, ref int)", exp.Message);
            }

        }

        private int GetTotalListBoxItem(object objectToPlay)
        {
            // Only the top-level item count is used. Nested items are not counted.
            ItemCollection listOfItemObjects = GetItems(objectToPlay);
            if (listOfItemObjects == null)
                return 0;

            return listOfItemObjects.Count ;
        }

        /// <summary>
        /// To get selectedIndexes in objectToPlay: combobox, listbox, treeview and treeviewItem
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="index"></param>
        /// <param name="selectedIndex"></param>
        private void GetTreeViewSelectedIndexOrText(object objectToPlay, ref int index, ref List<string> selectedIndex, bool IsIndex=true)
        {
            // Walks the tree in preorder through expanded nodes only. It adds the 1-based position
            // or the visible text of each selected container to the shared list. The index counter
            // is shared by reference across the recursion.
            ItemCollection listOfItemObjects = GetItems(objectToPlay);
            if (listOfItemObjects.Count == 0)
                return;
            foreach (object itemObject in listOfItemObjects)
            {
                // The counter advances before the type check, so every item counts toward later
                // positions.
                index = index + 1;
                DependencyObject objDepObj;
                // Any type name containing "tree" passes, which covers the other three tests.
                // Other types skip every item.
                if ((objectToPlay.GetType().Name.ToLower().Contains(AAOABSLType.TreeViewItem.ToString().ToLower()) || 
                    objectToPlay.GetType().Name.ToLower().Contains("treeitem") ||
                    objectToPlay.GetType().Name.ToLower().Contains(AAOABSLType.TreeView.ToString().ToLower()) || 
                    objectToPlay.GetType().Name.ToLower().Contains("tree")))
                    objDepObj = ((ItemsControl)objectToPlay).ItemContainerGenerator.ContainerFromItem(itemObject);
                else
                    continue;

                // A container without IsSelected is skipped, along with its subtree.
                object objectIsSelected = _objAASLCommon.GetPropertyValue(objDepObj, "IsSelected");
                if (objectIsSelected == null)
                    continue;
                if (Convert.ToBoolean(objectIsSelected))
                {
                    if(IsIndex)
                        selectedIndex.Add(index.ToString());
                    else
                        selectedIndex.Add(_objAASLCommon.ConvertToString(_objSLObjectCommon.GetVisualDescendants(objDepObj)));
                }
                // Convert.ToBoolean turns a null IsExpanded into false, so such a node is not
                // descended into.
                object objectIsExpanded = _objAASLCommon.GetPropertyValue(objDepObj, "IsExpanded");                

                //expand subtree if tree item is expanded
                if (Convert.ToBoolean(objectIsExpanded))
                    this.GetTreeViewSelectedIndexOrText(objDepObj , ref index, ref selectedIndex, IsIndex);             
            }


        }

        /// <summary>
        /// To get combobox selected Text
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        private string GetComboBoxSelectedText(object objectToPlay)
        {
            // Reads SelectedItem's text through GetItemText first. The visible text of the
            // generated container is the fallback.
            try
            {
                object selectedItem = _objAASLCommon.GetPropertyValue(objectToPlay, "SelectedItem");
                // With nothing selected, the result is empty.
                if (selectedItem == null)
                    return string.Empty;

                string itemText = GetItemText(selectedItem,objectToPlay);
                if (itemText != string.Empty)
                    return itemText;
                string controlName = objectToPlay.GetType().Name.ToLower();
                if (!controlName.Contains("item"))
                {
                    //if it is combobox expand it after collection
                    if (controlName.Contains("combobox"))
                    {
                        ComboBox objComboBox = (ComboBox)objectToPlay;
                        //expanding and collapsing because visual objects are not generated                      
                        object isComboBoxOpen = _objAASLCommon.GetPropertyValue(objectToPlay, "IsDropDownOpen");
                        if (isComboBoxOpen != null)
                        {
                            if (!Convert.ToBoolean(isComboBoxOpen))
                            {
                                ExpandComboBox(objectToPlay);
                                objComboBox.UpdateLayout();
                                CollapsComboBox(objectToPlay);
                            }
                        }

                        // The container for the selected position is fetched after the layout
                        // pass, so that its visible text can be read.
                        selectedItem = (ComboBoxItem)objComboBox.ItemContainerGenerator.ContainerFromItem(objComboBox.Items[objComboBox.SelectedIndex]);
                        if (selectedItem != null)
                            itemText = _objAASLCommon.ConvertToString(_objSLObjectCommon.GetVisualDescendants(selectedItem as DependencyObject));
                    }
                    else
                        if (controlName.Contains("pagetab") || controlName.Contains("tabcontrol"))
                        {
                            // Tab controls read the selected TabItem's Header. A string header is
                            // used directly, and any other header is read through its visible
                            // text.
                            TabControl objTabControl = (TabControl)objectToPlay;
                            TabItem objTabItem = (TabItem)(objTabControl.SelectedItem);
                            if (objTabItem != null)
                            {
                                object header = _objAASLCommon.GetPropertyValue(objTabItem, "Header");
                                if (header != null)
                                {
                                    if (header.GetType() == typeof(string))
                                        itemText = _objAASLCommon.ConvertToString(header);
                                    else
                                        itemText = _objAASLCommon.ConvertToString(_objSLObjectCommon.GetVisualDescendants(header as DependencyObject));
                                }
                            }
                        }
                }

                // If no fallback applies, itemText is still the empty string from GetItemText.
                return itemText;
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetComboBoxSelectedText(object)", exp.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// To get listbox selected texts
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <returns></returns>
        private List<string> GetListBoxSelectedTextes(object objectToPlay)
        {
            // Texts follow the order of SelectedItems, not the order of the items.
            try
            {
                List<string> selectedText = new List<string>();
                ListBox objListBox = (ListBox)objectToPlay;
                string itemText = string.Empty;
                foreach (object itemObject in objListBox.SelectedItems)
                {
                    // Each selected item's text comes first from GetItemText.
                    itemText = GetItemText(itemObject,objectToPlay);
                    if (itemText != string.Empty)
                        selectedText.Add(itemText);
                    else
                    {
                        // An item without text falls back to its container's visible text. Items
                        // whose container was never generated are left out.
                        ListBoxItem item = (ListBoxItem)objListBox.ItemContainerGenerator.ContainerFromItem(itemObject);
                        if (item != null)
                            selectedText.Add(_objAASLCommon.ConvertToString(_objSLObjectCommon.GetVisualDescendants(item)));
                    }
                }

                return selectedText;
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "GetListBoxSelectedTextes(object)", exp.Message);
                return new List<string>();
            }
        }

        /// <summary>
        /// To Select TreeView Item
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="value"></param>
        /// <param name="searchedTreItem"></param>
        /// <param name="currentIndex"></param>
        private void SelectTreeViewItem(object objectToPlay, object value, ref object searchedTreItem, ref int currentIndex)
        {
            // Searches in preorder for the container at a 1-based position (when the value is an
            // int) or with exactly matching visible text (when it is a string). The found
            // container is stored in searchedTreItem, and the counter is shared by reference
            // across the recursion.
            ItemCollection listOfItemObjects = GetItems(objectToPlay);
            if (listOfItemObjects.Count == 0)
                return;
            foreach (object itemObject in listOfItemObjects)
            {
                // Once a match has been stored, every remaining loop at every level stops.
                if (searchedTreItem != null)
                    return;
                currentIndex = currentIndex + 1;
                DependencyObject objDepObj;
                if ((objectToPlay.GetType().Name.ToLower().Contains(AAOABSLType.TreeViewItem.ToString().ToLower()) || 
                    objectToPlay.GetType().Name.ToLower().Contains("treeitem") ||
                    objectToPlay.GetType().Name.ToLower().Contains(AAOABSLType.TreeView.ToString().ToLower()) || 
                    objectToPlay.GetType().Name.ToLower().Contains("tree")))
                    objDepObj = ((ItemsControl)objectToPlay).ItemContainerGenerator.ContainerFromItem(itemObject);
                else
                    continue;

                // The value's runtime type picks the mode. A value that is neither an int nor a
                // string never matches.
                if (value.GetType() == typeof(int))
                {
                    if (currentIndex == Convert.ToInt32(value))
                    {
                        searchedTreItem = objDepObj;
                        return;
                    }
                }
                else if (value.GetType() == typeof(string))
                {
                    // String mode compares the container's visible text exactly.
                    string objItemText = _objSLObjectCommon.GetVisualDescendants(objDepObj);
                    if (objItemText == Convert.ToString(value))
                    {
                        searchedTreItem = objDepObj;
                        return;
                    }
                }
                // Each container passed over before the match is set to IsSelected here.
                _objAASLCommon.SetPropertyValue(objDepObj, "IsSelected", true);
                // Only expanded nodes are searched further, so items hidden in collapsed nodes
                // can't be found by this walk.
                object objectIsExpanded = _objAASLCommon.GetPropertyValue(objDepObj, "IsExpanded");

                //expand subtree if tree item is expanded
                if (objectIsExpanded == null)
                    continue;
                if (!Convert.ToBoolean(objectIsExpanded))
                    continue;
                // The recursion continues with the child container and the shared counter.
                SelectTreeViewItem(objDepObj, value, ref searchedTreItem, ref currentIndex);

            }

        }

        /// <summary>
        /// To map pagetab to its content and select item
        /// </summary>
        /// <param name="objectToPlay"></param>
        /// <param name="index"></param>
        private bool SelectItemByIndexByCollection(object objectToPlay, int index)
        {
            // Multi-selection controls select the item object itself instead of setting
            // SelectedIndex.
            ItemCollection listOfItemObjects = GetItems(objectToPlay);
            if (listOfItemObjects == null)
                return false;

            // With 3 items, index 3 selects items[2], while 0 or 4 fails.
            if (index < 1 || index > listOfItemObjects.Count)
                return false;

            // Index is 1-based here; one outside the items fails above.
            return _objSLObjectCommon.SelectItem(listOfItemObjects[index - 1]);
        }

        /// <summary>
        /// Treats an item as blocked if it reports IsReadOnly true or IsEnabled false. Any failure
        /// counts as not blocked.
        /// </summary>
        protected bool IsReadOnly(object item)
        {
            try
            {
                object itemChild = _objAASLCommon.GetPropertyValue(item, "IsReadOnly");
                // Convert.ToBoolean turns a missing IsReadOnly value (null) into false, so the
                // IsEnabled check still runs.
                if (Convert.ToBoolean(itemChild))
                    return true;
                itemChild = _objAASLCommon.GetPropertyValue(item, "IsEnabled");
                // An item without IsEnabled counts as usable.
                if(itemChild == null)
                    return false;
                if (!Convert.ToBoolean(itemChild))
                    return true;
                return false;
            }
            catch (Exception exp)
            {
                Logger.WriteLine("SLBasicObjects", "IsReadOnly()", exp.Message);
                return false;
            }
        }
        #endregion
    }
}
