using System.Windows.Forms;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Base class for the user controls used by IDeviceAccessService
	/// </summary>
	public interface IConfigurationControl
	{
		/// <summary>
		/// Editor control for a configuration; Validate reports whether the input can be accepted.
		/// </summary>
		UserControl Control { get; }
		bool ReadOnly { get; set; }
		bool Validate();
	}
}
