using System;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// This class contains all of the configuration information for a register.
	/// </summary>
	public class RegisterInfo : MarshalByRefObject
	{
		/// <summary>
		/// The size of the register in bytes
		/// </summary>
		public UInt16 Size;

		/// <summary>
		/// The unique name of the register
		/// </summary>
		public string Name;

		/// <summary>            
		/// Most applicaitons use the dataitem names as their DDE names.  Some,
		/// such at at2, require a custom DDE name for each dataitem.
		/// </summary>
		public string DDEName;

		/// <summary>            
		/// The device specific data type
		/// </summary>
		public UInt16 Type;

		/// <summary>
		/// The Category that the register falls into. Defined by the driver writer
		/// </summary>
		public RegCategories Category;

		/// <summary>
		/// The number of strings in the Strings array
		/// </summary>
		public byte NumStrings;

		/// <summary>
		/// A list of strings that elements of the register can hold
		/// </summary>
		public string[] Strings;

		/// <summary>
		/// A list of values that correspond to strings in the Strings array
		/// </summary>
		public int[] StrValues;

		/// <summary>
		/// A list of Bitmasks appropriate to the data type
		/// </summary>
		public UInt16[] BitMasks;

		/// <summary>
		/// The type of the register
		/// </summary>
		public RegTypes RegType;

		/// <summary>
		/// TRUE if different instances of register data can have different
		/// RSLinx assigned names in the controller.
		/// </summary>
		public bool Nameable;
		/// <summary>
		/// Constructs a new RegisterInfo
		/// </summary>
		public RegisterInfo( string N, string DN, UInt16 S, UInt16 T, RegCategories C )
		{
			// This constructor leaves Strings, StrValues and BitMasks null, NumStrings zero,
			// Nameable false and RegType at its default value.
			Name = N;
			DDEName = DN;
			Size = S;
			Type = T;
			Category = C;
		}
		/// <summary>
		/// Constructs a new RegisterInfo
		/// </summary>
		public RegisterInfo( string N, string DN, UInt16 S, UInt16 T, RegCategories C, RegTypes R )
		{
			// This constructor is the same as the one above but also sets RegType. The arrays
			// still start null.
			Name = N;
			DDEName = DN;
			Size = S;
			Type = T;
			Category = C;
			RegType = R;
		}
		/// <summary>
		/// Constructs a new RegisterInfo
		/// </summary>
		public RegisterInfo( RegisterInfo R )
		{
			// In this copy constructor each of the three arrays gets new storage, so changing an
			// element in the copy does not touch the source. The string objects themselves are
			// shared.
			Name = R.Name;
			DDEName = R.DDEName;
			Size = R.Size;
			Type = R.Type;
			Category = R.Category;
			// NumStrings is copied as it stands and is not recounted from Strings. The two can
			// differ if the source's values differ.
			NumStrings = R.NumStrings;
			// An empty source array becomes null in the copy, so code that reads a copy must treat
			// null and empty alike.
			if( R.Strings != null && R.Strings.Length > 0 )
			{
				Strings = new String[ R.Strings.Length ];
				for( int i = 0; i < R.Strings.Length; i++ )
				{ Strings[i] = R.Strings[i]; }
			}
			else
			{ Strings = null; }
			if( R.StrValues != null && R.StrValues.Length > 0 )
			{
				StrValues = new int[ R.StrValues.Length ];
				for( int i = 0; i < R.StrValues.Length; i++ )
				{ StrValues[i] = R.StrValues[i]; }
			}
			else
			{ StrValues = null; }
			if( R.BitMasks != null && R.BitMasks.Length > 0 )
			{
				BitMasks = new UInt16[ R.BitMasks.Length ];
				for( int i = 0; i < R.BitMasks.Length; i++ )
				{ BitMasks[i] = R.BitMasks[i]; }
			}
			else
			{ BitMasks = null; }
			RegType = R.RegType;
			Nameable = R.Nameable;
		}
	}
}
