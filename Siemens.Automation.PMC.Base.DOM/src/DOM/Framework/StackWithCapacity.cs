using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
	/// <summary>
	/// Undo history that drops its oldest entry when full, so memory stays bounded by capacity.
	/// </summary>
	[Serializable]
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
			// Uses equality, not >=. With a capacity of zero or less it is never full and the list
			// grows without bound.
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
                // At capacity 3 holding [a,b,c], pushing d removes a and gives [b,c,d].
                if (IsFull())
                {
                    //Stack is full, we remove the First item
                    stack.RemoveAt(0);
                }

                stack.Add(item);
            }
        }
		 /// <summary>
		 /// The method pops the last item of the list and returns the same
		 /// </summary>
		 /// <returns>T</returns>
        public T Pop()
        {
            lock (this)
            {
                if (Count == 0)
                {
                    throw new System.InvalidOperationException("Cannot pop from emtpy stack");
                }

                T itemToBeRemoved = stack[stack.Count - 1];
                // Removes by index, so the last item is the one deleted even when equal
                // copies appear earlier in the list.
                stack.RemoveAt(stack.Count - 1);
                return itemToBeRemoved;
            }
        }

        public int Count
        {
            get
            {
                int intReturn;
                lock (this)
                {
                    intReturn = stack.Count;
                }
                return intReturn;
            }
        }

    }
}
