/*
 * Looks up a string by key in the executing assembly's embedded strings resources, passing any
 * failure on to the caller.
 */
using System;
using System.Resources;
using System.Reflection;

namespace Siemens.Automation.PMC.Driver.SEA.Common
{
	public class Resources
	{
		public static string GetResourceString(string strConst)
		{
			ResourceManager rm = null;
			string strRetValue="";

			try
			{
				if (rm == null)
					rm = new ResourceManager("Siemens.Automation.PMC.Driver.SEA.Common.strings", Assembly.GetExecutingAssembly());
				// GetString yields null for an unknown key, so callers may get null rather than
				// the empty default.
				strRetValue = rm.GetString(strConst);
			}
			catch(ArgumentNullException e)
			{
				throw e;
			}
			catch(ArgumentException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				throw e;
			}
			return strRetValue;
		}
	}
}
