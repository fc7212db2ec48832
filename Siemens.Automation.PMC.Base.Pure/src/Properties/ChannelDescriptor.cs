namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Display range, alarm limits and unit of one measurement channel.
	/// </summary>
	public class ChannelDescriptor
	{
		public object Tag { get; set; }

		public string Text { get; set; }

		public string Unit { get; set; }

		public float MinRange { get; set; }

		public float MaxRange { get; set; }

		public float MinLimit { get; set; }

		public float MaxLimit { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}
}
