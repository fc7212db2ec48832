namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// A data point of a device: the address (one-based) its command is sent to.
	/// </summary>
	public class DataPoint
	{
		public int Address { get; set; }
	}
}
