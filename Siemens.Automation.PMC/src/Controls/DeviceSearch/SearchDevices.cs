using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.DeviceSearch.Common;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial;
using Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet;
using Siemens.Automation.PMC.Utils.Network;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    /// <summary>
    /// Hosts the device search: it creates found devices in the project of the ProjectHandler and
    /// runs the serial discovers on its own SerialDiscoverManager, which CancelSearch stops.
    /// The Ethernet TCP search scans the addresses from the start to the end address on the given
    /// ports; the devices found are listed, and the selected ones are added to the project.
    /// </summary>
    public partial class SearchDevices : XtraUserControl
    {
        /// <summary>
        /// User settings of the search, stored with the application settings.
        /// </summary>
        public class Settings
        {
            public Settings()
            {
                StartAddress = "";
                EndAddress = "";
                Port = "502";
            }

            public string StartAddress { get; set; }

            public string EndAddress { get; set; }

            public string Port { get; set; }
        }

        private ProjectHandler m_ProjectHandler;

        private Settings m_UserSettings;

        private TcpSearchDiscoverProtocol m_TcpSearchDiscoverProtocol;

        private readonly BindingList<TcpSubnetDevice> m_FoundDevices = new BindingList<TcpSubnetDevice>();

        public SearchDevices()
        {
            InitializeComponent();
            gridControlResult.DataSource = m_FoundDevices;
            CommonUiImplementation.FillDeviceTypesToComboBox(imageComboBoxEditDeviceType.Properties, TypeId.GetAllDevices().Select(x => new ValueDescriptionPair<TypeId>(x.GetDefaultText(), x)).OrderBy(x => x.Description).ToArray());
            imageComboBoxEditDeviceType.EditValue = TypeId.Empty;
        }

        internal SearchFunctionality SearchFunctionality { get; private set; }

        internal SerialDiscoverManager SerialDiscoverManager => SerialDiscoverManager.GetManager(typeof(SearchDevices).FullName);

        public SerialCommunicationParametersCollection LastKnownSerialCommunicationParameters { get; set; }

        public Settings UserSettings
        {
            get { return m_UserSettings; }
            set
            {
                m_UserSettings = value;
                if (value != null)
                {
                    textEditStartAddress.Text = value.StartAddress;
                    textEditEndAddress.Text = value.EndAddress;
                    textEditPort.Text = value.Port;
                }
            }
        }

        public ProjectHandler ProjectHandler
        {
            get { return m_ProjectHandler; }
            set
            {
                m_ProjectHandler = value;
                SearchFunctionality = value == null ? null : new SearchFunctionality(value);
                RefreshBarStates();
            }
        }

        /// <summary>
        /// Searching and creating devices needs an open project.
        /// </summary>
        public void RefreshBarStates()
        {
            Enabled = m_ProjectHandler != null && m_ProjectHandler.Project != null;
        }

        public void CancelSearch()
        {
            SerialDiscoverManager.Cancel();
            if (m_TcpSearchDiscoverProtocol != null)
            {
                m_TcpSearchDiscoverProtocol.Cancel();
            }
        }

        /// <summary>
        /// Another project is open: the found devices no longer point at its devices.
        /// </summary>
        public void CancelShowingDifferences()
        {
            foreach (var device in m_FoundDevices)
            {
                device.ResetHandles();
            }
            gridControlResult.RefreshDataSource();
        }

        /// <summary>
        /// The addresses from start to end are given to the search octet by octet ("192.168.0.1-20").
        /// </summary>
        private void simpleButtonStart_Click(object sender, EventArgs e)
        {
            IPAddress startAddress;
            IPAddress endAddress;
            if (!IPAddress.TryParse(textEditStartAddress.Text, out startAddress) || !IPAddress.TryParse(textEditEndAddress.Text, out endAddress)
                || startAddress.GetAddressBytes().Length != 4 || endAddress.GetAddressBytes().Length != 4)
            {
                labelControlState.Text = "Enter the start and end address (IPv4).";
                return;
            }
            byte[] start = startAddress.GetAddressBytes();
            byte[] end = endAddress.GetAddressBytes();
            var range = new IpAddressRange(Enumerable.Range(0, 4).Select(i => start[i] == end[i] ? start[i].ToString() : Math.Min(start[i], end[i]) + "-" + Math.Max(start[i], end[i])).ToArray());
            if (m_UserSettings != null)
            {
                m_UserSettings.StartAddress = textEditStartAddress.Text;
                m_UserSettings.EndAddress = textEditEndAddress.Text;
                m_UserSettings.Port = textEditPort.Text;
            }

            // the empty type searches for every device type
            var devicesToFind = imageComboBoxEditDeviceType.EditValue is TypeId && (TypeId)imageComboBoxEditDeviceType.EditValue != TypeId.Empty
                ? new HashSet<TypeId> { (TypeId)imageComboBoxEditDeviceType.EditValue } : new HashSet<TypeId>(TypeId.GetAllDevices());
            m_FoundDevices.Clear();
            m_TcpSearchDiscoverProtocol = new TcpSearchDiscoverProtocol(new DeviceLessTcpCommunicationFactory());
            m_TcpSearchDiscoverProtocol.DeviceFound += (s, args) => PostToControl(() => AddFoundDevice(args));
            m_TcpSearchDiscoverProtocol.Finished += (s, args) => PostToControl(SearchFinished);
            simpleButtonStart.Enabled = false;
            simpleButtonCancel.Enabled = true;
            labelControlState.Text = "Searching...";
            m_TcpSearchDiscoverProtocol.Discover(range, new PortRange(textEditPort.Text), KernelSettings.Default.TimeoutForModbusTcp, devicesToFind);
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            CancelSearch();
        }

        /// <summary>
        /// The selected devices are created in the project (a device already in it is kept) and then
        /// show the project device they stand for.
        /// </summary>
        private void simpleButtonAddToProject_Click(object sender, EventArgs e)
        {
            var devices = gridViewResult.GetSelectedRows().Select(gridViewResult.GetRow).OfType<TcpSubnetDevice>().ToList();
            if (!devices.Any() || m_ProjectHandler.Project == null)
            {
                return;
            }
            var handles = SearchFunctionality.CreateDevices(devices).ToList();
            foreach (var device in devices)
            {
                device.SetHandles(m_ProjectHandler.Project.Index);
            }
            gridControlResult.RefreshDataSource();
            labelControlState.Text = handles.Count + " device(s) in the project.";
        }

        /// <summary>
        /// The search reports on its own threads; the list is changed on the control's.
        /// </summary>
        private void PostToControl(Action action)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(action);
            }
        }

        private void AddFoundDevice(TcpSubnetDeviceFoundEventArgs args)
        {
            if (m_ProjectHandler == null || m_ProjectHandler.Project == null)
            {
                return;
            }
            m_FoundDevices.Add(new TcpSubnetDevice(m_ProjectHandler.Project.Index, args.TypeId, args.IpAddress, args.GatewayIpAddress, args.Protocol, args.NetMask, args.Port,
                args.MacAddress, args.OrderNumber, args.SerialNumber, args.ModbusAddress));
        }

        private void SearchFinished()
        {
            simpleButtonStart.Enabled = true;
            simpleButtonCancel.Enabled = false;
            labelControlState.Text = m_FoundDevices.Count + " device(s) found.";
        }
    }
}
