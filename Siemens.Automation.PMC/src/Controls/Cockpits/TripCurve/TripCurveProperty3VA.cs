/*
 * Wraps one 3VA parameter, found on the device by compare id. Range, step, tripping classes,
 * switch positions, display strings and visibility come from the device variant's data point entry
 * for the property's mnemonic. Text, unit and value come from the property itself. The variant
 * entry is resolved once, in the constructor, and kept for the object's lifetime.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
	using System.Linq;
	using Siemens.Automation.PMC.Business.Devices.MCCB;
	using Siemens.Automation.PMC.Business.Properties;
	using Siemens.Automation.PMC.Copacabana;
	using Siemens.Automation.PMC.Utils;

	public class TripCurveProperty3VA : TripCurveProperty
	{
		private readonly IProperty m_Property;

		private readonly MCCBDataPointVariant m_Variant;

		public override double Min
		{
			get { return m_Variant.Min.ToDouble(0); }
		}

		public override double Max
		{
			get { return m_Variant.Max.ToDouble(0); }
		}

		public override double Step
		{
			get { return m_Variant.Step; }
		}

		public override MotorProtectionTrippingClasses MotorProtectionTrippingClasses
		{
			get { return m_Variant.MotorProtectionTrippingClasses; }
		}

		public override double[] RotarySwitchValues
		{
			get
			{
				if (m_Variant.JimProperties.IsNotNull())
				{
					// Switch positions are recomputed on every read. Each expression is evaluated
					// against the device's expression value provider. The result can follow other
					// device values, and each call builds a new array.
					return m_Variant.JimProperties.Select(x => ExpressionEvaluator.Evaluate(x, m_Property.Device.ExpressionValueProvider)).ToArray();
				}

				return null;
			}
		}

		public override string[] RotarySwitchValuesDisplay
		{
			get { return m_Variant.JimPropertiesDisplay; }
		}

		public override bool IsVisible
		{
			get { return m_Variant.Visible; }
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

		/// <summary>
		/// Order matters here: the variant entry is looked up by m_Property's mnemonic, so the
		/// property must be resolved first.
		/// </summary>
		public TripCurveProperty3VA(MCCBDevice device, string compareId)
		{
			m_Property = device.ParameterSetProperties.GetByCompareId<IProperty>(compareId);
			m_Variant = device.Variant.GetDataPointVariant(m_Property.Mnemonic);
		}

		public override IProperty ToProperty()
		{
			return m_Property;
		}

		public override IDeviceProperty ToDeviceProperty()
		{
			// Returns null when the property does not implement IDeviceProperty.
			return m_Property as IDeviceProperty;
		}
	}
}
