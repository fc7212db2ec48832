using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Siemens.Common.UI
{
    /// <summary>
    /// This collection overrides some operations in the original ObservableCollection. It is to make the
    /// underlying observable collection thread-safe. This is achieved by running each operation 
    /// on the thread of the dispatcher. Because of this, in the WPF property bindings, 
    /// one could use this collection without worrying about the cross-thread exception. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CTCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Indispensable, because all operations are run on its thread. 
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        public CTCollection(Dispatcher dispatcher)
            : base()
        {
            this.Dispatcher = dispatcher;
        }

        public CTCollection(Dispatcher dispatcher, IEnumerable<T> coll)
            : base(coll)
        {
            this.Dispatcher = dispatcher;
        }

        public CTCollection(Dispatcher dispatcher, List<T> coll)
            : base(coll)
        {
            this.Dispatcher = dispatcher;
        }

        /// <summary>
        /// Queues the delegate on the dispatcher thread and blocks the caller until it has run.
        /// Every change therefore happens on that thread, in the order the calls were made.
        /// </summary>
        private void VoidOperation(Delegate del, params object[] args)
        {
            if (this.Dispatcher == null)
            {
                throw new Exception("Cross thread collection's dispatcher property is null reference! Cannot perform operation!");
            }

            // Throws before queuing anything if no dispatcher was assigned. The constructors
            // accept null, so that is the first point where a missing dispatcher shows.
            DispatcherOperation todo = this.Dispatcher.BeginInvoke(del, args);
            todo.Wait();
        }

        private R ReturnOperation<R>(Delegate del, params object[] args)
        {
            if (this.Dispatcher == null)
            {
                throw new Exception("Cross thread collection's dispatcher property is null reference! Cannot perform operation!");
            }

            DispatcherOperation todo = this.Dispatcher.BeginInvoke(del, args);
            todo.Wait();
            // The result arrives boxed as object and is cast back to the delegate's return type.
            return (R)todo.Result;
        }

        /// <summary>
        /// These members hide the base methods with 'new' and do not override them. Calls made
        /// through an ObservableCollection, IList or ICollection reference skip the dispatcher and
        /// run on the calling thread.
        /// </summary>
        new public void Add(T item)
        {
            Action<T> todo = base.Add;

            VoidOperation(todo, new object[] { item });
        }

        /// <summary>
        /// This method resets the collection, that is the view bound to the collection would be set to the 
        /// specified collection.
        /// </summary>
        /// <param name="items"></param>
        public void ResetToItems(IEnumerable<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // Clear and every Add raise their own change notifications, and the explicit Reset
            // below follows them. For example, three items give one Reset, then three Adds, then
            // another Reset.
            this.Clear();

            foreach (T item in items)
            {
                this.Add(item);
            }

            this.VoidOperation((Action<NotifyCollectionChangedEventArgs>)((args) =>
            {
                base.OnCollectionChanged(args);

            }), new object[] { new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset) });
        }
        new public void Clear()
        {
            Action todo = base.Clear;

            VoidOperation(todo, new object[] { });
        }

        new public void Insert(int index, T item)
        {
            Action<int, T> todo = base.Insert;
            VoidOperation(todo, new object[] { index, item });
        }
        new public bool Remove(T item)
        {
            Func<T, bool> todo = base.Remove;
            return ReturnOperation<bool>(todo, new object[] { item });
        }
        new public void RemoveAt(int index)
        {
            Action<int> todo = base.RemoveAt;
            VoidOperation(todo, new object[] { index });
        }

        new public void Move(int oldIndex, int newIndex)
        {
            Action<int, int> todo = base.Move;
            VoidOperation(todo, new object[] { oldIndex, newIndex });
        }
    }
}
