using System;
using log4net;
using System.Reflection;


namespace Siemens.Automation.PMC.Base.DOM.Framework
{

	/// <summary>
	/// Provides a array of strings, which is used for the ToString-representation of enumerations
	/// </summary>
	/// <remarks> Note: The Attributes is marked Inherited=false, because it should not
	/// be applied to properties that overwrite this property.</remarks>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
	public class EntityEnumProperty : System.Attribute
	{
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		protected Type enumType;

		public EntityEnumProperty(Type type)
		{
			enumType = type;
		}

		/// <summary>
		/// Returns the number of enumeration elements which are stored within this container.
		/// </summary>
		public int Count
		{
			get
			{
				return Enum.GetValues(enumType).Length;
			}
		}


		/// <summary>
		/// Supports indexing of the enumerations-items in this container.
		/// </summary>
		/// <remarks> This Operator is marked read-only, because the ListOfEnumItems are built
		/// by reflection of the appropriate enum.</remarks>
		public string this[int index]
		{
			get
			{
				string value = null;

				// Names are taken by position in value order; an index outside 0..Count-1 yields
				// null.
				if (index >= 0 && index < this.Count)
				{
					value = Enum.GetNames(enumType)[index];
				}

				return value;
			}
		}


		/// <summary>
		/// Performs a lookup to get the appropriate index for a certain element.
		/// </summary>
		/// <param name="value"></param> 
		/// <returns>returns -1 when the given element is not found</returns>
		public int IndexOf(string value)
		{
			int rslt = -1;

			// Returns the first match and -1 when no name matches; Count is read again on every
			// pass.
			for (int index = 0; index < this.Count; index++)
			{
				if (Enum.GetNames(enumType)[index] == value)
				{
					rslt = index;
					break;
				}
			}

			return rslt;
		}
	}
}
