using System;
using System.Collections;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// A collection of Register class objects in whatever order the drivers prefers
	/// that also supports partial ordering when DDI.GetData is called.
	/// </summary>
	public class RegisterList : MarshalByRefObject, IEnumerable
	{
		private Register[] Regs;
		/// <summary>
		/// The number of registers in the list.
		/// </summary>
		public int Length;
		/// <summary>
		/// Accesses (get/set) the Nth Register object
		/// </summary>
		public Register this[int index]
		{
			get { return Regs[index]; }
			set
			{
				// Only the setter checks the index against Length. The getter relies on the
				// array's own bounds check, which throws the same exception type.
				if (index >= 0 && index < Length)
				{ Regs[index] = value; }
				else
				{ throw new IndexOutOfRangeException ("Attempt to add a Register (named "+ value.Info.Name +") past the end of the list, at index "+ index +" when list size is only "+ Length); }
			}
		}
		/// <summary>
		/// Creates a list of N entries (N==num)
		/// </summary>
		public RegisterList(int Length)
		{ 
			// The list has a fixed capacity. Every slot starts null until it is assigned.
			Regs = new Register[Length]; 
			this.Length = Length;
		}
	  
		public IEnumerator GetEnumerator()
		{
			// Enumeration walks the whole backing array, so slots that were never assigned come
			// back as null.
			return Regs.GetEnumerator();
		}
	}
}
