/*
 * Builds an XML-style text description of a Silverlight element, its parent, an optional sub-item
 * under a screen point, and the element's item texts. The three-argument constructor resolves the
 * element's properties, its parent, a type-specific helper and, if the criteria allow, the item
 * texts. GetNodeFromPoint finds the element under a point, builds a full node for it, and adds the
 * sub-item found at the same point when the element's role has items. GetObjectNode then writes it
 * all out. GetItem, GetSelectedItem and GetObjectNode read state that only the three-argument
 * constructor sets, so they need a node built that way.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Text;

namespace Automation.SilverlightPlugin
{
    /// <summary>
    /// Options for building a node. bSubItems starts as true, so item texts are collected unless
    /// the caller turns this off.
    /// </summary>
    internal class AASLObjectCirteria
    {
        public AASLObjectCirteria()
        {
            bSubItems = true;
        }
        public bool bSubItems { get; set; }
    }

    internal class AASLObjectNode
    {
        /// <summary>
        /// Element this node describes. Only the three-argument constructor sets it, and GetParent,
        /// GetItem and GetSelectedItem read it.
        /// </summary>
        private DependencyObject _depObject;
        private AASLCommon _common;
        /// <summary>
        /// Point handed to every AASLObject created here.
        /// </summary>
        private Point _parentPt;
        public bool IsExtraProp;
        /// <summary>
        /// Helper chosen from the element's type. It supplies the item texts and the single item
        /// text used by GetItem.
        /// </summary>
        private SLBasicObjects objSLBasicObjects;
        private AASLObjectCirteria _criteria;

        public AASLObject objNode { get; set; }
        public AASLObject objParent { get; set; }
        public AASLObject objItem { get; set; }
        public List<string> Items { get; set; }

        /// <summary>
        /// Stores only the point and criteria. This is enough for GetNodeFromPoint, which builds
        /// its own full node from these two values.
        /// </summary>
        public AASLObjectNode(Point pt, AASLObjectCirteria criteria)
        {
            _common = new AASLCommon();
            _criteria = criteria;
            _parentPt = pt;
            IsExtraProp = false;
        }

        public AASLObjectNode(DependencyObject depObject, Point pt, AASLObjectCirteria criteria) : this(pt, criteria)
        {
            _depObject = depObject;
            // _depObject must already be set here because GetParent reads it on the next line.
            objNode = GetAASLObject(depObject);
            objParent = GetParent();
            objSLBasicObjects = new AASLCommon().TypeBasedObjectInitialization(depObject);

            // When bSubItems is false, Items stays null and GetItemsNode writes nothing.
            if (_criteria.bSubItems) Items = objSLBasicObjects.GetItemTextes(depObject);
        }

        /// <summary>
        /// Fixed order: node object, then parent, then item, then the items list. An empty
        /// PluginObject stands in for a missing parent or item, so each part keeps its position.
        /// </summary>
        public string GetObjectNode()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<PluginObjectNode>");

            sb.Append(objNode.GetXMLObject());

            if (objParent != null)
                sb.Append(objParent.GetXMLObject());
            else
            {
                sb.Append("<PluginObject>");
                sb.Append("</PluginObject>");
            }

            if (objItem != null)
                sb.Append(objItem.GetXMLObject());
            else
            {
                sb.Append("<PluginObject>");
                sb.Append("</PluginObject>");
            }

            sb.Append(GetItemsNode());

            sb.Append("</PluginObjectNode>");

            return sb.ToString();
        }
        
        public string GetNodeFromPoint(int x, int y, AASLCommandType aaslCommandType)
        {
            try
            {
                AASLCommon objAASLCommon = new AASLCommon();
                // First detection looks for the client-level element under the point.
                DependencyObject objDependencyObject = objAASLCommon.DetectObject(new Point(x, y), AAOABObjectType.Client);

                if (objDependencyObject == null)
                {
                    // Reply when nothing is under the point: a node holding only one empty
                    // PluginObject.
                    return "<PluginObjectNode><PluginObject></PluginObject></PluginObjectNode>";
                }
                AASLObjectNode objAASLObjectNode = new AASLObjectNode(objDependencyObject, _parentPt, _criteria);
                // The role is mapped to an item type, and that type's name to the control type
                // used to look for the item. None means the role has no sub-items.
                AAOABSLType objItemType = objAASLCommon.GetItemType(objAASLObjectNode.objNode.Role);
                AAOABObjectType objControlType = objAASLCommon.GetControlType(objItemType.ToString());

                if (objItemType != AAOABSLType.None)
                {
                    // A second detection at the same point with the item's control type finds the
                    // item under the cursor inside the element.
                    DependencyObject itemDependencyObject = objAASLCommon.DetectObject(new Point(x, y), objControlType);
                    objAASLObjectNode.objItem = objAASLObjectNode.GetItem(itemDependencyObject);
                }
                return objAASLObjectNode.GetObjectNode();
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObjectNode", "GetNodeFromPoint(int, int, AASLCommandType)", ex.Message);
                // Failures come back as a string starting with "ERROR: " rather than as an
                // exception.
                return "ERROR: " + ex.Message;
            }
        }

        /// <summary>
        /// With IsAllProperties true, the selected item gets full and extra properties. With false,
        /// it gets GetItem's reduced form carrying only a role-specific text.
        /// </summary>
        public AASLObject GetSelectedItem( bool IsAllProperties = true)
        {
            AAOABSLType objItemType = _common.GetItemType(objNode.Role);
            AAOABObjectType objControlType = _common.GetControlType(objItemType.ToString());
            DependencyObject objDependencyObject = _common.GetSelectedItem(_depObject, objControlType);

            // Null means the element has no selected item.
            if (objDependencyObject == null) return null;

            if (IsAllProperties)
            {
                AASLObject objIAASLObject = new AASLObject(_parentPt);
                objIAASLObject.GetProperties(objDependencyObject);
                objIAASLObject.SetExtraProperties(objDependencyObject, string.Empty);
                return objIAASLObject;
            }
            else
                return GetItem(objDependencyObject);
        }

        /// <summary>
        /// Builds an item object whose ExtraProperties holds only one role-specific entry: Content
        /// for combo boxes and list views, Header for tabs and trees. For calendars, it sets Value
        /// instead.
        /// </summary>
        private AASLObject GetItem(DependencyObject itemObject)
        {
            try
            {
                AASLObject objIAASLObject = new AASLObject(_parentPt);
                objIAASLObject.GetProperties(itemObject);
                // The dictionary is replaced, so entries set by GetProperties, if any, are
                // dropped.
                objIAASLObject.ExtraProperties = new Dictionary<string, object>();
                string strItem = objSLBasicObjects.GetItemText(itemObject, _depObject);

                if (objNode.Role == AAOABObjectType.ComboBox.ToString() || objNode.Role == AAOABObjectType.ListView.ToString())
                    objIAASLObject.ExtraProperties.Add("Content", _common.ConvertToString(strItem));
                else if (objNode.Role == AAOABObjectType.PageTab.ToString() || objNode.Role == AAOABObjectType.TreeView.ToString())
                    objIAASLObject.ExtraProperties.Add("Header", _common.ConvertToString(strItem));
                else if (objNode.Role == AAOABObjectType.Calendar.ToString())
                {
                    // Reads DisplayDate from the parent node's extra properties. If the key is
                    // missing, this throws and the catch returns a blank object.
                    DateTime dt = Convert.ToDateTime(objNode.ExtraProperties["DisplayDate"]);
                    var value = _common.GetPropertyValue(itemObject, "Content");
                    // Gives MM/DD/YY from the display month, the item's day Content and the year's
                    // last two characters. Example: month 3, Content 7 and a year ending in 09
                    // give "03/07/09".
                    if (value != null) objIAASLObject.Value = dt.Month.ToString("00") + "/" + Convert.ToInt32(value).ToString("00") + "/" + dt.Year.ToString().Substring(2);
                }

                return objIAASLObject;
            }
            catch (Exception)
            {
                // Any failure gives an empty object with the point instead of null.
                return new AASLObject(_parentPt);
            }
        }

        /// <summary>
        /// Null when there is no parent, which GetObjectNode replaces with an empty placeholder.
        /// The parent gets only basic properties, without extra properties.
        /// </summary>
        private AASLObject GetParent()
        {
            DependencyObject objDependencyObject = _common.GetParent(_depObject);

            if (objDependencyObject == null) return null;

            AASLObject objIAASLObject = new AASLObject(_parentPt);
            objIAASLObject.GetProperties(objDependencyObject);
            return objIAASLObject;
        }

        private AASLObject GetAASLObject(DependencyObject depObject)
        {
            try
            {
                // A null element gives a default object without the point.
                if (depObject == null) return new AASLObject();

                AASLObject objIAASLObject = new AASLObject(_parentPt);
                objIAASLObject.GetProperties(depObject);
                objIAASLObject.SetExtraProperties(depObject, string.Empty);

                return objIAASLObject;
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLObjectNode", "GetAASLObject(depObject)", ex.Message);
                return new AASLObject();
            }
        }

        /// <summary>
        /// Writes one Item element per text, each text set verbatim as a single-quoted Name
        /// attribute. A null or empty list gives an empty string, so no Items element appears.
        /// </summary>
        private string GetItemsNode()
        {
            try
            {
                if (Items == null) return string.Empty;

                if (Items.Count == 0) return string.Empty;
                StringBuilder sb = new StringBuilder();
                sb.Append("<Items>");

                foreach (var item in Items)
                    sb.Append("<Item Name = '" + item + "'/>");

                sb.Append("</Items>");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                Logger.WriteLine("AASLExecutorEngine", "GetItems(List<string>)", ex.Message);
                return string.Empty;
            }
        }
    }
}
