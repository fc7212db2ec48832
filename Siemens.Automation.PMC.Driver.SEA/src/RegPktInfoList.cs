using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// A collection of RegPktInfo class objects in whatever order the driver wants to write them (driver specific).
	/// </summary>
	public class RegPktInfoList
	{
		private RegPktInfo[] RegPktInfos;
		/// <summary>
		/// The number of registers in the list.
		/// </summary>
		public int Length;
		/// <summary>
		/// Accesses (get/set) the Nth Register packet information object
		/// </summary>
		public RegPktInfo this[int index]
		{
			get { return RegPktInfos[index]; }
			set
			{
				// A write outside 0 to Length-1 throws IndexOutOfRangeException. A read past the
				// end throws the same way from the array.
				if (index >= 0 && index < Length)
				{ RegPktInfos[index]=value; }
				else
				{ throw new IndexOutOfRangeException ("Attempt to add a RegPktInfo past the end of the list, at index "+ index +" when list size is only "+ Length); }
			}
		}
		/// <summary>
		/// Creates a list of N entries (N==num)
		/// </summary>
		public RegPktInfoList(int Length)
		{ 
			// Slots start null. Length is fixed at construction and is not a count of stored
			// entries.
			RegPktInfos = new RegPktInfo[Length]; 
			this.Length = Length;
		}
	}
}
