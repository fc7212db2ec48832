using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet.Messages;
using Siemens.Automation.PMC.Controls.DeviceSearch.Interfaces;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Ethernet
{
    /// <summary>
    /// A discovered device that keeps its last confirmed address in OldAddress, so edits can be
    /// detected and rolled back.
    /// </summary>
    public class IpLessDevice : SearchDevice, IIpLessDevice
    {
        #region Constructors and Destructors

        public IpLessDevice(Messages.IIpLessDeviceInfo deviceInfo)
        {
            this.IpAddress = deviceInfo.IpAddress;
            this.Netmask = deviceInfo.Netmask;
            this.Gateway = deviceInfo.Gateway;
            // Embedded NUL characters are stripped before trimming, so the fixed-length fields
            // compare and display cleanly.
            this.OrderNumber = deviceInfo.OrderNumber.Replace("\0", string.Empty).Trim();
            this.PlantIdentifier = deviceInfo.PlantIdentifier.Replace("\0", string.Empty).Trim();
            this.MacAddressString = deviceInfo.MacAddressString;
            this.MacAddress = deviceInfo.MacAddress;
            // TypeId comes from the cleaned order number, so the cleanup above must run first.
            this.TypeId = TypeId.FromMlfb(this.OrderNumber);
            // The address the device reported at discovery becomes the baseline for the
            // Is*Modified checks.
            this.OldAddress = new Address(this.IpAddress, this.Netmask, this.Gateway, this.MacAddress);
            this.SubnetSameAsPC = deviceInfo.SubnetSameAsPC;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets or sets the ip address.
        /// </summary>
        [TypeConverter(typeof(IPAddressConverter))]
        public IPAddress IpAddress { get; set; }

        /// <summary>
        ///     Gets or sets the netmask.
        /// </summary>
        [TypeConverter(typeof(IPAddressConverter))]
        public IPAddress Netmask { get; set; }

        /// <summary>
        ///     Gets or sets the gateway.
        /// </summary>
        [TypeConverter(typeof(IPAddressConverter))]
        public IPAddress Gateway { get; set; }

        /// <summary>
        ///     Gets the MAC number string.
        /// </summary>
        public string MacAddressString { get; private set; }

        /// <summary>
        ///     Gets or sets the MAC number.
        /// </summary>
        public byte[] MacAddress { get; set; }

        /// <summary>
        ///     Gets the old address.
        /// </summary>
        public Address OldAddress { get; private set; }

        /// <summary>
        ///     Gets or sets the errors.
        /// </summary>
        public IEnumerable<string> Errors { get; set; }

        /// <summary>
        ///     Gets or sets the order number.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        ///     Gets the plant identifier.
        /// </summary>
        public string PlantIdentifier { get; private set; }

        /// <summary>Gets or sets the version.</summary>
        public string FirmwareVersion { get; set; }

        /// <summary>Gets or sets the bootloader version.</summary>
        public string BootLoaderVersion { get; set; }

        /// <summary>Gets or sets a value indicating whether the device is in the same subnet as the PC.</summary>
        public bool SubnetSameAsPC { get; set; }

        public IpAddressClashType ClashingIpaddress { get; set; }

        public string Port { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     The confirm new address.
        /// </summary>
        /// <param name="changeAddressData">
        ///     The change address data.
        /// </param>
        /// <param name="result">
        ///     The result.
        /// </param>
        public void ConfirmNewAddress(ChangeAddressData changeAddressData, bool result)
        {
            // On success the new address becomes the baseline, so the device no longer reads as
            // modified.
            if (result)
            {
                // the devices accepted new address
                this.OldAddress = changeAddressData.NewAddress;
                this.IpAddress = changeAddressData.NewAddress.IpAddress;
                this.Netmask = changeAddressData.NewAddress.NetMask;
                this.Gateway = changeAddressData.NewAddress.GatewayAddress;
                this.MacAddress = changeAddressData.NewAddress.MacAddress;
            }
            else
            {
                // return back - device has not accepted the new configuration
                this.IpAddress = this.OldAddress.IpAddress;
                this.Netmask = this.OldAddress.NetMask;
                this.Gateway = this.OldAddress.GatewayAddress;
                this.MacAddress = this.OldAddress.MacAddress;
            }
        }

        public bool IsFirmwareSupported
        {
            get
            {
                // A firmware version is judged unsupported only when the type defines a
                // FirmwareList and the version is missing from it. Without a type, version or
                // list, it counts as supported.
                if (this.TypeId != TypeId.Empty && FirmwareVersion.IsNotNullOrEmpty())
                {
                    Item firmwareCollection;
                    var hasDropDown = this.TypeId.GetParameterSet().DictionaryDropDown.TryGetValue("FirmwareList", out firmwareCollection);
                    if (hasDropDown)
                    {
                        // Only the first two version parts are compared, e.g. "2.1.3" is looked up
                        // as "2.1".
                        var versionFound = ((DropDownCollection)firmwareCollection).FindItemByValueMember(new DeviceVersion(FirmwareVersion).Version.ToString(2));
                        return versionFound != null;
                    }
                }
                return true;
            }
        }

        /// <summary>
        ///     The is ip address modified.
        /// </summary>
        /// <returns>
        ///     The System.Boolean.
        /// </returns>
        public bool IsIpAddressModified()
        {
            return !this.IpAddress.Equals(this.OldAddress.IpAddress);
        }

        /// <summary>
        /// A change of MAC address alone does not count as modified here.
        /// </summary>
        public bool IsModified
        {
            get
            {
                return this.IsGatewayModified() || this.IsIpAddressModified() || this.IsNetMaskModified();
            }
        }

        /// <summary>
        ///     The is net mask modified.
        /// </summary>
        /// <returns>
        ///     The System.Boolean.
        /// </returns>
        public bool IsNetMaskModified()
        {
            return !this.Netmask.Equals(this.OldAddress.NetMask);
        }

        /// <summary>
        ///     The is gateway modified.
        /// </summary>
        /// <returns>
        ///     The System.Boolean.
        /// </returns>
        public bool IsGatewayModified()
        {
            return !this.Gateway.Equals(this.OldAddress.GatewayAddress);
        }

        /// <summary>Gets or sets the role.</summary>
        /// <value>The role.</value>
        public int Role { get; set; }

        /// <summary>Gets or sets the role text.</summary>
        /// <value>The role text.</value>
        public string RoleText { get; set; }
        #endregion

        /// <summary>
        ///     Address change class.
        /// </summary>
        public class ChangeAddressData
        {
            #region Constructors and Destructors

            /// <summary>
            ///     Initializes a new instance of the <see cref="ChangeAddressData" /> class.
            /// </summary>
            /// <param name="ipLessDevice">The ip less device.</param>
            public ChangeAddressData(IIpLessDevice ipLessDevice)
            {
                this.OldAddress = ipLessDevice.OldAddress;
                // The device's current, possibly edited, fields become the proposed new address;
                // OldAddress is taken as it stands.
                this.NewAddress = new Address(ipLessDevice.IpAddress, ipLessDevice.Netmask, ipLessDevice.Gateway, ipLessDevice.MacAddress);
            }

            #endregion

            #region Public Properties

            /// <summary>
            ///     Gets the old address.
            /// </summary>
            public virtual Address OldAddress { get; protected set; }

            /// <summary>
            ///     Gets the new address.
            /// </summary>
            public virtual Address NewAddress { get; protected set; }

            /// <summary>
            ///     Gets the old MAC address string.
            /// </summary>
            public string OldMacAddressString
            {
                get
                {
                    // Converts the MAC bytes of the old address into display form.
                    return TransportValueConverter.TransportValueToMACAddress(this.OldAddress.MacAddress);
                }
            }

            #endregion
        }

        /// <summary>
        ///     Describes the types of IpAdresses
        /// </summary>
        [Flags]
        public enum IpAddressClashType
        {
            /// <summary>
            ///     no clash identified
            /// </summary>
            None = 0,

            /// <summary>
            ///     The clash is only visible through ping
            /// </summary>
            Ping = 1,
            /// <summary>
            ///     The clash occured inside the grid (means the device found with ip-less discover protocol is have already the
            ///     same ipaddress we want to set)
            /// </summary>
            Grid = 2
        }

        /// <summary>
        /// Class Address.
        /// </summary>
        public class Address
        {

            #region Constructors and Destructors

            /// <summary>
            ///     Initializes a new instance of the <see cref="Address" /> class.
            /// </summary>
            /// <param name="ipAddress">
            ///     The ip address.
            /// </param>
            /// <param name="netMask">
            ///     The net mask.
            /// </param>
            /// <param name="gatewayAddress">
            ///     The gateway address.
            /// </param>
            /// <param name="macAddress">
            ///     The MAC address.
            /// </param>
            public Address(IPAddress ipAddress, IPAddress netMask, IPAddress gatewayAddress, byte[] macAddress)
            {
                // The MAC array is stored as passed, so the same array may be shared with the
                // device.
                this.IpAddress = ipAddress;
                this.NetMask = netMask;
                this.GatewayAddress = gatewayAddress;
                this.MacAddress = macAddress;
            }

            #endregion

            #region Public Properties

            /// <summary>
            ///     Gets the ip address.
            /// </summary>
            public IPAddress IpAddress { get; private set; }

            /// <summary>
            ///     Gets the net mask.
            /// </summary>
            public IPAddress NetMask { get; private set; }

            /// <summary>
            ///     Gets the gateway address.
            /// </summary>
            public IPAddress GatewayAddress { get; private set; }

            /// <summary>
            ///     Gets the MAC address.
            /// </summary>
            public byte[] MacAddress { get; private set; }

            #endregion
        }
    }
}
