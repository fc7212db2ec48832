using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>
    /// Shows the IM0 identification data of a test record through the parameter set of a device:
    /// the data is loaded into the device's IM0 property and the fields are the properties whose
    /// names start with the prefix, carrying the localized texts of that parameter set.
    /// </summary>
    public class IM0ToLocalizedText
    {
        private readonly string m_Prefix;

        private readonly Device m_Device;

        private readonly string m_Im0PropertyName;

        public IM0ToLocalizedText(string prefix, Device device, string im0PropertyName)
        {
            m_Prefix = prefix;
            m_Device = device;
            m_Im0PropertyName = im0PropertyName;
        }

        public IEnumerable<IProperty> GetFields()
        {
            return m_Device.ParameterSetProperties.GetAll<IProperty>().Where(x => x.Name.StartsWith(m_Prefix));
        }

        /// <summary>
        /// A compound takes the whole IM0 block in device register order, so its elements decode
        /// it; a single property holds the order number only.
        /// </summary>
        public void SetIm0Data(TestLogFile.IM0 im0)
        {
            IProperty property = m_Device.ParameterSetProperties.Get<IProperty>(m_Im0PropertyName);
            ICompound compound = property as ICompound;
            if (compound != null)
            {
                compound.TransportValue = im0.GetBinary(Endianess.BigEndian).ToArray().CrumbsToTransportValue();
            }
            else if (property != null)
            {
                property.SetValue(im0.OrderNumber);
            }
        }

        public string GetFieldValue(string field, Func<IProperty, string> toText)
        {
            IProperty property = m_Device.ParameterSetProperties.Get<IProperty>(field);
            if (property == null)
            {
                return string.Empty;
            }
            return toText(property);
        }
    }
}
