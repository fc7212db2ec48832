/*
 * Provides extension and static helpers for walking WPF element trees. Upward searches find the
 * first ancestor of a type, through visual parents and optionally logical ones. Downward searches
 * go depth-first through visual children to the first match or every match, optionally filtered by
 * a predicate. The UIElement extensions cast their argument to DependencyObject so overload
 * resolution picks the static worker rather than the extension itself. No search tests the start
 * element itself. Two ForEach extensions run an action over each item of a collection.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System;

namespace Siemens.Common.UI.Utilities
{
    public static class VisualTreeHelperEx
    {
        /// <summary>
        /// obj has to be a Visual or Visual3D, as VisualTreeHelper.GetParent throws for other
        /// objects; returns null when the root is reached without a match.
        /// </summary>
        public static T FindAncestor<T>(DependencyObject obj)
            where T : DependencyObject
        {
            for (DependencyObject o = VisualTreeHelper.GetParent(obj); o != null; o = VisualTreeHelper.GetParent(o))
            {
                if (o is T)
                {
                    return o as T;
                }
            }

            return null;
        }

        /// <summary>
        /// When the visual chain ends and checkLogicalTree is set, the walk continues from the
        /// logical parent of the last visual element found. That logical parent is then walked with
        /// VisualTreeHelper.GetParent again, so it too has to be a visual.
        /// </summary>
        public static T FindAncestor<T>(DependencyObject obj, bool checkLogicalTree)
            where T : DependencyObject
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(obj);
            DependencyObject prevParentObject = null;

            while (parentObject != null)
            {
                if (parentObject is T)
                {
                    return parentObject as T;
                }

                prevParentObject = parentObject;

                parentObject = VisualTreeHelper.GetParent(parentObject);
                if (parentObject == null)
                {
                    if (checkLogicalTree)
                    {
                        parentObject = LogicalTreeHelper.GetParent(prevParentObject);
                    }    
                }                
            }

            return null;
        }

        public static T FindAncestor<T>(this UIElement obj, bool checkLogicalTree)
            where T : UIElement
        {
            // Without the cast, the call would bind back to this extension, which is the more
            // specific match for a UIElement, and recurse without end.
            return FindAncestor<T>((DependencyObject)obj, checkLogicalTree);            
        }

        public static T FindAncestor<T>(this UIElement obj)
            where T : UIElement
        {
            return FindAncestor<T>((DependencyObject)obj);
        }


        /// <summary>
        /// Follows FrameworkElement.Parent only and stops at the first parent that is not a
        /// FrameworkElement, so a match above a content element is not found.
        /// </summary>
        public static T FindLogicalAncestor<T>(this FrameworkElement element)
            where T : FrameworkElement
        {
            for (var o = element.Parent as FrameworkElement; o != null; o = o.Parent as FrameworkElement)
            {
                if (o is T)
                {
                    return o as T;
                }
            }

            return null;
        }

        /// <summary>
        /// A child that is a T is collected and its own subtree is skipped; other children are
        /// searched recursively. Searching for Panel under a Border holding a Grid that contains a
        /// StackPanel returns only the Grid.
        /// </summary>
        public static List<T> FindVisualChildren<T>(DependencyObject locationToStartSearch)
            where T : DependencyObject
        {
            List<T> resultList = new List<T>();

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(locationToStartSearch); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(locationToStartSearch, i);

                if (child != null && child is T)
                {
                    resultList.Add(child as T);
                }                   
                else
                {
                    List<T> moreResults = FindVisualChildren<T>(child);

                    resultList.AddRange(moreResults);
                }
            }

            return resultList;
        }

        /// <summary>
        /// A T that fails the predicate is searched into like any other child; one that passes is
        /// collected and its subtree skipped.
        /// </summary>
        public static List<T> FindVisualChildren<T>(DependencyObject locationToStartSearch, Predicate<DependencyObject> predicate)
          where T : DependencyObject
        {
            List<T> resultList = new List<T>();

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(locationToStartSearch); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(locationToStartSearch, i);

                if (child != null && child is T && predicate(child))
                {
                    resultList.Add(child as T);
                }
                else
                {
                    List<T> moreResults = FindVisualChildren<T>(child, predicate);

                    resultList.AddRange(moreResults);
                }
            }

            return resultList;
        }

        public static List<T> FindVisualChildren<T>(this UIElement locationToStartSearch)
            where T : UIElement
        {
            return FindVisualChildren<T>((DependencyObject)locationToStartSearch);
        }

        /// <summary>
        /// Depth-first in child order: the whole subtree of child 0 is searched before child 1 is
        /// tested, so a deep match under the first child wins over a direct match at the second.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject locationToStartSearch)
            where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(locationToStartSearch); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(locationToStartSearch, i);

                if (child == null)
                    continue;

                if (child is T)
                    return (T)child;
                
                T childOfChild = FindVisualChild<T>(child);

                if (childOfChild != null)
                    return childOfChild;
            }

            return null;
        }

        public static T FindVisualChild<T>(this UIElement locationToStartSearch, Predicate<DependencyObject> predicate)
            where T : UIElement
        {
            return FindVisualChild<T>((DependencyObject)locationToStartSearch, predicate);
        }

        /// <summary>
        /// Same order as the unfiltered search; a T that fails the predicate is still searched
        /// into.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject locationToStartSearch, Predicate<DependencyObject> predicate)
        where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(locationToStartSearch); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(locationToStartSearch, i);
                if (child == null)
                    continue;

                if (child is T && predicate(child))
                {
                    return (T)child;
                }

                T childOfChild = FindVisualChild<T>(child, predicate);

                if (childOfChild != null)
                    return childOfChild;
            }

            return null;
        }

        public static T FindVisualChild<T>(this UIElement locationToStartSearch)
            where T : UIElement
        {
            return FindVisualChild<T>((DependencyObject)locationToStartSearch);
        }

        /// <summary>
        /// Chosen over the IEnumerable overload for a panel's Children, as the more specific type;
        /// each item is passed to the action in collection order.
        /// </summary>
        public static void ForEach(this UIElementCollection collection, Action<UIElement> action)
        {
            foreach (UIElement item in collection)
            { 
              action(item);
            }
        }

        /// <summary>
        /// Items are passed as object, in enumeration order.
        /// </summary>
        public static void ForEach(this System.Collections.IEnumerable collection, Action<object> action)
        {
            foreach (object item in collection)
            {
                action(item);
            }
        }


        public static List<T> FindVisualChildren<T>(this UIElement obj, Predicate<DependencyObject> predicate)
            where T : UIElement
        {
            return FindVisualChildren<T>((DependencyObject)obj, predicate);
        }        
    }
}
