/*
 * Serializes the running Silverlight application's visual tree into an XML string. Create fixes
 * the screen offset, writes the header elements, then walks the root visual and each open popup;
 * CreateAvatar writes one node and hands its children to EnumChildren, which recurses through
 * every visual child. Only children whose type name passes IsTypeMatched get their own Chld
 * element, but unmatched ones are still walked, so their matched descendants appear under the
 * nearest matched ancestor. Each written node carries a path of 1-based child indexes joined by
 * "|".
 */
namespace Automation.SilverlightPlugin
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows;
    using System.Reflection;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;

    public class Tree
    {
        #region***********************PRIVATE VARIABLES**************************
        /// <summary>
        /// Output buffer, recreated on each Create call and appended to by every method during the
        /// walk.
        /// </summary>
        private StringBuilder TreeString = null;
        /// <summary>
        /// Offset given to every AASLObject built during the walk.
        /// </summary>
        private Point _parentPt = new Point();
        #endregion***

        #region*******************CONSTRUCTOR***********************************
        /// <summary>
        /// Class Constructor.
        /// </summary>
        public Tree()
        {
        }
        #endregion

        #region********************PUBLIC METHODS************************

        /// <summary>
        /// Gets XML formatted string for master node.
        /// </summary>
        /// <returns>XML formatted string.</returns>
        public string Create(Point parentPt)
        {
            _parentPt = parentPt;
            // A negative point in both axes is read as an offset to add to the plug-in's own
            // location. The value short.MinValue (-32768) in either axis counts as 0. For example,
            // with a location of (10,20), the point (-100,-50) becomes (110,70).
            if (_parentPt.X < 0 && _parentPt.Y < 0)
            {
                _parentPt.X = _parentPt.X == short.MinValue ? 0 : _parentPt.X;
                _parentPt.Y = _parentPt.Y == short.MinValue ? 0 : _parentPt.Y;
                Point location = new AASLCommon().UpdateLocation();
                _parentPt.X = location.X + (_parentPt.X * -1);
                _parentPt.Y = location.Y + (_parentPt.Y * -1);
            }
            TreeString = new StringBuilder();
            DependencyObject objRoot = new AASLCommon().GetRootObject();
            // Without a root there is nothing to walk, so an empty string is returned before any
            // XML is written.
            if (objRoot == null)
                return string.Empty;

            TreeString.Append("<PluginObjectTree>\n");
            TreeString.Append("<Technology>SILVERLIGHT</Technology>\n");
            TreeString.Append("<Application>WEB</Application>\n");
            TreeString.Append("<TotalObjects>0</TotalObjects>\n");
            TreeString.Append("<RootNode>\n");
            try
            {
                CreateAvatar(Application.Current.RootVisual);
                // The as cast makes a result that is not a List<Popup> count as having no popups.
                List<Popup> popups = VisualTreeHelper.GetOpenPopups() as List<Popup>;
                if (popups != null)
                {
                    foreach (Popup popup in popups)
                    {
                        if (popup.Child != null)
                        {
                            // Each popup's content is written as another child of RootNode after
                            // the main tree; its paths restart at "1", like the root's.
                            TreeString.Append("<Chld>");
                            CreateAvatar(popup.Child);
                            TreeString.Append("</Chld>");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine("Tree", "Create", ex.Message);
                return string.Empty;
            }
            finally
            {
                // The closing tags are appended even on failure, but the catch has already fixed
                // an empty return value, so they only affect a successful result.
                TreeString.Append("</RootNode>\n</PluginObjectTree>");
            }

            return TreeString.ToString();
        }

        /// <summary>
        /// Creates avatar for object under cursor and it's children
        /// </summary>
        /// <param name="rootObject">object under cursor</param>
        private void CreateAvatar(DependencyObject rootObject)
        {
            try
            {
                // The root is written with index 1 and path "1", and its children get paths such
                // as "1|2".
                AppendSLProperties(rootObject, string.Empty, 1);
                EnumChildren(rootObject, "1");
            }
            catch (Exception ex)
            {
                Logger.WriteLine("CreateTree", "CreateAvatar(DependencyObject)", ex.Message);
            }
        }

        private void GetProperties(object Control, int index, string cPath)
        {
            if (Control == null)
                return;
            try
            {
                AASLObject objAASLObject = new AASLObject(_parentPt);
                objAASLObject.GetProperties(Control, index, cPath);
                objAASLObject.SetExtraProperties(Control, string.Empty);
                TreeString.Append(objAASLObject.GetXMLProperties());
            }
            catch (Exception ex)
            {
                Logger.WriteLine("Tree", "GetProperties(object,int,string)", ex.Message);
            }
        }

        /// <summary>
        /// Joins the parent path and the 1-based index, e.g. parent "1|3" and index 2 give "1|3|2";
        /// an empty parent path gives just the index.
        /// </summary>
        private void AppendSLProperties(object control, string pPath, int cIndex)
        {
            try
            {
                if (pPath == string.Empty)
                    pPath = cIndex.ToString();
                else
                    pPath = pPath + "|" + cIndex.ToString();

                //Object Entry
                GetProperties(control, cIndex, pPath);
            }
            catch (Exception ex)
            {
                Logger.WriteLine("Tree", "AppendSLProperties", ex.Message);
            }
        }

        private bool IsValueType(object objValue)
        {
            try
            {
                // Strings count as values too; a null argument throws inside the try and yields
                // false.
                return objValue.GetType().IsValueType || objValue.GetType() == typeof(string);
            }
            catch
            {
                return false;
            }
        }

        private void EnumChildren(DependencyObject rootObject, string pPath)
        {
            int childCount = 0;
            string _Path = string.Empty;

            if (rootObject == null)
                return;

            AASLCommon commonLib = new AASLCommon();

            try
            {
                childCount = commonLib.GetChildrenCount(rootObject);
                if (childCount == 0)
                    return;

                for (int index = 0; index < childCount; index++)
                {
                    DependencyObject child = commonLib.GetChildAt(rootObject, index);
                    if (child == null)
                        continue;

                    // Index numbering follows the child's position from GetChildAt, counting null
                    // and unmatched children, so paths keep every level of the visual tree.
                    bool isMatched = commonLib.IsTypeMatched(child.GetType().Name);

                    // The node written is the control from GetTypeControl, while the recursion
                    // continues from the raw child.
                    object ctrl = commonLib.GetTypeControl(child);

                    if (isMatched)
                    {
                        TreeString.Append("<Chld>");
                        AppendSLProperties(ctrl, pPath, index + 1);
                        _Path = pPath + "|" + (index + 1).ToString();
                        EnumChildren(child, _Path);
                        TreeString.Append("</Chld>");
                    }
                    else
                    {
                        _Path = pPath + "|" + (index + 1).ToString();
                        EnumChildren(child, _Path);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine("Tree", "EnumChildren", ex.Message);
            }
        }

        #endregion***
    }
}
