/*
 * Resets minimum and maximum values on a device in two steps. Confirmation collects visible
 * channels that have a maximum or minimum timestamp companion, shows them in a selection dialog
 * and keeps the user's choice. Execute then sends reset-extrema commands built by
 * DeviceCommandFactory. A suffix given to the constructor selects which timestamp mnemonics are
 * matched. Execute relies on the fields a confirmed Confirmation sets; if the selection is still
 * null, it resets everything.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using System;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    class ResetExtremaStrategy
    {
        /// <summary>
        /// Null until the dialog is confirmed; Execute treats null like reset-all.
        /// </summary>
        List<ResetExtremaData> m_SelectedChannelsToBeReset;
        bool m_ResetAll;

        private readonly DeviceAction m_Action;
        private readonly string m_MaxTs;
        private readonly string m_MinTs;

        public ResetExtremaStrategy(DeviceAction deviceAction, string mnemonicsuffix = "")
        {
            m_Action = deviceAction;
            m_MaxTs = "_MAXTS" + mnemonicsuffix;
            m_MinTs = "_MINTS" + mnemonicsuffix;
        }

        public bool Confirmation()
        {
            // ToDictionary throws if two channels share a mnemonic.
            var channelsAsDictionary = m_Action.Device.ParameterSetChannels.GetAll<IChannel>().Where(x => x.Mnemonic.IsNotNullOrEmpty()).ToDictionary(x => x.Mnemonic, x=>x);
            

            var resetExtremaData = new Dictionary<string, ResetExtremaData>();

            foreach (var item in m_Action.Device.ParameterSetChannels.GetAll().Where(kvp => kvp.Visible).Where(kvp => kvp.Mnemonic.EndsWith(m_MaxTs) || kvp.Mnemonic.EndsWith(m_MinTs)))
            {
                // Max and min items map to the same id, so a channel with both appears once; with
                // an empty suffix, "U_MAXTS" and "U_MINTS" both give "U". Replace removes every
                // occurrence of the suffix, not only the trailing one.
                var id = item.Mnemonic.EndsWith(m_MaxTs) ? item.Mnemonic.Replace(m_MaxTs, "") : item.Mnemonic.Replace(m_MinTs, "");
                IChannel channel;
                if (channelsAsDictionary.TryGetValue(id, out channel))
                {
                    // An entry is added only when the base channel exists and neither it nor any
                    // ancestor is filtered.
                    if (GetVisibleItem(channel))
                    {
                        resetExtremaData[id] = new ResetExtremaData
                        {
                            Name = channel.Text,
                            Selected = false,
                            SourceId = channel.SourceID
                        };
                    }
                }
            }

            var resetExtremaDialog = new ResetExtremaForm(resetExtremaData.Values.ToList());
            if (resetExtremaDialog.ShowDialog() == DialogResult.OK)
            {
                m_SelectedChannelsToBeReset = resetExtremaDialog.SelectedChannels;
                m_ResetAll = resetExtremaDialog.ResetAll;
                return true;
            }

            // Closing the dialog any way other than OK cancels the action.
            m_Action.Status.IsCancelled = true;
            return false;
        }

        public void Execute()
        {
            // For MCCB devices the type ID comes from the gateway parent; otherwise it comes from
            // the device handle.
            var type = m_Action.Device is MCCB.MCCBDevice ? m_Action.Device.Handle.GetGatewayParent().TypeId : m_Action.Device.Handle.TypeId;

            m_Action.ProgressBarDialog.PerformStep(0);
            // Reset-all sends a single command with source ID 0.
            if (m_ResetAll || m_SelectedChannelsToBeReset == null)
            {
                // UDC gateways are addressed by external identifier, and other devices by Modbus
                // address.
                var command = DeviceCommandFactory.CreateResetExtrema(m_Action.Device.Handle.IsUDCGateway ? (ushort)m_Action.Device.Handle.Communication.ExternalIdentifier : (ushort)m_Action.Device.Handle.Communication.ModbusAddress, type, 0);
                m_Action.ProgressBarDialog.PerformStep(50);
                m_Action.SendToDevice(command.Item1, command.Item2);
            }
            else if (m_SelectedChannelsToBeReset.Count > 0)
            {
                // Each channel advances progress by an equal step; with 4 channels, each advances
                // it by 25.
                var step = 100.0 / m_SelectedChannelsToBeReset.Count;
                m_SelectedChannelsToBeReset.ForEach(reData =>
                                                        {
                                                            var command = DeviceCommandFactory.CreateResetExtrema(m_Action.Device.Handle.IsUDCGateway ? (ushort)m_Action.Device.Handle.Communication.ExternalIdentifier : (ushort)m_Action.Device.Handle.Communication.ModbusAddress, type, (ushort)reData.SourceId);
                                                            m_Action.SendToDevice(command.Item1, command.Item2);
                                                            m_Action.ProgressBarDialog.PerformStep(step);
                                                        }
                                                    );
            }
            else
            {
                // An empty selection clears the status and only informs the user; no command is
                // sent.
                m_Action.Status.Reset();
                FeedbackHandler.Show(Resource.ErrorMsgResetExtremeMin, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
            }
            m_Action.ProgressBarDialog.PerformStep(100);
        }
        /// <summary>
        /// Walks from the item up its parent chain and counts it visible only if no level, the root
        /// included, is filtered. A null item is not visible.
        /// </summary>
        static bool GetVisibleItem(IParameterSetItem item)
        {
            if (item == null)
            {
                return false;
            }

            while (item.Parent != null)
            {
                if (item.Filtered())
                {
                    return false;
                }
                item = item.Parent;
            }
            return !item.Filtered();
        }
    }
}
