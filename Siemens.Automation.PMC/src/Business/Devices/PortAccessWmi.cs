/*
 * Builds the port list from Windows Management Instrumentation queries, and separately offers the
 * plain serial port names as a lighter source. GetPorts lets four collectors append to one shared
 * list in a fixed order: ComPor3WL10 first, then TD400 USB serial ports, then the infrared USB
 * dongle, then every Plug and Play entity whose name contains COM. Only the last collector skips
 * names that are already present, so for a given port the earlier entries win. The TD400 and
 * dongle collectors log and swallow their own exceptions, while a failure in the last one reaches
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using log4net;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;
using System.Management;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices
{
    class PortAccessWmi : IPortAccess
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        List<PCInterfacePortData> IPortAccess.GetPorts()
        {
            var comPorts = new List<PCInterfacePortData>();

            ComPor3WL10.GetCOMPorts(comPorts);
            GetTD400Ports(comPorts);
            GetATC6x00IRPorts(comPorts);
            GetCOMPorts(comPorts);

            return comPorts;
        }

        private static void GetCOMPorts(List<PCInterfacePortData> ports)
        {
            List<string> ports2;
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity"))
            using (var results = searcher.Get())
            {
                // The list is built first so that every returned object can be disposed in the
                // finally block, even if name extraction throws.
                var entities = results.Cast<ManagementBaseObject>().ToList();
                try
                {
                    // An entity with no Name becomes an empty string, which the COM filter then
                    // drops.
                    ports2 = (from x in entities.OfType<ManagementObject>()
                              select x["Name"] as string ?? "" into name
                              where name.Contains("COM")
                              select name).ToList();
                }
                finally
                {
                    entities.ForEach(e => e.Dispose());
                }
            }

            foreach (var item in ports2)
            {
                // The pattern captures the text inside the trailing parentheses as group 1, so
                // "USB Serial Device (COM4)" becomes "COM4".
                var comID = item.RegexReplace(@"^.*\((.*)\)$", "$1");

                // Skips ports that an earlier collector already added, keeping that entry's
                // friendly name and type.
                if (ports.All(pt => pt.Name != comID))
                {
                    ports.Add(new PCInterfacePortData(comID, item));
                }
            }
        }

        private static void GetATC6x00IRPorts(List<PCInterfacePortData> ports)
        {
            try
            {
                // Selects entities by a fixed USB vendor and product ID in the PNP device ID. Each
                // hit is added as infrared under the dongle's resource name, with no duplicate
                // check.
                using (var searcher = new ManagementObjectSearcher(@"SELECT * FROM Win32_PnPEntity WHERE PNPDeviceID LIKE ""%USB\\VID_0483&PID_5750%"""))
                using (var results = searcher.Get())
                {
                    foreach (var port in results)
                    {
                        using (port)
                        {
                            if (port is ManagementObject)
                            {
                                // A null Name throws here; the catch below logs it and ends this
                                // collector's scan, while ports added before the failure stay in
                                // the list.
                                var portName = port["Name"].ToString();
                                var comID = portName.RegexReplace(@"^.*\((.*)\)$", "$1");
                                ports.Add(new PCInterfacePortData(comID, Resource.ATCUSBDongleName, CommPortType.Cx01InfraRed));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_Logger.Warn("ATC6300 USB port expcetion: ", ex);
            }
        }

        private static void GetTD400Ports(List<PCInterfacePortData> ports)
        {
            try
            {
                // Queries Win32_SerialPort rather than PnP entities, so DeviceID is already the
                // COM name. The friendly name is the configured TD400 name with the port appended,
                // e.g. "<name> (COM7)".
                using (var searcher = new ManagementObjectSearcher(@"SELECT * FROM Win32_SerialPort WHERE PNPDeviceID LIKE ""%USB\\VID_28B2&PID_0002%"""))
                using (var results = searcher.Get())
                {
                    foreach (var port in results)
                    {
                        using (port)
                        {
                            if (port is ManagementObject)
                            {
                                var portName = port.Properties["DeviceID"].Value.ToString();
                                ports.Add(new PCInterfacePortData(portName, KernelSettings.Default.TestDevice400ComPortName + " (" + portName + ")"));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_Logger.Warn(KernelSettings.Default.TestDevice400ComPortName + " port expcetion: ", ex);
            }
        }

        string[] IPortAccess.GetPortNames()
        {
            // Names only; PCIPort uses this list as its fallback and removes any duplicates.
            return SerialPort.GetPortNames();
        }
    }
}
