/*
 * Drives the ribbon buttons of an ATC6300 device overview. A mode click becomes an
 * OperativeModeChange command sent through ExecuteCommand. Line clicks toggle, and generator
 * clicks start or stop, through two Atc6300LineBreaker objects built in CustomInit, so CustomInit
 * must run before any line or generator click is handled. CheckIn and CheckOut add and remove the
 * same three device-event handlers, each of which refreshes the buttons. A mode click also presses
 * its mode button at once from the requested mode.
 */
using System;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business.Devices.ATC6300.Action;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    public class ATC6300ButtonHandler : ATCTwoLineButtonHandler
    {
        /// <summary>
        /// These stay null until CustomInit creates them.
        /// </summary>
        private ILineBreaker m_Line1Breaker;
        private ILineBreaker m_Line2Breaker;

        protected override void CustomInit()
        {
            m_Display.BarButtonLockKeypad.Visibility = BarItemVisibility.Always;
            m_Display.BarButtonUnlockKeypad.Visibility = BarItemVisibility.Always;
            m_Display.BarButtonModeTest.Visibility = BarItemVisibility.Always;
            m_Display.BarButtonOnOffTB1.Visibility = BarItemVisibility.Always;

            // Builds one breaker per line number, 1 and 2, over the same device.
            m_Line1Breaker = new Atc6300LineBreaker(m_Device, 1);
            m_Line2Breaker = new Atc6300LineBreaker(m_Device, 2);
        }

        public override void CheckIn()
        {
            m_AtcDevice.OnlineStatus.IsOnlineChanged += OnOnlineStatusIsOnlineChanged;
            m_AtcDevice.OnlineStatus.ControllerGeneral.OperativeModeChanged +=
                OnOperativeModeChanged;
            m_AtcDevice.OnlineStatus.DisplayMessage.LoadTransferChanged += OnTransferChanged;

            // The buttons are refreshed right away only when the device is online; otherwise
            // IsOnlineChanged triggers the refresh later.
            if (m_AtcDevice.OnlineStatus.IsOnline)
            {
                UpdateButtonStates();
            }
        }

        /// <summary>
        /// Removes exactly the three handlers that CheckIn attached; an unpaired CheckIn would
        /// attach them twice.
        /// </summary>
        public override void CheckOut()
        {
            m_AtcDevice.OnlineStatus.IsOnlineChanged -= OnOnlineStatusIsOnlineChanged;
            m_AtcDevice.OnlineStatus.ControllerGeneral.OperativeModeChanged -=
                OnOperativeModeChanged;
            m_AtcDevice.OnlineStatus.DisplayMessage.LoadTransferChanged -= OnTransferChanged;
        }

        protected override void SubscribeEventHandlers()
        {
            m_Display.BarButtonModeAuto.ItemClick += OperationMode_ItemClick;
            m_Display.BarButtonModeManual.ItemClick += OperationMode_ItemClick;
            m_Display.BarButtonModeReset.ItemClick += OperationMode_ItemClick;
            m_Display.BarButtonModeTest.ItemClick += OperationMode_ItemClick;
            m_Display.BarButtonOnOffLine1.ItemClick += OnOffLine_ItemClick;
            m_Display.BarButtonOnOffLine2.ItemClick += OnOffLine_ItemClick;

            // The four generator buttons share one handler, which works out both the line and the
            // action from the clicked item.
            m_Display.BarButtonStartGenLine1.ItemClick += StartStopLineGen_ItemClick;
            m_Display.BarButtonStopGenLine1.ItemClick += StartStopLineGen_ItemClick;
            m_Display.BarButtonStartGenLine2.ItemClick += StartStopLineGen_ItemClick;
            m_Display.BarButtonStopGenLine2.ItemClick += StartStopLineGen_ItemClick;
        }

        /// <summary>
        /// Only Off, Man and Aut are mapped. Any other value throws ArgumentOutOfRangeException
        /// after the mode buttons have already been cleared.
        /// </summary>
        private void UpdateButtonStates(OperativeModeType currentMode)
        {
            ResetModeButtonsPressedState();

            switch (currentMode)
            {
                case OperativeModeType.Off:
                    m_Display.BarButtonModeReset.Down = true;
                    break;
                case OperativeModeType.Man:
                    m_Display.BarButtonModeManual.Down = true;
                    break;
                case OperativeModeType.Aut:
                    m_Display.BarButtonModeAuto.Down = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("currentMode");
            }

            UpdateButtonStates();
        }

        /// <summary>
        /// BarButtonModeTest is subscribed to this handler but matches no branch, so clicking it
        /// sends no command.
        /// </summary>
        private void OperationMode_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item == m_Display.BarButtonModeAuto)
            {
                SetOperationMode(OperativeModeType.Aut);
            }
            else if (e.Item == m_Display.BarButtonModeManual)
            {
                SetOperationMode(OperativeModeType.Man);
            }
            else if (e.Item == m_Display.BarButtonModeReset)
            {
                SetOperationMode(OperativeModeType.Off);
            }
        }

        /// <summary>
        /// Toggles the clicked line's breaker from its reported state. If the breaker is closed,
        /// Open is called; anything else, including a null status, calls Close. For example, a
        /// BarButtonOnOffLine2 click while LineBreaker2.IsClosed is true calls
        /// m_Line2Breaker.Open(). An unmatched item leaves both variables null, and nothing
        /// happens.
        /// </summary>
        private void OnOffLine_ItemClick(object sender, ItemClickEventArgs e)
        {
            ILineBreaker breaker = null;
            Business.Devices.AtcOnlineStatus.ILineBreakerOnlineStatus breakerStatus = null;

            if (e.Item == m_Display.BarButtonOnOffLine1)
            {
                breaker = m_Line1Breaker;
                breakerStatus = m_AtcDevice.OnlineStatus.LineBreaker1;
            }
            else if (e.Item == m_Display.BarButtonOnOffLine2)
            {
                breaker = m_Line2Breaker;
                breakerStatus = m_AtcDevice.OnlineStatus.LineBreaker2;
            }

            if (breakerStatus != null && breakerStatus.IsClosed)
            {
                breaker.Open();
            }
            else if (breaker != null)
            {
                breaker.Close();
            }
        }

        private void StartStopLineGen_ItemClick(object sender, ItemClickEventArgs e)
        {
            ILineBreaker breaker = m_Line1Breaker;

            if (e.Item == m_Display.BarButtonStartGenLine2 ||
                e.Item == m_Display.BarButtonStopGenLine2)
            {
                breaker = m_Line2Breaker;
            }

            // Any item that is not a start button stops the generator; for example,
            // BarButtonStopGenLine2 calls StopLineGen on m_Line2Breaker.
            if (e.Item == m_Display.BarButtonStartGenLine1 ||
                e.Item == m_Display.BarButtonStartGenLine2)
            {
                breaker.StartLineGen();
            }
            else
            {
                breaker.StopLineGen();
            }
        }

        private void OnOnlineStatusIsOnlineChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        private void OnTransferChanged(object sender, EventArgs e)
        {
            var buttonState = AreOnOffButtonsEnabled();
            m_Display.BarButtonOnOffLine1.Enabled = buttonState;
            m_Display.BarButtonOnOffLine2.Enabled = buttonState;
            // Here the TB1 button shares the enabled state of the two line buttons.
            m_Display.BarButtonOnOffTB1.Enabled = buttonState;
        }

        private void OnOperativeModeChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        private void SetOperationMode(OperativeModeType operationMode)
        {
            // The lambda expects an IATC6x00OperativeModeChange action for this name; for any
            // other type the as-cast yields null and the assignment throws.
            ExecuteCommand("OperativeModeChange",
                           deviceAction =>
                           {
                               (deviceAction as IATC6x00OperativeModeChange).OperativeMode =
                                   operationMode;
                               deviceAction.DisableProgressBar = true;
                           });

            // The requested mode's button is pressed at once; OperativeModeChanged refreshes the
            // buttons again when the device reports.
            UpdateButtonStates(operationMode);
        }
    }
}
