/*
 * Row container of the DGrid. Its ShowDetails flag raises the bubbling ShowDetailsChanged event
 * whenever its value flips, and the grid uses that event to keep one row open. ItemDetailsTemplate
 * reads the grid's inheritable property, so a template set on the grid reaches each row. In
 * single-selection lists any mouse press selects the row, while other lists mark non-left presses
 * handled. A double left click on the template part PART_OUTER toggles the row's Expander.
 */
using System;
using System.ComponentModel;
using System.Linq;

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Siemens.Common.UI.Utilities;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// An item in the DGrid control. Represents a row of the grid.
    /// </summary>
    public class DGridItem : ListViewItem
    {
        /// <summary>
        /// Identifies the ShowDetailsChanged routed event.
        /// </summary>
        public static readonly RoutedEvent ShowDetailsChangedEvent;

        /// <summary>
        /// Identifies the ShowDetailsProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowDetailsProperty;

        #region Construct/Init Related Methods

        static DGridItem()
        {
            // Makes the default style lookup use DGridItem's own style instead of the ListViewItem
            // one.
            DefaultStyleKeyProperty.OverrideMetadata(
                    typeof(DGridItem), new FrameworkPropertyMetadata(typeof(DGridItem)));

            // Register ShowDetailsProperty
            ShowDetailsProperty = DependencyProperty.Register("ShowDetails",
                    typeof(bool),
                    typeof(DGridItem),
                    new FrameworkPropertyMetadata(
                        false,
                        FrameworkPropertyMetadataOptions.Inherits,
                        new PropertyChangedCallback(OnShowDetailsChanged)));


            // The bubbling strategy lets the event travel up from the row to the DGrid, whose
            // constructor listens for it.
            ShowDetailsChangedEvent = EventManager.RegisterRoutedEvent(
                   "ShowDetailsChanged",
                   RoutingStrategy.Bubble,
                   typeof(RoutedEventHandler),
                   typeof(DGridItem));

        }

        /// <summary>
        /// Constructs an instance of DGridItem and initializes the necessary event handlers.
        /// </summary>
        public DGridItem()
        {
            // Passing true registers for presses already marked handled, so the row still reacts
            // when a child control consumes the press.
            this.AddHandler(Mouse.PreviewMouseDownEvent,
                    new MouseButtonEventHandler(MouseButtonDownHandler),
                    true);
        }


        /// <summary>
        /// In a list with SelectionMode Single, any mouse button selects this row directly. In
        /// other modes, non-left presses are marked handled, so later handlers that skip handled
        /// events ignore them.
        /// </summary>
        private void MouseButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            ListView currentlistview =
                VisualTreeHelperEx.FindAncestor<ListView>(this, true);

            // A row outside any ListView ignores the press.
            if (currentlistview == null)
                return;

            if (currentlistview.SelectionMode == SelectionMode.Single)
            {
                this.IsSelected = true;
                return;
            }

            if (e.ChangedButton != MouseButton.Left)
                e.Handled = true;
        }

        #endregion // Construct/Init Related Methods

        private static void OnShowDetailsChanged(DependencyObject obj,
            DependencyPropertyChangedEventArgs args)
        {
            if (!(obj is DGridItem))
                return;

            if (args.Property != ShowDetailsProperty)
                return;

            if (args.NewValue == DependencyProperty.UnsetValue)
                return;

            // The event is raised only when the value actually flips. The row itself is passed as
            // source, and the grid reads it back as OriginalSource.
            if (Convert.ToBoolean(args.OldValue) != Convert.ToBoolean(args.NewValue))
            {
                RoutedEventArgs eventargs =
                    new RoutedEventArgs(DGridItem.ShowDetailsChangedEvent, obj);

                if (obj is UIElement)
                    (obj as UIElement).RaiseEvent(eventargs);
            }
        }
        
        /// <summary>
        /// Occurs when the state of the ShowDetailsProperty dependency property has changed.
        /// </summary>
        public event RoutedEventHandler ShowDetailsChanged
        {
            add { AddHandler(ShowDetailsChangedEvent, value); }
            remove { RemoveHandler(ShowDetailsChangedEvent, value); }
        }


        #region ItemDetailsTemplate

        [Category("Misc")]
        [Description("The data template for the item's details.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DataTemplate ItemDetailsTemplate
        {
            // Backed by DGrid.ItemDetailsTemplateProperty instead of a property of its own, so the
            // value comes from the grid unless it is set on the row.
            get { return (DataTemplate)this.GetValue(DGrid.ItemDetailsTemplateProperty); }
            set { this.SetValue(DGrid.ItemDetailsTemplateProperty, value); }
        }

        #endregion

        #region ShowDetails

        [Category("Misc")]
        [Description("Indicates whether the item's details are visible.")]
        public bool ShowDetails
        {
            // Setting this runs OnShowDetailsChanged, which raises ShowDetailsChanged up to the
            // grid.
            get { return (bool)this.GetValue(ShowDetailsProperty); }
            set { this.SetValue(ShowDetailsProperty, value); }
        }

        #endregion

        #region Doubleclick
           /// <summary>
           /// Called when the template's tree has been generated
           /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no PART_OUTER element, double-click toggling is not wired.
            FrameworkElement item = this.GetTemplateChild("PART_OUTER") as FrameworkElement;

            if (item != null)
            {
                item.PreviewMouseDown += new MouseButtonEventHandler(PartOuter_PreviewMouseDown);
            }
        }

        /// <summary>
        /// Toggles the expander of the item on a double click, simulating a toggle-button behavior
        /// </summary>
        void PartOuter_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // ClickCount 2 marks the second press of a double click; the first press passes
                // without effect.
                if (e.ClickCount == 2)
                {
                    // Only the Expander returned by FindVisualChild is toggled.
                    Expander expander = VisualTreeHelperEx.FindVisualChild<Expander>(this);
                    if (expander != null)
                    {
                        expander.IsExpanded = !expander.IsExpanded;
                    }
                }
            }
        }

        #endregion
    }
}
