using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Threading;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Searches PAC3200 devices through the DevMgr: each address of the setting
    /// "DeviceScannerAddresses" (comma separated) on the port of "DeviceScannerPort" (502) gets a
    /// device whose identification is read; a device that names its manufacturer within the
    /// timeout is a result of the driver's device entry.
    /// </summary>
    public class PAC3200SScanner : IDeviceScanner
    {
        private static int s_DevID = 1000000;
        private readonly PAC3200DeviceDriver deviceDriver;
        private volatile bool cancelled;

        public PAC3200SScanner(PAC3200DeviceDriver deviceDriver)
        {
            this.deviceDriver = deviceDriver;
        }

        public IScanResults ScanNetwork()
        {
            return ScanNetwork(TimeSpan.FromSeconds(5));
        }

        public IScanResults ScanNetwork(TimeSpan scanTimeout)
        {
            cancelled = false;
            ScanResultList results = new ScanResultList();
            string addresses = ConfigurationManager.AppSettings["DeviceScannerAddresses"];
            string portSetting = ConfigurationManager.AppSettings["DeviceScannerPort"];
            ushort port = portSetting != null ? ushort.Parse(portSetting) : (ushort)502;
            if (addresses == null)
                return results;
            DevMgr mgr = DevMgr.GetInstance();
            foreach (string text in addresses.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (cancelled)
                    break;
                IPAddress address = IPAddress.Parse(text.Trim());
                Port p;
                try
                {
                    p = mgr.GetConnection(PortTypes.ModbusTCP, ConnectionTypes.Socket, address, port, 0, 0, "Scan " + address + ":" + port, true);
                }
                catch (System.Net.Sockets.SocketException)
                {
                    // nothing answers at this address: no device found there
                    continue;
                }
                DDI d;
                mgr.CreateDevice(DeviceTypes.i3200M, p, 1, "scan", Interlocked.Increment(ref s_DevID), out d, false);
                Register manufacturer = d.Regs[(int)DDI3200M.RegEnum.ManufacturersDeviceName_PAC3200M];
                DateTime stop = DateTime.Now + scanTimeout;
                while (DateTime.Now < stop && !cancelled && !manufacturer.ValueSet)
                {
                    Thread.Sleep(100);
                }
                if (manufacturer.ValueSet)
                {
                    SEAConnection connection = new SEAConnection(ConnectionTypeEnum.tcp);
                    connection.IPServer = address.ToString();
                    connection.Port = port;
                    connection.UnitAddress = 1;
                    DeviceCommunicationParameters parameters = new DeviceCommunicationParameters();
                    parameters.IpAddress = address.GetAddressBytes();
                    results.Add(new ScanResult(null, deviceDriver.DriverInfos[0], connection, parameters));
                }
                mgr.DeleteDevice(d);
            }
            return results;
        }

        public void CancelScan()
        {
            cancelled = true;
        }

        private class ScanResultList : IScanResults
        {
            private readonly Dictionary<uint, IScanResult> results = new Dictionary<uint, IScanResult>();

            public void Add(IScanResult result)
            {
                results.Add((uint)results.Count, result);
            }

            public ReadOnlyDictionary<uint, IScanResult> Results
            {
                get { return ReadOnlyDictionary<uint, IScanResult>.ReadOnly(results); }
            }
        }
    }
}
