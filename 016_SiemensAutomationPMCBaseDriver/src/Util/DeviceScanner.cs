using Siemens.Automation.PMC.Base.InterfacesPure;
using System;

namespace Siemens.Automation.PMC.Base.Driver.Util
{
    /// <summary>
    /// Base for network scanners; subclasses supply the scan logic and reach the driver through the
    /// protected field.
    /// </summary>
    public abstract class DeviceScanner : IDeviceScanner
    {
        protected IDeviceDriver deviceDriver = null;

        /// <summary>
        /// Private so every subclass has to pass a driver to the public constructor.
        /// </summary>
        private DeviceScanner()
        {
        }

        public DeviceScanner(IDeviceDriver deviceDriver)
        {
            this.deviceDriver = deviceDriver;
        }

        public abstract IScanResults ScanNetwork();

        public abstract IScanResults ScanNetwork(TimeSpan scanTimeout);

        public abstract void CancelScan();
    }
}
