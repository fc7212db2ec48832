/*
 * Tracks the ATC5300 controller's operative mode (off, manual, automatic, test or unknown) and
 * raises OperativeModeChanged when it changes. After CheckIn, each value update on one runtime
 * channel of the device calls OnValueChanged. That handler forces Unknown when the link is down or
 * the update is offline; otherwise it sends a ReadExceptionStatus request and decodes the returned
 * status byte. The OperativeMode setter is where the old and new mode are compared and the event
 * is raised, so repeated reads of the same mode stay silent. CheckOut is given the same handler
 * that CheckIn registered.
 */
using System;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Business.Devices.ATC5300.Action;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300
{
    public class Atc5300ControllerGeneralOnlineStatus : IControllerGeneralOnlineStatus
    {
        private Device m_Device;
        private readonly System.Collections.Generic.HashSet<KeyStrokeSimTypes> m_Modes;
        private IRuntimeInfo m_Channel;
        private OperativeMode m_OperativeMode;

        public event EventHandler OperativeModeChanged;

        public Atc5300ControllerGeneralOnlineStatus(Device device)
        {
            m_Device = device;

            // The channel serves only as a trigger: its value is not read here, only whether the
            // update was offline.
            m_Channel = device.ParameterSetChannels.Get<IRuntimeInfo>("V_LN/Inst/Value/L1N_L1");

            m_Modes = new System.Collections.Generic.HashSet<KeyStrokeSimTypes>
                          {
                              KeyStrokeSimTypes.OffMode,
                              KeyStrokeSimTypes.ManMode,
                              KeyStrokeSimTypes.AutMode,
                              KeyStrokeSimTypes.TestMode,
                              KeyStrokeSimTypes.Unknown
                          };
        }

        public OperativeMode OperativeMode
        {
            get { return m_OperativeMode; }
            private set
            {
                if (m_OperativeMode != value)
                {
                    m_OperativeMode = value;
                    FireOperativeModeChanged();
                }
            }
        }

        public void CheckIn()
        {
            m_Channel.CheckIn(OnValueChanged, false);
        }

        public void CheckOut()
        {
            m_Channel.CheckOut(OnValueChanged);
        }

        private void OnValueChanged(object sender, ChannelValueEventArgs e)
        {
            if (!m_Device.CommunicationChannel.State().IsConnected() || (e.DataTransfer == DataTransfer.Offline))
            {
                OperativeMode = OperativeMode.Unknown;
                return;
            }

            // CallState is checked right after Process, and any state other than Finished leaves
            // the previous mode in place rather than resetting it.
            var req = (ReadExceptionStatus)m_Device.CommunicationChannel.CreateRequest("ReadExceptionStatus");
            m_Device.CommunicationChannel.Process(req);
            if (req.CallState == CallStateEnum.Finished)
            {
                OperativeMode = GetModeFromByte(req.Result);
            }
        }

        private void FireOperativeModeChanged()
        {
            // Copying to a local means a subscriber that detaches between the null check and the
            // call cannot cause a null reference.
            EventHandler handler = OperativeModeChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private OperativeMode GetModeFromByte(byte value)
        {
            // Bits are tested from the lowest up and the first set bit wins: 0x06 has bits 0x02
            // and 0x04 set and yields Man, while 0x10 or 0 yields Unknown.
            if ((value & 0x01) == 0x01)
                return OperativeMode.Off;

            if ((value & 0x02) == 0x02)
                return OperativeMode.Man;

            if ((value & 0x04) == 0x04)
                return OperativeMode.Aut;

            if ((value & 0x08) == 0x08)
                return OperativeMode.Test;

            return OperativeMode.Unknown;
        }
    }
}
