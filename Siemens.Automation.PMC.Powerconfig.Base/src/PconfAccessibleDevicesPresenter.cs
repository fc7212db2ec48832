/*
 * Lets the user pick a device found on the network and add it to the active project. Show runs
 * each measuring-device driver's scanner in turn, collects every result in _scanResultList and in
 * a collection keyed by IP server, and lists them in AccessibleDevicesForm. The picked result goes
 * to accessibleDevicesForm_buttonOkClick and is remembered in _choosenScanResult. If it already
 * has a usable address, AddScanResultToProject adds it directly. Otherwise the user enters an
 * address in IPAddressForm, the device is added under that address, and the address is then
 * written to the device. Both the add path and the duplicate check go through DeviceList snapshots
 * of the project's devices.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;

using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Common.Commands;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Client.Base;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Powerconfig.Base.Dialogs;
using System.Net.NetworkInformation;
using System.Net;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Presenter that scans the network for accessible devices.
    /// </summary>
    class PconfAccessibleDevicesPresenter : Siemens.Automation.PMC.Client.Base.IPresenter
    {
        #region Privat Helper Class

        /// <summary>
        /// Array snapshot of a project's device dictionary, with a selection index that starts at
        /// -1 and goes back to -1 on Clear.
        /// </summary>
        class DeviceList
        {
            private int selected = -1;
            Device[] devices;

            public IDictionary<int, Device> DataSource
            {
                // Copies the dictionary's values into an array in the order its Values enumerate
                // them; later changes to the dictionary are not seen.
                set
                {   ArrayList a = new ArrayList(new List<Device>(value.Values));
                    devices = (Device[])a.ToArray(typeof(Device));
                }
            }

            /// <summary>
            /// Reports 0 before DataSource is set and after Clear, so callers test Count before
            /// calling ContainIPAddress, which reads devices.Length directly.
            /// </summary>
            public int Count { get { if (devices != null) return devices.Length; else return 0; } }

            public int Selected
            {
                get { return this.selected; }
                set { this.selected = value; }
            }

            public Device this[int position] { get { return devices[position]; } }

            /// <summary>
            /// Checks if the assigned IPAddress exists in this project
            /// </summary>
            /// <param name="ipAddress"></param>
            /// <returns></returns>
            public bool ContainIPAddress(IPAddress ipAddress)
            {
                // A null address never matches, even when the project has devices.
                if (ipAddress == null)
                {
                    return false;
                }
                IDeviceParameter deviceParameter = null;
                bool bRetVal = false;
                for (int i = 0; i < devices.Length; i++)
                {
                    // Devices without a "ParamIpAddress" parameter (the name the drivers give it) leave deviceParameter null and are
                    // skipped.
                    devices[i].DeviceConfig.ParameterProvider.TryGetParameter("ParamIpAddress",out deviceParameter);
                    if (deviceParameter!=null)
                    {
                        if (deviceParameter.Value.ToString().Equals(ipAddress.ToString()))
                        {
                            bRetVal = true;
                            break;
                        }
                    }
                }
                return bRetVal;
            }

            public void Clear()
            {
                devices = null;
                selected = -1;
            }
        }

        #endregion

        #region VarDef

        static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set true once the chosen scan result carries a usable IP; only Show sets it back to
        /// false.
        /// </summary>
        bool isDefinedDeviceIPAddres = false;
        /// <summary>
        /// Results of the last Show; accessibleDevicesForm_buttonOkClick does nothing while this
        /// list is empty.
        /// </summary>
        IList<ScanResult> _scanResultList;
        /// <summary>
        /// The result the user picked; AddScanResultToProject builds the new device from it and
        /// does nothing while it is null.
        /// </summary>
        ScanResult _choosenScanResult =null;
        #endregion

        public PconfAccessibleDevicesPresenter()
        {
            logger.Info("PconfAccsessibleDevicesPresenter::PconfAccsessibleDevicesPresenter");
            _scanResultList = new List<ScanResult>();
        }

       
        /// <summary>
        /// Gets string representation of given scan result.
        /// </summary>
        /// <param name="scanResult">Scan result to be converted into string.</param>
        /// <returns>String representation of given scan result.</returns>
        private string ScanResultToString(object scanResult)
        {
            ScanResult sr = scanResult as ScanResult;
            string retVal = string.Empty;
            if (scanResult != null)
            {
                retVal = sr.DriverInfo.Name;
                SEAConnection seaConn = sr.ConnectionInfo as SEAConnection;
                if (seaConn != null)
                    retVal = retVal + ", " + seaConn.IPServer + ", " + seaConn.MacAddress;
            }

            return retVal;
        }

        #region Interface Functions

        public void Show()
        {
            string str = string.Empty;

            logger.Info("PconfAccsessibleDevicesPresenter::Show");
            
            // Clears state left by an earlier call so a new selection is judged afresh.
            isDefinedDeviceIPAddres = false;

            // Emptied before scanning so only results from this call enable
            // accessibleDevicesForm_buttonOkClick.
            _scanResultList.Clear();

            SortedCollection scanResultCollection = new SortedCollection(SortedCollection.SortTypeEnum.ByKey);
            // Supplies ScanResultToString as the collection's text conversion for its entries.
            scanResultCollection.ToStringDelegate = this.ScanResultToString;
            ReadOnlyDictionary<DriverInfo, IDeviceDriver> driverList = DeviceDriverFactory.Instance.DeviceDrivers;

            foreach (KeyValuePair<DriverInfo, IDeviceDriver> driverEntry in driverList)
            {
                // Only drivers for measuring devices are scanned; drivers without a scanner are
                // skipped.
                if (driverEntry.Key.DeviceType == DeviceEntityTypeEnum.MeasuringDevice)
                {
                    IDeviceScanner scanner = driverEntry.Value.GetScanner();
                    if (scanner != null)
                    {
                        // Scans run one after another on the calling thread, so Show returns only
                        // after every scanner has finished and the dialog has closed.
                        IScanResults results = scanner.ScanNetwork();
                        if (results != null)
                        {
                            foreach (ScanResult res in results.Results.Values)
                            {
                                _scanResultList.Add(res);

                                // Results without an SEA connection are stored under an empty key.
                                string key = "";

                                SEAConnection sc = res.ConnectionInfo as SEAConnection;
                                if (sc != null)
                                {
                                    str = string.Format("New scanresult: Driver name - {0}, IPServer- {1} , MAC - {2}", res.DriverInfo.Name, sc.IPServer, sc.MacAddress);
                                    key = sc.IPServer;
                                }
                                else
                                {
                                    str = string.Format( "New scanresult: Driver name - {0}", res.DriverInfo.Name);
                                }
                                scanResultCollection.Add(key, res);
                                logger.Info(str);
                            }
                        }
                    }
                }
            }
            // show accsessible devices in dialog
            if (scanResultCollection.Count > 0)
            {
                using (AccessibleDevicesForm dlg = new AccessibleDevicesForm())
                {
                    dlg.DataSource = scanResultCollection;
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // An OK with no ScanResult selected is ignored.
                        ScanResult res = dlg.SelectedObject as ScanResult;
                        if (res != null)
                        {
                            accessibleDevicesForm_buttonOkClick(res);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.PconfAccessibleDevicesPresenterNoDeviceIsFound, Siemens.Automation.PMC.Properties.Resources.MessageBoxInfoCaption);
            }
        }

        public void accessibleDevicesForm_buttonOkClick(ScanResult scanResult)
        {

            IPAddress ip = null;

            // Guards against calls made before Show has collected any results.
            if (_scanResultList.Count > 0)
            {
                _choosenScanResult = scanResult;

                SEAConnection sc = _choosenScanResult.ConnectionInfo as SEAConnection;
                if (sc!=null && sc.IPServer != string.Empty && !IPAddress.Parse(sc.IPServer).Equals(IPAddress.Any))
                {
                    ip = IPAddress.Parse(sc.IPServer);
                    isDefinedDeviceIPAddres = true;
                }
        
                if (!isDefinedDeviceIPAddres)
                {
                    using (IPAddressForm ipaf = new IPAddressForm())
                    {
                        // Pre-fills the dialog with the netmask and gateway the scan reported,
                        // which the user may change.
                        ipaf.Netmask = new IPAddress(_choosenScanResult.DevCommInfo.Netmask);
                        ipaf.Gateway = new IPAddress(_choosenScanResult.DevCommInfo.Gateway);
                        DialogResult result = ipaf.ShowDialog();
                        if (result == DialogResult.OK)
                        {
                            // Computed before the next call because that call adds the device to
                            // the project, after which the address would always be found in the
                            // project.
                            bool isRefused = ipaf.IPAddress == null || IsIPAddressInProject(ipaf.IPAddress);
                            // Shows an error for a null address, a notice for one already in the
                            // project, or adds the device; a refused address then ends here
                            // without touching the device.
                            this.ipAddressForm_buttonOkClick(ipaf.IPAddress);
                            if (isRefused)
                                return;
                            bool isSuccessful = false;
                            // Only scanners implementing IDeviceIPConnection can write the
                            // address; otherwise isSuccessful stays false and the error message is
                            // shown.
                            IDeviceIPConnection deviceOnline = _choosenScanResult.DeviceScanner as IDeviceIPConnection;
                            if (deviceOnline != null)
                            {
                                // The device is addressed by its Ethernet (MAC) address, since its
                                // IP is not yet set.
                                PhysicalAddress devicePA = new PhysicalAddress(_choosenScanResult.DevCommInfo.EthernetAddress);
                                isSuccessful = deviceOnline.SetIPAddress(devicePA, ipaf.IPAddress, ipaf.Netmask, ipaf.Gateway);
                            }
                            if (isSuccessful)
                                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.PconfIPAddressChangeOK,
                                    Siemens.Automation.PMC.Properties.Resources.PconfIPAddressCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            else
                                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.PconfIPAddressChangeErrror,
                                   Siemens.Automation.PMC.Properties.Resources.PconfIPAddressCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                    AddScanResultToProject( ip);
            }
        }

        private string ConvertIPAddressToString(byte[] ba)
        {
            string retVal = string.Empty;

            foreach (byte b in ba)
            {
                retVal = retVal + Convert.ToString(b);
                retVal = retVal + ".";
            }
            retVal = retVal.Remove(retVal.Length - 1);
            return retVal;
        }

        private bool IsIPAddressInProject(IPAddress ipAddress)
        {
            DeviceList deviceList = new DeviceList();
            if (WorkbenchSingleton.Instance.ActiveProjectContainer.Project != null)
                deviceList.DataSource = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.DeviceList;
            // False with no open project or an empty device list; the Count test keeps
            // ContainIPAddress from reading a null array.
            return deviceList.Count > 0 && deviceList.ContainIPAddress(ipAddress);
        }

        /// <summary>
        /// Tries to check is the assigned IPAddress exists in this project and if not, creates a new device with the given IP address
        /// </summary>
        /// <param name="ipAddress"></param>
        public void ipAddressForm_buttonOkClick(IPAddress ipAddress)
        {
            // Null stands for no valid address from the dialog; nothing is added.
            if (ipAddress == null)
            {
                MessageBox.Show(Siemens.Automation.PMC.Properties.Resources.IncorrectIPAddressMsg, Siemens.Automation.PMC.Properties.Resources.MessageBoxErrorCaption);
                return;
            }
            AddScanResultToProject(ipAddress);
        }

        /// <summary>
        /// Callers pass a non-null address; it is formatted into the duplicate message and written
        /// into the scan result.
        /// </summary>
        private void AddScanResultToProject(IPAddress ipAddress)
        {

            TreeModel rootTreeModel = null;
            DeviceList deviceList = new DeviceList();

            if (WorkbenchSingleton.Instance.ActiveProjectContainer.Project != null)
            {
                rootTreeModel = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.TreeModelDirector.HWTree;
                deviceList.DataSource = WorkbenchSingleton.Instance.ActiveProjectContainer.Project.DeviceList;
            }

            bool new_device = false;
            if (deviceList.Count > 0)
            {
                // Duplicate addresses are refused with a message naming the address, and no device
                // is created.
                if (deviceList.ContainIPAddress(ipAddress))
                {

                    string str = string.Format(Siemens.Automation.PMC.Properties.Resources.PconfAccessibleDevicesPresenterDeviceAlreadyExist, ipAddress.ToString());
                    MessageBox.Show(str);
                }
                else
                    new_device = true;
            }
            else
            {
                // With no HW tree, the open project is closed and a project named "Temp" is
                // created, so the command below has a project to work on.
                if (rootTreeModel == null)
                {
                    WorkbenchSingleton.Instance.ActiveProjectContainer.CloseProject();
                    WorkbenchSingleton.Instance.ActiveProjectContainer.CreateProject("Temp", @"c:\");
                }
                new_device = true;
            }


            if (new_device)
            {

                if (_choosenScanResult != null)
                {
                    IDeviceDriver driver = DeviceDriverFactory.Instance[_choosenScanResult.DriverInfo];
                    if (driver != null)
                    {
                        // Writes the chosen address into the shared scan result before
                        // GetNewDeviceConfig, so the new configuration is built with it.
                        _choosenScanResult.DevCommInfo.IpAddress = ipAddress.GetAddressBytes();
                        IDeviceConfig deviceConfig = driver.GetNewDeviceConfig(_choosenScanResult);
                            

                        CmdCreateDeviceAndCreateNode cmd;
                        // The new node is created under the root of the project's HW tree.
                        cmd = new CmdCreateDeviceAndCreateNode(WorkbenchSingleton.Instance.ActiveProjectContainer.Project, deviceConfig, _choosenScanResult.DriverInfo,
                            WorkbenchSingleton.Instance.ActiveProjectContainer.Project.HWTree, WorkbenchSingleton.Instance.ActiveProjectContainer.Project.HWTree.Root, null);
                        WorkbenchSingleton.Instance.ActiveProjectContainer.Project.CommandManager.ExecuteCommand(cmd);
                    }
                }
            }
        }
        #endregion
    }
}
