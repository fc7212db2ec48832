/*
 * Wraps one 3WL device property, found by compare id, as a trip curve property. Limits are scaled
 * by the property's decimal scale, and rotary switch positions are evaluated once from the device
 * variant's expressions when the object is constructed.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Copacabana;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public class TripCurveProperty3WL : TripCurveProperty
    {
        private readonly IProperty m_Property;
        private readonly double[] m_RotarySwitchValues;
        private readonly string[] m_RotarySwitchValuesDisplay;

        /// <summary>
        /// Raw limits are multiplied by 10^Scale, so MinValue 4 with Scale 2 gives 400. Scale falls
        /// back to 0, a factor of 1, when the property is not an IDeviceProperty.
        /// </summary>
        public override double Min { get { return m_Property.MinValue * Math.Pow(10, GetScale()); } }

        public override double Max { get { return m_Property.MaxValue * Math.Pow(10, GetScale()); } }

        /// <summary>
        /// Casts directly, so unlike Min and Max this requires the property to be an
        /// IDeviceProperty.
        /// </summary>
        public override double Step { get { return ((IDeviceProperty)m_Property).Step; } }

        public override MotorProtectionTrippingClasses MotorProtectionTrippingClasses { get { return null; } }

        public override double[] RotarySwitchValues
        {
            get { return m_RotarySwitchValues; }
        }

        public override string[] RotarySwitchValuesDisplay
        {
            get { return m_RotarySwitchValuesDisplay; }
        }

        public override bool IsVisible { get { return m_Property.Visible; } }

        public override string Text { get { return m_Property.Text; } }

        public override string Unit { get { return m_Property.Unit; } }

        public override IParameterSetItemValue Value { get { return m_Property.Value; } }

        public TripCurveProperty3WL(Sentron3WLDevice device, string compareId)
        {
            // Expects the compare id to resolve. TripCurveStrategy3WL.GetProperty checks this
            // before constructing, because a null result would fail on the next line.
            m_Property = device.ParameterSetProperties.GetByCompareId<IProperty>(compareId);
            var dataPointVariant = device.Variant.GetDataPointVariant(m_Property.Name);
            // Both rotary switch arrays stay null unless the variant defines rotary switch
            // expressions. Each expression is evaluated now against the device's current values,
            // not on each read.
            if (dataPointVariant != null)
            {
                if (dataPointVariant.RotarySwitchExpressions.IsNotNull())
                {
                    m_RotarySwitchValues = dataPointVariant.RotarySwitchExpressions.Select(x => ExpressionEvaluator.Evaluate(x, device.ExpressionValueProvider)).ToArray();
                    m_RotarySwitchValuesDisplay = dataPointVariant.RotarySwitchDisplay;
                }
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

        private int GetScale()
        {
            var result = 0;
            var deviceProperty = ToDeviceProperty();
            if (deviceProperty != null)
            {
                result = deviceProperty.Scale;
            }
            return result;
        }
    }
}
