using System.Collections;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.Datatypes.Drivers {
	/// <summary>
	/// Interface for driver information.
	/// </summary>
	public interface IDriverInfoProvider {
		/// <summary>
		/// List with supported driver info objects
		/// </summary>
		IList<DriverInfo> DriverInfos { get;  }
	}
}
