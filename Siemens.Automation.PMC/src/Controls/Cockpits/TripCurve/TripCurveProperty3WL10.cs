/*
 * Wraps one 3WL10 parameter, fetched from the device's parameter set by compare id. Min and Max
 * are the property's raw limits scaled by a power of ten taken from its Scale. Text, unit, value
 * and visibility are passed through from the property. Switch values come from the matching
 * Sentron3WL10Variants entry, and only when it is a jim variant. Tripping classes are never
 * provided for this device family.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
	using System;
	using Siemens.Automation.PMC.Business.Devices.Sentron3WL10;
	using Siemens.Automation.PMC.Business.Properties;
	using Siemens.Automation.PMC.Copacabana;

	public class TripCurveProperty3WL10 : TripCurveProperty
	{
		private readonly double[] m_RotarySwitchValues;

		private readonly string[] m_RotarySwitchValuesDisplay;

		private readonly IProperty m_Property;

		public override double Min
		{
			// The raw limit is multiplied by 10^Scale. For example, MaxValue 40 with Scale -1
			// gives 4.0. Scale 0 leaves the limit unchanged.
			get { return m_Property.MinValue * Math.Pow(10, GetScale()); }
		}

		public override double Max
		{
			get { return m_Property.MaxValue * Math.Pow(10, GetScale()); }
		}

		public override double Step
		{
			// This direct cast throws InvalidCastException if the property is not an
			// IDeviceProperty. Min and Max instead fall back to scale 0 for such a property.
			get { return ((IDeviceProperty)m_Property).Step; }
		}

		public override MotorProtectionTrippingClasses MotorProtectionTrippingClasses
		{
			get { return null; }
		}

		public override double[] RotarySwitchValues
		{
			get { return m_RotarySwitchValues; }
		}

		public override string[] RotarySwitchValuesDisplay
		{
			get { return m_RotarySwitchValuesDisplay; }
		}

		public override bool IsVisible
		{
			get { return m_Property.Visible; }
		}

		public override string Text
		{
			get { return m_Property.Text; }
		}

		public override string Unit
		{
			get { return m_Property.Unit; }
		}

		public override IParameterSetItemValue Value
		{
			get { return m_Property.Value; }
		}

		public TripCurveProperty3WL10(Sentron3WL10Device device, string compareId)
		{
			m_Property = device.ParameterSetProperties.Get<IProperty>(compareId);
			var variant = Sentron3WL10Variants.Get(m_Property);

			// When no variant is found, or IsJim is false, m_RotarySwitchValues stays null, which
			// signals that there are no discrete positions.
			if (variant != null && variant.IsJim)
			{
				m_RotarySwitchValues = variant.JimValues;
			}
		}

		public override IProperty ToProperty()
		{
			return m_Property;
		}

		public override IDeviceProperty ToDeviceProperty()
		{
			return m_Property as IDeviceProperty;
		}

		/// <summary>
		/// Returns 0 when the property is not an IDeviceProperty, so the scale factor becomes 10^0
		/// = 1.
		/// </summary>
		private int GetScale()
		{
			int x = 0;
			var p = ToDeviceProperty();
			if (p != null)
			{
				x = p.Scale;
			}
			return x;
		}
	}
}
