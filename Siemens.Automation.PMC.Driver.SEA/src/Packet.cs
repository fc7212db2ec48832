using System;
namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// This is the packet structure to specify device specific requirements
	/// of the packet. 
	/// </summary>
	[Serializable]
		public class Packet
	{
		/// <summary>
		/// send the first packet of a transmission
		/// </summary>
		public bool Send = false;
		/// <summary>
		/// read-specific register information
		/// </summary>
		public bool Read = false;
		/// <summary>
		/// write-specific register information
		/// </summary>
		public bool Write = false;
	}

	/// <summary>
	/// A collection of Packet class objects that are configured by 
	/// the user to specify how packets are to be sent.  
	/// </summary>
	[Serializable]
		public class PacketList
	{
		/// <summary>
		/// Each slot holds a reference and is null until a Packet is stored. Being Serializable,
		/// the list is copied by value across a remoting boundary rather than referenced.
		/// </summary>
		private Packet[] Pkts;
		/// <summary>
		/// The number of pkts in the list.
		/// </summary>
		public int Length;
		/// <summary>
		/// Accesses (get/set) the Nth packet information object
		/// </summary>
		public Packet this[int index]
		{
			get { return Pkts[index]; }
			set
			{
				// A write outside 0 to Length-1 throws. A read relies on the array's bounds check.
				if (index >= 0 && index < Length)
				{ Pkts[index]=value; }
				else
				{ throw new IndexOutOfRangeException ("Attempt to add a Packet past the end of the list, at index "+ index +" when list size is only "+ Length); }
			}
		}
		/// <summary>
		/// Creates a list of N entries (N==num)
		/// </summary>
		public PacketList(int Length)
		{ 
			// Capacity is fixed here. Each Packet stored later starts with all three flags false
			// unless the caller set them.
			Pkts = new Packet[Length]; 
			this.Length = Length;
		}
	}
}
