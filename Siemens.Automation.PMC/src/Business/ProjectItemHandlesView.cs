/*
 * Presents a filtered binding list over a ProjectItemHandles collection, listening to the source's
 * ListChanged event. While no update is open, each source change drops the cached filtered list
 * and raises a Reset; the list is rebuilt on the next read by evaluating a DevExpress criteria
 * string against every source handle. BeginUpdate and EndUpdate nest as a counter, and only the
 * outermost EndUpdate does one drop-and-Reset for the whole batch. Setting a new filter or a new
 * source through SetHandles rebuilds at once, and Dispose detaches the view from the source's
 * event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Provides a filterd view of project item handles, using a filter expression (<see cref="IBindingListView.Filter"/>).
    /// </summary>
    public class ProjectItemHandlesView : IBindingListView, IEnumerable<IProjectItemHandle>, IDisposable
    {
        #region Fields

        /// <summary>
        /// Source collection; swapped only by SetHandles, which also moves the event subscription.
        /// </summary>
        private ProjectItemHandles m_Handles;
        /// <summary>
        /// Cached filter result; null means stale, and the FilteredHandles getter rebuilds it on
        /// demand.
        /// </summary>
        private List<IProjectItemHandle> m_FilteredHandles;
        private string m_Filter;
        /// <summary>
        /// Nesting depth of BeginUpdate calls; changed with plain increments, not Interlocked.
        /// </summary>
        private int m_BeginUpdateCounter;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the filtered handles.
        /// </summary>
        private List<IProjectItemHandle> FilteredHandles
        {
            get
            {
                // A null cache is rebuilt here, so any read after a source change pays for a full
                // re-filter and raises a Reset.
                if (m_FilteredHandles == null)
                {
                    UpdateFilteredHandles();
                }
                return m_FilteredHandles;
            }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectItemHandlesView"/> class.
        /// </summary>
        /// <param name="handles">.</param>
        /// <param name="filter">IProjectItemHandle filter string, see: http://documentation.devexpress.com/#WindowsForms/CustomDocument32644. </param>
        public ProjectItemHandlesView(ProjectItemHandles handles, string filter)
        {
            m_Handles = handles;
            // m_Filter starts null, so a null filter counts as unchanged and skips the build,
            // leaving it to the first read; any other filter builds now, before anyone can be
            // subscribed.
            UpdateFilter(filter);
            // Subscribing after the initial build means the build's own Reset reaches no handler
            // of this view.
            m_Handles.ListChanged += OnHandlesListChanged;
        }

        public void SetHandles(ProjectItemHandles handles, string filter)
        {
            m_Handles.ListChanged -= OnHandlesListChanged;
            m_Handles = handles;
            // Assigned directly rather than through UpdateFilter, so the rebuild runs even when
            // the filter text is unchanged.
            m_Filter = filter;
            UpdateFilteredHandles();
            m_Handles.ListChanged += OnHandlesListChanged;
        }

        public void Dispose()
        {
            // Detaches only; without this the source keeps the view alive and keeps calling it.
            m_Handles.ListChanged -= OnHandlesListChanged;
        }

        #endregion

        #region IListObjectViewImpl

        public IEnumerator<IProjectItemHandle> GetEnumerator()
        {
            return FilteredHandles.GetEnumerator();
        }

        public void BeginUpdate()
        {
            ++m_BeginUpdateCounter;
        }

        public void EndUpdate()
        {
            // Example: two BeginUpdate calls give 2; the first EndUpdate brings it to 1 and the
            // call below does nothing, the second brings it to 0 and drops the cache and raises
            // one Reset.
            --m_BeginUpdateCounter;
            // Null arguments are fine because the handler never reads sender or event args.
            OnHandlesListChanged(null, null);
        }

        private void Clear()
        {
            // Only forgets the cache; the source handles are not touched.
            m_FilteredHandles = null;
        }

        public int IndexOf(IProjectItemHandle value)
        {
            return FilteredHandles.IndexOf(value);
        }

        #endregion

        #region Private methods

        private void FireListChanged()
        {
            ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        private void OnHandlesListChanged(object sender, ListChangedEventArgs e)
        {
            // Source changes during an update are ignored here; EndUpdate makes up for them with a
            // single Reset.
            if (m_BeginUpdateCounter != 0)
            {
                return;
            }
            // Any change type from the source collapses to a stale cache and a Reset, since a
            // filtered index cannot map to a source index.
            Clear();
            FireListChanged();
        }

        /// <summary>
        /// Updates view with given filter string. Rebuilds the FilteredHandles collection.
        /// </summary>
        /// <param name="filter">IProjectItemHandle filter string, see: http://documentation.devexpress.com/#WindowsForms/CustomDocument32644. </param>
        private void UpdateFilter(string filter)
        {
            // Skips re-parsing and rebuilding for the same string; null and the empty string
            // differ, so RemoveFilter after a null filter still rebuilds.
            if (m_Filter == filter)
            {
                return;
            }
            m_Filter = filter;
            UpdateFilteredHandles();
        }

        /// <summary>
        /// Rebuilds the FilteredHandles collection.
        /// </summary>
        private void UpdateFilteredHandles()
        {
            if (m_BeginUpdateCounter != 0)
            {
                return;
            }
            Clear();
            // The source count is the upper bound of matches, so the list never grows.
            m_FilteredHandles = new List<IProjectItemHandle>(m_Handles.Count);
            // Enumerating the source holds its lock until this loop ends, so source changes from
            // other threads wait; a null or empty filter passes every handle, otherwise the
            // criteria are parsed and evaluated case-sensitively per handle against the properties
            // described for IProjectItemHandle.
            foreach (var handle in m_Handles.Where(handle => string.IsNullOrEmpty(m_Filter)
                                                             || (bool)new ExpressionEvaluator(
                                                                 TypeDescriptor.GetProperties(typeof(IProjectItemHandle)),
                                                                 CriteriaOperator.Parse(m_Filter), true).Evaluate(handle)))
            {
                m_FilteredHandles.Add(handle);
            }
            // Raised on each rebuild, including the lazy ones triggered by reads.
            FireListChanged();
        }

        #endregion

        #region IHandlesView members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        void ICollection.CopyTo(System.Array array, int index)
        {
            ((ICollection)FilteredHandles).CopyTo(array, index);
        }

        int ICollection.Count
        {
            get { return FilteredHandles.Count; }
        }

        object ICollection.SyncRoot
        {
            // The view itself is the lock object, separate from the source's locker.
            get { return this; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        int IList.Add(object value)
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        bool IList.Contains(object value)
        {
            // Uses the list's covariance to object and default equality, so it matches handles by
            // reference unless they override Equals.
            return ((IEnumerable<object>)FilteredHandles).Contains(value);
        }

        void IList.Clear()
        {
            // Data binding clearing this view only drops the cache; the next read restores the
            // same handles.
            Clear();
        }

        int IList.IndexOf(object value)
        {
            return IndexOf((IProjectItemHandle)value);
        }

        void IList.Insert(int index, object value)
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        void IList.Remove(object value)
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        void IList.RemoveAt(int index)
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        object IList.this[int index]
        {
            get
            {
                return FilteredHandles[index];
            }
            set
            {
                // Replaces the entry in the cache only; the source is unchanged and the next
                // rebuild discards the replacement.
                FilteredHandles[index] = (IProjectItemHandle)value;
            }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        object IBindingList.AddNew()
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        void IBindingList.RemoveSort()
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        bool IBindingList.AllowNew
        {
            get { return false; }
        }

        bool IBindingList.AllowEdit
        {
            get { return true; }
        }

        bool IBindingList.AllowRemove
        {
            get { return false; }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        bool IBindingList.SupportsSearching
        {
            get { return false; }
        }

        bool IBindingList.SupportsSorting
        {
            get { return false; }
        }

        bool IBindingList.IsSorted
        {
            get { return false; }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { return null; }
        }

        ListSortDirection IBindingList.SortDirection
        {
            // A fixed value, as IsSorted is false and no sort is applied.
            get { return ListSortDirection.Descending; }
        }

        void IBindingListView.ApplySort(ListSortDescriptionCollection sorts)
        {
            // Not supported.
            throw new System.NotImplementedException();
        }

        void IBindingListView.RemoveFilter()
        {
            // Removing the filter is the same as setting an empty one, which passes every handle.
            UpdateFilter("");
        }

        string IBindingListView.Filter
        {
            get { return m_Filter; }
            // Goes through UpdateFilter, so assigning the current filter again raises nothing.
            set { UpdateFilter(value); }
        }

        ListSortDescriptionCollection IBindingListView.SortDescriptions
        {
            get { return null; }
        }

        bool IBindingListView.SupportsAdvancedSorting
        {
            get { return false; }
        }

        bool IBindingListView.SupportsFiltering
        {
            get { return true; }
        }

        /// <summary>
        /// Raised only as Reset with index -1, never with item-level change types.
        /// </summary>
        public event ListChangedEventHandler ListChanged;

        #endregion
    }
}
