#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Utils;


#endregion

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Reflection;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Mask;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraLayout;
	using DevExpress.XtraLayout.Utils;
	using DevExpress.XtraTreeList.Columns;
	using DevExpress.XtraTreeList.Nodes;
	using DevExpress.XtraVerticalGrid;
	using DevExpress.XtraVerticalGrid.Events;
	using DevExpress.XtraVerticalGrid.Rows;
	using log4net;
	using log4net.Core;
	using Siemens.Automation.PMC.Properties;
	using Siemens.Automation.PMC.Runtime;

    /// <summary>
    /// GatewayParameter control
    /// </summary>
    public partial class GatewayParameter : XtraUserControl
    {
        protected static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Fields

        private Project m_Project;
        private INotificationHandlerProject m_NotificationHandlerProject;
        private SubscriptionDisposers m_SubscriptionDisposers;
        private GatewaySettings m_GatewaySettings;
        private IProjectItemHandle m_SlaveHandle;
        private TreeListNode m_TreeListPopupGatewayHotTrackNode;
        private SiemensToolTip m_ToolTip;

        #endregion

        #region Events

        public event EventHandler<EventArgs> BeforePing;

        public event EventHandler<EventArgs> BeforeSetGateway;

        public event EventHandler<EventArgs> AfterSetGateway;

        public event System.EventHandler<System.EventArgs> RefreshGateway;

        public event System.EventHandler<System.EventArgs> ProtocolChanged;

        #endregion

        #region Properties

        public int GatewayHierarchyLevel { get; set; }

        /// <summary>
        /// Current active handle selected on frmConnectedDevice
        /// </summary>
        [Browsable(false)]
        internal IProjectItemHandle GatewayHandle
        {
            get { return m_GatewaySettings.Handle; }
        }

        /// <summary>
        /// Description see property in GatewaySettings
        /// </summary>
        [Browsable(false)]
        internal InterfaceKind InterfaceKind
        {
            get { return m_GatewaySettings.InterfaceKind; }
        }

        private TreeListNode TreeListPopupGatewayHotTrackNode
        {
            get { return m_TreeListPopupGatewayHotTrackNode; }
            set
            {
                if (m_TreeListPopupGatewayHotTrackNode != value)
                {
                    var lastNode = m_TreeListPopupGatewayHotTrackNode;
                    m_TreeListPopupGatewayHotTrackNode = value;
                    treeListPopupGateway.RefreshNode(lastNode);
                    treeListPopupGateway.RefreshNode(m_TreeListPopupGatewayHotTrackNode);
                }
            }
        }

        #endregion

        #region Standard

        public GatewayParameter()
        {
            m_SlaveHandle = ProjectItemHandle.Empty;
            components = new Container();
            InitializeComponent();
            components.AddIfNotExists(barManager);
            components.AddIfNotExists(imageListBoxControlPopupGateway);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Init and subscribe
        /// </summary>
        internal void Init(Project project)
        {
            m_Project = project;
            m_NotificationHandlerProject = m_Project.GetNotificationHandler();
            m_GatewaySettings = new GatewaySettings(ProjectItemHandle.Empty);
            projectItemHandleBindingSource.DataSource = new ProjectItemHandlesView(m_Project.Index.Items, projectItemHandleBindingSource.Filter);

            treeListPopupGateway.SelectImageList = StaticImageList.Instance.GlobalImageList;
                // for proper display of the gateway image in the tree list
            spinEditPort.Properties.Mask.EditMask = EditMaskPatterns.CreateTcpPort();
            spinEditHttpPort.Properties.Mask.EditMask = EditMaskPatterns.CreateTcpPort();
            spinEditModbusAddress.Properties.Mask.EditMask = EditMaskPatterns.CreateModbusAddress();
            spinEditExternalIdentifier.Properties.Mask.EditMask = EditMaskPatterns.CreateModbusAddress();
            spinEditProfibusAddress.Properties.Mask.EditMask = EditMaskPatterns.CreateProfibusAddress();
            textEditHostAddress.Properties.Mask.EditMask = EditMaskPatterns.CreateHostAddress();

            m_SubscriptionDisposers = new SubscriptionDisposers(m_NotificationHandlerProject);
            m_SubscriptionDisposers.Subscribe(
                    ObjectNotification.AfterItemLinkChanged,
                    _ =>
                        {
                            treeListPopupGateway.RefreshDataSource();
                        },
                    DispatchType.Post);

			m_ToolTip = new SiemensToolTip();
			this.m_SubscriptionDisposers.Subscribe(
				ObjectNotification.AfterItemCommunicationValueChanged,
				cs =>
				{
					foreach (var change in cs)
					{
						if (m_GatewaySettings.Handle.Name != change.Handle.Name) continue;
						if (change.CommunicationValueChanged.Name == "Tcp.HostAddress" && !textEditHostAddress.ContainsFocus)
						{
							var hostAddress = change.CommunicationValueChanged.NewValue as HostAddress;
							if (hostAddress != null) textEditHostAddress.Text = hostAddress.IpAddress.ToString();
						}
						else if (change.CommunicationValueChanged.Name == "Tcp.GatewayPort" && !spinEditPort.ContainsFocus)
						{
							spinEditPort.Text = change.CommunicationValueChanged.NewValue.ToString();
						}
						else if (change.CommunicationValueChanged.Name == "Tcp.HttpPort" && !spinEditHttpPort.ContainsFocus)
						{
							spinEditHttpPort.Text = change.CommunicationValueChanged.NewValue.ToString();
						}
						else if (change.CommunicationValueChanged.Name == "Rs485.Protocol")
						{
							DisplayHelper.UpdateImageComboBox(AccLayoutControlItemProtocol, m_GatewaySettings.GetProtocols(false), change.CommunicationValueChanged.NewValue);
						}
						else if (change.CommunicationValueChanged.Name == "ModbusAddress" && !spinEditModbusAddress.ContainsFocus)
						{
							spinEditModbusAddress.Text = change.CommunicationValueChanged.NewValue.ToString();
						}
						else if (change.CommunicationValueChanged.Name == "ExternalIdentifier" && !spinEditExternalIdentifier.ContainsFocus)
						{
							spinEditExternalIdentifier.Text = change.CommunicationValueChanged.NewValue.ToString();
						}
						else if (change.CommunicationValueChanged.Name == "Rs485.BaudRate")
						{
							DisplayHelper.UpdateImageComboBox(AccLayoutControlItemBaudRate, m_GatewaySettings.GetBaudRates(), change.CommunicationValueChanged.NewValue);
						}
						else if (change.CommunicationValueChanged.Name == "Rs485.Format")
						{
							DisplayHelper.UpdateImageComboBox(AccLayoutControlItemFormat, m_GatewaySettings.GetFormats(), change.CommunicationValueChanged.NewValue);
						}
						else if (change.CommunicationValueChanged.Name == "Profibus.Address" && !spinEditProfibusAddress.ContainsFocus)
						{
							spinEditProfibusAddress.Text = change.CommunicationValueChanged.NewValue.ToString();
						}
					}
				},
				DispatchType.Post);

            UpdateReadOnlyState();

            Runtime.Instance.AfterRuntimeModeChanged += Runtime_AfterRuntimeModeChanged;
        }

        /// <summary>
        /// Method for subscribed events
        /// </summary>
        internal void RefreshData(InterfaceKind pcInterfaceKind, IProjectItemHandle selectedHandle)
        {
            var pathTuples = new List<Tuple<InterfaceKind, IProjectItemHandle, IProjectItemHandle>>();
            IProjectItemHandle slave = selectedHandle;
            IProjectItemHandle master;
            InterfaceKind interfaceKind;

            do
            {
                master = slave.GetGatewayParent().ToNotNull();
                interfaceKind = master.Communication.DeviceInterface.FromDeviceInterface();
                pathTuples.Add(new Tuple<InterfaceKind, IProjectItemHandle, IProjectItemHandle>(interfaceKind, master, slave));
                slave = master;
            } while (master.GetGatewayParent().IsNotNull());

            pathTuples.Reverse();
            pathTuples[0] = new Tuple<InterfaceKind, IProjectItemHandle, IProjectItemHandle>(pcInterfaceKind, pathTuples[0].Item2, pathTuples[0].Item3);
            var pathTuple = pathTuples.Skip(GatewayHierarchyLevel - 1).FirstOrDefault();
            if (pathTuple == null)
            {
                interfaceKind = InterfaceKind.Undefined;
                master = ProjectItemHandle.Empty;
                slave = ProjectItemHandle.Empty;
            }
            else
            {
                interfaceKind = pathTuple.Item1;
                master = pathTuple.Item2;
                slave = pathTuple.Item3; // the slave one level below the gateway hierarchy
            }

            m_SlaveHandle = slave;
            m_GatewaySettings = CommunicationDisplayFactory.CreateGateway(interfaceKind, master);
            ShowPingResult(PingResult.Hide);
            UpdateGateway();
        }

        internal void ResetGateway(InterfaceKind interfaceKind)
        {
            m_GatewaySettings = new GatewaySettings(ProjectItemHandle.Empty) { InterfaceKind = interfaceKind };
            ShowPingResult(PingResult.Hide);
            SetGateway(ProjectItemHandle.Empty);
            UpdateGateway();
        }

        protected override void Dispose(bool disposing)
        {
            if (m_SubscriptionDisposers != null)
            {
                m_SubscriptionDisposers.Dispose();
            }

            Runtime.Instance.AfterRuntimeModeChanged -= Runtime_AfterRuntimeModeChanged;

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public void ChangeCulture(CultureInfo culture)
        {
            new ApplyResources(this).Do(culture);
        }

        public Image GetImage()
        {
            return m_GatewaySettings.GetImage();
        }

        public IEnumerable<CommunicationDisplayControl.CockpitCommunicationReportData> GetVisibleLines()
        {
            foreach (var x in AccLayoutControlGroup.Items.Where(IsVisibleLine).Cast<LayoutControlItem>().Select(x => new CommunicationDisplayControl.CockpitCommunicationReportData
                                                                                                                         { Name = x.Text, Value = x.Control.Text }))
            {
                yield return x;
            }

            foreach (CategoryRow row in propertyGridControlParameter.Rows)
            {
                foreach (PGridEditorRow childRow in row.ChildRows)
                {
                    yield return new CommunicationDisplayControl.CockpitCommunicationReportData
                                     {
                                         SubSection = row.Properties.Caption,
                                         Name = childRow.Properties.Caption,
                                         Value = propertyGridControlParameter.GetCellDisplayText(childRow, 0)
                                     };
                }
            }
        }

        #endregion

        #region Event Handling

        private void Runtime_AfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            UpdateReadOnlyState(e.Running);
        }

        #region button item

        /// <summary>
        /// Read settings from gateway
        /// </summary>
        private void barButtonItemUpload_ItemClick(object sender, ItemClickEventArgs e)
        {
            UpdateEditorValues();
            Cursor = Cursors.WaitCursor;
            try
            {
                var device = GatewayHandle.GetBody<Device>();
                device.CmdDeviceAction(
                    (Business.Properties.Command)device.GetParameterSet().DictionaryCommands["ReadConnectionSettings"],
                    x =>
                    {
                        ((IConnectionProperties)x).ConnectionProperties = () => (PropertyGridProperties)propertyGridControlParameter.GetSource();
                    });

                UpdateGateway();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Ping to gateway
        /// </summary>
        private void barButtonItemPing_ItemClick(object sender, ItemClickEventArgs e)
        {
            var enabled = barButtonItemPing.Enabled;
            barButtonItemPing.Enabled = false;
            try
            {
                var pingResult = Ping(m_GatewaySettings.Handle);
                ShowPingResult(pingResult);
            }
            finally
            {
                barButtonItemPing.Enabled = enabled;
            }
        }

        /// <summary>
        /// Open web administration of device
        /// </summary>
        private void barButtonItemWebAdmin_ItemClick(object sender, ItemClickEventArgs e)
        {
            var urlText = "http://" + textEditHostAddress.Text;
            try
            {
                Process.Start(string.Format(urlText, CultureInfo.CurrentUICulture.Parent.Name));
            }
            catch (Win32Exception exception)
            {
                s_Logger.ErrorFormat("There is no default browser defined, cannot show link {1}, exception = {0}", exception, urlText);
            }
            catch (Exception exception)
            {
                s_Logger.ErrorFormat("There was an error showing location {1} in browser, exception = {0}", exception, urlText);
            }
        }

        #endregion

        #region spin edit

        /// <summary>
        /// Valid entries of spin edits
        /// </summary>
        private void spinEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            var spinEdit = (SpinEdit)sender;
            e.NewValue = SpinEditExtensions.HandleEditValueChanging(e.OldValue, e.NewValue, Convert.ToInt32(spinEdit.Properties.MinValue), Convert.ToInt32(spinEdit.Properties.MaxValue));
        }

        #endregion

        #region popup container control gateway

        private void popupContainerControlGateway_VisibleChanged(object sender, EventArgs e)
        {
            treeListPopupGateway.OptionsView.ShowAutoFilterRow = false;
            treeListPopupGateway.ClearColumnsFilter();
            imageListBoxControlPopupGateway.DataSource = CommunicationDisplayFactory.CreateGatewayNewDevices(m_GatewaySettings.InterfaceKind, m_SlaveHandle);
            treeListPopupGateway.Focus();
            treeListPopupGateway.SetFocusedNode(treeListPopupGateway.FindNodeByFieldValue(colPopupGatewayTreeListName.FieldName, m_GatewaySettings.Handle.Name));
        }

        #endregion

        #region property grid

        /// <summary>
        /// Value color for properties that have no color definition until now
        /// </summary>
        private void propertyGridControlParameter_CustomDrawRowValueCell(object sender, CustomDrawRowValueCellEventArgs e)
        {
            e.Appearance.BackColor = new Color();
        }

        /// <summary>
        /// Different editors for properties
        /// </summary>
        private void propertyGridControlParameter_CustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            var propertyGridProperty = GetProperty(sender as PropertyGridControl, e.Row);
            if (propertyGridProperty == null || propertyGridProperty.EditorFormat == null)
                return;

            switch (propertyGridProperty.EditorFormat)
            {
                case "IPAddress":
                case "SubnetMask":
                case "Gateway":
                case "Slot1_PROFINET_IPAddress":
                case "Slot1_PROFINET_Subnet":
                case "Slot1_PROFINET_Gateway":
                case "Slot1_PROFINET_SNTPServer":
                case "Slot2_PROFINET_IPAddress":
                case "Slot2_PROFINET_Subnet":
                case "Slot2_PROFINET_Gateway":
                case "Slot2_PROFINET_SNTPServer":
                    e.RepositoryItem = new RepositoryItemTextEdit
                                           {
                                               Mask =
                                                   {
                                                       MaskType = MaskType.RegEx,
                                                       EditMask = EditMaskPatterns.CreateIpAddress(),
                                                       ShowPlaceHolders = false
                                                   }
                                           };
                    break;

                case "Protocol":
                case "Slot1_PROFINET_Protocol":
                case "Slot2_PROFINET_Protocol":
                    e.RepositoryItem = new RepositoryItemImageComboBox { Mask = { MaskType = MaskType.None } };
                    ((RepositoryItemImageComboBox)e.RepositoryItem).Items.AddRange(m_GatewaySettings.GetTcpProtocols(true)
                                                                                                    .Select(eProtocol => new ImageComboBoxItem(eProtocol.Item1, ((int)eProtocol.Item2).ToString())).ToArray());
                    break;

                case "DHCP":
                    e.RepositoryItem = new RepositoryItemImageComboBox { Mask = { MaskType = MaskType.None } };
                    ((RepositoryItemImageComboBox)e.RepositoryItem).Items.AddRange(m_GatewaySettings.GetDhcpOnOff().Select(o => new ImageComboBoxItem(o.Item1, o.Item2.ToString())).ToArray());
                    break;

                case "MACAddress":
                case "Slot1_PROFINET_MACAddress_1":
                case "Slot1_PROFINET_MACAddress_2":
                case "Slot1_PROFINET_MACAddress_3":
                case "Slot2_PROFINET_MACAddress_1":
                case "Slot2_PROFINET_MACAddress_2":
                case "Slot2_PROFINET_MACAddress_3":
                    break;

                case "Slot1_RS485_Address":
                case "Slot2_RS485_Address":
                case "ModbusAddress":
                    var repositoryItemSpinEdit = new RepositoryItemSpinEdit();
                    repositoryItemSpinEdit.MinValue = (int)propertyGridProperty.MinValue;
                    repositoryItemSpinEdit.MaxValue = (int)propertyGridProperty.MaxValue;
                    repositoryItemSpinEdit.Mask.MaskType = MaskType.RegEx;
                    repositoryItemSpinEdit.Mask.ShowPlaceHolders = false;
                    repositoryItemSpinEdit.Mask.EditMask = EditMaskPatterns.CreateFrom((int)propertyGridProperty.MinValue, (int)propertyGridProperty.MaxValue);
                    e.RepositoryItem = repositoryItemSpinEdit;
                    break;

                case "ExternalIdentifier":
                    var repositoryItemSpinEdit2 = new RepositoryItemSpinEdit();
                    repositoryItemSpinEdit2.MinValue = (int)propertyGridProperty.MinValue;
                    repositoryItemSpinEdit2.MaxValue = (int)propertyGridProperty.MaxValue;
                    repositoryItemSpinEdit2.Mask.MaskType = MaskType.RegEx;
                    repositoryItemSpinEdit2.Mask.ShowPlaceHolders = false;
                    repositoryItemSpinEdit2.Mask.EditMask = EditMaskPatterns.CreateFrom((int)propertyGridProperty.MinValue, (int)propertyGridProperty.MaxValue);
                    e.RepositoryItem = repositoryItemSpinEdit2;
                    break;

                case "Slot1_RS485_BaudRate":
                case "Slot2_RS485_BaudRate":
                    var repositoryItemImageComboBox1 = new RepositoryItemImageComboBox { Mask = { MaskType = MaskType.None } };
                    repositoryItemImageComboBox1.Items.AddRange(m_GatewaySettings.GetBaudRates().Select(o => new ImageComboBoxItem(o.Item1, o.Item2)).ToArray());
                    e.RepositoryItem = repositoryItemImageComboBox1;
                    break;

                case "Slot1_RS485_BitSettings":
                case "Slot2_RS485_BitSettings":
                    var repositoryItemImageComboBox2 = new RepositoryItemImageComboBox { Mask = { MaskType = MaskType.None } };
                    repositoryItemImageComboBox2.Items.AddRange(m_GatewaySettings.GetFormats().Select(o => new ImageComboBoxItem(o.Item1, o.Item2)).ToArray());
                    e.RepositoryItem = repositoryItemImageComboBox2;
                    break;

                case "Slot1_RS485_Protocol":
                case "Slot2_RS485_Protocol":
                    var repositoryItemImageComboBox3 = new RepositoryItemImageComboBox { Mask = { MaskType = MaskType.None } };
                    repositoryItemImageComboBox3.Items.AddRange(m_GatewaySettings.GetProtocols(true).Select(o => new ImageComboBoxItem(o.Item1, o.Item2)).ToArray());
                    e.RepositoryItem = repositoryItemImageComboBox3;
                    break;

                case "Slot1_RS485_ResponseTime":
                case "Slot2_RS485_ResponseTime":
                case "Slot1_PROFIBUSAddress":
                case "Slot2_PROFIBUSAddress":
                    var repositoryItemSpinEdit3 = new RepositoryItemSpinEdit();
                    repositoryItemSpinEdit3.MinValue = (int)propertyGridProperty.MinValue;
                    repositoryItemSpinEdit3.MaxValue = (int)propertyGridProperty.MaxValue;
                    repositoryItemSpinEdit3.Mask.MaskType = MaskType.RegEx;
                    repositoryItemSpinEdit3.Mask.ShowPlaceHolders = false;
                    repositoryItemSpinEdit3.Mask.EditMask = EditMaskPatterns.CreateFrom((int)propertyGridProperty.MinValue, (int)propertyGridProperty.MaxValue);
                    e.RepositoryItem = repositoryItemSpinEdit3;
                    break;

                case "Slot1_PROFINET_StationName":
                case "Slot2_PROFINET_StationName":
                    var repositoryItemTextEdit = new RepositoryItemTextEdit();
                    repositoryItemTextEdit.Validating += (sTmp, eTmp) =>
                                                             {
                                                                 var textEdit = (TextEdit)sTmp;
                                                                 eTmp.Cancel = textEdit.EditValue != null && !Regex.IsMatch((string)textEdit.EditValue, EditMaskPatterns.CreateStationName());
                                                             };
                    e.RepositoryItem = repositoryItemTextEdit;
                    break;
            }
        }

        #endregion

        #region image list box

        /// <summary>
        /// Create the selected new gateway device and set it as gateway
        /// </summary>
        private void imageListBoxControlPopupGateway_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var listBox = (ImageListBoxControl)sender;
            var newGatewayDevice = listBox.SelectedItem as NewGatewayDevice;
            Cursor = Cursors.WaitCursor;
            try
            {
                CommandProcessor.Instance.Do(new CommandFunction(m_NotificationHandlerProject, () => Business.Commands.Resources.CommandSetItemValue_Text, () =>
                {
                    IProjectItemHandle gatewayHandle = ProjectItemHandle.Empty;
                    if (newGatewayDevice != null && newGatewayDevice.TypeId != TypeId.Empty)
                    {
                        ICreatorCommand command = new CommandNewProjectItem(m_Project.ObjectHandler, newGatewayDevice.TypeId, InsertPosition.Above, m_SlaveHandle, string.Empty, false);
                        CommandProcessor.Instance.Do(command);
                        gatewayHandle = command.Handles.First();
                    }

                    SetGateway(gatewayHandle);
                    return CommandResult.Success;
                }));

                if (m_SlaveHandle.IsNotNull())
                {
                    CommandProcessor.Instance.Do(new CommandSetCurrentItem(m_SlaveHandle));
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Select item on mouse hover
        /// </summary>
        private void imageListBoxControlPopupGateway_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var listBox = (ImageListBoxControl)sender;
            listBox.Focus();
            listBox.SelectedIndex = listBox.HotItemIndex;
        }

        #endregion

        #region treeList

        /// <summary>
        /// Node image
        /// </summary>
        private void treeListPopupGateway_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            e.NodeImageIndex = e.Node.GetItem<IProjectItemHandle>().ToNotNull().TypeId.GetDefaultImageIndex();
        }

        /// <summary>
        /// Select item
        /// </summary>
        private void treeListPopupGateway_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            var treeList = ((TreeList)sender);
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Down:
                    treeList.FocusedNode = treeList.Selection.OfType<TreeListNode>().FirstOrDefault();
                    break;
            }
        }

        /// <summary>
        /// Confirm selection by key
        /// </summary>
        private void treeListPopupGateway_KeyPress(object sender, KeyPressEventArgs e)
        {
            var treeList = ((TreeList)sender);
            if (e.KeyChar == '\r')
            {
                if (treeList.FocusedNode == null || !CommunicationDisplayFactory.IsGatewayEnabled(m_GatewaySettings.InterfaceKind, treeList.FocusedNode.GetItem<IProjectItemHandle>(), m_SlaveHandle))
                {
                    return;
                }
                CommandProcessor.Instance.Do(new CommandFunction(m_NotificationHandlerProject, () => Business.Commands.Resources.CommandSetItemValue_Text, () =>
                {
                    SetGateway(treeList.FocusedNode.GetItem<IProjectItemHandle>());
                    return CommandResult.Success;
                }));
            }
        }

        /// <summary>
        /// Deselect item when list leaves focus
        /// </summary>
        private void treeListPopupGateway_Leave(object sender, EventArgs e)
        {
            TreeListPopupGatewayHotTrackNode = null;
        }

        /// <summary>
        /// Select item
        /// </summary>
        private void treeListPopupGateway_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var treeList = (TreeList)sender;
            var hitInfo = treeList.CalcHitInfo(treeList.PointToClient(Control.MousePosition));
            if (hitInfo.HitInfoType != HitInfoType.Cell)
            {
                return;
            }
            if (!CommunicationDisplayFactory.IsGatewayEnabled(m_GatewaySettings.InterfaceKind, hitInfo.Node.GetItem<IProjectItemHandle>(), m_SlaveHandle))
            {
                return;
            }

            CommandProcessor.Instance.Do(new CommandFunction(m_NotificationHandlerProject, () => Business.Commands.Resources.CommandSetItemValue_Text, () =>
            {
                SetGateway(hitInfo.Node.GetItem<IProjectItemHandle>());
                return CommandResult.Success;
            }));
        }

        /// <summary>
        /// Focus item on mouse hover
        /// </summary>
        private void treeListPopupGateway_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var treeList = (TreeList)sender;
            var hitInfo = treeList.CalcHitInfo(new Point(e.X, e.Y));
            TreeListPopupGatewayHotTrackNode = hitInfo.HitInfoType == HitInfoType.Cell ? hitInfo.Node : null;
            if (TreeListPopupGatewayHotTrackNode != null)
            {
                if (!treeList.ContainsFocus)
                {
                    treeList.Focus();
                }

                treeList.Selection.Clear();
                treeList.Selection.Add(TreeListPopupGatewayHotTrackNode);
            }
        }

        /// <summary>
        /// Mark hot track item for selection and highlight selectable gateways
        /// </summary>
        private void treeListPopupGateway_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            var treeList = (TreeList)sender;

            if (e.Node == treeList.FocusedNode)
            {
                e.Appearance.BackColor = Color.White;
            }
            if (treeList.Selection.Contains(e.Node))
            {
                e.Appearance.BackColor = Color.FromArgb(182, 196, 211);
            }
            if (!treeList.ContainsFocus)
            {
                e.Appearance.BackColor = Color.White;
            }
            if (e.Node == null || e.Node == treeList.Nodes.AutoFilterNode)
            {
                return;
            }
            if (!CommunicationDisplayFactory.IsGatewayEnabled(m_GatewaySettings.InterfaceKind, e.Node.GetItem<IProjectItemHandle>(), m_SlaveHandle))
            {
                e.Appearance.ForeColor = Color.DarkGray;
            }
        }

        /// <summary>
        /// Suppress editor (for enter key)
        /// </summary>
        private void treeListPopupGateway_ShowingEditor(object sender, CancelEventArgs e)
        {
            var treeList = ((TreeList)sender);
            e.Cancel = treeList.FocusedNode != treeList.Nodes.AutoFilterNode;
        }

        #endregion

        #region image combobox edit

        private void imageComboBoxEditModuleInterface_EditValueChanged(object sender, EventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () =>
                {
                    m_GatewaySettings.SetGatewayInterface((string)editor.EditValue);
                    UpdateGateway();
                });
        }

        private void imageComboBoxEditModuleInterfaceUDC_EditValueChanged(object sender, EventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () => m_SlaveHandle.Communication.GWCOMSlot = (string)editor.EditValue);

            m_SlaveHandle.Communication.PCInterface = m_SlaveHandle.Communication.GWCOMSlot == string.Empty ? "OverGateway" : "OverGateway " + m_SlaveHandle.Communication.GWCOMSlot;
        }

        private void imageComboBoxEditBaudRate_EditValueChanged(object sender, EventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () => m_GatewaySettings.Handle.Communication.Rs485.BaudRate = (BaudRate)editor.EditValue);
        }

        private void imageComboBoxEditFormat_EditValueChanged(object sender, EventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () => m_GatewaySettings.Handle.Communication.Rs485.Format = (Format)editor.EditValue);
            
        }

        private void imageComboBoxEditProtocol_EditValueChanged(object sender, EventArgs e)
        {
            var editor = (ImageComboBoxEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () =>
                {
                    m_GatewaySettings.Handle.Communication.Rs485.Protocol = (SerialProtocolType)editor.EditValue;
                    Business.Notification.EventHandlerExtensions.Trigger(this, ProtocolChanged);
                });
        }

        #endregion

        #region extended expander group

        private void AccLayoutControlGroupParameter_Click(object sender, EventArgs e)
        {
            Business.Notification.EventHandlerExtensions.Trigger(this, RefreshGateway);
        }

        #endregion

        #endregion

        #region Helper Methods

        private PingResult Ping(IProjectItemHandle handle)
        {
            UpdateEditorValues();
            ShowPingResult(PingResult.Hide);
            Business.Notification.EventHandlerExtensions.Trigger(this, BeforePing);
            if (handle.IsNull)
            {
                return PingResult.Hide;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                var device = handle.GetBody<Device>();
                device.CmdDeviceAction(
                    (Business.Properties.Command)device.GetParameterSet().DictionaryCommands["Ping"],
                    x =>
                    {
                        x.CheckConfiguration = false;
                        x.DisableProgressBar = true;
                        x.DisableCommunicationError = true;
                        x.IsQuiet = true;
                        x.ValidateDevice = false;
                    });

                return device.CmdDeviceActionSucceed ? PingResult.Success : PingResult.Failed;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Show the result of ping action - the overlay label in web administration button has to be in sync with the ping button icon
        /// </summary>
        internal /*for test purposes*/ void ShowPingResult(PingResult pingResult)
        {
            if (pingResult != PingResult.Hide && m_GatewaySettings.Handle.IsNotNull())
            {
                var mainWindow = Application.OpenForms["FormMain"];
                Point ptLocation = new Point(mainWindow.Left - 90 + mainWindow.Width / 2, mainWindow.Top - 20 + mainWindow.Height / 4 * 3);
                if (pingResult == PingResult.Success)
                {
                    barButtonItem1.ImageUri.Uri = @"Apply";
                    barButtonItem1.Visibility = BarItemVisibility.Always;
                    barStaticItem1.Caption = Resource.PingOkay;
                    barStaticItem1.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    barButtonItem1.ImageUri.Uri = @"Cancel";
                    barButtonItem1.Visibility = BarItemVisibility.Always;
                    barStaticItem1.Caption = Resource.PingFailed;
                    barStaticItem1.Visibility = BarItemVisibility.Always;
                }
            }
            else if (pingResult == PingResult.Hide)
            {
                barButtonItem1.Visibility = BarItemVisibility.Never;
                barStaticItem1.Visibility = BarItemVisibility.Never;
            }
        }

        private IEnumerable<BaseEdit> GetEditors()
        {
            yield return textEditHostAddress;
            yield return imageComboBoxEditModuleInterface;
            yield return spinEditPort;
            yield return spinEditHttpPort;
            yield return spinEditModbusAddress;
            yield return spinEditExternalIdentifier;
            yield return imageComboBoxEditProtocol;
            yield return imageComboBoxEditBaudRate;
            yield return imageComboBoxEditFormat;
            yield return spinEditProfibusAddress;
        }

        private static PropertyGridProperty GetProperty(PropertyGridControl control, BaseRow row)
        {
            if (control != null)
            {
                var properties = control.GetSource() as PropertyGridProperties;
                if (properties != null)
                {
                    if (row.Index >= 0 && properties.Count > row.Index)
                    {
                        return properties.FirstOrDefault(x => x.Name.Replace("/", "_").ToString() == row.Name.Substring(3));
                    }
                }
            }
            return null;
        }

        private bool IsVisibleLine(BaseLayoutItem item)
        {
            var accItem = item as LayoutControlItem;
            return accItem != null && accItem.Visibility == LayoutVisibility.Always && accItem.Control != null && !string.IsNullOrEmpty(accItem.Control.Text);
        }

        private void UpdateEditorValues()
        {
            foreach (var editor in GetEditors())
            {
                editor.DoValidate();
            }
        }

        private void UpdateGateway()
        {
            AccLayoutControlItemGateway.Visibility = CommunicationDisplayFactory.IsGatewayPossible(m_GatewaySettings.InterfaceKind, m_SlaveHandle) ? LayoutVisibility.Always : LayoutVisibility.Never;
            popupContainerEditGateway.EditValue = m_GatewaySettings.Handle.Name;

            AccLayoutControlItemHostAddress.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemModuleInterface.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemPort.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemHttpPort.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemModbusAddress.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemBaudRate.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemFormat.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemProtocol.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemProfibusAddress.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemModuleInterfaceUDC.Visibility = LayoutVisibility.Never;
            AccLayoutControlItemExternalIdentifier.Visibility = LayoutVisibility.Never;

            if (m_GatewaySettings.Handle.IsNotNull())
            {
                switch (m_GatewaySettings.InterfaceKind)
                {
                    case InterfaceKind.SerialTD500:
                    case InterfaceKind.SerialTD400:
                    case InterfaceKind.Bluetooth:
                        break;

                    case InterfaceKind.Ethernet:
                        AccLayoutControlItemHostAddress.Visibility = LayoutVisibility.Always;
                        textEditHostAddress.EditValue = m_GatewaySettings.Handle.Communication.Tcp.HostAddress.ToStorageString();
                        if (m_GatewaySettings.Handle.IsUDCGateway)
                        {
                            AccLayoutControlItemExternalIdentifier.Visibility = LayoutVisibility.Always;
                        }
                        spinEditExternalIdentifier.EditValue = m_GatewaySettings.Handle.Communication.ExternalIdentifier;

                        if (m_GatewaySettings.Handle.TypeId == TypeId.UDC)
                        {
                            AccLayoutControlItemHttpPort.Visibility = LayoutVisibility.Always;
                            spinEditHttpPort.EditValue = m_GatewaySettings.Handle.Communication.Tcp.HttpPort;

                            if (m_SlaveHandle.Communication.IsRs485)
                            {
                                DisplayHelper.UpdateImageComboBox(AccLayoutControlItemModuleInterfaceUDC, m_GatewaySettings.GetModuleInterfaces(), m_SlaveHandle.Communication.GWCOMSlot);
                                AccLayoutControlItemModuleInterface.Visibility = LayoutVisibility.Never;
                                AccLayoutControlItemModuleInterfaceUDC.Visibility = LayoutVisibility.Always;
                            }

                            if (m_SlaveHandle.Communication.IsTcp)
                            {
                                AccLayoutControlItemModuleInterface.Visibility = LayoutVisibility.Never;
                                AccLayoutControlItemModuleInterfaceUDC.Visibility = LayoutVisibility.Never;
                            }
                        }
                        else
                        {
                            DisplayHelper.UpdateImageComboBox(AccLayoutControlItemModuleInterface, m_GatewaySettings.GetModuleInterfaces(), m_GatewaySettings.GetModuleInterface());
                        }

                        AccLayoutControlItemPort.Visibility = LayoutVisibility.Always;
                        spinEditPort.EditValue = m_GatewaySettings.Handle.Communication.Tcp.GatewayPort;
                        DisplayHelper.UpdateImageComboBox(AccLayoutControlItemProtocol, m_GatewaySettings.GetProtocols(false), m_GatewaySettings.Handle.Communication.Rs485.Protocol);
                        // shared rs485 settings!
                        break;

                    case InterfaceKind.Profibus:
                        AccLayoutControlItemProfibusAddress.Visibility = LayoutVisibility.Always;
                        spinEditProfibusAddress.EditValue = m_GatewaySettings.Handle.Communication.Profibus.Address;
                        break;

                    case InterfaceKind.Step7:
                        this.AccLayoutControlItemGateway.Control.Enabled = false;
                        break;

                    case InterfaceKind.SerialUndefined:
                    case InterfaceKind.Serial:
                        if (m_GatewaySettings.Handle.TypeId != TypeId.TD400)
                        {
                            AccLayoutControlItemModbusAddress.Visibility = LayoutVisibility.Always;
                            spinEditModbusAddress.EditValue = m_GatewaySettings.Handle.Communication.ModbusAddress;
                        }
                        if (m_GatewaySettings.Handle.IsUDCGateway)
                        {
                            AccLayoutControlItemExternalIdentifier.Visibility = LayoutVisibility.Always;
                        }
                        spinEditExternalIdentifier.EditValue = m_GatewaySettings.Handle.Communication.ExternalIdentifier;

                        if (GatewayHierarchyLevel == 1 && m_GatewaySettings.Handle.TypeId != TypeId.TD400)
                        {
                            DisplayHelper.UpdateImageComboBox(AccLayoutControlItemBaudRate, m_GatewaySettings.GetBaudRates(), m_GatewaySettings.Handle.Communication.Rs485.BaudRate);
                            DisplayHelper.UpdateImageComboBox(AccLayoutControlItemFormat, m_GatewaySettings.GetFormats(), m_GatewaySettings.Handle.Communication.Rs485.Format);
                        }
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            propertyGridControlParameter.SetSource(m_GatewaySettings.GetProperties());
            UpdateSize();
            UpdateReadOnlyState();
            SetBarButtonItemWebAdminVisibility();
        }

        private void UpdateSize()
        {
            DisplayHelper.AdjustPropertyGrid(AccLayoutControlItemParameter, AccLayoutControlGroupParameter);
            int iHeight = 38;

            if (AccLayoutControlItemGateway.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemGateway.Size.Height;
            }
            if (AccLayoutControlItemHostAddress.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemHostAddress.Size.Height;
            }
            else
            {
                iHeight++;
            }
            if (AccLayoutControlItemModuleInterface.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemModuleInterface.Size.Height;
            }
            else
            {
                iHeight++;
            }
            if (AccLayoutControlItemPort.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemPort.Size.Height;
            }
            else
            {
                iHeight++;
            }
            if (AccLayoutControlItemHttpPort.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemHttpPort.Size.Height;
            }
            else
            {
                iHeight++;
            }
            if (AccLayoutControlItemProtocol.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemProtocol.Size.Height;
            }
            else
            {
                iHeight++;
            }
            if (AccLayoutControlItemModbusAddress.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemModbusAddress.Size.Height;
            }
            else
            {
                iHeight++;
            }
            if (AccLayoutControlItemExternalIdentifier.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemExternalIdentifier.Size.Height;
            }
            else
            {
                iHeight++;
            }
            if (AccLayoutControlItemBaudRate.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemBaudRate.Size.Height;
            }
            else
            {
                iHeight++;
            }
            if (AccLayoutControlItemFormat.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemFormat.Size.Height;
            }
            else
            {
                iHeight++;
            }
            if (AccLayoutControlItemProfibusAddress.Visibility == LayoutVisibility.Always)
            {
                iHeight += AccLayoutControlItemProfibusAddress.Size.Height;
            }
            else
            {
                iHeight++;
            }

            if (AccLayoutControlGroupParameter.Visibility == LayoutVisibility.Always)
            {
                if (AccLayoutControlGroupParameter.Expanded)
                {
                    iHeight += 52; // border, +/- row, separator, PropertyGrid header, .....
                    iHeight += AccLayoutControlItemParameter.MinSize.Height; // previous 120, 52 (no PropertyGrid header line)
                }
                else
                {
                    iHeight += 20; // separator, ...., spinner + border
                }
            }

            Size = new Size(Size.Width, iHeight);
            MinimumSize = new Size(0, iHeight);

            if (AccLayoutControlGroupParameter.Visibility == LayoutVisibility.Always && AccLayoutControlGroupParameter.Expanded)
            {
                iHeight -= AccLayoutControlItemParameter.MinSize.Height; // max height of property grid = remove min height
                iHeight += AccLayoutControlItemParameter.MaxSize.Height; // max size of parameter line, previous 660, 52 (no PropertyGrid header line)
            }
            MaximumSize = new Size(0, iHeight);
        }

        private void UpdateReadOnlyState(bool? isRuntimeRunning = null)
        {
            layoutControl.BeginUpdate();
            try
            {
                var isEditable = !(isRuntimeRunning ?? Runtime.Instance.Running) && !m_Project.IsStep7Project;
                foreach (var editor in GetEditors())
                {
                    var ctrl = (Control)editor;
                    ctrl.Enabled = isEditable;
#if DEBUG
                    ctrl.Enabled = isEditable;
#endif
                }
                popupContainerEditGateway.Enabled = isEditable;
                var properties = (PropertyGridProperties)propertyGridControlParameter.GetSource();
                barButtonItemUpload.Enabled = isEditable && properties != null && properties.Any();
            }
            finally
            {
                layoutControl.EndUpdate();
            }
        }

        private void SetBarButtonItemWebAdminVisibility()
        {
            if (m_GatewaySettings.Handle.TypeId == TypeId.PAC5100 || m_GatewaySettings.Handle.TypeId == TypeId.PAC5200 || m_GatewaySettings.Handle.TypeId == TypeId.UMG)
            {
                barButtonItemWebAdmin.Visibility = BarItemVisibility.Always;
            }
            else
            {
                barButtonItemWebAdmin.Visibility = BarItemVisibility.Never;
            }
        }

        private void SetGateway(IProjectItemHandle gatewayHandle)
        {
            popupContainerEditGateway.ClosePopup();
            Cursor = Cursors.WaitCursor;
            try
            {
                Business.Notification.EventHandlerExtensions.Trigger(this, BeforeSetGateway);
                CommandProcessor.Instance.Do(new CommandSetGatewayDevice(gatewayHandle, m_SlaveHandle, true, false));
                m_GatewaySettings = CommunicationDisplayFactory.CreateGateway(m_GatewaySettings.InterfaceKind, gatewayHandle);
                Business.Notification.EventHandlerExtensions.Trigger(this, AfterSetGateway);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void textEditHostAddress_Validated(object sender, EventArgs e)
        {
            var textEdit = (TextEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () =>
                {
                    m_GatewaySettings.Handle.Communication.Tcp.HostAddress = HostAddress.FromStorageString((string)textEdit.EditValue);
                });
            ShowPingResult(PingResult.Hide);
        }

        private void spinEditModbusAddress_Validated(object sender, EventArgs e)
        {
            var spinEdit = (SpinEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () => m_GatewaySettings.Handle.Communication.ModbusAddress = Convert.ToInt32(spinEdit.EditValue));
        }

        private void spinEditPort_Validated(object sender, EventArgs e)
        {
            var spinEdit = (SpinEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () =>
                {
                    m_GatewaySettings.Handle.Communication.Tcp.GatewayPort = Convert.ToInt32(spinEdit.EditValue);
                });

            //HACK: COM800 -> Port -> have to be set to GatewayPort too!
            if (m_GatewaySettings.Handle.TypeId == TypeId.UMG || m_GatewaySettings.Handle.TypeId == TypeId.COM800)
            {
                m_GatewaySettings.Handle.Communication.Tcp.Port = Convert.ToUInt16(spinEdit.EditValue);
            }
        }

        private void spinEditProfibusAddress_Validated(object sender, EventArgs e)
        {
            var spinEdit = (SpinEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () => m_GatewaySettings.Handle.Communication.Profibus.Address = Convert.ToInt32(spinEdit.EditValue));
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.barButtonItem1.Visibility = BarItemVisibility.Never;
            this.barStaticItem1.Visibility = BarItemVisibility.Never;
        }

		private void spinEditExternalIdentifier_EditValueChanging(object sender, ChangingEventArgs e)
		{
			var spinEdit = (SpinEdit) sender;
			e.NewValue = SpinEditExtensions.HandleEditValueChanging(e.OldValue, e.NewValue, Convert.ToInt32(spinEdit.Properties.MinValue), Convert.ToInt32(spinEdit.Properties.MaxValue));
		}

		private void spinEditExternalIdentifier_Validated(object sender, EventArgs e)
		{
			var spinEdit = (SpinEdit) sender;
			DisplayHelper.SetItemValue(sender, m_NotificationHandlerProject, () => m_GatewaySettings.Handle.Communication.ExternalIdentifier = Convert.ToInt32(spinEdit.EditValue));
		}

		private void spinEditExternalIdentifier_Validating(object sender, CancelEventArgs e)
		{
			var spinEdit = (SpinEdit) sender;
			int NewValue = Convert.ToInt32(spinEdit.EditValue);
			var extMODBUSAdressMap = new Dictionary<string, int>();
			if (m_GatewaySettings.Handle.IsNotNull())
			{
				var udcGateway = m_GatewaySettings.Handle.GetUDCGateway();
				if (udcGateway != null)
				{
					extMODBUSAdressMap = udcGateway.Communication.ExtModbusAddressMap;
				}
			}
			if (extMODBUSAdressMap.Values.Contains(NewValue))
			{
				int currentValue;
				if (!extMODBUSAdressMap.TryGetValue(m_GatewaySettings.Handle.NameAndObjId, out currentValue) || currentValue != NewValue)
				{
					var strDenyDeviceName = extMODBUSAdressMap.FirstOrDefault(x => x.Value == NewValue).Key.ToString().Split('[');
					var strText1 = string.Format(Resource.ErrSetExtModbusAddress, strDenyDeviceName[0]);
					FeedbackHandler.Show(strText1, string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning);
					e.Cancel = true;
					return;
				}
			}
			else
			{
				extMODBUSAdressMap[m_GatewaySettings.Handle.NameAndObjId] = NewValue;
			}
        }

        private void spinEditHttpPort_Validated(object sender, EventArgs e)
        {
            var spinEdit = (SpinEdit)sender;
            DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () =>
                {
                    m_GatewaySettings.Handle.Communication.Tcp.HttpPort = Convert.ToUInt16(spinEdit.EditValue);
                });
        }

        private void spinEditExternalIdentifier_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                var spinEdit = (SpinEdit)sender;
                var validatingArgs = new CancelEventArgs();
                spinEditExternalIdentifier_Validating(sender, validatingArgs);
                if (validatingArgs.Cancel)
                {
                    return;
                }
                DisplayHelper.SetItemValue(
                sender,
                m_NotificationHandlerProject,
                () => m_GatewaySettings.Handle.Communication.ExternalIdentifier = Convert.ToInt32(spinEdit.EditValue));

            }
        }

        #endregion
    }
}
