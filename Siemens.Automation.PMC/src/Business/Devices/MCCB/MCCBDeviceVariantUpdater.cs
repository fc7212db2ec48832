namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Utils;

    /// <summary>
    /// Applies the data point settings of the breaker variant the device is set to (default, limits,
    /// visibility, write access) to the device's parameters.
    /// </summary>
    internal class MCCBDeviceVariantUpdater
    {
        private readonly MCCBDevice m_Device;

        public MCCBVariant MccbVariant { get; private set; }

        public MCCBDeviceVariantUpdater(MCCBDevice device)
        {
            m_Device = device;
        }

        /// <summary>
        /// False when the variant is the one already applied. With adjustValues, values outside
        /// the variant's limits are brought into them where the device allows it.
        /// </summary>
        public bool UpdateValues(MCCBVariant mccbVariant, bool adjustValues)
        {
            if (ReferenceEquals(MccbVariant, mccbVariant))
            {
                return false;
            }
            MccbVariant = mccbVariant;

            foreach (IProperty property in m_Device.ParameterSetProperties.GetAll<IProperty>())
            {
                if (string.IsNullOrEmpty(property.Mnemonic))
                {
                    continue;
                }
                MCCBDataPointVariant dataPointVariant = mccbVariant.GetDataPointVariant(property.Mnemonic);
                if (dataPointVariant == null)
                {
                    continue;
                }

                property.DefaultExpression = dataPointVariant.DefaultExpression;
                property.MinValueExpression = dataPointVariant.MinExpression;
                property.MaxValueExpression = dataPointVariant.MaxExpression;
                // Without an expression the limits are the first values the catalogue lists.
                if (string.IsNullOrEmpty(dataPointVariant.MinExpression) && dataPointVariant.Min.ToString().Length > 0)
                {
                    property.MinValue = (float)dataPointVariant.Min.ToDouble(0);
                }
                if (string.IsNullOrEmpty(dataPointVariant.MaxExpression) && dataPointVariant.Max.ToString().Length > 0)
                {
                    property.MaxValue = (float)dataPointVariant.Max.ToDouble(0);
                }
                property.Visible = dataPointVariant.Visible;
                property.ReadOnly = dataPointVariant.ReadOnly;

                if (adjustValues && m_Device.ParameterValueRangeAdjust && property.DropDownCollection == null && property is IDeviceProperty)
                {
                    property.SetValueRaw(property.Value.ToFloat().GetValueInRange<float>(property.MinValue, property.MaxValue));
                }
            }
            return true;
        }
    }
}
