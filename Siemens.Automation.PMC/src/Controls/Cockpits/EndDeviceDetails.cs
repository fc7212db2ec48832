/*
 * Maps the first three characters of an end device's order ID to a device kind. checkEndDeviceType
 * returns that kind as a newly built Device with the IM0Data, OrderNumber, SerialNumber,
 * IDENT_IM1_FUNCTION and IDENT_IM1_LOCATION properties, and GetEndDeviceTypeId returns it as a
 * TypeId value. Both methods use the same prefix table, so 3NA and 3NX both give the smart fuse
 * type. Any other prefix gives null or TypeId.Empty. PollEndDeviceData calls checkEndDeviceType on
 * each unit's decoded I&M data and skips units for which it returns null.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.AUXCOM;
    using Siemens.Automation.PMC.Business.Devices.CDC;
    using Siemens.Automation.PMC.Business.Devices.MCBAFDDEM;
    using Siemens.Automation.PMC.Business.Devices.MCBEM;
    using Siemens.Automation.PMC.Business.Devices.SMARTFUSE;
    using Siemens.Automation.PMC.Business;

    /// <summary>
    /// Collects all required data for a <see cref="CdcOverviewDisplayControl" />.
    /// </summary>
    public class EndDeviceDetails
    {
        /// <summary>The CDC device.</summary>
        private CDCDevice m_CdcDevice;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndDeviceDetails"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public EndDeviceDetails(CDCDevice device)
        {
            this.m_CdcDevice = device;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndDeviceDetails"/> class.
        /// </summary>
        public EndDeviceDetails()
        {
        }

        /// <summary>
        /// Checks the type of the end device.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public Device checkEndDeviceType(IMData data)
        {
            // With a null or empty OrderID no type can be derived, so the method returns null
            // before Substring is reached.
            if (string.IsNullOrEmpty(data.OrderID))
            {
                return null;
            }
            // Only the first three characters decide the type; for example, an OrderID starting
            // with 5SL yields an MCBEMDevice. Substring(0, 3) throws ArgumentOutOfRangeException
            // on a non-empty ID shorter than three characters, so callers need at least three
            // characters.
            switch (data.OrderID.Substring(0, 3))
            {
                case "5SV":
                    // Every branch builds its device with the same five properties, so the result
                    // holds the I&M compound, its order and serial elements, and the two IM1
                    // identifiers. Each call creates a new instance.
                    return new DeviceCreator<MCBAFDDEMDevice>().AddProperty("IM0Data")
                                         .AddProperty("OrderNumber")
                                         .AddProperty("SerialNumber")
                                         .AddProperty("IDENT_IM1_FUNCTION")
                                         .AddProperty("IDENT_IM1_LOCATION")
                                         .Create();
                // Two prefixes share the smart fuse branch.
                case "3NA":
                case "3NX":
                    return new DeviceCreator<SMARTFUSEDevice>().AddProperty("IM0Data")
                                          .AddProperty("OrderNumber")
                                          .AddProperty("SerialNumber")
                                          .AddProperty("IDENT_IM1_FUNCTION")
                                          .AddProperty("IDENT_IM1_LOCATION")
                                          .Create();
                case "5ST":
                    return new DeviceCreator<AUXCOMDevice>().AddProperty("IM0Data")
                                           .AddProperty("OrderNumber")
                                           .AddProperty("SerialNumber")
                                           .AddProperty("IDENT_IM1_FUNCTION")
                                           .AddProperty("IDENT_IM1_LOCATION")
                                           .Create();
                case "5SL":
                    return new DeviceCreator<MCBEMDevice>().AddProperty("IM0Data")
                                           .AddProperty("OrderNumber")
                                           .AddProperty("SerialNumber")
                                           .AddProperty("IDENT_IM1_FUNCTION")
                                           .AddProperty("IDENT_IM1_LOCATION")
                                           .Create();
                // An unknown prefix returns null, and the poller treats that as a unit to skip.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the end device type from the order number.
        /// </summary>
        /// <param name="orderid">The orderid.</param>
        /// <returns></returns>
        public TypeId GetEndDeviceTypeId(string orderid)
        {
            // Uses the same prefix table as checkEndDeviceType but builds no device, so the two
            // switches must be kept in step when a prefix is added. There is no empty check here,
            // so orderid must be non-null and at least three characters long.
            switch (orderid.Substring(0, 3))
            {
                case "5SV":
                    return TypeId.MCBAFDDEM;
                case "3NA":
                case "3NX":
                    return TypeId.SMARTFUSE;
                case "5ST":
                    return TypeId.AUXCOM;
                case "5SL":
                    return TypeId.MCBEM;
                // An unrecognised prefix, such as one starting with 7KN, yields TypeId.Empty
                // rather than an exception.
                default:
                    return TypeId.Empty;
            }
        }
    }
}
