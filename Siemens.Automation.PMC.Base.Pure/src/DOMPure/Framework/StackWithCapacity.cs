/*
 * A last-in, first-out stack with a fixed maximum size: pushing onto a full stack first drops the
 * oldest item. For example, with capacity 3, pushing a, b, c and d leaves b, c, d, and Pop returns
 * d. Every operation locks on the instance, so Count and Pop see a consistent list.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    public class StackWithCapacity<T>
    {
        private int capacity;

        private List<T> stack = new List<T>();

        public StackWithCapacity(int capacity)
        {
            this.capacity = capacity;
        }

        private bool IsFull()
        {
            // The manager only passes a positive capacity, so Count reaches it before Push would
            // exceed it.
            return stack.Count == capacity;
        }

        public void Clear()
        {
            lock (this)
            {
                stack.Clear();
            }
        }

        public void Push(T item)
        {
            lock (this)
            {
                if (IsFull())
                    stack.RemoveAt(0);
                stack.Add(item);
            }
        }

        public T Pop()
        {
            lock (this)
            {
                // An empty stack throws instead of returning a default, so callers check Count
                // first, as Undo and Redo do.
                if (this.Count == 0)
                    throw new InvalidOperationException("Cannot pop from emtpy stack");
                T item = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                return item;
            }
        }

        public int Count
        {
            get 
            {
                lock (this)
                {
                    return stack.Count; 
                   
                }
 
            }
        }
    }
}
