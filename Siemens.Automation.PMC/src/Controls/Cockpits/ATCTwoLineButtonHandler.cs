/*
 * Base for handlers that drive the button bar of a two-line ATC overview display from the device's
 * online status. Initialize binds the display and the device once, then calls the subclass hooks
 * CustomInit and SubscribeEventHandlers. UpdateButtonStates is the refresh path: it enables the
 * mode, on/off and generator buttons, marks the button of the current operative mode as pressed,
 * and ends with UpdateTooltip, which sets the on/off captions from the two breaker states.
 * ExecuteCommand lets subclasses run a named device command.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.ATCOverview;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public abstract class ATCTwoLineButtonHandler : IATCButtonHandler
    {
        protected ATCOverviewDisplayControl m_Display;
        protected Device m_Device;
        protected IATCDevice m_AtcDevice;

        protected abstract void SubscribeEventHandlers();

        /// <summary>
        /// Reads only Line1's Enabled flag as the state of all three on/off buttons, because
        /// UpdateButtonStates always sets the three together before calling this.
        /// </summary>
        protected virtual void UpdateTooltip()
        {
            if (!m_Display.BarButtonOnOffLine1.Enabled)
            {
                m_Display.BarButtonOnOffLine1.Caption = null;
                m_Display.BarButtonOnOffLine2.Caption = null;
                m_Display.BarButtonOnOffTB1.Caption = null;
                return;
            }

            bool breaker1Closed = m_Display.IsBreaker1Closed;
            bool breaker2Closed = m_Display.IsBreaker2Closed;

            // The three conditions exclude one another, so at most one applies; with both breakers
            // closed none matches and the previous captions stay.
            if (breaker1Closed && !breaker2Closed)
            {
                m_Display.BarButtonOnOffLine1.Caption = Resource.OpenBreaker1;
                m_Display.BarButtonOnOffLine2.Caption = Resource.OpenBreaker1CloseBreaker2;
            }
            if (!breaker1Closed && breaker2Closed)
            {
                m_Display.BarButtonOnOffLine1.Caption = Resource.CloseBreaker1OpenBreaker2;
                m_Display.BarButtonOnOffLine2.Caption = Resource.OpenBreaker2;
            }
            if (!breaker1Closed && !breaker2Closed)
            {
                m_Display.BarButtonOnOffLine1.Caption = Resource.CloseBreaker1;
                m_Display.BarButtonOnOffLine2.Caption = Resource.CloseBreaker2;
            }
        }

        public void Initialize(ATCOverviewDisplayControl display, Device device)
        {
            // Only the first call binds; later calls with another display or device are ignored.
            // The cast throws InvalidCastException if the device does not implement IATCDevice.
            if (m_Display == null)
            {
                m_Display = display;
                m_Device = device;
                m_AtcDevice = (IATCDevice)device;

                // The fields are bound before either hook runs, and CustomInit runs before event
                // subscription.
                CustomInit();
                SubscribeEventHandlers();
            }
        }

        protected virtual void CustomInit() { }

        public virtual void CheckIn() { }

        public virtual void CheckOut() { }

        /// <summary>
        /// The default returns null rather than an empty sequence.
        /// </summary>
        public virtual IEnumerable<IRuntimeInfo> GetChannels()
        {
            return null;
        }

        /// <summary>
        /// Needs Initialize first, since m_Display and m_AtcDevice are used without checks.
        /// </summary>
        public void UpdateButtonStates()
        {
            bool modeButtonsEnabled = AreModeButtonsEnabled();
            m_Display.BarButtonModeTest.Enabled = modeButtonsEnabled;
            m_Display.BarButtonModeManual.Enabled = modeButtonsEnabled;
            m_Display.BarButtonModeAuto.Enabled = modeButtonsEnabled;
            m_Display.BarButtonModeReset.Enabled = modeButtonsEnabled;

            // Every button is reset first, so only the current mode's button stays down.
            UpdateModeButtonsPressedState();

            bool onOffButtonsEnabled = AreOnOffButtonsEnabled();
            m_Display.BarButtonOnOffLine1.Enabled = onOffButtonsEnabled;
            m_Display.BarButtonOnOffLine2.Enabled = onOffButtonsEnabled;
            m_Display.BarButtonOnOffTB1.Enabled = onOffButtonsEnabled;

            if (!onOffButtonsEnabled)
            {
                m_Display.BarButtonOnOffLine1.Caption = null;
                m_Display.BarButtonOnOffLine2.Caption = null;
                m_Display.BarButtonOnOffTB1.Caption = null;
            }

            bool genLine1ButtonsEnabled = AreGenLine1ButtonsEnabled();
            m_Display.BarButtonStartGenLine1.Enabled = genLine1ButtonsEnabled;
            m_Display.BarButtonStopGenLine1.Enabled = genLine1ButtonsEnabled;

            bool genLine2ButtonsEnabled = AreGenLine2ButtonsEnabled();
            m_Display.BarButtonStartGenLine2.Enabled = genLine2ButtonsEnabled;
            m_Display.BarButtonStopGenLine2.Enabled = genLine2ButtonsEnabled;

            UpdateTooltip();
        }

        private void UpdateModeButtonsPressedState()
        {
            ResetModeButtonsPressedState();

            // When offline, or for a mode outside the four cases such as Unknown, all mode buttons
            // stay up.
            if (m_AtcDevice.OnlineStatus.IsOnline)
            {
                switch (m_AtcDevice.OnlineStatus.ControllerGeneral.OperativeMode)
                {
                    case OperativeMode.Aut:
                        m_Display.BarButtonModeAuto.Down = true;
                        break;
                    case OperativeMode.Man:
                        m_Display.BarButtonModeManual.Down = true;
                        break;
                    case OperativeMode.Off:
                        m_Display.BarButtonModeReset.Down = true;
                        break;
                    case OperativeMode.Test:
                        m_Display.BarButtonModeTest.Down = true;
                        break;
                }
            }
        }

        protected void ResetModeButtonsPressedState()
        {
            m_Display.BarButtonModeTest.Down = false;
            m_Display.BarButtonModeManual.Down = false;
            m_Display.BarButtonModeAuto.Down = false;
            m_Display.BarButtonModeReset.Down = false;
        }

        /// <summary>
        /// Does nothing unless the device has an action for the name and its command dictionary
        /// entry for that name is a Command.
        /// </summary>
        protected void ExecuteCommand(string name, System.Action<DeviceAction> action)
        {
            if (m_Device.GetDeviceActionByCommandName(name) != null)
            {
                Command command = m_Device.ParameterSet.DictionaryCommands[name] as Command;
                if (command != null)
                {
                    m_Device.CmdDeviceAction(command, action);
                }
            }
        }

        /// <summary>
        /// On/off is allowed only online, in manual mode, and while no load transfer is shown.
        /// </summary>
        protected bool AreOnOffButtonsEnabled()
        {
            return m_AtcDevice.OnlineStatus.IsOnline &&
                   m_AtcDevice.OnlineStatus.ControllerGeneral.OperativeMode == OperativeMode.Man &&
                   !m_AtcDevice.OnlineStatus.DisplayMessage.IsLoadTransferring;
        }

        protected bool AreModeButtonsEnabled()
        {
            return m_AtcDevice.OnlineStatus.IsOnline &&
                   m_AtcDevice.OnlineStatus.ControllerGeneral.OperativeMode != OperativeMode.Unknown;
        }

        protected bool AreGenLine1ButtonsEnabled()
        {
            return m_AtcDevice.OnlineStatus.IsOnline &&
                   m_AtcDevice.OnlineStatus.ControllerGeneral.OperativeMode == OperativeMode.Man &&
                   (m_Device.Tags.Contains("G_G") || m_Device.Tags.Contains("G_U"));
        }

        protected bool AreGenLine2ButtonsEnabled()
        {
            return m_AtcDevice.OnlineStatus.IsOnline &&
                   m_AtcDevice.OnlineStatus.ControllerGeneral.OperativeMode == OperativeMode.Man &&
                   (m_Device.Tags.Contains("G_G") || m_Device.Tags.Contains("U_G"));
        }
    }
}
