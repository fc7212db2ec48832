/*
 * Reads security and service settings from a UDC device for a list of parameter-set properties.
 * Each action builds its property list and passes it to a UdcPropertyReader that uses the HTTP
 * communication context. After a successful read, it advances the progress bar and raises the
 * device's security-settings-updated notification. Any exception from the read becomes a
 * CommandFailedError on Status, and the notification is then skipped.
 */
namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    using System;
    using System.Collections.Generic;
    using Siemens.Automation.PMC.Business.Devices.UDC;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Utils;

    /// <summary>
    /// Upload security settings from the device and notify that they were updated
    /// </summary>
    public class UploadSecuritySettings : UDCDeviceAction
    {
        public UploadSecuritySettings(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Collects 30 properties in a fixed order. First come ten service entries: the write
        /// protection setting, start types and ports. Then come an Enabled flag and a CIDR address
        /// for each of five external and five internal firewall slots.
        /// </summary>
        public override void Execute()
        {
            var p = new List<IDeviceProperty>();

            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalWebServerServiceWriteProtection"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalWebServerServiceStartType"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalIdentificationServiceStartType"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalModbusGatewayServiceStartType"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalModbusGatewayServicePort"));            
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalIdentificationServiceStartType"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalDeviceMonitoringServiceStartType"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalArchiveServiceStartType"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalModbusGatewayServiceStartType"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalModbusGatewayServicePort"));
            
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall1_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall1_IpAddressCidrNetmask"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall2_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall2_IpAddressCidrNetmask"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall3_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall3_IpAddressCidrNetmask"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall4_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall4_IpAddressCidrNetmask"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall5_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalFirewall5_IpAddressCidrNetmask"));
            
            // The internal slots mirror the external ones and are numbered 1 to 5.
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall1_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall1_IpAddressCidrNetmask"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall2_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall2_IpAddressCidrNetmask"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall3_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall3_IpAddressCidrNetmask"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall4_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall4_IpAddressCidrNetmask"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall5_Enabled"));
            p.Add(Device.ParameterSetProperties.Get<IDeviceProperty>("InternalFirewall5_IpAddressCidrNetmask"));

            
            // The last argument is "parameters" here and "datapoints" in UploadServiceSettings.
            UdcPropertyReader reader = new UdcPropertyReader(this, HttpCommunicationContext, p, "parameters");

            try
            {
                // Read receives 80 and the bar then steps by 80. If Read throws, both the step and
                // the notification are skipped.
                reader.Read(80);
                ProgressBarDialog.PerformStep(80);

                this.Device.InvokeSecuritySettingsUpdated();
            }
            catch (Exception)
            {
                // Every exception type is caught, so a failed read does not escape Execute and is
                // recorded only on Status.
                Status.SetError<Business.Devices.DeviceActionError.CommandFailedError>();
            }
        }
    }

    /// <summary>
    /// Upload service settings from the device and notify that they were updated
    /// </summary>
    public class UploadServiceSettings : UDCDeviceAction
    {
        public UploadServiceSettings(Device device, string text)
            : base(device, text)
        {
        }

        /// <summary>
        /// Follows the same flow as UploadSecuritySettings, except that the list comes from
        /// GetServiceProperties. It also raises the security-settings notification.
        /// </summary>
        public override void Execute()
        {
            var p = GetServiceProperties();
            
            UdcPropertyReader reader = new UdcPropertyReader(this, HttpCommunicationContext, p, "datapoints");

            try
            {
                reader.Read(80);
                ProgressBarDialog.PerformStep(80);

                this.Device.InvokeSecuritySettingsUpdated();
            }
            catch (Exception)
            {
                Status.SetError<Business.Devices.DeviceActionError.CommandFailedError>();
            }
            // This step comes after the try/catch, so it runs whether the read succeeded or
            // failed.
            ProgressBarDialog.PerformStep(100);
        }
    }


}
