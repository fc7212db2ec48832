using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
	/// <summary>
	/// Provides access to main handles each representing a node of a e2e project
	/// </summary>
	public class ProjectItemHandles : IBindingList, IEnumerable<IProjectItemHandle>, IIndexHandles
	{
		#region Fields

		/// <summary>
		/// Order of items here is the bound list order; the two dictionaries only index the same
		/// handles by id and by first-seen name.
		/// </summary>
		private readonly BindingList<IProjectItemHandle> m_Handles; // all main handles

        private readonly Dictionary<ObjectId, IProjectItemHandle> m_Ids;
		/// <summary>
		/// Holds only the first handle per name, so duplicate names are reachable by id or index
		/// but not by name.
		/// </summary>
		private readonly Dictionary<string, IProjectItemHandle> m_Names;
		/// <summary>
		/// While above zero, every list change notification is suppressed; EndUpdate then sends one
		/// Reset.
		/// </summary>
		private int m_UpdateCounter;
		private readonly object m_Locker = new object();

		#endregion

		#region Construction/Destruction

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectItemHandles"/> class.
		/// </summary>
		internal ProjectItemHandles()
		{
			m_Handles = new BindingList<IProjectItemHandle>();
			m_Ids = new Dictionary<ObjectId, IProjectItemHandle>();
			m_Names = new Dictionary<string, IProjectItemHandle>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectItemHandles"/> class.
		/// </summary>
		/// <param name="handles"></param>
		internal ProjectItemHandles(IEnumerable<IProjectItemHandle> handles)
		{
			m_Handles = new BindingList<IProjectItemHandle>(handles.ToList());
			// Throws on duplicate object ids, since ToDictionary does not tolerate repeated keys.
			m_Ids = m_Handles.ToDictionary(x => x.ObjectId, x => x);
			m_Names = new Dictionary<string, IProjectItemHandle>();
			// Names are taken from the list, so they stay with its handles even when the source
			// (a project file's index) makes new handles on each pass.
			foreach (var handle in m_Handles)
			{
				if (!m_Names.ContainsKey(handle.Name))
				{
					m_Names.Add(handle.Name, handle);
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets how many items are represented.
		/// </summary>
		internal int Count { get { lock (m_Locker) return m_Handles.Count; } }

		#endregion

		#region IndexAccess

		/// <summary>
		/// Gets the project item handle with the specified index.
		/// </summary>
		/// <param name="index">Index of the item.</param>
		/// <returns>The item at the given index.</returns>
		internal IProjectItemHandle this[int index]
		{
			get
			{
				lock (m_Locker)
				{
					return m_Handles[index];
				}
			}
		}

		/// <summary>
		/// Gets the project item handle with the specified name.
		/// </summary>
		/// <param name="name">Name of the item.</param>
		/// <returns>The item with the given name.</returns>
		internal IProjectItemHandle this[string name]
		{
			get
			{
				lock (m_Locker)
				{
					// Throws KeyNotFoundException for an unknown name; use Get or Contains when
					// absence is expected.
					return m_Names[name];
				}
			}
		}

		/// <summary>
		/// Gets the project item handle with the specified id.
		/// Returns null if there is no such item.
		/// </summary>
		/// <param name="objectId">ObjectId of the item.</param>
		/// <returns> May be null.</returns>
		internal IProjectItemHandle this[ObjectId objectId]
		{
			get
			{
				lock (m_Locker)
				{
					return m_Ids.ContainsKey(objectId) ? m_Ids[objectId] : null;
				}
			}
		}

		/// <summary>
		/// Determines whether <see cref="ProjectItemHandles"/> contains an item with the specified object id is.
		/// </summary>
		/// <param name="objectId">ID of the item to locate.</param>
		/// <returns>
		/// true if this handles instance contains an element with the specified id; otherwise, false.
		/// </returns>
		internal bool Contains(ObjectId objectId)
		{
			lock (m_Locker)
			{
				return m_Ids.ContainsKey(objectId);
			}
		}

		/// <summary>
		/// Determines whether <see cref="ProjectItemHandles"/> contains an item with the specified name.
		/// </summary>
		/// <param name="name">Name of the item to locate.</param>
		/// <returns>
		/// true if <see cref="ProjectItemHandles"/> contains an element with the specified name; otherwise, false.
		/// </returns>
		internal bool Contains(string name)
		{
			lock (m_Locker)
			{
				return m_Names.ContainsKey(name);
			}
		}

		/// <summary>
		/// Gets the project item handle with the specified id.
		/// Returns the empty handle if there is no such item.
		/// </summary>
		/// <param name="objectId">ObjectId of the item.</param>
		/// <returns>The item or the empty handle.</returns>
		internal IProjectItemHandle Get(ObjectId objectId)
		{
			lock (m_Locker)
			{
				// Returns the shared empty handle instead of null, so callers can skip a null
				// check.
				return m_Ids.TryGetValue(objectId, out IProjectItemHandle handle) ? handle : ProjectItemHandle.Empty;
			}
		}

		/// <summary>
		/// Gets the project item handle with the specified name.
		/// Returns the empty handle if there is no such item.
		/// </summary>
		/// <param name="name">Name of the item.</param>
		/// <returns>The item or the empty handle.</returns>
		internal IProjectItemHandle Get(string name)
		{
			lock (m_Locker)
			{
				return m_Names.TryGetValue(name, out IProjectItemHandle handle) ? handle : ProjectItemHandle.Empty;
			}
		}

		#endregion

        #region IIndexHandles Members

		int IIndexHandles.Add(IProjectItemHandle handle)
		{
			int index;
			lock (m_Locker)
			{
				// Appends at the end; the index is captured under the lock so the notification
				// matches the insert.
				index = m_Handles.Count;
				// (down):	external notification
				InsertInternal(index, handle);
				// (up):	external notification
			}
			// Raised outside the lock so handlers can read the list without holding the locker.
			FireListChanged(ListChangedType.ItemAdded, index);
			return index;
		}

		/// <summary>
		/// Adds the range to the handles.
		/// If no insertPositions are given, the handles will be added below all existing handles.
		/// </summary>
		/// <param name="handles">The handles.</param>
		/// <param name="insertPositions">The indicies.</param>
		void IIndexHandles.AddRange(IEnumerable<IProjectItemHandle> handles, IEnumerable<int> insertPositions)
		{
			int lastIndex;
			lock (m_Locker)
			{
				var insertPositionsArray = insertPositions?.ToArray();
				var handlesArray = handles.ToArray();

				lastIndex = m_Handles.Count;
				// With insertPositions, it must have at least as many entries as handles, and each
				// position applies to the list as already grown by earlier inserts.
				for (int i = 0; i < handlesArray.Count(); ++i)
				{
					// Example: with 3 existing items and no positions, two handles land at 3 and
					// 4.
					var index = insertPositionsArray == null ? lastIndex++ : insertPositionsArray[i];
					// (down): all handles inserted with silent mode
					InsertInternal(index, handlesArray[i]);
					// (up): all handles inserted with silent mode
				}
			}
			// A single Reset covers the whole batch, so bound controls rebuild once rather than
			// per item.
			FireListChanged(ListChangedType.Reset, lastIndex);
		}

		IDisposable IIndexHandles.BeginUpdate()
		{
			// Interlocked because the counter is changed outside the locker; disposing the result
			// undoes this.
			Interlocked.Increment(ref m_UpdateCounter);
			return new Disposable(EndUpdate);
		}

		/// <summary>
		/// Updates the name of the project item.
		/// </summary>
		/// <param name="handle"> The project item handle.</param>
		/// <param name="newName">The new name to set.</param>
		void IIndexHandles.Update(IProjectItemHandle handle, string newName)
		{
			lock (m_Locker)
			{
				// Renames only when the handle still owns its old name entry and the new name is
				// free; if the new name is taken the old entry is still removed, so the handle is
				// no longer found by name.
				if (m_Names.TryGetValue(handle.Name, out IProjectItemHandle value)
					&& handle.ObjectId == value.ObjectId
					&& m_Names.Remove(handle.Name)
					&& !m_Names.ContainsKey(newName))
				{
					m_Names.Add(newName, handle);
				}
			}
		}

		void IIndexHandles.Update(IProjectItemHandle handle, ObjectId newObjectId)
		{
			lock (m_Locker)
			{
				// An unknown handle is left untouched, including its ObjectId.
				if (!m_Ids.Remove(handle.ObjectId))
				{
					return;
				}
				// Throws if newObjectId is already in use, after the old entry was already
				// removed.
				m_Ids.Add(newObjectId, handle);
				handle.ObjectId = newObjectId;
			}
		}

		List<int> IIndexHandles.Remove(IEnumerable<IProjectItemHandle> handles)
		{
			var indices = new List<int>();
			lock (m_Locker)
			{
			    // A handle not in the list yields -1 in the result at its position.
			    indices.AddRange(handles.Select(RemoveInternal));
			}
			FireListChanged(ListChangedType.Reset, -1);
			return indices;
		}

		ListChangedType IIndexHandles.Update(IProjectItemHandle handle, InsertPosition insertPosition, IProjectItemHandle target)
		{
			return ((IIndexHandles) this).Update(handle, insertPosition, target, out _, out _);
		}

		/// <summary>
		/// Moves a handle next to a target or appends it; a handle not yet held is inserted.
		/// </summary>
		ListChangedType IIndexHandles.Update(IProjectItemHandle handle, InsertPosition insertPosition, IProjectItemHandle target, out int removedFrom, out int insertedAt)
		{
			insertedAt = -1;
			removedFrom = -1;
			int oldIndex = -1;
            var newParentId = default(ObjectId);
			ListChangedType result;
			lock (m_Locker)
			{
				bool existing = m_Ids.ContainsKey(handle.ObjectId);
				switch (insertPosition)
				{
					case InsertPosition.None:
						// None always places the handle first.
						insertedAt = 0;
						break;

					case InsertPosition.Above:
						if (target != null)
						{
							newParentId = target.ParentId;
						}
						// A target not in the list gives -1, which falls back to appending below.
						insertedAt = IndexOf(target);
						break;

					case InsertPosition.AsChild:
						if (target != null)
						{
							newParentId = target.ObjectId;
						}
						insertedAt = m_Handles.Count;
						break;

					case InsertPosition.Below:
						if (target != null)
						{
							newParentId = target.ParentId;
						}
						// Missing target gives 0 here, so Below with an unknown target inserts at
						// the top.
						insertedAt = IndexOf(target) + 1;
						break;
				}

				if (insertedAt == -1)
				{
					insertedAt = m_Handles.Count;
				}

				// Removal happens after the target index is found, so a later insertion point
				// shifts down by one.
				oldIndex = RemoveInternal(handle);
				removedFrom = oldIndex;
				if ((oldIndex != -1) && (insertedAt > oldIndex))
				{
					// Example: moving item 2 to index 5 removes it first, so it is inserted at 4.
					insertedAt--;
				}

				// (down):	external notification
				InsertInternal(insertedAt, handle);
				// (up):	external notification

				if (existing)
				{
					// A move of an existing item is reported as a Reset rather than ItemMoved.
					result = ListChangedType.Reset;
					oldIndex = -1;
				}
				else
				{
					result = ListChangedType.ItemAdded;
				}
			}

            // A default id means no target was given, so the parent is kept.
            if (newParentId != default(ObjectId))
            {
                // Set outside the lock, after the insert has already become visible to readers.
                handle.ParentId = newParentId;
            }

			FireListChanged(result, insertedAt, oldIndex);
			return result;
		}

		#endregion

		#region IEnumerable<IProjectItemHandle> Members

		public IEnumerator<IProjectItemHandle> GetEnumerator()
		{
			return new Enumerator(this);
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			// Data binding reads the first item through this interface and does not dispose the
			// enumerator (Mono's ListBindingHelper): it gets a copy, so the locker is not kept.
			lock (m_Locker)
			{
				return m_Handles.ToArray().GetEnumerator();
			}
		}

		#endregion

		#region Enumerator

		/// <summary>
		/// Holds the locker from construction until Dispose, so foreach blocks writers on other
		/// threads for the whole loop.
		/// </summary>
		private class Enumerator : IEnumerator<IProjectItemHandle>
		{
			#region Fields

			private readonly ProjectItemHandles m_Handles;
			private int m_Index;

			#endregion

			#region Construction/Destruction

			public Enumerator(ProjectItemHandles handles)
			{
				m_Handles = handles;
				((IEnumerator)this).Reset();

				// Monitor is reentrant, so the owning thread may still modify the list while
				// enumerating.
				Monitor.Enter(m_Handles.m_Locker);
			}

			#endregion

			#region IDisposable Members

			void IDisposable.Dispose()
			{
				Monitor.Exit(m_Handles.m_Locker);
			}

			#endregion
			#region IEnumerator<IProjectItemHandle> Members

			/// <summary>
			/// Uses the public indexer, which takes the locker again; this is allowed only because
			/// the same thread already holds it.
			/// </summary>
			private IProjectItemHandle Current { get { return m_Handles[m_Index]; } }

			#endregion
			#region IEnumerator<IProjectItemHandle> Members

			IProjectItemHandle IEnumerator<IProjectItemHandle>.Current { get { return Current; } }

			#endregion
			#region IEnumerator Members

			object IEnumerator.Current { get { return Current; } }

			bool IEnumerator.MoveNext()
			{
				// Stops at the last index; Count is read on each call, so changes made during
				// enumeration affect the range.
				if (m_Index >= m_Handles.Count - 1)
				{
					return false;
				}
				++m_Index;
				return true;
			}

			void IEnumerator.Reset()
			{
				m_Index = -1;
			}

			#endregion
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when one or more list item were changed.
		/// </summary>
		public event ListChangedEventHandler ListChanged;

		#endregion

		#region IList Members

		int IList.Add(object value)
		{
			return ((IIndexHandles) this).Add((IProjectItemHandle) value);
		}

		void IList.Clear()
		{
			lock (m_Locker)
			{
				m_Handles.Clear();
				m_Ids.Clear();
				m_Names.Clear();
			}
			FireListChanged(ListChangedType.Reset, -1);
		}

		bool IList.Contains(object value)
		{
			lock (m_Locker)
			{
				return m_Ids.ContainsKey(((IProjectItemHandle) value).ObjectId);
			}
		}

		int IList.IndexOf(object value)
		{
			return value is IProjectItemHandle valueAsHandle ? IndexOf(valueAsHandle) : -1;
		}

		void IList.Insert(int index, object value)
		{
			lock (m_Locker)
			{
				// (down):	external notification
				InsertInternal(index, (IProjectItemHandle) value);
				// (up):	external notification
			}
			FireListChanged(ListChangedType.ItemAdded, index);
		}

		void IList.Remove(object value)
		{
			int index;
			lock (m_Locker)
			{
				index = RemoveInternal((IProjectItemHandle)value);
			}
			FireListChanged(ListChangedType.ItemDeleted, index);
		}

		/// <summary>
		/// Raises ItemDeleted, like IList.Remove.
		/// </summary>
		void IList.RemoveAt(int index)
		{
			lock (m_Locker)
			{
				// (down):	external notification
				var handle = m_Handles[index];
				RemoveInternal(handle);
				// (up):	external notification
			}
			FireListChanged(ListChangedType.ItemDeleted, index);
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		object IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				// Not supported.
				throw new System.NotImplementedException();
			}
		}

		#endregion

        #region IBindingList Members

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			// Not supported.
			throw new System.NotImplementedException();
		}

		object IBindingList.AddNew()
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
			get { return true; }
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

		ListSortDirection IBindingList.SortDirection
		{
			get
			{
				// Not supported.
				throw new System.NotImplementedException();
			}
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get
			{
				// Not supported.
				throw new System.NotImplementedException();
			}
		}

		#endregion

		#region ICollection Members

		int ICollection.Count
		{
			get { return Count; }
		}

		bool ICollection.IsSynchronized
		{
			// Reports synchronized because every member shares m_Locker, also given out as
			// SyncRoot.
			get { return true; }
		}

		object ICollection.SyncRoot
		{
			get { return m_Locker; }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			lock (m_Locker)
			{
				foreach (IProjectItemHandle handle in m_Handles)
				{
					// Writes items consecutively from index; the target array must have room for
					// all of them.
					array.SetValue(handle, index++);
				}
			}
		}


		#endregion

		#region Private methods

		private void EndUpdate()
		{
			// Counters may nest; the Reset is still sent on every EndUpdate, but FireListChanged
			// drops it until the outermost one.
			Interlocked.Decrement(ref m_UpdateCounter);
			FireListChanged(ListChangedType.Reset, -1);
		}

		/// <summary>
		/// Fires the list changed event.
		/// </summary>
		/// <param name="listChangedType">Type of the list changed event.</param>
		/// <param name="index">The index.</param>
		private void FireListChanged(ListChangedType listChangedType, int index)
		{
			// Counter read without the locker; a notification can race with BeginUpdate on another
			// thread.
			if (m_UpdateCounter == 0)
			{
				ListChanged?.Invoke(this, new ListChangedEventArgs(listChangedType, index));
			}
		}

		/// <summary>
		/// Fires the list changed event.
		/// </summary>
		/// <param name="listChangedType">Type of the list changed event.</param>
		/// <param name="index">The index.</param>
		/// <param name="oldIndex">Old index of the item.</param>
		private void FireListChanged(ListChangedType listChangedType, int index, int oldIndex)
		{
			if (m_UpdateCounter == 0)
			{
				ListChanged?.Invoke(this, new ListChangedEventArgs(listChangedType, index, oldIndex));
			}
		}

		private int IndexOf(IProjectItemHandle handle)
		{
			return m_Handles.IndexOf(handle);
		}

		/// <summary>
		/// Inserts an item at the given position.
		/// This method does not call <see cref="FireListChanged"/>, it is the
		/// duty of the caller to do so for performance reasons (update externally
		/// in most cases for many items).
		/// </summary>
		/// <param name="index">Position to insert item at.</param>
		/// <param name="handle">project item handle instance to insert.</param>
		private void InsertInternal(int index, IProjectItemHandle handle)
		{
			m_Handles.Insert(index, handle);
			// Throws on a duplicate object id after the handle was already added to the list,
			// leaving it in the list without an id entry.
			m_Ids.Add(handle.ObjectId, handle);
			// Duplicate names are allowed; only the first keeps the name entry.
			if (!m_Names.ContainsKey(handle.Name))
			{
				m_Names.Add(handle.Name, handle);
			}
		}

		/// <summary>
		/// Removes an item.
		/// This method does not call <see cref="FireListChanged"/>, it is the
		/// duty of the caller to do so for performance reasons (update externally
		/// in most cases for many items).
		/// </summary>
		/// <param name="handle">project item handle instance to remove.</param>
		/// <returns>The index where the item was.</returns>
		private int RemoveInternal(IProjectItemHandle handle)
		{
			int index = IndexOf(handle);
			if (index != -1)
			{
				m_Handles.Remove(handle);
				m_Ids.Remove(handle.ObjectId);
				// Removes the name entry only when this handle owns it, then hands the name to the
				// next handle of the same name, if any.
				if (m_Names.TryGetValue(handle.Name, out IProjectItemHandle owner) && owner.ObjectId == handle.ObjectId)
				{
					m_Names.Remove(handle.Name);
					var next = m_Handles.FirstOrDefault(x => x.Name == handle.Name);
					if (next != null)
					{
						m_Names.Add(handle.Name, next);
					}
				}
			}
			return index;
		}

		#endregion
	}
}
