/*
 * A ListView whose rows are DGridItem containers, with three added behaviours: one open details
 * row, sorting by header click, and text export. Details state flows both ways. Setting
 * DetailsOpenItem opens that item's row, and a row whose ShowDetails turns true bubbles
 * ShowDetailsChanged up to the grid, which closes the other rows and records the open item.
 * Sorting is wired only while Sortable is true: a Click handler either installs a column's
 * comparer as the view's CustomSort or adds a SortDescription from the column's binding path.
 * Export asks Exporter for one text line per item and saves the result through a save dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Microsoft.Win32;
using Siemens.Common.Localization;

using Siemens.Common.UI.Utilities;
using System.Windows.Data;
using System.Security.Permissions;


namespace Siemens.Common.UI.Controls
{
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class DGrid : ListView
    {
        /// <summary>
        /// Header of the most recently sorted column. ButtonClick reads it to decide whether a
        /// click reverses the direction, and resets its SortDirection to None when a different
        /// column is sorted. It is null until the first sort.
        /// </summary>
        public GridViewColumnHeader lastSortedColumnHeader;

        /// <summary>
        /// Command behind ExportCommand; it can execute only while Exporter is non-null.
        /// </summary>
        private BasicDelegateCommand exportCommand;

        /// <summary>
        /// Identifies the ExporterProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty ExporterProperty;

        #region Sortable Property

        /// <summary>
        /// Identifies the SortableProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty SortableProperty;

        static DGrid()
        {
            // Points the default style lookup at DGrid, so the control takes its template from the
            // style keyed by this type instead of the ListView one.
            DefaultStyleKeyProperty.OverrideMetadata(
                    typeof(DGrid), new FrameworkPropertyMetadata(typeof(DGrid)));

            // Register SortableProperty
            SortableProperty = DependencyProperty.Register(
                "Sortable",
                typeof(bool),
                typeof(DGrid),
                new UIPropertyMetadata(false, new PropertyChangedCallback(SortableChanged)));

            // Register DetailsOpenItemProperty
            DetailsOpenItemProperty =
                DependencyProperty.Register("DetailsOpenItem", typeof(object), typeof(DGrid),
            new FrameworkPropertyMetadata(
                null, FrameworkPropertyMetadataOptions.AffectsRender, 
                new PropertyChangedCallback(DetailsOpenItemChanged)));

            // Register ItemDetailsTemplateProperty
            ItemDetailsTemplateProperty =
                DependencyProperty.RegisterAttached(
                "ItemDetailsTemplate", typeof(DataTemplate), typeof(DGrid),
            new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.Inherits));

            //Register Exporter Property
            ExporterProperty = DependencyProperty.Register("Exporter", typeof(IDGridExporter), typeof(DGrid), new UIPropertyMetadata(null));

        }
        /// <summary>
        /// Constructs and initializes a new instance of the DGrid class.
        /// </summary>
        public DGrid()
            : base()
        {
            // Listens for ShowDetailsChanged bubbling up from any DGridItem below this grid; the
            // handler keeps a single details row open.
            this.AddHandler(DGridItem.ShowDetailsChangedEvent, new RoutedEventHandler(ShowDetailsChangedOnChild));
            // CanExecute is evaluated on demand and is re-queried through RaiseCanExecuteChanged
            // in OnSelectionChanged.
            this.exportCommand = new BasicDelegateCommand(() => Export(),() => this.Exporter != null);
        }


        /// <summary>
        /// Export Command to export the items
        /// </summary>
        public ICommand ExportCommand
        {
            get { return this.exportCommand; }
        }

        /// <summary>
        /// Export all items if an exporter is set.
        /// Strings will be created by the exporter and buffered, 
        /// then written to the file chosen by the user.
        /// </summary>
        public void Export()
        {
            // Without an exporter nothing happens and no dialog is shown.
            if (Exporter == null)
                return;
            string result = string.Empty;
            // Each item, in the order Items enumerates it (so after sorting), contributes the
            // exporter's text followed by CRLF. With two items exported as "a" and "b" the file
            // holds "a\r\nb\r\n", and an empty grid writes an empty file.
            foreach (var item in this.Items)
            {
                result = result + this.Exporter.ExportItem(item);
                result = result + "\r\n";
            }

            // The dialog appends .txt when the user gives no extension, lets the target file not
            // exist yet, and asks before overwriting an existing one. Filter and title come from
            // localized resources.
            var salvator = new SaveFileDialog();
            salvator.AddExtension = true;
            salvator.CheckPathExists = true;
            salvator.CheckFileExists = false;
            salvator.CreatePrompt = false;
            salvator.DefaultExt = "txt";
            salvator.Filter =
              LocalizationManager.GetString("FILTER_EXPORT");
            salvator.OverwritePrompt = true;
            salvator.Title = LocalizationManager.GetString("TEXT_EXPORTLIST");
            salvator.ValidateNames = true;
            // ShowDialog returns a nullable bool whose Value is true only when the user confirmed
            // a file name, so cancelling writes nothing.
            if (salvator.ShowDialog().Value)
            {
                try
                {
                    System.IO.File.WriteAllText(salvator.FileName, result);
                }
                catch
                {
                    // Any failure while writing is caught and reported with a localized error box;
                    // the exception is not rethrown.
                    MessageBox.ShowModalMessageBox("MSG_EXPORTFAILED", MessageBoxCaption.Error, MessageBoxButtons.OK);
                }
            }
        }

        #region OnSelectionChanged


        /// <summary>
        /// Called when the SelectedItem property changes.
        /// </summary>
        /// <param name="e">Event data associated with the event.</param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Re-queries the export command's CanExecute so that bound controls refresh their
            // enabled state.
            this.exportCommand.RaiseCanExecuteChanged();
        }

        #endregion OnSelectionChanged


        #region Details Management

        /// <summary>
        /// Occurs when the user press mouse button.
        /// </summary>
        /// <param name="e">MouseButtonEventArgs</param>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // A left press that lands outside every ListViewItem and outside any ScrollBar clears
            // the selection. Clicking empty space therefore deselects, while using the scrollbar
            // does not.
            base.OnPreviewMouseDown(e);

            // Add UnSelect Action when Left Button is pressed
            if (e.ChangedButton != MouseButton.Left)
                return;

            // A press whose original source is not a FrameworkElement is ignored.
            var src = e.OriginalSource as FrameworkElement;
            if (src == null)
                return;

            // Is the hit target is a ListViewItem?
            var listviewitem = VisualTreeHelperEx.FindAncestor<ListViewItem>(src, true);
            if (null != listviewitem)
                return;

            var result = VisualTreeHelperEx.FindAncestor<ScrollBar>(src, true);
            if (null == result)
                this.UnselectAll();
        }



        /// <summary>
        /// Creates a DGridItem as the container for an item.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Every generated row is a DGridItem, which carries ShowDetails and raises
            // ShowDetailsChanged.
            return new DGridItem();
        }


        /// <summary>
        /// DGridItem instances placed directly in Items are used as their own containers instead of
        /// being wrapped.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is DGridItem;
        }

        /// <summary>
        /// Runs when DetailsOpenItem changes. A non-null value opens that item's row, while null
        /// changes no row here.
        /// </summary>
        private static void DetailsOpenItemChanged(DependencyObject depObject,
            DependencyPropertyChangedEventArgs args)
        {
            if (!(depObject is DGrid))
                return;

            if (args.Property != DetailsOpenItemProperty)
                return;

            if (args.NewValue == DependencyProperty.UnsetValue)
                return;

            var grid = depObject as DGrid;
            if (grid == null)
                return;

            if (args.NewValue != null)
            {
                // Forces a layout pass so the item's container exists before ContainerFromItem is
                // asked for it. A row that is still not generated yields null, and then nothing
                // opens.
                grid.UpdateLayout();

                var container =
                    grid.ItemContainerGenerator.ContainerFromItem(args.NewValue) as DGridItem;
                // Setting ShowDetails to true raises ShowDetailsChanged, which reaches
                // ShowDetailsChangedOnChild and closes the other rows.
                if (container != null && container.ShowDetails == false)
                    container.ShowDetails = true;
            }
        }

        /// <summary>
        /// Handles ShowDetailsChanged bubbling from a row. A row closing clears DetailsOpenItem. A
        /// row opening closes every other open row found in the visual tree and then becomes
        /// DetailsOpenItem.
        /// </summary>
        private void ShowDetailsChangedOnChild(object sender, RoutedEventArgs args)
        {
            DGridItem item = null;
            if (args.OriginalSource is DGridItem)
                item = args.OriginalSource as DGridItem;

            if (item == null)
                return;

            // Clearing DetailsOpenItem here runs DetailsOpenItemChanged with null, which changes
            // no row.
            if (item.ShowDetails == false)
            {                
                this.DetailsOpenItem = null;
                args.Handled = true;
                return;
            }

            try
            {
                // The handler is detached while the other rows close, because each ShowDetails =
                // false would otherwise re-enter this method and clear DetailsOpenItem. The
                // finally block reattaches it even if the loop throws.
                this.RemoveHandler(DGridItem.ShowDetailsChangedEvent, new RoutedEventHandler(ShowDetailsChangedOnChild));
                List<DGridItem> items = VisualTreeHelperEx.FindVisualChildren<DGridItem>(this);
                foreach (DGridItem dgridItem in items)
                {
                    if (!ReferenceEquals(item, dgridItem) && dgridItem.ShowDetails)
                        dgridItem.ShowDetails = false;
                }
            }
            finally
            {
                this.AddHandler(DGridItem.ShowDetailsChangedEvent, new RoutedEventHandler(ShowDetailsChangedOnChild));
            }

            // Set after the loop, so DetailsOpenItem ends as the data of the row just opened.
            this.DetailsOpenItem = item.DataContext;
            args.Handled = true;
        }

        #endregion // Details Management


        #region Sortable

        /// <summary>
        /// Attaches the Click handler when Sortable becomes true and detaches it when false. The
        /// callback runs only on a real change, so the handler is never added twice. Removal works
        /// with a fresh delegate because delegates to the same static method compare equal.
        /// </summary>
        private static void SortableChanged(DependencyObject depObject,
            DependencyPropertyChangedEventArgs args)
        {

            if (!(depObject is DGrid))
                return;

            if (args.Property != SortableProperty)
                return;

            if (args.NewValue == DependencyProperty.UnsetValue)
                return;

            var dgrid = depObject as DGrid;
            if (dgrid == null)
                return;

            if (Convert.ToBoolean(args.NewValue))
            {
                // Add/Remove Handler
                dgrid.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ButtonClick));
                return;
            }
            dgrid.RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(ButtonClick));
        }

        // Header column click handler to sort the items.
        private static void ButtonClick(object o, RoutedEventArgs args)
        {
            // Click events from other buttons inside the grid also arrive here; only column
            // headers sort.
            if (!(args.OriginalSource is GridViewColumnHeader))
                return;

            var headerClicked =
                args.OriginalSource as GridViewColumnHeader;
            var headerColumn =
                headerClicked.Column;
            DGrid dgrid = o as DGrid;
            if (dgrid == null)
                return;
            // Existing sort descriptions are dropped on every header click, so only one column
            // sorts at a time. A header without a Column leaves the items unsorted.
            dgrid.Items.SortDescriptions.Clear();
            if (headerColumn == null)
                return;
            Binding binding =
                headerColumn.DisplayMemberBinding
                as Binding;


            // A comparer attached to the column takes precedence over its DisplayMemberBinding.
            IDGridColumnValueComparer comparer =
                headerColumn.GetValue(
                FrameworkElementProperties.ComparerProperty) as IDGridColumnValueComparer;

            if (comparer != null)
            {
                // CustomSort exists only on ListCollectionView. If the default view of ItemsSource
                // is another kind, view is null and the comparer is not installed, although its
                // direction still flips.
                ListCollectionView view =
                    CollectionViewSource.GetDefaultView(dgrid.ItemsSource) as ListCollectionView;

                // The comparer itself stores the direction, and each click flips it. Anything
                // other than Ascending, None included, becomes Ascending, and Ascending becomes
                // Descending, so repeated clicks alternate starting with Ascending.
                if (comparer.SortDirection != SortDirection.Ascending)
                    comparer.SortDirection = SortDirection.Ascending;
                else
                    comparer.SortDirection = SortDirection.Descending;

                if (view != null)
                    view.CustomSort = comparer;


                // Refresh makes the view sort again so that the flipped direction takes effect.
                dgrid.Items.Refresh();

                // The previous header's indicator is reset to None before the clicked header takes
                // the comparer's direction. When both are the same header, the reset is
                // overwritten at once.
                if (dgrid.lastSortedColumnHeader != null)
                {
                    dgrid.lastSortedColumnHeader.SetValue(
                        FrameworkElementProperties.SortDirectionProperty,
                        SortDirection.None);
                }

                dgrid.lastSortedColumnHeader = headerClicked;

                headerClicked.SetValue(
                    FrameworkElementProperties.SortDirectionProperty,
                    comparer.SortDirection);
            }
            else
            {
                // Without a comparer, sorting needs a Binding whose property path names the sort
                // key. A column with neither leaves the items unsorted.
                if (binding != null)
                {
                    // Repeated clicks on the same header alternate by the direction stored on that
                    // header: Ascending goes to Descending, and any other value goes to Ascending.
                    if (dgrid.lastSortedColumnHeader == headerClicked)
                    {
                        if ((SortDirection)dgrid.lastSortedColumnHeader.
                            GetValue(FrameworkElementProperties.SortDirectionProperty)
                            == SortDirection.Ascending)
                        {
                            dgrid.Items.SortDescriptions.Add(
                                new SortDescription(binding.Path.Path,
                                    ListSortDirection.Descending));

                            headerClicked.SetValue(
                                FrameworkElementProperties.SortDirectionProperty,
                                SortDirection.Descending);
                        }
                        else
                        {
                            dgrid.Items.SortDescriptions.Add(
                                new SortDescription(binding.Path.Path,
                                    ListSortDirection.Ascending));

                            headerClicked.SetValue(
                                FrameworkElementProperties.SortDirectionProperty,
                                SortDirection.Ascending);
                        }

                    }
                    else
                    {
                        // A click on a different column always starts Ascending and moves the
                        // indicator from the old header to this one.
                        dgrid.Items.SortDescriptions.Add(
                            new SortDescription(binding.Path.Path,
                                ListSortDirection.Ascending));

                        if (dgrid.lastSortedColumnHeader != null)
                        {
                            dgrid.lastSortedColumnHeader.SetValue(
                                FrameworkElementProperties.SortDirectionProperty,
                                SortDirection.None);
                        }

                        dgrid.lastSortedColumnHeader = headerClicked;

                        headerClicked.SetValue(
                            FrameworkElementProperties.SortDirectionProperty,
                            SortDirection.Ascending);
                    }
                }
            }

        }
        /// <summary>
        ///  when user give check to the column header one by one the list view item
        ///  should be sorted on that column header descending or ascending order that
        ///  is the way. This is the dependency property to determine the user 
        ///  interaction with the list view item sorting.
        /// </summary>
        public bool Sortable
        {
            // Setting this to true attaches the header Click handler through SortableChanged;
            // setting it to false removes it.
            get { return (bool)GetValue(SortableProperty); }
            set { this.SetValue(SortableProperty, value); }
        }



        #endregion // Sortable

        /// <summary>
        /// Identifies the DetailsOpenItemProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty DetailsOpenItemProperty;

        /// <summary>
        /// Gets or sets the DetailsOpenItem property.
        /// </summary>
        public object DetailsOpenItem
        {
            // Setting a data item here opens that item's row. The grid also writes the value
            // whenever a row's details open or close.
            get { return this.GetValue(DetailsOpenItemProperty); }
            set { this.SetValue(DetailsOpenItemProperty, value); }
        }

        /// <summary>
        /// Identifies the ItemDetailsTemplateProperty dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemDetailsTemplateProperty;

        /// <summary>
        /// Gets or sets the ItemDetailsTemplate property.
        /// </summary>
        public DataTemplate ItemDetailsTemplate
        {
            // DGridItem.ItemDetailsTemplate uses this same property. Because it is registered with
            // Inherits, a value set on the grid flows down to the rows.
            get { return (DataTemplate)this.GetValue(ItemDetailsTemplateProperty); }
            set { this.SetValue(ItemDetailsTemplateProperty, value); }
        }


        /// <summary>
        /// Gets or sets the exporter used to export the items of the DGrid.
        /// </summary>
        public IDGridExporter Exporter
        {
            // Read each time Export runs and each time ExportCommand evaluates CanExecute.
            get { return (IDGridExporter)this.GetValue(ExporterProperty); }
            set { this.SetValue(ExporterProperty, value); }

        }

        /// <summary>
        /// Create an AutomationPeer for the current DGrid             
        /// </summary>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            // Supplies DGridAutomationPeer to UI automation clients in place of the ListView peer.
            return new DGridAutomationPeer(this);
        }
    }
    #endregion
}
