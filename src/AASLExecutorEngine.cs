/*
 * Parses an XML plugin command and runs it against the Silverlight visual tree, leaving the reply
 * XML in Result. The constructor reads the command type from the PluginCommand element's Typ
 * attribute. ExecuteServerRequest then builds an AASLRequestConvertor from the same string and
 * dispatches on that type to tree creation, node detection, object search, action playback or type
 * mapping. Search and playback share the found element through InjectPlugin.ObjectToPlay.
 * TypeMapper is static, so every engine instance shares it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Browser;
using System.Xml;

namespace Automation.SilverlightPlugin
{
    internal class AASLExecutorEngine
    {
        private delegate void RequestFinishEventHander(object source, EventArgs e);
        private event RequestFinishEventHander OnRequestFinish;
        /// <summary>
        /// Maps lower-cased class names to object types; each TYPE_MAPPING request replaces it with
        /// a newly built map.
        /// </summary>
        public static Dictionary<string, AAOABObjectType> TypeMapper;
        private AASLCommon _common;

        private AASLCommandType _requestType;
        public AASLCommandType RequestType
        {
            get { return _requestType; }
            private set { _requestType = value; }
        }

        private bool _isSuccess;
        public bool IsSuccess
        {
            get { return _isSuccess; }
            private set { _isSuccess = value; }
        }

        private string _result;
        public string Result
        {
            get { return _result; }
            private set { _result = value; }
        }

        private FrameworkElement _rootElement;
        public FrameworkElement RootElement
        {
            get { return _rootElement; }
            set { _rootElement = value; }
        }

        private string _requestString = string.Empty;
        public AASLRequestConvertor Convertor = null;
        /// <summary>
        /// Only the command type is parsed here; the full request is converted later in
        /// ExecuteServerRequest. SetCommandType's result is not checked, so if the type cannot be
        /// read, RequestType keeps the enum's default value.
        /// </summary>
        public AASLExecutorEngine(string requestString)
        {
            _requestString = requestString;
            SetCommandType();
            OnRequestFinish += new RequestFinishEventHander(AASLExecutorEngine_OnRequestFinish);
            IsSuccess = false;
            _common = new AASLCommon();
        }

        /// <summary>
        /// Parses the Typ attribute of the first PluginCommand element case-insensitively, so
        /// "search_object" matches SEARCH_OBJECT. A missing attribute yields null, which passes the
        /// empty-string test and makes Enum.Parse throw. That case, an unknown name and malformed
        /// XML are all logged and return false.
        /// </summary>
        private bool SetCommandType()
        {
            try
            {
                XmlReader xmlReader = XmlReader.Create(new StringReader(_requestString));
                if (xmlReader.ReadToFollowing("PluginCommand"))
                {
                    string strRequestType = xmlReader.GetAttribute("Typ");
                    if (strRequestType != string.Empty)
                    {
                        RequestType = (AASLCommandType)Enum.Parse(typeof(AASLCommandType), strRequestType, true);
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                Logger.WriteLine("AASLExecutorEngine", "SetCommandType", exception.Message);
                return false;
            }
        }

        private void AASLExecutorEngine_OnRequestFinish(object source, EventArgs e)
        {
            IsSuccess = true;
        }

        /// <summary>
        /// Every exception returns true, sets IsSuccess and replaces Result with a failure reply.
        /// ConvertXMLStringToSLObject returns null when conversion fails, so any branch that reads
        /// Convertor then throws and ends in that reply; TYPE_MAPPING does not read it.
        /// </summary>
        public bool ExecuteServerRequest()
        {
            try
            {
                Convertor = ConvertXMLStringToSLObject();
                switch (RequestType)
                {
                    case AASLCommandType.CREATE_AVATAR:
                        {
                            Result = new Tree().Create(Convertor.ParentLocation);
                            IsSuccess = true;
                            return true;
                        }

                    case AASLCommandType.DETECT_OBJECT_NODE:
                    case AASLCommandType.CAPTURE_OBJECT_NODE:
                        {
                            // The click point is made relative to the current search location
                            // before the node lookup: with ClickX 500 and a location X of 120, the
                            // lookup uses 380. Convert.ToInt32 rounds the double coordinate to the
                            // nearest integer, halves to even.
                            Point searchLocation = _common.UpdateLocation();
                            Result = new AASLObjectNode(searchLocation, Convertor.ObjectCriteria).GetNodeFromPoint((Convertor.SLObject.ClickX -
                                Convert.ToInt32(searchLocation.X)), (Convertor.SLObject.ClickY - Convert.ToInt32(searchLocation.Y)), RequestType);
                            IsSuccess = true;
                            return true;
                        }

                    case AASLCommandType.PLAY_OBJECT_ACTION:
                        {
                            PlayAction();
                            IsSuccess = true;
                            return true;
                        }

                    case AASLCommandType.SEARCH_OBJECT:
                        {
                            SearchObject();
                            IsSuccess = true;
                            return true;
                        }

                    case AASLCommandType.TYPE_MAPPING:
                        {
                            CreateDictionary(_requestString);
                            IsSuccess = true;
                            return true;
                        }

                    // Reports the element in InjectPlugin.ObjectToPlay, so it depends on an
                    // earlier SEARCH_OBJECT having stored it; a successful PLAY_OBJECT_ACTION
                    // clears it.
                    case AASLCommandType.GET_SEARCHED_OBJECT:
                        {
                            AASLResult result = new AASLResult(true, AAOABErrorCode.None);
                            AASLObject aobjResult = new AASLObject(Convertor.ParentLocation);
                            aobjResult.GetProperties(InjectPlugin.ObjectToPlay);
                            aobjResult.SetExtraProperties(InjectPlugin.ObjectToPlay, string.Empty);
                            result.SetAASLObject(aobjResult);
                            Result = result.ConvertToXML();
                            IsSuccess = true;
                            return true;
                        }

                    // Types with no case here leave Result unchanged and are the only path that
                    // returns false.
                    default:
                        {
                            IsSuccess = true;
                            return false;
                        }
                }
            }
            catch 
            {
                IsSuccess = true;
                Result = new AASLResult(false).ConvertToXML();
                return true;
            }
        }

        /// <summary>
        /// On any parsing error, such as a non-numeric coordinate, this logs and returns null
        /// instead of throwing.
        /// </summary>
        private AASLRequestConvertor ConvertXMLStringToSLObject()
        {
            AASLRequestConvertor convertor = new AASLRequestConvertor(_requestString);
            try
            {
                convertor.ConvertRequest();
                return convertor;
            }
            catch (Exception exception)
            {
                Logger.WriteLine("AASLExecutorEngine", "ConvertXMLStringToSLObject", exception.Message);
                return null;
            }
        }

        /// <summary>
        /// The found element is stored in InjectPlugin.ObjectToPlay before the action runs and is
        /// cleared afterwards. When the search finds nothing, the field stays null and Result
        /// becomes a NullObject failure reply.
        /// </summary>
        private void PlayAction()
        {
            ConvertXMLStringToSLObject();
            AASLObjectSearch search = new AASLObjectSearch(Convertor.SLObject, Convertor.Property, Convertor.SearchLocation,Convertor.ParentLocation, Convertor.Delay);
            DependencyObject searchedObject = search.SearchObject();
            InjectPlugin.ObjectToPlay = searchedObject;
            if (searchedObject == null)
            {
                Result = new AASLResult(false, AAOABErrorCode.NullObject).ConvertToXML();
            }
            else
            {
                AASLAction action = new AASLAction(searchedObject, Convertor.Action, Convertor.Value, Convertor.Value1, Convertor.ParentLocation);
                Result = action.Execute();
                InjectPlugin.ObjectToPlay = null;
            }
        }

        /// <summary>
        /// Class names are lower-cased, and when two Object elements name the same class the first
        /// one wins. Enum.IsDefined is case-sensitive, so only exact-case type names are accepted
        /// even though Enum.Parse ignores case. A missing type or class attribute throws; the error
        /// is logged and the entries already read stay in place. An empty request returns early and
        /// keeps the previous map.
        /// </summary>
        private void CreateDictionary(string xmlData)
        {
            try
            {
                if (string.IsNullOrEmpty(xmlData)) return;
                TypeMapper = new Dictionary<string, AAOABObjectType>();

                if (TypeMapper.Count == 0)
                {
                    XmlReader reader = XmlReader.Create(new StringReader(xmlData));
                    while (reader.ReadToFollowing("Object"))
                    {
                        string type = reader.GetAttribute("type");
                        string classname = reader.GetAttribute("class");

                        if (Enum.IsDefined(typeof(AAOABObjectType), type))
                        {
                            AAOABObjectType aType = (AAOABObjectType)Enum.Parse(typeof(AAOABObjectType), type, true);
                            if (!TypeMapper.ContainsKey(classname.ToLower()))
                                TypeMapper.Add(classname.ToLower(), aType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLExecutorEngine", "CreateDictionary(string)", ex.Message);
            }
        }

        /// <summary>
        /// Stores the search result in InjectPlugin.ObjectToPlay, null when nothing matches, and
        /// scrolls the element into view before describing it. A failed search and any failure
        /// while building the node give the same reply with three empty PluginObject elements.
        /// </summary>
        private void SearchObject()
        {
            AASLObjectSearch search = new AASLObjectSearch(Convertor.SLObject, Convertor.Property, Convertor.SearchLocation,Convertor.ParentLocation, Convertor.Delay);
            DependencyObject dependencyObject = search.SearchObject();
            InjectPlugin.ObjectToPlay = dependencyObject;
            if (dependencyObject != null)
            {
                BringControlIntoView(dependencyObject);
                try
                {
                    Point searchLocation = _common.UpdateLocation();

                    //Adding the search location totop and left of the parent as the
                    // top and left are relative wrt  to the control.
                    Convertor.ParentLocation = new Point(Convertor.ParentLocation.X + searchLocation.X, Convertor.ParentLocation.Y + searchLocation.Y);
                    // For a parent at (10, 20) and a search location of (100, 50), the node
                    // receives (110, 70).
                    AASLObjectNode node = new AASLObjectNode(dependencyObject, Convertor.ParentLocation, Convertor.ObjectCriteria);
                    node.objItem = node.GetSelectedItem(true);
                    Result = node.GetObjectNode();
                 }
                catch (Exception)
                {
                    Result = "<PluginObjectNode><PluginObject></PluginObject><PluginObject></PluginObject><PluginObject></PluginObject></PluginObjectNode>";
                }
            }
            else
            {
                Result = "<PluginObjectNode><PluginObject></PluginObject><PluginObject></PluginObject><PluginObject></PluginObject></PluginObjectNode>";
            }
        }

        /// <summary>
        /// Maps the current location through the control's transform to the root visual and
        /// compares it with the window's inner size. An axis counts as visible only when its value
        /// is strictly between 0 and that size, so 0 counts as outside. Only out-of-range axes are
        /// scrolled: in an 800 by 600 window, a point at (900, 300) scrolls to (900, 0), and
        /// nothing scrolls when both axes are in range. A control that is not a UIElement throws,
        /// and so does a size that is not a double; both are only logged.
        /// </summary>
        private void BringControlIntoView(object control)
        {
            try
            {
                GeneralTransform transform = (control as UIElement).TransformToVisual(Application.Current.RootVisual);
                Point point = transform.Transform(_common.UpdateLocation());
                double width = (double)HtmlPage.Window.GetProperty("innerWidth");
                double height = (double)HtmlPage.Window.GetProperty("innerHeight");
                if (!((point.X > 0.0) && (point.X < width)) && !((point.Y > 0.0) && (point.Y < height)))
                {
                    HtmlPage.Window.Invoke("scroll", new object[] { point.X, point.Y });
                }
                else if (!((point.X > 0.0) && (point.X < width)) && ((point.Y > 0.0) && (point.Y < height)))
                {
                    HtmlPage.Window.Invoke("scroll", new object[] { point.X, 0 });
                }
                else if (((point.X > 0.0) && (point.X < width)) && !((point.Y > 0.0) && (point.Y < height)))
                {
                    HtmlPage.Window.Invoke("scroll", new object[] { 0, point.Y });
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLine("AASLExecutorEngine", "BringControlIntoView(object)", exception.Message);
            }
        }
    }
}
