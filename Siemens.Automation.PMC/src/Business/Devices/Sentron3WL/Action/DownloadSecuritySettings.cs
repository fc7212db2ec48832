/*
 * Checks the IP whitelist edited for a 3WL device and writes it to the device as register values.
 * The constructor asks the device to refresh its whitelist and keeps the resulting list.
 * Confirmation tests every relevant entry against an IPv4 pattern and then hands the final
 * confirmation to the security settings strategy. Execute turns the same list into compound
 * elements through GetDevicePropertiesToBeWritten and sends each returned property to its register
 * address, reporting progress at 20, 80 and 100 percent.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
	#region Using
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Siemens.Automation.PMC.Protocols;
	using Siemens.Automation.PMC.Protocols.Modbus;
	using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
	using Siemens.Automation.PMC.Controls.Cockpits.Security;
	using Siemens.Automation.PMC.Business.Devices;
	using Siemens.Automation.PMC.Business.Properties;
	using System.Threading;
	using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
	using System.Linq;
	using Siemens.Automation.PMC.Controls;
	using System.Text.RegularExpressions;
	using System.Configuration;
	#endregion

	/// <summary>
	/// Action to Download Security Settings
	/// </summary>
	public class DownloadSecuritySettings : Sentron3WLDeviceAction
	{
		private readonly AcbSecuritySettingsStrategy m_Strategy;
        /// <summary>
        /// Captured once in the constructor. Confirmation validates this list and Execute writes
        /// it, so both work on the same list object.
        /// </summary>
        private readonly List<IPwhitelistingproperties> lstIPWhitelistingproperties;
		public DownloadSecuritySettings(Device device, string text)
			: base(device, text) {
                (device as Sentron3WLDevice).InvokeIPwhitelistUpdated();
                lstIPWhitelistingproperties = (device as Sentron3WLDevice).lstWhitelisting;   
				this.m_Strategy = new AcbSecuritySettingsStrategy(this);
				
		}

		/// <summary>
		/// Request confirmation to process the download operation
		/// </summary>
		/// <returns>Confirmed or not</returns>
		protected override bool Confirmation() {            
			//First check if the device not write protected
			if (!this.CheckWriteProtection()) {
				return false;
			}
            string sPattern = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
            Regex reg = new Regex(sPattern);
            bool ipValid = false;
            bool subnetValid = false;            
            string defaultIP = ConfigurationManager.AppSettings["DefaultIP"];
            foreach (var item in lstIPWhitelistingproperties)
            {
                // An entry is skipped only when both its address and its subnet equal the
                // DefaultIP setting. If that setting is absent, Equals(null) is false and every
                // entry is checked. The first entry that fails either match sets InvalidsubnetorIP
                // and rejects the action before the strategy is consulted.
                if (!item.IPaddress.Equals(defaultIP) || !item.subnet.Equals(defaultIP))
                {
                    ipValid = reg.IsMatch(item.IPaddress);
                    subnetValid = reg.IsMatch(item.subnet);
                    if (!ipValid || !subnetValid)
                    {
                        Status.SetError<Siemens.Automation.PMC.Business.Devices.DeviceActionError.InvalidsubnetorIP>();
                        return false;
                    }
                }
            }
            //Check the status of checkbox and update the changes in device to get confirmed later
            return this.m_Strategy.Confirmation();
		}

		/// <summary>
		/// Execute Action - Download security settings to the device
		/// </summary>
		public override void Execute()
        {            
            try
            {                
                ProgressBarDialog.SetCurrentProgress(20.0);                
                // Update IPwhitelisting properties and send it to device
                foreach (IProperty item in GetDevicePropertiesToBeWritten(lstIPWhitelistingproperties))
                {
                    // Compounds such as IPWhitelisting and plain device properties expose the
                    // register address and transport value through different interfaces, so each
                    // is cast to its own type. Any other IProperty fails the cast and ends up in
                    // the catch.
                    if (item is ICompound)
                    {
                        ICompound icmp = (ICompound)item;
                        SendToDevice(new Address(icmp.RegisterAddress), new ActionCommand(icmp.TransportValue));
                    }
                    else
                    {
                        IDeviceProperty iDeviceProp = (IDeviceProperty)item;
                        SendToDevice(new Address(iDeviceProp.RegisterAddress), new ActionCommand(iDeviceProp.TransportValue));
                    }

                }
                ProgressBarDialog.SetCurrentProgress(80.0);
            }
            catch(Exception) 
            {
                // Any exception stops the remaining writes and marks the action failed. The 100%
                // progress step below still runs on both success and failure.
                this.Status.SetError<Siemens.Automation.PMC.Business.Devices.DeviceActionError.CommandFailedError>();
            }


			ProgressBarDialog.SetCurrentProgress(100.0, "");
			Thread.Sleep(500);
		}        
        
        /// <summary>
        /// Gets the list of ip whitelist properties from the 
        /// cockpit popup to be sent to device
        /// </summary>
        /// <param name="lstPropertiestobewritten"></param>
        public List<IProperty> GetDevicePropertiesToBeWritten(List<IPwhitelistingproperties> lstPropertiestobewritten)
        {
            List<IProperty> lstDeviceProperties = new List<IProperty>();
            ICompound icmpIPWhitelist = this.Device.ParameterSetProperties.Get<ICompound>("IPWhitelisting");

            // Slot numbers start at 1, so entry i fills the elements suffixed c = i + 1. For
            // example, the second entry writes address2, subnet2 and the status2_* bits. Slots
            // past the list length are not touched and keep their current values.
            int c = 1;
            for (int i=0;i< lstPropertiestobewritten.Count; i++)
            {                
                this.Device.ParameterSetProperties.Get<ICompoundElement>("address" + c).SetValueRaw(lstPropertiestobewritten[i].IPaddress);//PropertyValue
                ICompoundElement bit15 = this.Device.ParameterSetProperties.Get<ICompoundElement>("status" + c + "_bit15");
                ICompoundElement bit0 = this.Device.ParameterSetProperties.Get<ICompoundElement>("status" + c + "_bit0");
                ICompoundElement bit_res0 = this.Device.ParameterSetProperties.Get<ICompoundElement>("status" + c + "_bit_res0");
                ICompoundElement bit_res1 = this.Device.ParameterSetProperties.Get<ICompoundElement>("status" + c + "_bit_res1");
                // Only bit0 follows the entry's status flag. Both reserved bits are always cleared
                // and bit15 is always set, so an enabled entry has bit15 and bit0 set, while a
                // disabled entry has bit15 alone.
                if (lstPropertiestobewritten[i].status)
                {
                    bit0.SetValueRaw(1);
                }
                else
                {
                    bit0.SetValueRaw(0); 
                }
                bit_res0.SetValueRaw(0);
                bit_res1.SetValueRaw(0);
                bit15.SetValueRaw(1);
                this.Device.ParameterSetProperties.Get<ICompoundElement>("subnet" + c).SetValueRaw(lstPropertiestobewritten[i].subnet);                
                c++;
            }
            // The write order depends on the current SubnetFirewallProtection value. When it is
            // "0", the protection property comes first and the whitelist compound second;
            // otherwise the whitelist comes first. Execute sends the properties in exactly this
            // list order.
            if (this.Device.ParameterSetProperties.Get<IDeviceProperty>("SubnetFirewallProtection").Value.Value.ToString() == "0")
            {
                lstDeviceProperties.Add(this.Device.ParameterSetProperties.Get<IDeviceProperty>("SubnetFirewallProtection"));
                lstDeviceProperties.Add(icmpIPWhitelist);
            }
            else
            {
                lstDeviceProperties.Add(icmpIPWhitelist);
                lstDeviceProperties.Add(this.Device.ParameterSetProperties.Get<IDeviceProperty>("SubnetFirewallProtection"));
            }
            return lstDeviceProperties;

        }
    }
}
