/*
 * Turns the Prop elements of a request into what the executor needs: a described target object,
 * the list of property names passed to the search, an action with two values, a wait, and parent
 * and search coordinates. ConvertRequest walks every Prop in document order and hands each name
 * and value to SetSLPropertyFromName. It then decides whether that name also belongs in Property.
 * Parsing errors are not caught here and reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace Automation.SilverlightPlugin
{
    class AASLRequestConvertor
    {
        private AASLObject _slObject;
        private AASLCommon _common;
        /// <summary>
        /// These are public fields rather than properties because Point is a struct:
        /// SetSLPropertyFromName assigns X and Y separately, which the compiler rejects on the copy
        /// a property returns.
        /// </summary>
        public Point ParentLocation;
        public Point SearchLocation;
        /// <summary>
        /// Taken from PlayWait; it stays 0 when the request has no PlayWait, and a PlayWait of 0
        /// becomes 15.
        /// </summary>
        public Int32 Delay;

        public AASLObject SLObject
        {
            get { return _slObject; }
            private set { _slObject = value; }
        }

        private AAOABObjectAction _action;
        public AAOABObjectAction Action
        {
            get { return _action; }
            private set { _action = value; }
        }

        private AASLObjectCirteria _objectCreateria;
        public AASLObjectCirteria ObjectCriteria
        {
            get { return _objectCreateria; }
            private set { _objectCreateria = value; }
        }

        private object _value;
        public object Value
        {
            get { return _value; }
            private set { _value = value; }
        }

        private object _value1;
        public object Value1
        {
            get { return _value1; }
            private set { _value1 = value; }
        }

        /// <summary>
        /// Names of the Prop elements that describe the target, in request order; repeated names
        /// are listed again.
        /// </summary>
        private List<string> _property;
        public List<string> Property
        {
            get { return _property; }
            private set { _property = value; }
        }

        private string _xmlData = string.Empty;
        public AASLRequestConvertor(string xmlData)
        {
            _xmlData = xmlData;
            SLObject = new AASLObject();
            Property = new List<string>();
            _common = new AASLCommon();
            ObjectCriteria = new AASLObjectCirteria();
        }

        /// <summary>
        /// Every name, including bSubItems and the control keys, first goes through
        /// SetSLPropertyFromName. bSubItems then sets the criteria flag instead of being listed.
        /// Path, the play and wait keys, X, Y and the parent offsets are skipped. All other names,
        /// including ones like Class or ClickX that also set SLObject fields, are appended to
        /// Property. A repeated known name overwrites the earlier field value.
        /// </summary>
        public void ConvertRequest()
        {
            XmlReader xmlReader = XmlReader.Create(new StringReader(_xmlData));
            while (xmlReader.ReadToFollowing("Prop"))
            {
                string name = xmlReader.GetAttribute("Nam");
                string value = xmlReader.GetAttribute("Val");
                
                SetSLPropertyFromName(name, value);
                
                if (name == "bSubItems")
                {
                    // Convert.ToBoolean accepts "true" or "false" in any letter case. A missing
                    // Val gives false, and any other text throws.
                    ObjectCriteria.bSubItems = Convert.ToBoolean(value);
                    Logger.WriteLine("bSubItem is found" + ObjectCriteria.bSubItems.ToString());
                }
                //ExtraProperty was adding additional attributes to _slObject and causing issues where.
                //properties duplication was occuring.
                else if (name == "Path" || name == "ActionToPlay" || name == "PlayValue1" || name == "PlayValue2"
                    || name == "X" || name == "Y" || name == "PlayWait" || name == "ParentLeft" || name == "ParentTop")
                    continue;
                else     
                    Property.Add(name);
            }
        }

        /// <summary>
        /// Numeric fields use Convert.ToInt32, so a missing value becomes 0 and non-numeric text
        /// throws FormatException. Names with no case here, bSubItems among them, are kept as extra
        /// properties on SLObject.
        /// </summary>
        private void SetSLPropertyFromName(string propertyName, object propertyValue)
        {
            switch(propertyName)
            {
                case "Class":
                    SLObject.Class = Convert.ToString(propertyValue);
                    break;

                case "ClickX":
                    SLObject.ClickX = Convert.ToInt32(propertyValue);
                    break;

                case "ClickY":
                    SLObject.ClickY = Convert.ToInt32(propertyValue);
                    break;

                case "Default Action":
                    SLObject.DefaultAction = Convert.ToString(propertyValue);
                    break;

                case "Description":
                    SLObject.Desctiption = Convert.ToString(propertyValue);
                    break;

                case "Height":
                    SLObject.Height = Convert.ToInt32(propertyValue);
                    break;

                case "ID":
                    SLObject.ID = Convert.ToString(propertyValue);
                    break;

                case "Index":
                    SLObject.Index = Convert.ToInt32(propertyValue);
                    break;

                case "Left":
                    SLObject.Left = Convert.ToInt32(propertyValue);
                    break;

                case "Name":
                    SLObject.Name = Convert.ToString(propertyValue);
                    break;

                case "Parent":
                    SLObject.Parent = Convert.ToString(propertyValue);
                    break;

                case "Path":
                    SLObject.Path = Convert.ToString(propertyValue);
                    break;

                case "Role":
                    SLObject.Role = Convert.ToString(propertyValue);
                    break;

                case "States":
                    SLObject.States = Convert.ToString(propertyValue);
                    break;

                case "Top":
                    SLObject.Top = Convert.ToInt32(propertyValue);
                    break;

                case "UniqueID":
                    SLObject.UniqueID = Convert.ToString(propertyValue);
                    break;

                case "Value":
                    SLObject.Value = Convert.ToString(propertyValue);
                    break;

                case "Width":
                    SLObject.Width = Convert.ToInt32(propertyValue);
                    break;

                case "Window Title":
                    SLObject.WindowTitle = Convert.ToString(propertyValue);
                    break;

                case "ActionToPlay":
                    // Parsed case-insensitively; an unknown action name throws and aborts the
                    // whole conversion.
                    Action = (AAOABObjectAction)Enum.Parse(typeof(AAOABObjectAction), Convert.ToString(propertyValue), true);
                    break;

                case "PlayValue1":
                    Value = _common.ReplaceXMLCharecter(propertyValue);
                    break;

                case "PlayValue2":
                    Value1 = _common.ReplaceXMLCharecter(propertyValue);
                    break;

                case "PlayWait":
                    Delay = Convert.ToInt32(propertyValue);
                    if (Delay == 0) Delay = 15;
                    break;

                case "ParentTop":
                case "ParentLeft":
                    if (propertyName == "ParentTop")
                        ParentLocation.Y = Convert.ToInt32(propertyValue);
                    else
                        ParentLocation.X = Convert.ToInt32(propertyValue);
                    break;

                case "X":
                case "Y":
                    if (propertyName == "Y")
                        SearchLocation.Y = Convert.ToInt32(propertyValue);
                    else
                        SearchLocation.X = Convert.ToInt32(propertyValue);
                    break;

                default:
                    SLObject.AddExtraProperty(propertyName, propertyValue);
                    break;
            }
        }
    }
}
