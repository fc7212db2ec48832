/*
 * Registers attached properties that XAML can set on any element, each with the static Get/Set
 * pair WPF uses to resolve them. Most only store a value for styles, templates or other code to
 * read. Three react through change callbacks: SetFocused focuses a Button,
 * DisableListViewAutoScroll marks a ListView's bring-into-view requests handled, and
 * ToggleInExpanderUseExpandersUID copies an enclosing Expander's Uid onto a ToggleButton. None of
 * the three acts when its value turns false. A second static class registers two string attached
 * properties with no callbacks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using Siemens.Common.UI.Controls;
using Siemens.Common.UI.Utilities;

namespace Siemens.Common.UI
{
    /// <summary>
    /// Attribute standard properties
    /// </summary>
    public static class FrameworkElementProperties
    {
        /// <summary>
        /// When set to true on a ToggleButton, gives it the Uid of the nearest visual-ancestor
        /// Expander prefixed with "TBN_"; see ToggleInExpanderUseExpandersUIDChanged.
        /// </summary>
        public static readonly DependencyProperty ToggleInExpanderUseExpandersUIDProperty = DependencyProperty.RegisterAttached("ToggleInExpanderUseExpandersUID", typeof (bool), typeof (FrameworkElementProperties), new UIPropertyMetadata(false, ToggleInExpanderUseExpandersUIDChanged));

        /// <summary>
        /// SetFocusedProperty
        /// </summary>
        ///
        public static readonly DependencyProperty SetFocusedProperty =
            DependencyProperty.RegisterAttached("SetFocused", typeof (bool), typeof (FrameworkElementProperties),
                                                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits, OnSetFocusedChanged));

        /// <summary>
        /// CornerRadiusProperty
        /// </summary>
        ///
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.RegisterAttached("CornerRadius", typeof (CornerRadius), typeof (FrameworkElementProperties),
                                                new FrameworkPropertyMetadata(new CornerRadius(0.0), FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Comparer dependency property
        /// </summary>
        public static readonly DependencyProperty ComparerProperty =
            DependencyProperty.RegisterAttached("Comparer", typeof (IDGridColumnValueComparer), typeof (FrameworkElementProperties),
                                                new UIPropertyMetadata(null));

        /// <summary>
        /// SortDirectionProperty
        /// </summary>
        public static readonly DependencyProperty SortDirectionProperty =
            DependencyProperty.RegisterAttached("SortDirection", typeof (SortDirection), typeof (FrameworkElementProperties),
                                                new FrameworkPropertyMetadata(SortDirection.None,
                                                                              FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Only a true value acts, in OnDisableListViewAutoScroll; the value does not inherit, so
        /// it has to be set on the ListView itself.
        /// </summary>
        public static readonly DependencyProperty DisableListViewAutoScrollProperty =
            DependencyProperty.RegisterAttached("DisableListViewAutoScroll", typeof (bool), typeof (FrameworkElementProperties),
                                                new FrameworkPropertyMetadata(false, OnDisableListViewAutoScroll));

        /// <summary>
        /// Inherits down the element tree and has no callback; this class only stores it for
        /// triggers or other code to read.
        /// </summary>
        public static readonly DependencyProperty DisableListViewGUITriggersProperty = DependencyProperty.RegisterAttached("DisableListViewGUITriggers", typeof (bool), typeof (FrameworkElementProperties), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// A plain stored flag with no callback and no inheritance.
        /// </summary>
        public static readonly DependencyProperty WindowAsPanelProperty = DependencyProperty.RegisterAttached("WindowAsPanel", typeof (bool), typeof (FrameworkElementProperties), new UIPropertyMetadata(false));
        #region WindowAsPanel

        public static bool GetWindowAsPanel(DependencyObject obj)
        {
            return (bool)obj.GetValue(WindowAsPanelProperty);
        }

        public static void SetWindowAsPanel(DependencyObject obj, bool value)
        {
            obj.SetValue(WindowAsPanelProperty, value);
        }
        #endregion
        #region SetFocused

        public static bool GetSetFocused(DependencyObject obj)
        {
            return (bool) obj.GetValue(SetFocusedProperty);
        }

        public static void SetSetFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(SetFocusedProperty, value);
        }

        /// <summary>
        /// Acts only on a Button, and only when the value changes to true. A property callback
        /// fires only on a change, so refocusing a Button already marked true needs the value reset
        /// to false first. Because SetFocused inherits, setting it to true on a panel can focus
        /// several Buttons in turn, and focus stays on whichever ran last.
        /// </summary>
        private static void OnSetFocusedChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            var control = depObject as Button;
            if (control == null)
                return;

            if (eventArgs.Property != SetFocusedProperty)
                return;
            if (!(eventArgs.NewValue is bool))
                return;
            if (Convert.ToBoolean(eventArgs.NewValue))
                control.Focus();
        }
#endregion

        #region CornerRadius

        /// <summary>
        /// Defaults to a zero radius; the property is registered AffectsRender with no callback, so
        /// a change only triggers a re-render.
        /// </summary>
        public static CornerRadius GetCornerRadius(DependencyObject obj)
        {
            return (CornerRadius) obj.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(CornerRadiusProperty, value);
        }

        #endregion

        #region Comparer

        /// <summary>
        /// Gets the Comparer dependency property
        /// value.
        /// </summary>
        public static IDGridColumnValueComparer GetComparer(DependencyObject obj)
        {
            // Returns null when no comparer was set on the element; the property is neither
            // inherited nor watched by a callback.
            return (IDGridColumnValueComparer) obj.GetValue(ComparerProperty);
        }

        /// <summary>
        /// Sets the Comparer dependency property
        /// value.
        /// </summary>
        public static void SetComparer(DependencyObject obj, IDGridColumnValueComparer value)
        {
            obj.SetValue(ComparerProperty, value);
        }

        #endregion

        #region SortDirection

        /// <summary>
        /// Gets the SortDirection attribute value.
        /// </summary>
        public static SortDirection GetSortDirection(DependencyObject obj)
        {
            // The property inherits, so an element with no local value reports its nearest
            // ancestor's direction, or None.
            return (SortDirection) obj.GetValue(SortDirectionProperty);
        }

        /// <summary>
        /// Sets the SortDirection attribute value.
        /// </summary>
        public static void SetSortDirection(DependencyObject obj, SortDirection value)
        {
            obj.SetValue(SortDirectionProperty, value);
        }
        #endregion

        public static bool GetDisableListViewAutoScroll(DependencyObject obj)
        {
            return (bool) obj.GetValue(DisableListViewAutoScrollProperty);
        }

        /// <summary>
        /// Writes the same property as SetDisableListViewAutoScroll. XAML resolves the attached
        /// property through the setter named Set plus the registered name, which is the next
        /// method.
        /// </summary>
        public static void SetDisabledListViewAutoScroll(DependencyObject obj, bool value)
        {
            obj.SetValue(DisableListViewAutoScrollProperty, value);
        }

        public static void SetDisableListViewAutoScroll(DependencyObject obj, bool value)
        {
            obj.SetValue(DisableListViewAutoScrollProperty, value);
        }

        /// <summary>
        /// Only a ListView is handled. When the value turns true, a handler marks each
        /// RequestBringIntoView that reaches the ListView as handled, so ordinary handlers further
        /// along the route ignore it.
        /// </summary>
        private static void OnDisableListViewAutoScroll(DependencyObject depObject,
                                                        DependencyPropertyChangedEventArgs eventArgs)
        {
            var control = depObject as ListView;
            if (control == null)
                return;

            if (eventArgs.Property != DisableListViewAutoScrollProperty)
                return;
            if (!(eventArgs.NewValue is bool))
                return;

            if (Convert.ToBoolean(eventArgs.NewValue))
            {
                control.RequestBringIntoView +=
                    delegate(object sender, RequestBringIntoViewEventArgs e) { e.Handled = true; };
            }
        }


        #region DisableListViewGUITriggers

        /// <summary>
        /// Because the property inherits, a value set on a container is also reported for its
        /// descendants.
        /// </summary>
        public static bool GetDisableListViewGUITriggers(DependencyObject obj)
        {
            return (bool) obj.GetValue(DisableListViewGUITriggersProperty);
        }

        public static void SetDisableListViewGUITriggers(DependencyObject obj, bool value)
        {
            obj.SetValue(DisableListViewGUITriggersProperty, value);
        }
        #endregion

        public static bool GetToggleInExpanderUseExpandersUID(DependencyObject obj)
        {
            return (bool) obj.GetValue(ToggleInExpanderUseExpandersUIDProperty);
        }

        public static void SetToggleInExpanderUseExpandersUID(DependencyObject obj, bool value)
        {
            obj.SetValue(ToggleInExpanderUseExpandersUIDProperty, value);
        }

        /// <summary>
        /// Acts only when the value becomes true on a ToggleButton. The Expander is looked up
        /// through visual parents only, so a button not yet in the visual tree finds none and keeps
        /// its Uid. An Expander with an empty Uid also leaves it unchanged. For an Expander Uid of
        /// "Options", the button's Uid becomes "TBN_Options". Setting false later does not restore
        /// the earlier Uid.
        /// </summary>
        private static void ToggleInExpanderUseExpandersUIDChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (!(eventArgs.NewValue is bool))
                return;

            if (!Convert.ToBoolean(eventArgs.NewValue))
                return;

            if (depObject is ToggleButton)
            {
                var tbn = depObject as ToggleButton;
                var expander =  tbn.FindAncestor<Expander>();
                if (expander == null || string.IsNullOrEmpty(expander.Uid))
                    return;
                tbn.Uid = "TBN_" + expander.Uid;
            }

        }
    }
}

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// This static class provides attached dependency properties holding the UIDs
    /// of the vertical and horizontal scrollbars of a scroll viewer.
    /// </summary>
    public static class ScrollBarUids
    {
        #region Ctor..

        /// <summary>
        /// Runs before any static member is read, which lets the readonly fields below be assigned
        /// here rather than inline; both properties default to null and have no callbacks.
        /// </summary>
        static ScrollBarUids()
        {
            VerticalScrollBarUidProperty = DependencyProperty.RegisterAttached("VerticalScrollBarUid", typeof (string),
                                                                               typeof (ScrollBarUids),
                                                                               new FrameworkPropertyMetadata(null));
            HorizontalScrollBarUidProperty = DependencyProperty.RegisterAttached("HorizontalScrollBarUid", typeof (string),
                                                                                 typeof (ScrollBarUids),
                                                                                 new FrameworkPropertyMetadata(null));
        }

        #endregion

        public static readonly DependencyProperty VerticalScrollBarUidProperty;
        public static readonly DependencyProperty HorizontalScrollBarUidProperty;
        #region

        //  VERTICAL
        public static string GetVerticalScrollBarUid(DependencyObject obj)
        {
            // Returns null when no Uid was set on the element.
            return (string) obj.GetValue(VerticalScrollBarUidProperty);
        }

        public static void SetVerticalScrollBarUid(DependencyObject obj, string value)
        {            
            obj.SetValue(VerticalScrollBarUidProperty, value);
        }

        #endregion

        #region HorizontalScrollBarUid

        public static string GetHorizontalScrollBarUid(DependencyObject obj)
        {
            return (string) obj.GetValue(HorizontalScrollBarUidProperty);
        }

        public static void SetHorizontalScrollBarUid(DependencyObject obj, string value)
        {
            obj.SetValue(HorizontalScrollBarUidProperty, value);
        }
        #endregion
    }

}
