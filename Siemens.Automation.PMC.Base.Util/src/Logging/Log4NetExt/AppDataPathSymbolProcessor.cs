using System;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Base.Util.Logging.Log4NetExt
{
	/// <summary>
	/// Processor class for the AppDataPath option. Returns the value of 
	/// one of the predefined folders, depending on the configured option.
	/// </summary>
	internal class AppDataPathSymbolProcessor : ISymbolProcessor
	{
		/// <summary>
		/// Matched case-sensitively after a %, as in "%AppDataPath{localuser}".
		/// </summary>
		internal static string Symbol = "AppDataPath";

		enum Options
		{
			Common, 
			User,
			LocalUser
		}

		/// <summary>
		/// Common applies when no option or an unrecognized one is given.
		/// </summary>
		Options option = Options.Common;

		/// <summary>
		/// Ctor.
		/// </summary>
		public AppDataPathSymbolProcessor()
		{
			
		}

		/// <summary>
		/// Returns the folder path selected by the configured option.
		/// </summary>
		/// <returns>A folder path.</returns>
		public override string ToString()
		{
			switch (option)
			{
				case Options.LocalUser:
					return Application.LocalUserAppDataPath;
				case Options.User:
					return Application.UserAppDataPath;
				case Options.Common:
					return Application.CommonAppDataPath;
			}	

            // Reached only for a value outside the enum, which the Option setter never assigns.
            return Application.CommonAppDataPath;
		}

		/// <summary>
		/// Sets the option.
		/// </summary>
		public string Option
		{
			set 
			{ 
                // Names compare case-insensitively, so "User" and "USER" both work. Any other
                // text, including empty, selects Common, and a null value throws here.
                if ( value.ToLower( CultureInfo.InvariantCulture ) == "user" )
				{
					option = Options.User;
				}
                else if (value.ToLower(CultureInfo.InvariantCulture) == "localuser")
				{
					option = Options.LocalUser;
				}
				else
				{
					option = Options.Common;
				}
			}
		}
	}
}
