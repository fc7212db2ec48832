/*
 * Chooses the device-specific factory from the runtime type of the device it is given. Types are
 * tested in a fixed order and the first match wins. A null device raises NullReferenceException,
 * and any other type raises ArgumentOutOfRangeException.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.ATC5300;
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business.Devices.ATC6500;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview.DeviceSpecificFactories
{
    public class ATCDeviceSpecificFactoryFactory : IATCDeviceSpecificFactoryFactory
    {
        public IATCDeviceSpecificFactory GetDeviceSpecificFactory(Device atcDevice)
        {
            if (atcDevice == null)
                throw new NullReferenceException("atcDevice cannot be null");

            if (atcDevice is ATC5300Device)
                return new ATC5300SpecificFactory();
            if (atcDevice is ATC6300Device)
                return new ATC6300SpecificFactory();
            // Only this family's factory needs the typed device, so the cast result is kept and
            // passed on.
            ATC6500Device atc6500Device = atcDevice as ATC6500Device;
            if (atc6500Device != null)
                return new ATC6500SpecificFactory(atc6500Device);

            throw new ArgumentOutOfRangeException("atcDevice", "Device is not considered as an ATC by the factory.");
        }
    }
}
