using System.Linq;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Define the enum for the current type comming from device / measure point.
	/// </summary>
	public enum CurrentTypeEnum {
		/// <summary>
		/// Unknown is the zero value, so an unset field reads as Unknown.
		/// </summary>
		Unknown, 
		AC, 
		DC
	}
}
