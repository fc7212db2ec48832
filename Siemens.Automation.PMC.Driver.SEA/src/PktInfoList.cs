using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// A zero based array of PktInfo
	/// </summary>
    public class PktInfoList
	{
		private PktInfo[] PktInfos;
		/// <summary>
		/// The number of registers in the list.
		/// </summary>
		public int Length;
		/// <summary>
		/// Accesses (get/set) the Nth Register information object
		/// </summary>
		public PktInfo this[int index]
		{
			get { return PktInfos[index]; }
			set
			{
				// A write outside 0 to Length-1 throws IndexOutOfRangeException. A read relies on
				// the array's own bounds check.
				if (index >= 0 && index < Length)
				{ PktInfos[index]=value; }
				else
				{ throw new IndexOutOfRangeException ("Attempt to add a PktInfo past the end of the list, at index "+ index +" when list size is only "+ Length); }
			}
		}
		/// <summary>
		/// Creates a list of N entries (N==num)
		/// </summary>
		public PktInfoList(int Length)
		{ 
			// The list is zero based with a fixed capacity of Length. Every slot starts null.
			PktInfos = new PktInfo[Length]; 
			this.Length = Length;
		}

  }//close class PktInfoList

}//close namespace
