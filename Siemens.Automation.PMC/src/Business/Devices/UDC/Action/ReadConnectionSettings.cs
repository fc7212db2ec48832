/*
 * Reads the connection settings shown in a property grid back from the UDC, then works out which
 * interface the tool is using. The caller must set ConnectionProperties before Execute, because
 * GetPropertiesToRead enumerates it to pick the device properties to fetch.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    class ReadConnectionSettings : UDCDeviceAction, IConnectionProperties
    {
        #region Constructors

        public ReadConnectionSettings(Device device, string text)
            : base(device, text)
        {
        }

        #endregion

        #region IConnectionProperties Members

        public Func<PropertyGridProperties> ConnectionProperties { get; set; }
        #endregion

        #region UDCDeviceAction Overrides

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ProgressBarDialog.PerformStep(20);

            var reader = new UdcPropertyReader( this, HttpCommunicationContext, GetPropertiesToRead(), "parameters" );
            try
            {
                reader.Read(80);
            }
            catch (Exception)
            {
                Status.SetError<CommandFailedError>();
            }

            // CommunicationInterfaceType becomes 0 only when the handle's host address and HTTP
            // port both equal the device's ExternalIpAddress and ExternalHttpPort; any mismatch
            // gives 1. This runs even after a failed read, using whatever values the parameter set
            // holds.
            var comInterfaceType = Device.ParameterSetProperties.Get<IProperty>("CommunicationInterfaceType");

            if (Device.Handle.Communication.Tcp.HostAddress.ToDisplayString() == Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalIpAddress").Value.ToString())
            {
                if (Device.Handle.Communication.Tcp.HttpPort.ToString() == Device.ParameterSetProperties.Get<IDeviceProperty>("ExternalHttpPort").Value.ToString())
                {
                   comInterfaceType.SetValue(0);
                }
                else
                {
                    comInterfaceType.SetValue(1);
                }
            }
            else
            {
                comInterfaceType.SetValue(1);
            }
        }

        /// <summary>
        /// Evaluated lazily. Drops the first two characters of each grid property name to get the
        /// parameter name, and yields only properties that exist and have CanReceive set. A name
        /// shorter than two characters makes Substring throw during the read.
        /// </summary>
        private IEnumerable<IDeviceProperty> GetPropertiesToRead()
        {
            foreach (PropertyGridProperty settingProperty in ConnectionProperties())
            {
                var property = Device.ParameterSetProperties.Get<IDeviceProperty>(settingProperty.Name.Substring(2));

                if (property != null && property.CanReceive)
                {
                    yield return property;
                }
            }
        }

        #endregion
    }
}
