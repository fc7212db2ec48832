using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Siemens.Common.UI.Controls
{
    public class ExpanderPanel : StackPanel
    {

        #region Constructor

        public ExpanderPanel()
            : base()
        {
            // Expanded bubbles, so this catches expanders at any depth, nested ones included.
            this.AddHandler(Expander.ExpandedEvent, new RoutedEventHandler(OnExpanded));
        }

        #endregion

        #region Eventhandling

        /// <summary>
        /// Raised when one of the childs is expanded.
        /// All other child expanders will be collapsed to save space.
        /// </summary>
        void OnExpanded(object sender, RoutedEventArgs args)
        {
            // All other expanders are collapsed, except ancestors of the one expanded,
            // which stay open so that it remains visible.
            var expanderSender = args.OriginalSource as Expander;
            foreach (Expander expander in FindVisualChildren<Expander>(this))
            {

                if (!ReferenceEquals(expander, expanderSender)
                    && expander != null
                    && (expanderSender == null || !expander.IsAncestorOf(expanderSender)))
                {
                    expander.IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// Finds all descendants of a given item in the visual tree that match the type parameter. 
        /// </summary>
        /// <param name="locationToStartSearch">The element whose visual tree is searched.</param>
        /// <typeparam name="T">The type of the queried items.</typeparam>
        /// <returns>All descendant items that match the submitted type parameter. 
        /// If no matching item can be found, 
        /// an empty list is returned.</returns>
        private static List<T> FindVisualChildren<T>(DependencyObject locationToStartSearch)
            where T : DependencyObject
        {
            var returnValue = new List<T>();

            // The search is recursive and depth-first, and matches are collected at every level,
            // so an expander inside another expander is returned as well.
            var count = VisualTreeHelper.GetChildrenCount(locationToStartSearch);
            for (int i = 0; i < count; i++)
            {
                DependencyObject getChild = VisualTreeHelper.GetChild(locationToStartSearch, i);
                if (getChild == null)
                    continue;

                if (getChild is T)
                {
                    returnValue.Add(getChild as T);
                }

                List<T> searchchild = FindVisualChildren<T>(getChild);

                returnValue.AddRange(searchchild);
            }
            return returnValue;
        }





        #endregion
    }
}
