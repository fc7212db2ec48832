using System;

namespace Siemens.Automation.PMC.Driver.SEA.Datatypes
{
	/// <summary>
	/// Provides methods to store information about measuring points settings
	/// Summary description for SEAMeasuringPointParams.
	/// </summary>
	[Serializable()]
	public class SEAMeasuringPointParams
	{
		/// <summary>
		/// Defaults to 0 until set.
		/// </summary>
		private uint regIndex;

		public uint RegIndex
		{
			get {return regIndex;}
			set {regIndex = value;} 
		}
		
		
		#region Constructors
		public SEAMeasuringPointParams()
		{			
		}
		#endregion

		/// <summary>
		/// Create a clone of object params
		/// </summary>
		/// <returns>Object</returns>
		public object Clone()
		{
			// Copies regIndex into a fresh instance, so changing the clone leaves this object
			// untouched.
			SEAMeasuringPointParams p = new SEAMeasuringPointParams();
			p.regIndex = regIndex;			
			return p;
		}

		/// <summary>
		/// Return string containing properties values
		/// </summary>
		/// <returns>A <see cref="System.String">public override string</see>
		/// that contains instance properties</returns>
		public override String ToString()
		{
			return "regIndex=" + regIndex;
		}

		/// <summary>
		/// Compares only regIndex, the sole field; a null argument throws rather than returning
		/// false.
		/// </summary>
		public static bool PropertiesEquals( SEAMeasuringPointParams a, SEAMeasuringPointParams b )
		{
			if( a.regIndex	!= b.regIndex )
				return false;

			return true;
		}

		/// <summary>
		/// Reference-equal objects match at once; null or any other type never matches, else
		/// regIndex decides.
		/// </summary>
		public bool IsEqual(object obj)
		{

			if ( object.ReferenceEquals(obj,this) )
				return true;

			if ( obj == null || !(obj is SEAMeasuringPointParams))
				return false;

			return PropertiesEquals(obj as SEAMeasuringPointParams,this);
		}
	}

}
