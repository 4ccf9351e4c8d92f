/*
 * Locates a Silverlight element that matches a recorded AASLObject, and retries until a delay
 * given in seconds runs out. SearchObject() picks a root: the topmost popup, then the root of the
 * focused element, then the application root visual. It hands that root to SearchObject(root),
 * which tries, in a fixed order, the root itself, a walk along the recorded path, a depth-first
 * search by name, a hit test at the recorded point, and a full depth-first walk. Each strategy
 * confirms its candidate by building an AASLObject from it and calling MatchProperties with the
 * chosen property names. The helpers leave a hit in _searchedDepObject and check IsTimeOut against
 * _startTime, which only the public SearchObject sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections;

namespace Automation.SilverlightPlugin
{
    /// <summary>
    ///  Plugin search framework object based on object.
    /// </summary>
    class AASLObjectSearch
    {
        /// <summary>
        /// Store the details of the match object.
        /// </summary>
        AASLObject _slObject = null;

        /// <summary>
        /// Located object.
        /// </summary>
        private DependencyObject _searchedDepObject = null;

        /// <summary>
        /// Common object
        /// </summary>
        private AASLCommon _common;

        /// <summary>
        /// Match properties
        /// </summary>
        private List<string> _propertyName;

        /// <summary>
        /// Object Location
        /// </summary>
        private Point _location;

        /// <summary>
        /// Identify time period
        /// </summary>
        private int _delay;

        /// <summary>
        /// Start search time
        /// </summary>
        private DateTime _startTime;

        /// <summary>
        /// Parent with check
        /// </summary>
        private Point _parentLocation;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slObject">AASL Object</param>
        /// <param name="propertyName">Propertis to check the match.</param>
        /// <param name="location">Location of the object.</param>
        /// <param name="delay">Time to find the object.</param>
        public AASLObjectSearch(AASLObject slObject, List<string> propertyName, Point location, Point parentLocation, int delay)
        {
            // The recorded object supplies Path, Role and Name and performs the MatchProperties
            // comparison, while _propertyName chooses which properties that comparison uses.
            _slObject = slObject;
            _propertyName = propertyName;
            _common = new AASLCommon();
            _location = location;
            // _delay is in seconds, because IsTimeOut compares it with TotalSeconds, and 0 turns
            // the timeout off.
            _delay = delay;

            // The parent location is shifted once, by the offset from UpdateLocation, and every
            // candidate AASLObject built during the search gets the shifted point. For example, a
            // parent at (10, 20) with an offset of (5, 5) is stored as (15, 25).
            Point rootOffset = _common.UpdateLocation();
            _parentLocation = new Point(parentLocation.X+rootOffset.X, parentLocation.Y+rootOffset.Y);
        }

        /// <summary>
        /// Search DependencyObject
        /// </summary>
        /// <returns>DependencyObject</returns>
        public DependencyObject SearchObject()
        {
            // The clock restarts on each call, so a second call on the same instance gets the full
            // delay again. The private helpers rely on _startTime being set here before they run.
            _startTime = DateTime.Now;
            DependencyObject searchedObject = null;
            // Each pass tries the topmost popup, then the tree of the focused element, then the
            // application root visual. It repeats until something is found or the delay runs out.
            // With a delay of 0 one pass is made: the tree cannot change while the search holds the
            // dispatcher, so a pass that finds nothing would be repeated for ever.
            do
            {
                searchedObject = SearchInPopUp();
                // A timeout after the popup pass returns whatever that pass found, possibly null,
                // without trying the other roots.
                if (IsTimeOut())
                    return searchedObject;
                if (searchedObject == null)
                {
                    searchedObject = SearchInRootByFocus();
                    if (IsTimeOut())
                        return searchedObject;
                    if (searchedObject == null)
                        searchedObject = SearchInApplicationRootVisual();
                }
            }
            while (searchedObject == null && _delay != 0 && (!IsTimeOut()));
            return searchedObject;
        }

        private DependencyObject SearchInPopUp()
        {
            // GetTopMostPopUp can return null, and then this root yields null and SearchObject
            // moves on to the focused element's tree.
            DependencyObject popUp = _common.GetTopMostPopUp();
            if (popUp != null)
                return SearchObject(popUp);
            else
                return null;
        }

        private DependencyObject SearchInRootByFocus()
        {
            // The tree searched is the one whose root GetRootElement returns for the focused
            // element. A null focus or a null root gives null, so the caller falls back to the
            // application root visual.
            object focusedElement = FocusManager.GetFocusedElement();
            DependencyObject focusedElementRootElement = null;
            if (focusedElement != null)
            {
                focusedElementRootElement = _common.GetRootElement(focusedElement as DependencyObject);
                if (focusedElementRootElement != null)
                {
                    return SearchObject(focusedElementRootElement);
                }
                else
                    return null;
            }
            else
                return null;
        }

        private DependencyObject SearchInApplicationRootVisual()
        {
            // This is the last root tried in each pass, and it is reached only when the popup and
            // focused-tree searches both returned null.
            return SearchObject(Application.Current.RootVisual);
        }
        /// <summary>
        ///  SearchObject DependencyObject
        /// </summary>
        /// <param name="rootObject">Root object from which searching should start</param>
        private DependencyObject SearchObject(DependencyObject rootObject)
        {
            try
            {
                // With a one-part path, SearchByPath(root, path) skips its loop and returns null,
                // so the root itself is tested here instead.
                if (_slObject.Path.Length == 1)
                {
                    AASLObject candidate = new AASLObject(_parentLocation);
                    candidate.IsCreatePath = false;
                    candidate.GetProperties(rootObject);
                    candidate.SetExtraProperties(rootObject, string.Empty);
                    if (_slObject.MatchProperties(candidate, _propertyName))
                        return rootObject;
                }

                // The first strategy that returns true wins. A strategy whose candidate fails
                // MatchProperties returns false, and the next strategy runs on the same root.
                if (SearchByPath(rootObject))
                    return _searchedDepObject;
                if (SearchObjectByName(rootObject))
                    return _searchedDepObject;
                if (SearchByLocation(rootObject))
                    return _searchedDepObject;
                if (SearchByAll(rootObject))
                    return _searchedDepObject;
                return null;
            }
            catch (Exception exception)
            {
                // An exception from any strategy ends the search of this root with null, and
                // SearchObject then tries the next root or the next pass.
                Logger.WriteLine("AASLObjectSearch", "SearchObject(DependencyObject)", exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Check for timeout.
        /// </summary>
        /// <returns></returns>
        private bool IsTimeOut()
        {
            // With a delay of 0 no timeout applies, so every strategy runs to completion and
            // SearchObject makes a single pass.
            if (_delay == 0)
                return false;
            // Example: with _delay at 5 and a start 5.2 seconds ago, this returns true.
            return (DateTime.Now.Subtract(_startTime).TotalSeconds >= _delay);
        }

        /// <summary>
        /// Search using Path.
        /// </summary>
        /// <param name="rootObject">Root Object</param>
        /// <returns>If match, return true else return false.</returns>
        private bool SearchByPath(DependencyObject rootObject)
        {
            try
            {
                // The element reached by the path is stored even when its properties then fail to
                // match, and the false return keeps the caller from using it.
                _searchedDepObject = SearchByPath(rootObject, _slObject.Path);
                if (_searchedDepObject == null)
                    return false;

                AASLObject candidate = new AASLObject(_parentLocation);
                candidate.IsCreatePath = false;
                candidate.GetProperties(_searchedDepObject);
                candidate.SetExtraProperties(_searchedDepObject, string.Empty);
                return _slObject.MatchProperties(candidate, _propertyName);
            }
            catch (Exception)
            {
                // A path part that is not a number makes Convert.ToInt32 throw, and the exception
                // is swallowed here so the name search still runs.
                return false;
            }
        }

        /// <summary>
        /// Search based in the name.
        /// </summary>
        /// <param name="rootObject">Root Object</param>
        /// <returns>returns true if found.</returns>
        private bool SearchObjectByName(DependencyObject rootObject)
        {
            // The name search runs only when "Name" is one of the properties to be matched.
            if (!(_propertyName.Contains("Name")))
                return false;
            // The result is read from _searchedDepObject, not from the return value, and
            // SearchByName writes that field only when it finds a match.
            SearchByName(rootObject);
            if (_searchedDepObject == null)
                return false;
            AASLObject candidate = new AASLObject(_parentLocation);
            candidate.GetProperties(_searchedDepObject);
            candidate.SetExtraProperties(_searchedDepObject, string.Empty);
            return _slObject.MatchProperties(candidate, _propertyName);
        }

        /// <summary>
        ///  Search in Location
        /// </summary>
        /// <param name="rootObject">Root Object</param>
        /// <returns>If match, return true else return false.</returns>
        private bool SearchByLocation(DependencyObject rootObject)
        {
            if (IsTimeOut())
                return false;
            // The offset from UpdateLocation is subtracted before hit testing, the reverse of the
            // shift added to the parent location in the constructor. For example, a recorded (200,
            // 150) with an offset of (20, 10) is tested at (180, 140).
            Point locationAdjustOnWindow = _common.UpdateLocation();
            Point newPoint = new Point(_location.X - locationAdjustOnWindow.X, _location.Y - locationAdjustOnWindow.Y);
            AASLCommon tempCommon = new AASLCommon();
            IEnumerable<UIElement> vstreeElements = VisualTreeHelper.FindElementsInHostCoordinates(newPoint, rootObject as UIElement);
            // Among hit elements of a recognised type, the one with the smallest AAOABSLType value
            // is kept. The comparison is strict, so on a tie the first element seen stays: values
            // 7, 3, 3 keep the element with the first 3.
            short min = short.MaxValue;
            UIElement matchedElement = null;
            foreach (UIElement element in vstreeElements)
            {
                if (IsTimeOut())
                    return false;
                if (!tempCommon.IsTypeMatched(element.GetType().Name))
                    continue;
                AAOABSLType AAObjectType = tempCommon.GetEnumFromString(element.GetType().Name);
                if (AAObjectType == AAOABSLType.None)
                    continue;
                short typeValue = Convert.ToInt16(AAObjectType);
                if (typeValue < min)
                {
                    min = typeValue;
                    matchedElement = element;
                }
            }
            if (matchedElement == null)
                return false;
            else
            {
                // Only the single best-ranked element is compared, and if it fails MatchProperties
                // the other elements under the point are not tried.
                AASLObject candidate = new AASLObject(_parentLocation);
                candidate.GetProperties(matchedElement);
                candidate.SetExtraProperties(matchedElement, string.Empty);
                if (_slObject.MatchProperties(candidate, _propertyName))
                {
                    _searchedDepObject = matchedElement;
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Search all the SL UI component for a match.
        /// </summary>
        /// <param name="rootObject">Root Object</param>
        /// <returns>If match found return true else false.</returns>
        private bool SearchByAll(DependencyObject rootObject)
        {
            try
            {
                return SearchAll(rootObject);
            }
            catch (Exception exception)
            {
                Logger.WriteLine("AASLObjectSearch", "SearchByAll(DependencyObject)", exception.Message);
                return false;
            }
        }

        private bool SearchByName(DependencyObject rootObject)
        {
            try
            {
                AASLCommon common = new AASLCommon();
                int childCount = common.GetChildrenCount(rootObject);
                for (int childIndex = 0; childIndex < childCount; childIndex++)
                {
                    if (IsTimeOut())
                        return false;
                    // searchSubtree is set whenever this child is not the match, which means its
                    // subtree still has to be searched. The search goes depth first, in child
                    // order.
                    bool searchSubtree = false;
                    DependencyObject child = common.GetChildAt(rootObject, childIndex);
                    // The control type is worked out for every child, but it is used only when
                    // IsTypeMatched accepts the child's type name.
                    AAOABObjectType objectType = _common.GetControlType(child.GetType().Name, child.GetType().FullName);
                    if (_common.IsTypeMatched(child.GetType().Name))
                    {
                        // A child matches only when its type is recognised, its control type text
                        // equals the recorded Role, its Name is non-empty and equal to the
                        // recorded Name, and MatchProperties passes.
                        if (objectType.ToString() == _slObject.Role)
                        {
                            // The candidate first gets just its name from SetValueName, and the
                            // full properties are read only once the name agrees.
                            AASLObject slObject = new AASLObject();
                            slObject.SetValueName(child);
                            if (!string.IsNullOrEmpty((slObject.Name)))
                            {
                                if (slObject.Name == _slObject.Name)
                                {
                                    slObject.GetProperties(child);
                                    slObject.SetExtraProperties(child, string.Empty);
                                    if (_slObject.MatchProperties(slObject, _propertyName))
                                    {
                                        _searchedDepObject = child;
                                        return true;
                                    }
                                    else
                                        searchSubtree = true;
                                }
                                else
                                    searchSubtree = true;
                            }
                            else
                                searchSubtree = true;
                        }
                        else
                            searchSubtree = true;
                    }
                    else
                        searchSubtree = true;
                    if (searchSubtree)
                    {
                        if (IsTimeOut())
                            return false;
                        // A true result from any descendant returns at once, so the first match in
                        // depth-first, child-order sequence is the one kept.
                        if (SearchByName(child))
                            return true;
                    }
                }
                return false;
            }
            catch (Exception exception)
            {
                // An exception anywhere below this node ends the whole name search with false
                // after logging it.
                Logger.WriteLine("AASLObjectSearch", "SearchByName(DependencyObject)", exception.Message);
                return false;
            }
        }

        private bool SearchAll(DependencyObject rootObject)
        {
            AASLCommon common = new AASLCommon();
            // This walk uses VisualTreeHelper directly, while SearchByName and the path search use
            // the AASLCommon child accessors.
            int childCount = VisualTreeHelper.GetChildrenCount(rootObject);
            for (int childIndex = 0; childIndex < childCount; childIndex++)
            {
                if (IsTimeOut())
                    return false;
                // searchSubtree is true for every child that did not match, so the whole tree is
                // walked depth first until the first match or the timeout.
                bool searchSubtree = false;
                DependencyObject child = VisualTreeHelper.GetChild(rootObject, childIndex);
                if (_common.IsTypeMatched(child.GetType().Name))
                {
                    AAOABObjectType objectType = _common.GetControlType(child.GetType().Name, child.GetType().FullName);
                    // This is the same Role test as the name search, but no Name is required here,
                    // so MatchProperties alone decides.
                    if (objectType.ToString() == _slObject.Role)
                    {
                        AASLObject slObject = new AASLObject(_parentLocation);
                        slObject.IsCreatePath = false;
                        slObject.GetProperties(child);
                        slObject.SetExtraProperties(child, string.Empty);
                        if (_slObject.MatchProperties(slObject, _propertyName))
                        {
                            _searchedDepObject = child;
                            return true;
                        }
                        else
                            searchSubtree = true;
                    }
                    else
                        searchSubtree = true;
                }
                else
                    searchSubtree = true;
                if (searchSubtree)
                {
                    if (IsTimeOut())
                        return false;
                    if (SearchAll(child))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get the reference object with the given path. (Example path: (4|4))
        /// </summary>
        /// <param name="rootObject">Dependency Object.</param>
        /// <param name="path">Given path of an Object.</param>
        /// <returns>Returns reference Dependency Object.</returns>
        private DependencyObject SearchByPath(DependencyObject rootObject, string path)
        {
            // The first part of the path stands for the root and is skipped, and the remaining
            // parts are one-based child positions. For example, "0|4|2" takes child index 3 of the
            // root, then child index 1 of that element, and returns it.
            DependencyObject child = rootObject;
            if (path == string.Empty)
                return null;
            string[] pathSplitter = path.Split('|');
            if (pathSplitter.Length == 0)
                return null;
            for (int index = 1; index < pathSplitter.Length; index++)
            {
                if (IsTimeOut())
                    return null;
                AASLCommon common = new AASLCommon();
                int TotalChild = common.GetChildrenCount(child);
                int ChildIndex = Convert.ToInt32(pathSplitter[index]);
                // A position larger than the child count ends the walk with null.
                if (TotalChild < ChildIndex)
                    return null;
                DependencyObject newChild = common.GetChildAt(child, ChildIndex - 1);
                // The element at the last part is returned without a property check, and
                // SearchByPath(root) performs that check.
                if (index + 1 == pathSplitter.Length)
                {
                    return newChild;
                }
                child = newChild;
            }
            // This is reached only for a one-part path, because the loop then does not run.
            return null;
        }
    }
}
