using System.Linq;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum ParameterState
	{
		/// <summary>
		/// Active is 0, which is why it is the default noted beside it.
		/// </summary>
		Active,   // active: can be changed from client and server site. default value.
		ReadOnly, // only read access from the client
		Inactive  // The server will not present the parameter at all.
	}
}
