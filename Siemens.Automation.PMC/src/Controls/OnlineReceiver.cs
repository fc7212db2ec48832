namespace Siemens.Automation.PMC.Controls
{
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Communication;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class OnlineReceiver
    {
        /// <summary>
        /// Occurred when a online ParameterSet has been refreshed.
        /// </summary>
        public event EventHandler<OnlineParameterSetRefreshedEventArg> OnlineParameterSetUpdatedEvent;

        /// <summary>
        /// Occurred when the online connection compare is broken and the online state maybe is set to false.
        /// </summary>
        public event EventHandler OnlineCompareConnectionBrokenEvent;
        private readonly ItemNodeContainer m_Container;

        private Device m_Device;

        private bool m_OnlineState;
        /// <summary>
        /// Flag record whether is switch two state.
        /// </summary>
        private bool m_Switching;

        /// <summary>
        /// Gets the online state.
        /// </summary>
        /// <value>
        /// The online state.
        /// </value>
        public bool Online { get { return m_OnlineState; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineReceiver"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public OnlineReceiver(ItemNodeContainer container)
        {
            m_Container = container;
            m_OnlineState = false;
            m_Switching = false;
        }

        /// <summary>
        /// Sets the state of the online.
        /// </summary>
        /// <param name="onlineState">if set to <c>true</c> [compare online].</param>
        public bool SwitchOnlineState(bool onlineState)
        {
            // A switch already in progress makes a nested call return true at once, without
            // touching the online state.
            if (m_Switching)
            {
                return true;
            }

            m_Switching = true;

            try
            {
                // Switching online while already online first removes the old online column, so
                // the live values are rebuilt from a fresh upload.
                if (m_OnlineState & onlineState)
                {
                    SwitchToOffline();
                    m_OnlineState = false;
                }

                if (onlineState)
                {
                    if (!SwitchToOnline())
                    {
                        return false;
                    }
                }
                else
                {
                    SwitchToOffline();
                }

                // The state is only recorded after the switch finished, so a failed SwitchToOnline
                // does not record the online state.
                m_OnlineState = onlineState;
            }
            finally
            {
                m_Switching = false;
            }

            return true;
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public bool Refresh()
        {
            // Before the first switch online there is no copied device to upload from, so there is
            // nothing to refresh.
            if (m_Device == null || !m_OnlineState)
            {
                return false;
            }

            // A failed upload drops the online column instead of leaving stale live values shown.
            if (!UpdateOnlineContent())
            {
                SwitchToOffline();
                m_OnlineState = false;
                return false;
            }

            // The difference filter is turned off while column 1 gets its new display strings,
            // then the diff tree is rebuilt so the filter reflects the new live values.
            bool currentShowOnlyDifferences = m_Container.ShowOnlyDifferences;
            m_Container.ShowOnlyDifferences = false;
            m_Container.RefreshDisplayStrings(1);
            if (currentShowOnlyDifferences)
            {
                m_Container.BuildItemNodeLineDiffTree();
                m_Container.ShowOnlyDifferences = true;
            }

            return true;
        }

        /// <summary>
        /// Called when the value of the CPU property is changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="item">The changed ParameterSetItem.</param>
        public void PropertyValueChanged(object sender, IParameterSetItem item)
        {
            // Index 1 of the container only exists while the online column is shown.
            if (!m_OnlineState)
            {
                return;
            }

            var changedCpuNameProperty = item as IProperty;
            if (changedCpuNameProperty != null)
            {
                if (changedCpuNameProperty.Name == "Name")
                {
                    // Update CPU body.

                    var onlineNode = m_Container["Name"][1];
                    // Keeps the online column's name node, its property value and its device body
                    // equal to the name just changed in the stored set.
                    onlineNode.InitContent = changedCpuNameProperty.Value.ToDisplayString();
                    var onlineProperty = onlineNode.ParameterSetItem as IProperty;
                    onlineProperty.SetValue(changedCpuNameProperty.Value.Value);
                    onlineProperty.Device.Name = changedCpuNameProperty.Value.ToString();
                    onlineProperty.Device.Text = changedCpuNameProperty.Value.ToDisplayString();

                    // Update device tree name.

                    m_Container.SetDeviceName(1, m_Container.GetDeviceName(0) + " (Online)");
                }
            }
        }
        /// <summary>
        /// Does the switch actually.
        /// </summary>
        private bool SwitchToOnline()
        {
            // Begin switch online.
            var handleNode = this.m_Container.ParameterSetItemTrees[0][0].Device.Handle;
            // The device is copied into a scratch in-memory project so the upload writes into the
            // copy, not into the stored device.
            var project = new Business.Project(new StorageInMemory());
            var index = project.Index;
            var list = new List<IProjectItemHandle>();
            list.Add(handleNode);
            // The gateway parent is copied along with the device.
            list.Add(handleNode.GetGatewayParent());

            if (handleNode.IsUDCGateway || handleNode.TypeId == TypeId.Sentron3VA)
            {
                var node = handleNode.GetGatewayParent();

                // i only counts: at most two more ancestors are added, four handles in total,
                // stopping at the first missing parent.
                for (int i = 2; i < 4; i++)
                {
                    if (!node.GetGatewayParent().IsNotNull())
                        break;

                    list.Add(node.GetGatewayParent());
                    node = node.GetGatewayParent();
                }
            }

            var copyItems = handleNode.Index.Project.ObjectHandler.CopyProjectItems(
                  LoadOptionsType.Internal,
                  list.ToArray(),
                  InsertPosition.AsChild,
                  new ProjectItemHandle(index, null, ObjectId.Empty, "DUMMY", TypeId.Project), FeedbackProgressToken.Empty).ToList();

            // Relies on the first copied item being the copy of handleNode, which is first in the
            // list.
            this.m_Device = (Device)copyItems.First().GetBody();
            // The copy must reach the same physical device, so it takes over the Bluetooth LE
            // device id.
            copyItems.First().Communication.BluetoothLeDeviceId = handleNode.Communication.BluetoothLeDeviceId;

            // The upload runs before the tree is added, so a failed connection leaves no online
            // column.
            if (this.UpdateOnlineContent() == false)
            {
                return false;
            }

            // ShowVersions
            if (this.m_Container.ParameterSetItemTrees[0][0].Device.Tags.Contains("ShowVersions"))
            {
                this.m_Device.Tags.Add("ShowVersions");
            }

            // Tree 0 is the stored parameter set; tree 1 is the live one.
            if (this.m_Container.AddItemNodeLineTree(this.m_Device.ParameterSetProperties.GetTree(), 1) == false)
            {
                return false;
            }

            // End switch online.

            // Update device tree name.
            this.m_Container.SetDeviceName(1, this.m_Container.GetDeviceName(0) + Resource.OnlineReceiverOnline);

            // Throw Event.
            if (this.OnlineParameterSetUpdatedEvent != null)
            {
                // Listeners get the live tree here; SwitchToOffline sends null instead.
                this.OnlineParameterSetUpdatedEvent(
                            this,
                            new OnlineParameterSetRefreshedEventArg(this.m_Device.ParameterSetProperties.GetTree().ToArray()));
            }

            return true;
        }

        /// <summary>
        /// Switches to offline.
        /// </summary>
        private void SwitchToOffline()
        {
            // The online node is least item node tree.

            if (m_OnlineState)
            {
                // Only removed when the online column was actually added.
                m_Container.RemoveItemNodeLineTree(1);

                // Throw Event.
                if (OnlineParameterSetUpdatedEvent != null)
                {
                    OnlineParameterSetUpdatedEvent(this, new OnlineParameterSetRefreshedEventArg(null));
                }
            }
        }

        /// <summary>
        /// Updates the content of the online.
        /// </summary>
        /// <returns>
        /// True, update success, otherwise, false.
        /// </returns>
        private bool UpdateOnlineContent()
        {
            var isConnected = m_Device.CommunicationChannel.Connect(
                                    "UploadConfiguration",
                                    Resource.UploadMessageText_UploadOnlineDevice,
                                    false).IsConnected();

            if (isConnected)
            {
                var request = m_Device.CommunicationChannel.CreateRequest("UploadConfiguration");

                //The Online CPU name information need don't adjust the parameter value range
                m_Device.ParameterValueRangeAdjust = false;

                // Value range adjustment stays off while the request is processed and is set back
                // to true afterwards.
                m_Device.CommunicationChannel.Process(request);
                m_Device.CommunicationChannel.Disconnect("UploadConfiguration");

                //The Online parameter value need to adjust the parameter value range, the other case don't need
                m_Device.ParameterValueRangeAdjust = true;

                // A successful connection is not enough; the result is whether the upload request
                // itself succeeded.
                isConnected = request.ActionSucceed;
            }

            if (!isConnected)
            {
                // Raised for both a failed connection and a failed upload, with null event data.
                if (OnlineCompareConnectionBrokenEvent != null)
                {
                    OnlineCompareConnectionBrokenEvent(this, null);
                }
            }

            return isConnected;
        }
    }
}
