/*
 * Carries Profibus search results: a found device with its bus address and type, plus the event
 * argument types that ProfibusDiscover raises. One raises the full list of identified address-type
 * pairs, and the other raises one device's additional data after it has been read. The bus address
 * is fixed at construction, while additional data can be attached later, once it arrives.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Profibus
{
    public class ProfibusDevice : SearchDevice, IProfibusDeviceInfo
    {
        public int ProfibusAddress { get; private set; }
        
        /// <summary>
        /// Gets or sets additional data which needs time to be recieved via flexible access.
        /// </summary>
        /// <value>
        /// Data set containing device information.
        /// </value>
        public AdditionalData AdditionalData { get; set; }

        public ProfibusDevice(TypeId typeId, int profibusAddress)
        {
            TypeId = typeId;
            ProfibusAddress = profibusAddress;
        }

        /// <summary>
        /// Text comes from the type given at construction, not from
        /// AdditionalData.AccurateDeviceType, so a more precise type read later does not change it.
        /// </summary>
        public string DeviceType => TypeId.GetDefaultText();
    }

    public class DeviceIdentificationData
    {
        public int ProfibusAddress { get; set; }
        public TypeId DeviceType { get; set; }
    }

    public class DataRecievedEventArgs : System.EventArgs
    {
        private readonly AdditionalData m_AdditionalData;
        private readonly int m_ProfibusAddress;

        public DataRecievedEventArgs(int profibusAddress, AdditionalData additionalData)
        {
            m_AdditionalData = additionalData;
            m_ProfibusAddress = profibusAddress;
        }

        public AdditionalData AdditionalData => m_AdditionalData;
        public int ProfibusAddress => m_ProfibusAddress;
    }

    public class DeviceListRecievedEventArgs : System.EventArgs
    {
        List<KeyValuePair<int, TypeId>> m_DeviceIdentificationDataList;
        
        /// <summary>
        /// The list is stored as given, not copied; ProfibusDiscover passes a new list built from
        /// its address-to-type dictionary.
        /// </summary>
        public DeviceListRecievedEventArgs(List<KeyValuePair<int, TypeId>> deviceIdentificationDataList)
        {
            m_DeviceIdentificationDataList = deviceIdentificationDataList;
        }

        /// <summary>
        /// Each pair is bus address as key and identified type as value; the type is TypeId.Empty
        /// where identification failed.
        /// </summary>
        public List<KeyValuePair<int, TypeId>> DeviceList => m_DeviceIdentificationDataList;
        
    }
}
