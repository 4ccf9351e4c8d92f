/*
 * Captures a snapshot of one Silverlight control, including its automation ID, name, value, type,
 * parent name, role, states, bounds, tree path, index, item list and optional extra reflected
 * properties, and renders it as `<Prop Nam Val>` XML fragments. `GetProperties` drives the
 * capture: `UpdateProperties` fills the basic fields through `SetValueName`, `SetRectangle`,
 * `GetStates` and `GetDataProvider`, and then the path and index are added. `Role` has to be
 * assigned before `GetStates` and `GetDataProvider` run, because both branch on it.
 * `MatchProperties` treats this object's values as wildcard patterns and checks them against
 * another `AASLObject`. `SetExtraProperties` adds further reflected values that take part in
 * matching and in the XML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Text;
using System.Windows.Browser;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Automation.Peers;
using System.Reflection;
using System.Collections;

namespace Automation.SilverlightPlugin
{
    //<summary>
    //AASLObject - This object represents properties of MSAA native or SL object.
    //</summary>
    internal class AASLObject
    {
        #region Properties
        /// <summary>
        /// `UpdateProperties` resets this to empty on every capture.
        /// </summary>
        public string UniqueID { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string Class { get; set; }
        public string Parent { get; set; }
        public string WindowTitle { get; set; }
        public string Role { get; set; }
        public string Path { get; set; }
        public int Index { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int ClickX { get; set; }
        public int ClickY { get; set; }
        public string Desctiption { get; set; }
        public string States { get; set; }
        public string DefaultAction { get; set; }
        /// <summary>
        /// Only `UpdateProperties` writes this, by calling `GetDataProvider`. It holds the item
        /// texts of list-like controls.
        /// </summary>
        public string DataProvider { get; private set; }
        /// <summary>
        /// Created on demand by `AddExtraProperty`. Its keys can also be matched by
        /// `MatchProperties` and are appended to the XML after the fixed properties.
        /// </summary>
        public Dictionary<string, object> ExtraProperties { get; set; }
        /// <summary>
        /// Stays (0,0) when the parameterless constructor is used. `SetRectangle` maps this point
        /// from the control's coordinates into root-visual coordinates.
        /// </summary>
        private Point _rootPoint;
        private AASLCommon _common = null;
        /// <summary>
        /// Resolved once at construction. `GetObjectPath` stops climbing the tree when it reaches
        /// this element.
        /// </summary>
        private DependencyObject _rootControl = null;
        /// <summary>
        /// When false, `GetProperties(object)` leaves `Path` as it was instead of walking the
        /// visual tree.
        /// </summary>
        public bool IsCreatePath = true;
        #endregion

        #region Constructor
        public AASLObject()
        {
            // The helper is shared by most methods here, and the root is fetched once so that
            // every later path walk stops at the same element.
            _common = new AASLCommon();
            _rootControl = _common.GetRootObject();
        }

        public AASLObject(Point rootPoint)
            : this()
        {
            // Chaining to `this()` runs first, so the helper and root are ready before the offset
            // is stored.
            _rootPoint = rootPoint;
        }
        #endregion

        /// <summary>
        /// Update all properties of AASLObject
        /// </summary>
        /// <param name="control">Silverlight Control</param>
        private void UpdateProperties(object control)
        {
            try
            {
                // These fields are reassigned on each call, so values from an earlier capture do
                // not carry into the XML for a new control.
                UniqueID = string.Empty;
                ID = _common.ConvertToString(_common.GetPropertyValue(control, Properties.AutomationID.ToString()));
                Class = control.GetType().FullName;

                // The parent's `Name` property is recorded, and an empty string is used when no
                // parent is found.
                object parent = _common.GetParent(control);
                if (parent == null) Parent = string.Empty; else Parent = _common.ConvertToString(_common.GetPropertyValue(parent, Properties.Name.ToString()));

                WindowTitle = string.Empty;
                // `Role` is set before `States` and `DataProvider` on purpose, because `GetStates`
                // and `GetDataProvider` compare against it.
                Role = _common.GetControlType(control.GetType().Name, Class).ToString();
                ClickX = 0;
                ClickY = 0;
                Desctiption = string.Empty;
                States = GetStates(control);
                DefaultAction = string.Empty;

                // If any step throws, the catch below logs it. Fields already assigned keep their
                // new values and the rest keep their old ones.
                SetValueName(control);
                SetRectangle(control);
                DataProvider = GetDataProvider(control);

            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "UpdateProperties", ex.Message);
            }
        }

        /// <summary>
        /// Get Z Index of controls in a SL application like MSAA index
        /// </summary>
        /// <param name="control">Silverlight Control</param>
        /// <returns>Z-Index</returns>
        private int GetIndex(object control)
        {
            try
            {
                // A control that is not a `DependencyObject` fails the cast and gets index 0
                // through the catch.
                DependencyObject parentControl = _common.GetVisualParent(control);
                return GetIndex((DependencyObject)control, parentControl);				//Get Index of control.
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "GetIndex", ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Get Z Index of controls in a SL application like MSAA index
        /// </summary>
        /// <param name="control">Silverlight Control</param>
        /// <param name="parentControl">Parent Silverlight Control</param>
        /// <returns></returns>
        private int GetIndex(DependencyObject control, DependencyObject parentControl)
        {
            // Returns the 1-based position of the control among the parent's visual children, or 0
            // when it is not found or anything throws.
            try
            {
                if (Parent == null) return 0;
                int children = VisualTreeHelper.GetChildrenCount(parentControl);
                // Example: if the control is the third child, the loop matches at i = 2 and
                // returns 3.
                for (int i = 0; i < children; i++)
                {
                    DependencyObject chield = _common.GetChildAt(parentControl, i);
                    if (chield.Equals(control)) return (i + 1);
                }

                return 0;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "GetIndex", ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Reports whether a value is a collection: a non-generic `ICollection`, a generic
        /// `ICollection&lt;&gt;`, or a type derived from `PresentationFrameworkCollection&lt;&gt;`.
        /// </summary>
        private bool IsCollection(object o)
        {
            try
            {
                return typeof(ICollection).IsAssignableFrom(o.GetType()) ||
                       Array.Exists(o.GetType().GetInterfaces(), i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>)) ||
                       (o.GetType().BaseType != null && o.GetType().BaseType.IsGenericType && o.GetType().BaseType.GetGenericTypeDefinition() == typeof(PresentationFrameworkCollection<>));
            }
            catch
            {
                // Any failure counts as a collection, so `SetExtraProperties` skips the value
                // instead of recording it.
                return true;
            }
        }

        /// <summary>
        /// Returns false when the first value is null and true when only the second is null.
        /// Otherwise it compares with object `==`, which is reference identity.
        /// </summary>
        private bool IsMatch(object thisClassProp, object objProp)
        {
            if (thisClassProp == null) return false;
            if (objProp == null) return true;
            return (thisClassProp == objProp);
        }

        /// <summary>
        /// Builds a comma-separated state list from `Role`: checkbox status from `IsChecked`,
        /// "Linked" for links, and "ReadOnly" for text boxes or documents whose `IsReadOnly` is
        /// true. Example: a read-only `TextBox` gives "ReadOnly". Any exception yields an empty
        /// string.
        /// </summary>
        private string GetStates(object obj)
        {
            try
            {
                StringBuilder states = new StringBuilder();
                SLObjectCommon slCommon = new SLObjectCommon();
                AASLCommon common = new AASLCommon();
                if (Role == AAOABSLType.CheckBox.ToString()) states.Append(slCommon.GetCheckBoxStatus(common.GetPropertyValue(obj, "IsChecked")));
                if (Role == AAOABObjectType.Link.ToString())
                {
                    if (states.Length > 0) states.Append(",");
                    states.Append("Linked");
                }

                if (Role == AAOABSLType.TextBox.ToString() || Role == AAOABObjectType.Document.ToString())
                {
                    object isReadOnly = common.GetPropertyValue(obj, "IsReadOnly");
                    // A missing `IsReadOnly` property comes back as null and adds no state.
                    if (isReadOnly != null && Convert.ToBoolean(isReadOnly))
                    {
                        if (states.Length > 0) states.Append(",");
                        states.Append("ReadOnly");
                    }
                }

                return states.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Wildcard match string
        ///  Input	Pattern	Return
        ///  nothing	nothing	True
        ///  nothing	moo	False
        ///  nothing	*	True
        ///  oink	nothing	False
        ///  oink	oink	True
        ///  oink	moo	False
        ///  oink	*	True
        /// </summary>
        /// <param name="sourceString">The string want to match its pattern</param>
        /// <param name="matchString">The pattern</param>
        /// <returns>True if match if not False</returns>
        private bool verifyWildCardProperties(string sourceString, string matchString)
        {
            // The pattern is escaped first, so only `*` acts as a wildcard and characters such as
            // "." stay literal. Matching is case-sensitive and anchored at both ends. Example:
            // "Save*" becomes "^Save.*$", which matches "Save As" but not "Autosave".
            string regxMatchString = ".*";
            matchString = "^" + Regex.Escape(matchString).Replace(@"\*", regxMatchString) + "$";
            return Regex.Match(sourceString, matchString, RegexOptions.None).Success;
        }

        /// <summary>
        /// Only combo boxes, list views, page tabs and tree views produce a value here. Every other
        /// role, a null item list, or any exception gives an empty string.
        /// </summary>
        private string GetDataProvider(object control)
        {
            try
            {
                if( Role == AAOABObjectType.ComboBox.ToString() || Role == AAOABObjectType.ListView.ToString() || Role == AAOABObjectType.PageTab.ToString() || Role == AAOABObjectType.TreeView.ToString())
                 {
                     StringBuilder strSB = new StringBuilder();
                     // A wrapper chosen by the control's type supplies the item texts.
                     SLBasicObjects slObject = new AASLCommon().TypeBasedObjectInitialization(control);
                     List<string> itemTextes = slObject.GetItemTextes(control);
                     if (itemTextes == null) return string.Empty;
                     foreach (string item in itemTextes)
                     {
                         // Items are joined with the already-escaped text "&lt;sep&gt;", so the
                         // separator stays inert inside the Val attribute. For example, items "a"
                         // and "b" give "a&lt;sep&gt;b".
                         if (strSB.Length>0) strSB.Append("&lt;sep&gt;");
                         strSB.Append(item);
                     }
                     return strSB.ToString();
                 }
                return string.Empty;
            }catch(Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first non-null of `Value`, `Text` and `SelectedDate`, in that order, as a
        /// string, and an empty string if all three are null. A control that exposes both `Value`
        /// and `Text` reports `Value`.
        /// </summary>
        private string GetValue(object control)
        {
            object value = _common.GetPropertyValue(control, "Value");
            if (value != null) return _common.ConvertToString(value);
            else
            {
                value = _common.GetPropertyValue(control, "Text");
                if (value != null) return _common.ConvertToString(value);
                else
                {
                    value = _common.GetPropertyValue(control, "SelectedDate");
                    if (value != null) return _common.ConvertToString(value);
                    else return string.Empty;
                }
            }
        }
        #region Public Methods
        /// <summary>
        /// Update AASLObject properties
        /// </summary>
        /// <param name="Control">Parent Control</param>
        public void GetProperties(object Control)
        {
            // A null control leaves every field unchanged.
            if (Control == null) return;
            try
            {
                UpdateProperties(Control);
                // "1" stands for the root, and `GetObjectPath` supplies the "|n" segments below
                // it. Example: the 2nd child of the root's 3rd child gives "1|3|2".
                if (IsCreatePath) Path = "1" + GetObjectPath(Control, _rootControl);
                // Computed after `UpdateProperties`, which fills `Parent`, the field the
                // two-argument `GetIndex` reads.
                Index = GetIndex(Control);	
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "GetProperties", ex.Message);
            }
        }

        /// <summary>
        /// UpdateProperties optimized replacement 
        /// </summary>
        /// <param name="Control">Parent Control</param>
        /// <param name="index">Child Control</param>
        /// <param name="cPath">Path of child control</param>
        public void GetProperties(object Control, int index, string cPath)
        {
            // Used when the caller already knows the path and index. It skips the tree walk and
            // ignores `IsCreatePath`.
            if (Control == null) return;

            try
            {
                UpdateProperties(Control);
                Path = cPath;
                Index = index;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "GetProperties", ex.Message);
            }
        }

        /// <summary>
        /// Get X,Y cordinate and Width and Height of a control
        /// </summary>
        public void SetRectangle(object control)
        {
            try
            {
                // `TransformToVisual` maps from this control's coordinates to `RootVisual`'s, so
                // transforming (0,0) gives the control's top-left in root coordinates. Under a
                // pure translation a non-zero `_rootPoint` is added as an offset. Example: a
                // control at (100,50) with `_rootPoint` (10,20) yields `Left` 110 and `Top` 70.
                AASLCommon common = new AASLCommon();
                //--Get X,Y cordinate
                Point pos = ((UIElement)control).TransformToVisual(Application.Current.RootVisual).Transform(_rootPoint);
                Left = Convert.ToInt32(pos.X);
                Top = Convert.ToInt32(pos.Y);
                // `Convert.ToInt32` rounds the double sizes to the nearest integer and turns a
                // null property value into 0. A control that is not a `UIElement` throws at the
                // cast above, so none of the four values is updated.
                Width = Convert.ToInt32(common.GetPropertyValue(control, Properties.ActualWidth.ToString()));
                Height = Convert.ToInt32(common.GetPropertyValue(control, Properties.ActualHeight.ToString()));
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "SetRectangle", ex.Message);
            }
        }

        /// <summary>
        ///Get Name and Value of control
        /// </summary>
        /// <param name="Control">Control</param>
        public void SetValueName(object Control)
        {
            try
            {
                // Reads the control's `Name` property, while `GetValue` picks the value from
                // several candidate properties.
                Name = _common.ConvertToString(_common.GetPropertyValue(Control, Properties.Name.ToString()));
                Value = GetValue(Control);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLCommon", "SetValueName", ex.Message);
            }
        }

        /// <summary>
        /// Recursive function call to get path of a Control
        /// </summary>
        /// <param name="Control">SL Control</param>
        /// <param name="RootControl">SL Root Control</param>
        /// <returns></returns>
        public string GetObjectPath(object Control, object RootControl)
        {
            // Recursion ends with an empty string at the root, at an element with no visual
            // parent, or where the index lookup returns 0. In the index-0 case the whole path is
            // dropped, because the outer call receives only the empty string.
            try
            {
                if (Control == null) return string.Empty;
                if (RootControl == null) return string.Empty;
                if (Control.Equals(RootControl)) return string.Empty;
               
                DependencyObject parentControl = _common.GetVisualParent(Control);
                if (parentControl == null) return string.Empty;
                int childrenCount = _common.GetChildrenCount(parentControl);
                // Uses the one-argument `GetIndex`, which looks up the visual parent again and
                // gives the 1-based position.
                int currentIndex = GetIndex(Control);
                if (currentIndex == 0)
                {
                    return string.Empty;
                }
                // The parent's path is built first, so segments read from the root down to this
                // control.
                return GetObjectPath(parentControl, RootControl) + "|" + currentIndex;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "GetObjectPath", ex.Message);
                return string.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Generate XML String from the properties of all AA Objects
        /// </summary>
        /// <returns>XML string</returns>
        public StringBuilder GetXMLProperties()
        {
            // Emits one `Prop` element per fixed field in a set order, then one per extra
            // property. Example: a name "OK" becomes "<Prop Nam='Name' Val='OK'/>".
            try
            {
                StringBuilder objSB = new StringBuilder();
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "UniqueID", UniqueID));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "ID", ID));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Name", Name));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Value", Value));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Class", Class));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Parent", Parent));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Window Title", WindowTitle));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Role", Role));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Path", Path));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Index", Index));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Left", Left));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Top", Top));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Width", Width));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Height", Height));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "ClickX", ClickX));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "ClickY", ClickY));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Description", Desctiption));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "States", States));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "Default Action", DefaultAction));
                objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", "dataProvider", DataProvider));
                // Extra properties follow in the dictionary's enumeration order and are converted
                // with the shared helper.
                if (ExtraProperties != null)
                {
                    foreach (string name in ExtraProperties.Keys)
                        objSB.Append(string.Format("<Prop Nam='{0}' Val='{1}'/>", Convert.ToString(name), _common.ConvertToString(ExtraProperties[name])));
                }
                return objSB;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "GetProperties", ex.Message);
                // On failure an empty builder is returned, so `GetXMLObject` still produces a
                // well-formed but empty wrapper.
                return new StringBuilder();
            }
        }

        /// <summary>
        /// Convert AASLObject to XML string
        /// </summary>
        /// <returns>XML string</returns>
        public StringBuilder GetXMLObject()
        {
            try
            {
                StringBuilder objSB = new StringBuilder();
                // Wraps the property list in a single `PluginObject` element.
                objSB.Append("<PluginObject>");
                objSB.Append(GetXMLProperties());
                objSB.Append("</PluginObject>");
                return objSB;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "GetXMLObject", ex.Message);
                return new StringBuilder("<PluginObject></PluginObject>");
            }
        }

        /// <summary>
        /// Object can be match if all properties match
        ///   Wildcard match property like:
        ///   * match any string
        /// </summary>
        /// <param name="obj">Object to compare with</param>
        /// <returns></returns>
        public bool MatchProperties(object obj, List<string> propertiesName)
        {
            // This object's values act as wildcard patterns and `obj`'s values as the text being
            // tested. A null or empty name list matches anything. Example: `Name` "Sub*" here
            // matches `Name` "Submit" in `obj`.
            try
            {
                if (propertiesName == null) return true;
                foreach (string propertyName in propertiesName)
                {
                    // "Path" is skipped only with that exact casing, while "id" is skipped in any
                    // casing.
                    if (propertyName == "Path"||propertyName.ToLower()=="id") continue;
                    // Public properties are tried first and `ExtraProperties` second. A name found
                    // in neither place makes the match fail.
                    PropertyInfo propSrcInfo = GetType().GetProperty(propertyName);
                    object srcMatchProperty = null;
                    if (propSrcInfo == null)
                    {
                        if (ExtraProperties == null) return false;
                        if (ExtraProperties.ContainsKey(propertyName))
                            srcMatchProperty = ExtraProperties[propertyName];
                        else
                            return false;
                    }
                    else
                        srcMatchProperty = propSrcInfo.GetValue(this, null);

                    PropertyInfo propDestInfo = obj.GetType().GetProperty(propertyName);
                    object objMatchProperty = null;
                    if (propDestInfo == null)
                    {
                        // This cast assumes `obj` is an `AASLObject` whenever the name is not one
                        // of its public properties. Any other type throws and yields false.
                        AASLObject objCache = (AASLObject)obj;
                        if (objCache.ExtraProperties == null) return false;
                        if (objCache.ExtraProperties.ContainsKey(propertyName))
                            objMatchProperty = objCache.ExtraProperties[propertyName];
                        else
                            return false;
                    }
                    else
                        objMatchProperty = propDestInfo.GetValue(obj, null);
                    // A null value on either side throws on `ToString`, and the catch turns that
                    // into a failed match.
                    if (!verifyWildCardProperties(objMatchProperty.ToString(), srcMatchProperty.ToString()))
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObject", "Equals(object)", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Support to add new property to already cached object
        /// </summary>
        /// <param name="propertyName">The new property name</param>
        /// <param name="propertyValue">The new property value</param>
        public void AddExtraProperty(string propertyName, object propertyValue)
        {
            // The first value stored under a name wins, and later additions with the same name are
            // ignored. Values are stored after conversion by the shared helper.
            if (ExtraProperties == null) ExtraProperties = new Dictionary<string, object>();
            if (!ExtraProperties.ContainsKey(propertyName))
                ExtraProperties.Add(propertyName, _common.ConvertToString(propertyValue));
        }

        /// <summary>
        /// Get all properties of Silverlight object should be exclude the part of the base SilverlightPlugin
        /// The extra properties can be used for matching
        /// Ex: <Property Name="TextBox.Whitespace" Value="None" />
        /// </summary>
        /// <param name="obj"></param>
        public void SetExtraProperties(object obj,string parentPropertyName)
        {
            // Each public property of `obj` is handled on its own inside a try, so one failing
            // getter is logged and skipped without stopping the rest.
            PropertyInfo[] propertiesInfo = obj.GetType().GetProperties();
            foreach (PropertyInfo pi in propertiesInfo)
            {
                try
                {
                    // `Contains` makes several entries substring matches. For example, "Item" also
                    // excludes "SelectedItem" and "ItemsSource", and "Style" excludes every name
                    // containing it.
                    bool isSkip = pi.Name == "Text" ||
                                    pi.Name == "Password" ||
                                    pi.Name == "Name" ||
                                    pi.Name == "IsChecked" ||
                                    pi.Name == "SelectedIndex" ||
                                    pi.Name == "Items" ||
                                    pi.Name == "Matrix" ||
                                    pi.Name.Contains("Item") ||
                                    pi.Name == "Parent" ||
                                    pi.Name == "TargetType" ||
                                    pi.Name == "Chars" ||
                                    pi.Name == "Child" ||
                                    pi.Name == "Children" ||
                                    pi.Name.Contains("Template") ||
                                    pi.Name == "Tag" ||
                                    pi.Name == "Cursor" ||
                                    pi.Name == "Language" ||
                                    pi.Name == "Clip" ||
                                    pi.Name == "Effect" ||
                                    pi.Name == "Projection" ||
                                    pi.Name == "OpacityMask" ||
                                    pi.Name == "RenderTransformOrigin" ||
                                    pi.Name == "CacheMode" ||
                                    pi.Name == "Dispatcher" ||
                                    pi.Name == "CaretBrush" ||
                                    pi.Name == "Command" ||
                                    pi.Name == "CommandParameter" ||
                                    pi.Name == "TextDecorations" ||
                                    pi.Name.Contains("Style") ||
                                    pi.Name == "DataContext" ||
                                    pi.Name == "BorderBrush" ||
                                    pi.Name == "ColumnWidth"||
                                    pi.Name=="Value"||
                                    pi.Name=="SelectedDate" ||
                                    pi.Name == "Height"||
                                    pi.Name == "Width"||
                                    pi.Name == "IsContentDirty"||
                                    pi.Name == "Top";
                    // Text, IsChecked: already have in base silverlight plugin
                    if (isSkip) continue;
                    if (pi.Name == "Content")
                    {
                        // Content is read through a helper and stored under the bare key
                        // "Content", without the parent prefix.
                        string contentValue = new SLObjectCommon().GetContent(obj, "Content");
                        AddExtraProperty("Content", contentValue);
                        continue;
                    }
                    // Example: prefix "TextBox" and property "FontSize" give the key
                    // "TextBox.FontSize", while a blank prefix keeps just "FontSize".
                    string currentPropertyName = parentPropertyName.Trim() == string.Empty ? pi.Name : parentPropertyName + "." + pi.Name;
                    object val = pi.GetValue(obj, null);
                    // A property whose type is exactly the object's own class is skipped, so a
                    // self-referencing value is not recorded.
                    if (obj.GetType() == pi.PropertyType && obj.GetType().IsClass) continue;
                    if (val == null)
                    {
                        // A null value is kept as an empty string, so the key still exists for
                        // matching.
                        AddExtraProperty(currentPropertyName, string.Empty); //Null
                        continue;
                    }
                    if (IsCollection(val)) continue;
                    Type valtype = val.GetType();
                    if (valtype.Name == "MatrixTransform") continue;

                    // Enums skip this block. For other types without their own `ToString`, the
                    // text is the full type name, which the switch below uses to swap in a more
                    // useful inner value.
                    if (valtype.IsClass || (valtype.IsValueType && !valtype.IsEnum))
                    {
                        switch (Convert.ToString(val))
                        {
                            case "System.Windows.Media.SolidColorBrush":
                                val = val.GetType().GetProperty("Color").GetValue(val, null);break;
                            case "System.Windows.Controls.DataGridTextColumn":
                                val = val.GetType().GetProperty("Header").GetValue(val, null); break;
                            case "System.Windows.Media.Imaging.BitmapImage": 
                                val = val.GetType().GetProperty("UriSource").GetValue(val, null); break;
                            case "System.Windows.Controls.Image":
                                val = val.GetType().GetProperty("Source").GetValue(val, null); break;
                            case "System.Windows.Controls.ContentPresenter":
                                val = val.GetType().GetProperty("Content").GetValue(val, null); break;
                            case "System.Windows.Controls.TextBlock":
                                val = val.GetType().GetProperty("Text").GetValue(val, null); break;
                            // Grids and gradient brushes are recorded with an empty value.
                            case "System.Windows.Controls.Grid":
                            case "System.Windows.Media.LinearGradientBrush":
                                val = string.Empty;break;
                        }
                        AddExtraProperty(currentPropertyName, Convert.ToString(val));
                    }
                    // Strings and non-enum value types already got their key in the block above,
                    // so `AddExtraProperty` keeps that first entry. Enums, which are value types,
                    // are first recorded here.
                    if (valtype.IsValueType || valtype == typeof(string))
                        AddExtraProperty(currentPropertyName, val);
                    else if (valtype.IsEnum)
                        AddExtraProperty(currentPropertyName, val.ToString());
                    
                }
                catch (Exception ex)
                {
                    Logger.WriteLine("AASLObject", "SetExtraProperties(" + parentPropertyName + "." + pi.Name + ")", ex.Message);
                    continue;
                }
                
            }
        }
    }
}
