/*
 * Carries out one automation action against a single Silverlight control and reports the outcome
 * as XML. The constructor stores the target, the action and up to two argument values, picks a
 * type-specific helper for the control through TypeBasedObjectInitialization, and maps each
 * supported action to a private handler. Execute first refuses changing actions on read-only or
 * disabled controls, then runs the mapped handler, which records status and values in the shared
 * _result that Execute serializes. The action is fixed at construction, so each action needs its
 * own instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Collections.Generic;

namespace Automation.SilverlightPlugin
{
    class AASLAction
    {
        #region************************ PRIVATE VARIABLES**************************

        /// <summary>
        /// Type-specific helper chosen from the target's runtime type in the constructor; most
        /// handlers pass the real work to it.
        /// </summary>
        private SLBasicObjects _objSLBasicObjects = null;
        private object _objectToPlay = null;
        /// <summary>
        /// Selects the handler in Execute; its name also decides whether the read-only check runs,
        /// since names starting with "get" skip it.
        /// </summary>
        private AAOABObjectAction _action = AAOABObjectAction.Click;
        /// <summary>
        /// First argument, read by each handler in its own way: text, index, month, year, position,
        /// lookup text or property name.
        /// </summary>
        private object _objValue = null;
        /// <summary>
        /// Second argument: a "row,col" pair for the cell-by-index actions, the second value for
        /// SetDateRange, or the second text for SetCellByText.
        /// </summary>
        private object _objValue1 = null;
        /// <summary>
        /// The constructor sums the common helper's location and the caller's parent offset here;
        /// only GetProperty reads it.
        /// </summary>
        private Point _parentLocation = new Point();
        /// <summary>
        /// Shared outcome written by every handler, created with false; a handler that returns
        /// without setting status leaves it as it was.
        /// </summary>
        private AASLResult _result = null;
        private AASLCommon _common = null;
        /// <summary>
        /// Action-to-handler map; Select and Check share the Checked handler.
        /// </summary>
        private Dictionary<AAOABObjectAction, Action> _dicActionProperty = null;


        #endregion

        #region *****************************CONSTRUCTOR***************************

        public AASLAction(object objectToPlay, AAOABObjectAction action, object objectValue, object objectValue1, Point parentLocation)
            {
                _objectToPlay = objectToPlay;
                _action = action;
                _objValue = objectValue;
                _objValue1 = objectValue1;
                _common = new AASLCommon();

                _result = new AASLResult(false);

                // Needs _common to exist already, and the helper it returns is chosen from the
                // target's runtime type.
                _objSLBasicObjects = _common.TypeBasedObjectInitialization(objectToPlay);
                // Offsets add axis by axis, e.g. location (10,20) and parent offset (5,5) give
                // (15,25).
                Point location = _common.UpdateLocation();
                _parentLocation.X = location.X + parentLocation.X;
                _parentLocation.Y = location.Y + parentLocation.Y;

                // Without this map Execute would throw on ContainsKey and fall into its catch,
                // returning a failed result.
                InitializeDictionary();
            }

        #endregion

        #region ***********************PRIVATE MEMBERS******************************

        /// <summary>
        /// Decides whether a changing action must be refused. An IsReadOnly of true blocks only
        /// SetText and AppendText, so a read-only control can still be clicked or checked; an
        /// IsEnabled of false blocks every action that reaches this check. A missing IsEnabled, or
        /// any exception, counts as not read-only.
        /// </summary>
        private bool IsReadOnly()
        {
            try
            {
                object prop = _common.GetPropertyValue(_objectToPlay, "IsReadOnly");
                // Convert.ToBoolean(null) gives false, so a control without an IsReadOnly value
                // passes this step.
                if (Convert.ToBoolean(prop))
                {
                    if (_action == AAOABObjectAction.SetText || _action == AAOABObjectAction.AppendText)
                        return true;
                }
                prop = _common.GetPropertyValue(_objectToPlay, "IsEnabled");
                if (prop == null)
                    return false;
                if (!Convert.ToBoolean(prop))
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "IsReadOnly()", ex.Message);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, and the catch would then leave only the
        /// entries added before it, so each action may be added once.
        /// </summary>
        private void InitializeDictionary()
        {
            try
            {
                _dicActionProperty = new Dictionary<AAOABObjectAction, Action>();
                _dicActionProperty.Add(AAOABObjectAction.SetText, new Action(SetText));
                _dicActionProperty.Add(AAOABObjectAction.AppendText, new Action(AppendText));
                _dicActionProperty.Add(AAOABObjectAction.GetName, new Action(GetName));
                _dicActionProperty.Add(AAOABObjectAction.GetValue, new Action(GetValue));
                _dicActionProperty.Add(AAOABObjectAction.SetPosition, new Action(SetPosition));
                _dicActionProperty.Add(AAOABObjectAction.SetDate, new Action(SetDate));
                _dicActionProperty.Add(AAOABObjectAction.SetDateRange, new Action(SetDateRange));
                _dicActionProperty.Add(AAOABObjectAction.SetMonth, new Action(SetMonth));
                _dicActionProperty.Add(AAOABObjectAction.SetYear, new Action(SetYear));
                _dicActionProperty.Add(AAOABObjectAction.Check, new Action(Checked));
                _dicActionProperty.Add(AAOABObjectAction.UnCheck, new Action(UnChecked));
                _dicActionProperty.Add(AAOABObjectAction.Toggle, new Action(Toggle));
                _dicActionProperty.Add(AAOABObjectAction.GetStatus, new Action(GetStatus));
                _dicActionProperty.Add(AAOABObjectAction.Select, new Action(Checked));
                _dicActionProperty.Add(AAOABObjectAction.GetTotalItems, new Action(GetItemCount));
                _dicActionProperty.Add(AAOABObjectAction.GetSelectedIndex, new Action(GetSelectedIndex));
                _dicActionProperty.Add(AAOABObjectAction.GetSelectedText, new Action(GetSelectedText));
                _dicActionProperty.Add(AAOABObjectAction.SelectItemByIndex, new Action(SelectItemByIndex));
                _dicActionProperty.Add(AAOABObjectAction.SelectItemByText, new Action(SelectItemByText));
                _dicActionProperty.Add(AAOABObjectAction.Expand, new Action(Expand));
                _dicActionProperty.Add(AAOABObjectAction.GetTotalRows, new Action(GetRowCount));
                _dicActionProperty.Add(AAOABObjectAction.GetTotalColumns, new Action(GetColumnCount));
                _dicActionProperty.Add(AAOABObjectAction.GetCellByIndex, new Action(GetCellByIndex));

                _dicActionProperty.Add(AAOABObjectAction.SetCellByIndex, new Action(SetCellByIndex));
                _dicActionProperty.Add(AAOABObjectAction.GetCellByText, new Action(GetCellByText));
                _dicActionProperty.Add(AAOABObjectAction.SetCellByText, new Action(SetCellByText));
                _dicActionProperty.Add(AAOABObjectAction.ExtractToCSV, new Action(ExtractToCSV));

                _dicActionProperty.Add(AAOABObjectAction.Click, new Action(Click));
                _dicActionProperty.Add(AAOABObjectAction.GetProperty, new Action(GetProperty));
                _dicActionProperty.Add(AAOABObjectAction.GetChildrenName, new Action(GetNameOfAllChildren));
                _dicActionProperty.Add(AAOABObjectAction.GetChildrenValue, new Action(GetValueOfAllChildren));

                _dicActionProperty.Add(AAOABObjectAction.GetItemObject, new Action(GetItemObject));
            }
            catch (Exception ex)
            {
                Logger.WriteLine("Automation.SilverlightPlugin", "InitializeDictionary", ex.Message);
            }
        }

        /// <summary>
        /// Every path returns XML: a read-only refusal carries ReadOnlyObject, while an unmapped
        /// action or an exception carries None.
        /// </summary>
        public string Execute()
        {
            try
            {
                // The test is case-insensitive on the enum name, so GetValue or GetProperty skip
                // the check, while Click, Select and ExtractToCSV must pass it.
                if (!_action.ToString().ToLower().StartsWith("get"))
                {
                    if (IsReadOnly())
                    {
                        // Returns a fresh result and leaves _result untouched.
                        return new AASLResult(false, AAOABErrorCode.ReadOnlyObject).ConvertToXML();
                    }
                }

                if (_dicActionProperty.ContainsKey(_action))
                    _dicActionProperty[_action].Invoke();
                else
                    _result = new AASLResult(false, AAOABErrorCode.None);

                // Handlers report through _result rather than a return value; one that catches its
                // own exception comes back here with whatever status it had set.
                return _result.ConvertToXML();
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "Execute", ex.Message);
                return new AASLResult(false, AAOABErrorCode.None).ConvertToXML();
            }
        }

        /// <summary>
        /// Only the exact types Button and HyperlinkButton are handled, since GetType equality
        /// excludes subclasses; any other control leaves _result's status unchanged.
        /// </summary>
        private void Click()
        {
            try
            {
                if (_objectToPlay.GetType() == typeof(Button))
                {
                    // The automation peer raises the button's Click the way a user click would,
                    // without moving the mouse.
                    IInvokeProvider buttonPeer = new ButtonAutomationPeer((Button)_objectToPlay);
                    buttonPeer.Invoke();
                    _result.SetStatus(true);
                }
                else if (_objectToPlay.GetType() == typeof(HyperlinkButton))
                {
                    HyperlinkClick();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "Click", ex.Message);
            }
        }

        /// <summary>
        /// A link without a NavigateUri is invoked through its automation peer so its Click
        /// handlers run; a link with one is navigated by the browser window, with TargetName as the
        /// target, or empty when unset.
        /// </summary>
        private void HyperlinkClick()
        {
            try
            {
                HyperlinkButton link = (HyperlinkButton)_objectToPlay;

                if (link.NavigateUri == null || string.IsNullOrEmpty(link.NavigateUri.ToString()))
                {
                    IInvokeProvider linkPeer = new HyperlinkButtonAutomationPeer(link);
                    linkPeer.Invoke();
                }
                else
                {
                    // UriKind.Absolute makes new Uri throw for a relative NavigateUri, which sends
                    // control to the catch and a false status.
                    HtmlPage.Window.Navigate(new Uri(link.NavigateUri.ToString(),
                        UriKind.Absolute),
                        link.TargetName == null ? string.Empty : link.TargetName);
                }
                _result.SetStatus(true);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "HyperlinkClick()", ex.Message);
                // On failure the result also carries a description of the link, built at the
                // current plugin location.
                _result.SetAASLObject(new SLObjectCommon().GetAAObject(_objectToPlay as DependencyObject, _common.UpdateLocation(), false));
                _result.SetStatus(false);
            }
        }

        private void SetPosition()
        {
            if (_objValue == null || _objValue.ToString().Equals(string.Empty))
                _objValue = Convert.ToDouble(_common.GetPropertyValue(_objectToPlay, "Value"));
            _result.SetStatus(_objSLBasicObjects.SetPosition(_objectToPlay, Convert.ToDouble(_objValue)));
        }

        private void SetDate()
        {
            _result.SetStatus(_objSLBasicObjects.SetDisplayDate(_objectToPlay, _objValue));
        }

        /// <summary>
        /// Sets the value of DatePicker between a specific range
        /// </summary>
        private void SetDateRange()
        {
            _result.SetStatus(_objSLBasicObjects.SetDateRange(_objectToPlay, _objValue, _objValue1));
        }

        private void SetMonth()
        {
            int month = 0;
            // TryParse leaves month at 0 on failure, which the range check below also rejects.
            bool result = Int32.TryParse(Convert.ToString(_objValue), out month);
            if (!result)
            {
                DateTime date = DateTime.Now;
                // A month name is parsed by placing it in a day-month-year string under the
                // current culture, e.g. "March" gives month 3.
                if (DateTime.TryParse("01-" + Convert.ToString(_objValue) + "-" + DateTime.Now.Year.ToString(), out date))
                    month = date.Month;
                else
                    _result = new AASLResult(false, AAOABErrorCode.NullObject);
            }

            // A value that is no month, or a number outside 1 to 12, is refused here.
            if (month < 1 || month > 12)
                _result = new AASLResult(false, AAOABErrorCode.NullObject);
            else
                _result.SetStatus(_objSLBasicObjects.SetMonth(_objectToPlay, month));
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null argument and throws on non-numeric text; a throw
        /// ends in Execute's catch.
        /// </summary>
        private void SetYear()
        {
            _result.SetStatus(_objSLBasicObjects.SetYear(_objectToPlay, Convert.ToInt32(_objValue)));
        }

        /// <summary>
        /// _objValue.ToString() throws for a null argument, so a missing value ends in Execute's
        /// catch rather than setting empty text.
        /// </summary>
        private void SetText()
        {
            _result.SetStatus(_objSLBasicObjects.SetText(_objectToPlay, _objValue.ToString()));
        }

        /// <summary>
        /// Status is set before reading; if GetText throws, Execute returns a fresh failed result
        /// instead.
        /// </summary>
        private void GetValue()
        {
            _result.SetStatus(true);
            _result.AddValue(_objSLBasicObjects.GetText(_objectToPlay));
        }

        /// <summary>
        /// Unlike SetText, Convert.ToString turns a null argument into an empty string.
        /// </summary>
        private void AppendText()
        {
            _result.SetStatus(_objSLBasicObjects.AppendText(_objectToPlay, Convert.ToString(_objValue)));
        }

        private void GetName()
        {
            _result.SetStatus(true);
            _result.AddValue(_objSLBasicObjects.GetName(_objectToPlay));
        }

        /// <summary>
        /// Sets IsChecked to true only when it is currently false, so checking an already-checked
        /// control succeeds without touching it. A null IsChecked, which includes the indeterminate
        /// state of a nullable IsChecked, fails.
        /// </summary>
        private void Checked()
        {
            object _value = _common.GetPropertyValue(_objectToPlay, "IsChecked");
            if (_value != null)
            {
                if (!Convert.ToBoolean(_value))
                    _result.SetStatus(_objSLBasicObjects.IsChecked(_objectToPlay, true));
                else
                    _result.SetStatus(true);
            }
            else
                _result.SetStatus(false);
        }


        /// <summary>
        /// Mirror of Checked: clears IsChecked only when it is true, succeeds without change when
        /// it is already false, and fails on null.
        /// </summary>
        private void UnChecked()
        {
            object isChecked = _common.GetPropertyValue(_objectToPlay, "IsChecked");
            if (isChecked != null)
            {
                if (Convert.ToBoolean(isChecked))
                    _result.SetStatus(_objSLBasicObjects.IsChecked(_objectToPlay, false));
                else
                    _result.SetStatus(true);
            }
            else
                _result.SetStatus(false);
        }

        /// <summary>
        /// For a three-state control the cycle is null to false, false to true, true to null. A
        /// two-state control flips between true and false and fails on null. A control without
        /// IsThreeState fails, and any exception becomes a false status.
        /// </summary>
        private void Toggle()
        {
            try
            {
                object isThreeState = _common.GetPropertyValue(_objectToPlay, "IsThreeState");
                if (isThreeState != null)
                {
                    object isChecked;
                    if (Convert.ToBoolean(isThreeState))
                    {
                        isChecked = _common.GetPropertyValue(_objectToPlay, "IsChecked");
                        if (isChecked == null)
                            _common.SetPropertyValue(_objectToPlay, "IsChecked", false);
                        else
                        {
                            // True moves to the indeterminate null; the other branch only sees
                            // false, so it sets true.
                            if (Convert.ToBoolean(isChecked))
                                _common.SetPropertyValue(_objectToPlay, "IsChecked", null);
                            else
                                _common.SetPropertyValue(_objectToPlay, "IsChecked", !Convert.ToBoolean(isChecked));
                        }
                        _result.SetStatus(true);
                    }
                    else
                    {
                        isChecked = _common.GetPropertyValue(_objectToPlay, "IsChecked");
                        if (isChecked == null)
                            _result.SetStatus(false);
                        else
                        {
                            _common.SetPropertyValue(_objectToPlay, "IsChecked", !Convert.ToBoolean(isChecked));
                            _result.SetStatus(true);
                        }
                    }
                }
                else
                    _result.SetStatus(false);
            }
            catch
            {
                _result.SetStatus(false);
            }
        }

        /// <summary>
        /// The helper's status is returned through ToString, so its text depends on the type
        /// GetStatus returns.
        /// </summary>
        private void GetStatus()
        {
            _result.SetStatus(true);
            _result.AddValue(_objSLBasicObjects.GetStatus(_objectToPlay).ToString());
        }

        /// <summary>
        /// Status is set only after the count is added, so a throw from the helper is logged here
        /// and leaves status unchanged.
        /// </summary>
        private void GetItemCount()
        {
            try
            {
                _result.AddValue(_objSLBasicObjects.GetTotalItem(_objectToPlay).ToString());
                _result.SetStatus(true);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "GetItemCount()", ex.Message);
            }
        }

        /// <summary>
        /// SetValues puts the whole list into the result, one entry per selected index.
        /// </summary>
        private void GetSelectedIndex()
        {
            try
            {
                List<string> list = _objSLBasicObjects.GetSelectedIndexes(_objectToPlay);
                _result.SetValues(list);
                _result.SetStatus(true);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "GetSelectedIndex()", ex.Message);
            }
        }

        /// <summary>
        /// As with GetSelectedIndex, the whole list of selected texts goes into the result.
        /// </summary>
        private void GetSelectedText()
        {
            try
            {
                List<string> list = _objSLBasicObjects.GetSelectedTextes(_objectToPlay);
                _result.SetValues(list);
                _result.SetStatus(true);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "GetSelectedText()", ex.Message);
            }
        }

        private void SelectItemByIndex()
        {
            try
            {
                // Convert.ToInt32 throws on non-numeric text; the catch logs it and leaves status
                // unchanged.
                bool selected = _objSLBasicObjects.SelectItemByIndex(_objectToPlay, Convert.ToInt32(_objValue));
                _result.SetStatus(selected);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "SelectItemByIndex", ex.Message);
            }
        }

        private void SelectItemByText()
        {
            try
            {
                _result.SetStatus(_objSLBasicObjects.SelectItemByText(_objectToPlay, Convert.ToString(_objValue)));
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "SelectItemByText", ex.Message);
            }
        }

        private void Expand()
        {
            try
            {
                // Exceptions from the helper are logged here, not returned as a status.
                _result.SetStatus(_objSLBasicObjects.ExpandComboBox(_objectToPlay));
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "Expand()", ex.Message);
            }
        }

        private void GetRowCount()
        {
            try
            {
                _result.AddValue(_objSLBasicObjects.GetRowCount(_objectToPlay).ToString());
                _result.SetStatus(true);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLAction", "GetRowCount", ex.Message);
            }
        }

        /// <summary>
        /// Unlike GetRowCount, errors here are not caught locally and reach Execute's catch.
        /// </summary>
        private void GetColumnCount()
        {
            _result.SetStatus(true);
            _result.AddValue(_objSLBasicObjects.GetColumnCount(_objectToPlay).ToString());
        }

        private void GetCellByIndex()
        {
            int row;
            int col;

            // Row and column come from _objValue1; an unparsable pair leaves both at -1, which is
            // passed on to the helper as is.
            GetRowCol(out row, out col);
            _result.SetStatus(true);
            _result.AddValue(_objSLBasicObjects.GetCellByIndex(_objectToPlay, row, col));
        }

        private void SetCellByIndex()
        {
            int row;
            int col;

            GetRowCol(out row, out col);
            // The new text comes from _objValue, while the cell position comes from _objValue1.
            _result.SetStatus(_objSLBasicObjects.SetCellByIndex(_objectToPlay, row, col, _objValue.ToString()));
        }

        private void GetCellByText()
        {
            _result.SetStatus(true);
            // _objValue is the lookup text; a null argument throws in ToString.
            _result.AddValue(_objSLBasicObjects.GetCellByText(_objectToPlay, _objValue.ToString()));
        }

        private void SetCellByText()
        {
            // Both arguments go through Convert.ToString, so null ones become empty strings.
            _result.SetStatus(_objSLBasicObjects.SetCellByText(_objectToPlay, Convert.ToString(_objValue), Convert.ToString(_objValue1)));
        }

        /// <summary>
        /// The action name does not start with "get", so Execute runs the read-only check first and
        /// a disabled grid refuses extraction.
        /// </summary>
        private void ExtractToCSV()
        {
            _result.SetStatus(true);
            // The table goes into the result's table value, not its value list.
            _result.SetTableValue(_objSLBasicObjects.ExtractTable(_objectToPlay));
        }

        /// <summary>
        /// Parses _objValue1 in the form "row,col", e.g. "2,3" gives Row 2 and Col 3. Fewer than
        /// two parts leaves both at -1, and parts after the second are ignored. For "2,x" Row
        /// becomes 2 and Col stays -1, since the catch swallows the failed conversion. _objValue1
        /// must not be null.
        /// </summary>
        private void GetRowCol(out int Row, out int Col)
        {
            string[] _rowcol = _objValue1.ToString().Split(',');
            Row = -1;
            Col = -1;
            if (_rowcol.Length < 2)
            {
            }
            else
            {
                try
                {
                    Row = Convert.ToInt32(_rowcol[0]);
                    Col = Convert.ToInt32(_rowcol[1]);
                }
                catch { }
            }
        }

        /// <summary>
        /// The status is false when the object is null or the property is unknown, otherwise true
        /// with the value added.
        /// </summary>
        private void SetPropertyToResult(AASLObject SlObject, string PropertyName)
        {
            Logger.WriteLine("Property Name : " + PropertyName);
            string PropertyValue = string.Empty;

            if (SlObject == null)
                _result.SetStatus(false);
            else if (GetPropertyFromObject(SlObject, PropertyName, out PropertyValue))
            {
                _result.SetStatus(true);
                _result.AddValue(PropertyValue);
            }
            else
                _result.SetStatus(false);
        }

        /// <summary>
        /// Default names, matched case-insensitively, always succeed even when their value is
        /// empty; any other name must be a key of ExtraProperties exactly as given.
        /// </summary>
        private bool GetPropertyFromObject(AASLObject SlObject, string PropertyName, out string PropertyValue)
        {
            PropertyValue = string.Empty;

            if (IsDefaultProperty(PropertyName))
            {
                PropertyValue = GetDefaultProperty(PropertyName, SlObject);
                return true;
            }
            else
            {
                if (SlObject.ExtraProperties.ContainsKey(PropertyName))
                {
                    PropertyValue = SlObject.ExtraProperties[PropertyName].ToString();
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Return the Property of the specified UI.
        /// </summary>
        public void GetProperty()
        {
            // Builds a node for the target at _parentLocation and resolves its selected item, so a
            // property can be read either from the control or from its current item.
            AASLObjectNode objASLObjectNode = new AASLObjectNode(_objectToPlay as DependencyObject, _parentLocation, new AASLObjectCirteria());
            objASLObjectNode.objItem = objASLObjectNode.GetSelectedItem(false);
            string propertyName = Convert.ToString(_objValue);

            switch (propertyName)
            {
                case "ItemName":
                case "ItemValue":
                case "Item Content":
                case "Item Header":
                    // Removing "Item" and trimming maps "ItemName" to "Name" and "Item Content" to
                    // "Content"; Content and Header are not default names, so they are looked up
                    // in the item's ExtraProperties.
                    SetPropertyToResult(objASLObjectNode.objItem, propertyName.Replace("Item", string.Empty).Trim());
                    break;

                    default:
                    // Every other name is read from the control's own node.
                    SetPropertyToResult(objASLObjectNode.objNode, propertyName);
                    break;
                
            }
        }

        /// <summary>
        /// Matches the sixteen fixed names case-insensitively; "Default Action" must keep its
        /// space, so "DefaultAction" is not a default name. The list must stay in step with
        /// GetDefaultProperty, or an accepted name would yield an empty string.
        /// </summary>
        private bool IsDefaultProperty(string propertyName)
        {
            string lowerPropertyName = propertyName.ToLower();
            return lowerPropertyName == "Class".ToLower() ||
            lowerPropertyName == "Default Action".ToLower() ||
            lowerPropertyName == "Description".ToLower() ||
            lowerPropertyName == "Height".ToLower() ||
            lowerPropertyName == "ID".ToLower() ||
            lowerPropertyName == "Index".ToLower() ||
            lowerPropertyName == "Left".ToLower() ||
            lowerPropertyName == "Name".ToLower() ||
            lowerPropertyName == "Parent".ToLower() ||
            lowerPropertyName == "Path".ToLower() ||
            lowerPropertyName == "Role".ToLower() ||
            lowerPropertyName == "States".ToLower() ||
            lowerPropertyName == "Top".ToLower() ||
            lowerPropertyName == "UniqueID".ToLower() ||
            lowerPropertyName == "Value".ToLower() ||
            lowerPropertyName == "Width".ToLower();
        }

        /// <summary>
        /// Numeric properties (Height, Index, Left, Top, Width) go through ToString; the others are
        /// returned as stored. A null object yields an empty string.
        /// </summary>
        private string GetDefaultProperty(string propertyName, AASLObject slObject)
        {
            if (slObject == null)
                return string.Empty;

            string lowerPropertyName = propertyName.ToLower();
            if (lowerPropertyName == "Class".ToLower())
                return slObject.Class;
            else if (lowerPropertyName == "Default Action".ToLower())
                return slObject.DefaultAction;
            else if (lowerPropertyName == "Description".ToLower())
                return slObject.Desctiption;
            else if (lowerPropertyName == "Height".ToLower())
                return slObject.Height.ToString();
            else if (lowerPropertyName == "ID".ToLower())
                return slObject.ID;
            else if (lowerPropertyName == "Index".ToLower())
                return slObject.Index.ToString();
            else if (lowerPropertyName == "Left".ToLower())
                return slObject.Left.ToString();
            else if (lowerPropertyName == "Name".ToLower())
                return slObject.Name;
            else if (lowerPropertyName == "Parent".ToLower())
                return slObject.Parent;
            else if (lowerPropertyName == "Path".ToLower())
                return slObject.Path;
            else if (lowerPropertyName == "Role".ToLower())
                return slObject.Role;
            else if (lowerPropertyName == "States".ToLower())
                return slObject.States;
            else if (lowerPropertyName == "Top".ToLower())
                return slObject.Top.ToString();
            else if (lowerPropertyName == "UniqueID".ToLower())
                return slObject.UniqueID;
            else if (lowerPropertyName == "Value".ToLower())
                return slObject.Value;
            else if (lowerPropertyName == "Width".ToLower())
                return slObject.Width.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Get names of all the child objects
        /// </summary>
        public void GetNameOfAllChildren() 
        {
            // This and GetValueOfAllChildren call the same helper; the final flag, true here and
            // false there, is their only difference.
            _result.SetStatus(true);
            List<string> name = new List<string>();
            // The helper fills the list passed by ref; if it throws, Execute's catch returns a
            // fresh failed result despite the status set above.
            _objSLBasicObjects.GetNameOfAllChildren(_objectToPlay, ref name, true);
            _result.SetValues(name);
        }

        /// <summary>
        /// Get values of all the child objects
        /// </summary>
        public void GetValueOfAllChildren() 
        {
            _result.SetStatus(true);
            List<string> value = new List<string>();
            _objSLBasicObjects.GetNameOfAllChildren(_objectToPlay, ref value, false);
            _result.SetValues(value);
        }

        public void GetItemObject()
        {
            // Three steps find the item type: the control's type name gives its control type, that
            // gives the matching item type, and the item type's name maps back to a control type
            // used to find the selected item.
            AAOABObjectType oType = _common.GetControlType(_objectToPlay.GetType().Name);
            AAOABSLType iType = _common.GetItemType(oType.ToString());
            AAOABObjectType type = _common.GetControlType(iType.ToString());

            DependencyObject item = _common.GetSelectedItem(_objectToPlay as DependencyObject, type);

            // NodeText stays empty and is passed to SetExtraProperties as is.
            string NodeText = string.Empty;

            AASLObject objAASLObject = new AASLObject();
            // Built with the parameterless constructor, so no parent offset is passed, unlike
            // GetProperty's node, which uses _parentLocation.
            objAASLObject.GetProperties(item);
            objAASLObject.SetExtraProperties(item, NodeText);

            _result.SetStatus(true);
            _result.SetAASLObject(objAASLObject);
        }
    }
}
