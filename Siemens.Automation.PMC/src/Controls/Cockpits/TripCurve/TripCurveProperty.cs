/*
 * Defines the contract a trip curve editor reads for one device parameter: its numeric range and
 * step, optional discrete switch positions with display strings, tripping classes, visibility,
 * text, unit and current value. It also gives access to the underlying property. Each device
 * family supplies these values from its own data.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
	using Siemens.Automation.PMC.Business.Devices.MCCB;
	using Siemens.Automation.PMC.Business.Properties;
	using Siemens.Automation.PMC.Copacabana;

	public abstract class TripCurveProperty
	{
		public abstract double Min { get; }

		public abstract double Max { get; }

		public abstract double Step { get; }

		public abstract MotorProtectionTrippingClasses MotorProtectionTrippingClasses { get; }

		/// <summary>
		/// Null means the parameter has no discrete switch positions. Both subclasses return null
		/// in that case.
		/// </summary>
		public abstract double[] RotarySwitchValues { get; }

		public abstract string[] RotarySwitchValuesDisplay { get; }

		public abstract bool IsVisible { get; }

		public abstract string Text { get; }

		public abstract string Unit { get; }

		public abstract IParameterSetItemValue Value { get; }

		public abstract IProperty ToProperty();

		public abstract IDeviceProperty ToDeviceProperty();
	}
}
