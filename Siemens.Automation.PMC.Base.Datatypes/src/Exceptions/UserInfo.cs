using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
	/// <summary>
	/// Class for wrapping a string with culture-specific info.
	/// </summary>
	public class UserInfo
	{
		/// <summary>
		/// This is a plain holder. Nothing here looks up ResourceId or BaseName, so UserString is
		/// not recomputed when they, the culture or the arguments change.
		/// </summary>
		private string resourceId;
		private string cultureName;
		private string baseName;
		
		private object[] formatArguments;
		
		private string userString; // evaluated string, may be culture-dependent
		
		// Can be used to set a specific resourceId.
		public string ResourceId
		{
			get
			{
				return resourceId;
			}
			set
			{
				resourceId = value;
			}
		}

		// Can be used to set a specific base name.
		public string BaseName
		{
			get
			{
				return baseName;
			}
			set
			{
				baseName = value;
			}
		}

		/// <summary>
		/// Arguments for the datatype of the String.
		/// </summary>
		public object[] FormatArguments
		{
			get
			{
				return formatArguments;
			}
			set
			{
				// The array is stored by reference, so later changes to its elements show through
				// this property.
				formatArguments = value;
			}
		}

		/// <summary>
		/// String for the user.
		/// </summary>
		public string UserString
		{
			get
			{
				return userString;
			}
			set
			{
				userString = value;
			}
		}

		/// <summary>
		/// Culture-String for the user.
		/// </summary>
		public string CultureName
		{
			get
			{
				return cultureName;
			}
			set
			{
				cultureName = value;
			}
		}
	}
}
