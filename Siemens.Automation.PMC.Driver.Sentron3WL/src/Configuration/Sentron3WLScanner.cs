/*
 * Declares the 3WL scanner, which adds nothing to DeviceScanner except taking the driver in its
 * constructor and implementing IDeviceIPConnection.
 */
using System.Net.NetworkInformation;
using log4net;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Util;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Configuration
{
    public class Sentron3WLScanner : DeviceScanner, IDeviceIPConnection
    {
        public Sentron3WLScanner(IDeviceDriver deviceDriver) : base(deviceDriver)
        { 
        }
    }
}
