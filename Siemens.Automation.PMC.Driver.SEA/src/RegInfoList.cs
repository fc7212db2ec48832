using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// A collection of RegInfo class objects in whatever order the driver wants to write them (driver specific).
	/// </summary>
	public class RegInfoList : MarshalByRefObject
	{
		private RegisterInfo[] RegInfos;
		/// <summary>
		/// The number of registers in the list.
		/// </summary>
		public int Length;
		/// <summary>
		/// Accesses (get/set) the Nth Register information object
		/// </summary>
		public RegisterInfo this[int index]
		{
			get { return RegInfos[index]; }
			set
			{
				// A write outside 0 to Length-1 throws, and the exception message reads the Name
				// of the value being stored. Reads use only the array's own bounds check.
				if (index >= 0 && index < Length)
				{ RegInfos[index]=value; }
				else
				{ throw new IndexOutOfRangeException ("Attempt to add a RegInfo (named "+ value.Name +") past the end of the list, at index "+ index +" when list size is only "+ Length); }
			}
		}
		/// <summary>
		/// Creates a list of N entries (N==num)
		/// </summary>
		public RegInfoList(int Length)
		{ 
			// Length is the fixed capacity given here, not a count of filled entries. Every slot
			// starts null.
			RegInfos = new RegisterInfo[Length]; 
			this.Length = Length;
		}
	}
}
