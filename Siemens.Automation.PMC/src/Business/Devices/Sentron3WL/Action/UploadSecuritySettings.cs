/*
 * Reads the security settings of a 3WL device and rebuilds its IP whitelist. Execute first reads
 * three named security properties from the device into the parameter set. It then scans twenty
 * address slots in the parameter set and keeps each usable address once. Finally it hands the list
 * to the device and raises the security settings updated notification.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Controls.Cockpits.Security;
    using System.Configuration;
    using System.Collections.Generic;
	using System.Linq;

    /// <summary>
    /// The upload-security-settings function.
    /// </summary>
    public class UploadSecuritySettings : Sentron3WLDeviceAction
    {
		/// <summary>
		/// Instance field, so entries from an earlier Execute on the same object remain and block
		/// duplicates.
		/// </summary>
		private List<IPwhitelistingproperties> lstIPWhitelistingproperties = new List<IPwhitelistingproperties>();

		private readonly string[] m_SecurityPropertiesToBeRead =
        {
            "SubnetFirewallProtection",
            "SubnetFirewallWhitelisting",
            "IPWhitelisting",
        };
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadSecuritySettings"/> class.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        public UploadSecuritySettings(Device device, string text)
            : base(device, text)
        {
           }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Execute Method
        /// </summary>
        public override void Execute()
        {
			foreach (var item in this.m_SecurityPropertiesToBeRead)
			{
				var currentProperty = this.Device.ParameterSetProperties.Get<IDeviceProperty>(item);

				ushort[] transportvalues;
				// A network break stops reading the remaining properties; any other failed read
				// only skips that property.
				if (!this.ReceiveFromDevice(currentProperty, out transportvalues))
				{
					if (Status.Error.Is<DeviceActionError.NetworkBrokenError>())
					{
						break;
					}

					continue;
				}

				currentProperty.TransportValue = transportvalues;
				this.Device.AdjustProperty(currentProperty);
			}
			ProgressBarDialog.SetCurrentProgress(20);

			// Slots are numbered 1 to 20, and element names are built from the slot number, for
			// example address3, subnet3 and status3_bit0.
			for (var i = 1; i <= 20; i++)
			{

				IPwhitelistingproperties connectivityproperties = new IPwhitelistingproperties();
				var ipaddress = this.Device.ParameterSetProperties.Get<ICompoundElement>("address"+i.ToString());
				var commSubnet = this.Device.ParameterSetProperties.Get<ICompoundElement>("subnet"+i.ToString());
				var bitspace = this.Device.ParameterSetProperties.Get<ICompoundElement>("status" + i.ToString()+ "_bit_res");
				var sts = this.Device.ParameterSetProperties.Get<ICompoundElement>("status" + i.ToString() + "_bit0");
				var defaultIp = ConfigurationManager.AppSettings["DefaultIP"];

				bool isenable;

				// Any status text other than "0" marks the entry enabled.
				if(sts.Value.ToString() == "0")
					isenable = false;
				else
					isenable = true;
				

				// An address is kept only when it is set, differs from the DefaultIP application
				// setting and is not already in the list, so the first slot with a given address
				// wins.
				if (ipaddress.Value.Value != null
					
			   && !ipaddress.Value.Value.ToString().Equals(defaultIp)
			   && !lstIPWhitelistingproperties.Any(x => x.IPaddress.Equals(defaultIp))
			   && !lstIPWhitelistingproperties.Any(x => x.IPaddress.Equals(ipaddress.Value.Value.ToString())))
					
				{
					connectivityproperties.IPaddress = ipaddress.Value.Value.ToString();
					connectivityproperties.status = isenable;
					connectivityproperties.subnet = commSubnet.Value.Value.ToString();
					this.lstIPWhitelistingproperties.Add(connectivityproperties);
				}
			} 


			// The device receives this same list object, not a copy.
			ProgressBarDialog.SetCurrentProgress(60);
			((Sentron3WLDevice)this.Device).lstWhitelisting = lstIPWhitelistingproperties;

			ProgressBarDialog.SetCurrentProgress(100);
            this.Device.InvokeSecuritySettingsUpdated();
        }
        #endregion
    }
}
