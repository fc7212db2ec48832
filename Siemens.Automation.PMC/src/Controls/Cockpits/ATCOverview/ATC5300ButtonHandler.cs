/*
 * Drives the ribbon buttons of an ATC5300 device overview. Mode, line-switch and keypad-lock
 * clicks are turned into named device commands through the inherited ExecuteCommand, and a lambda
 * configures each command. CheckIn subscribes to the device's online, operative-mode and
 * load-transfer events, and CheckOut removes the same three, so calls to the two must be paired. A
 * mode click also presses the matching mode button at once from the requested mode. Later device
 * events refresh the buttons through the parameterless UpdateButtonStates.
 */
using System;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Business.Devices.ATC5300;
using Siemens.Automation.PMC.Business.Devices.ATC5300.Action;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview
{
    public class ATC5300ButtonHandler : ATCTwoLineButtonHandler
    {
        /// <summary>
        /// This method only changes visibility; click wiring happens in SubscribeEventHandlers.
        /// </summary>
        protected override void CustomInit()
        {
            m_Display.BarButtonOnOffTB1.Visibility = BarItemVisibility.Always;
            m_Display.BarButtonStartGenLine1.Visibility = BarItemVisibility.Always;
            m_Display.BarButtonStopGenLine1.Visibility = BarItemVisibility.Always;
            m_Display.BarButtonStartGenLine2.Visibility = BarItemVisibility.Always;
            m_Display.BarButtonStopGenLine2.Visibility = BarItemVisibility.Always;
        }

        /// <summary>
        /// The four mode buttons share one handler and the two line buttons share another; each
        /// handler tells its buttons apart by comparing e.Item by reference.
        /// </summary>
        protected override void SubscribeEventHandlers()
        {
            m_Display.BarButtonModeAuto.ItemClick += OperationMode_ItemClick;
            m_Display.BarButtonModeManual.ItemClick += OperationMode_ItemClick;
            m_Display.BarButtonModeReset.ItemClick += OperationMode_ItemClick;
            m_Display.BarButtonModeTest.ItemClick += OperationMode_ItemClick;
            m_Display.BarButtonOnOffLine1.ItemClick += OnOffLine_ItemClick;
            m_Display.BarButtonOnOffLine2.ItemClick += OnOffLine_ItemClick;
            m_Display.BarButtonLockKeypad.ItemClick += LockKeypad_ItemClick;
        }

        public override void CheckIn()
        {
            m_AtcDevice.OnlineStatus.IsOnlineChanged += OnOnlineStatusIsOnlineChanged;
            m_AtcDevice.OnlineStatus.ControllerGeneral.OperativeModeChanged +=
                OnOperativeModeChanged;
            m_AtcDevice.OnlineStatus.DisplayMessage.LoadTransferChanged += OnTransferChanged;

            // The buttons are refreshed here only when the device is already online; otherwise the
            // IsOnlineChanged handler refreshes them when the device comes online.
            if (m_AtcDevice.OnlineStatus.IsOnline)
            {
                UpdateButtonStates();
            }
        }

        /// <summary>
        /// This must remove exactly the handlers CheckIn added, because a second CheckIn without a
        /// CheckOut in between attaches each handler twice.
        /// </summary>
        public override void CheckOut()
        {
            m_AtcDevice.OnlineStatus.IsOnlineChanged -= OnOnlineStatusIsOnlineChanged;
            m_AtcDevice.OnlineStatus.ControllerGeneral.OperativeModeChanged -=
                OnOperativeModeChanged;
            m_AtcDevice.OnlineStatus.DisplayMessage.LoadTransferChanged -= OnTransferChanged;
        }

        /// <summary>
        /// All mode buttons are cleared first, so at most one stays down. For example, AutMode
        /// leaves only BarButtonModeAuto down and Unknown leaves all of them up. A value that is
        /// not a mode, such as Line1ManualSwitching, throws after the buttons are already cleared.
        /// The parameterless overload then finishes the refresh.
        /// </summary>
        private void UpdateButtonStates(KeyStrokeSimTypes currentMode)
        {
            ResetModeButtonsPressedState();

            switch (currentMode)
            {
                case KeyStrokeSimTypes.OffMode:
                    m_Display.BarButtonModeReset.Down = true;
                    break;
                case KeyStrokeSimTypes.ManMode:
                    m_Display.BarButtonModeManual.Down = true;
                    break;
                case KeyStrokeSimTypes.AutMode:
                    m_Display.BarButtonModeAuto.Down = true;
                    break;
                case KeyStrokeSimTypes.TestMode:
                    m_Display.BarButtonModeTest.Down = true;
                    break;
                case KeyStrokeSimTypes.Unknown:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("currentMode");
            }

            UpdateButtonStates();
        }

        /// <summary>
        /// Maps the clicked item to a lock state; an item that matches neither button sends
        /// nothing.
        /// </summary>
        private void LockKeypad_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item == m_Display.BarButtonLockKeypad)
            {
                SetKeyLock(KeyLockType.On);
            }
            else if (e.Item == m_Display.BarButtonUnlockKeypad)
            {
                SetKeyLock(KeyLockType.Off);
            }
        }

        /// <summary>
        /// Both lines send the same KeyStrokeSim command and differ only in the simulated key
        /// pushed.
        /// </summary>
        private void OnOffLine_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item == m_Display.BarButtonOnOffLine1)
            {
                SetSwitch(KeyStrokeSimTypes.Line1ManualSwitching);
            }
            else if (e.Item == m_Display.BarButtonOnOffLine2)
            {
                SetSwitch(KeyStrokeSimTypes.Line2ManualSwitching);
            }
        }

        private void OperationMode_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item == m_Display.BarButtonModeAuto)
            {
                SetOperationMode(KeyStrokeSimTypes.AutMode);
            }
            else if (e.Item == m_Display.BarButtonModeManual)
            {
                SetOperationMode(KeyStrokeSimTypes.ManMode);
            }
            else if (e.Item == m_Display.BarButtonModeReset)
            {
                SetOperationMode(KeyStrokeSimTypes.OffMode);
            }
            else if (e.Item == m_Display.BarButtonModeTest)
            {
                SetOperationMode(KeyStrokeSimTypes.TestMode);
            }
        }

        private void OnOnlineStatusIsOnlineChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        /// <summary>
        /// Both line buttons always share the single enabled state that AreOnOffButtonsEnabled
        /// returns.
        /// </summary>
        private void OnTransferChanged(object sender, EventArgs e)
        {
            var buttonState = AreOnOffButtonsEnabled();
            m_Display.BarButtonOnOffLine1.Enabled = buttonState;
            m_Display.BarButtonOnOffLine2.Enabled = buttonState;
        }

        private void OnOperativeModeChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        private void SetKeyLock(KeyLockType lockType)
        {
            // The lambda expects the action created for this name to be a SetKeyboardLock; for any
            // other type the as-cast yields null and the assignment throws. Unlike the
            // KeyStrokeSim commands, this one leaves the progress bar setting unchanged.
            ExecuteCommand("SetKeyboardLock",
                           deviceAction =>
                               (deviceAction as SetKeyboardLock).KeyboardLock = lockType);
        }

        private void SetSwitch(KeyStrokeSimTypes switchLine)
        {
            ExecuteCommand("KeyStrokeSim",
                           deviceAction =>
                           {
                               (deviceAction as KeyStrokeSim).KeyToPush = switchLine;
                               // Line switching and mode changes both set this flag on their
                               // KeyStrokeSim action.
                               deviceAction.DisableProgressBar = true;
                           });
        }

        private void SetOperationMode(KeyStrokeSimTypes operationMode)
        {
            ExecuteCommand("KeyStrokeSim",
                           deviceAction =>
                           {
                               (deviceAction as KeyStrokeSim).KeyToPush = operationMode;
                               deviceAction.DisableProgressBar = true;
                           });

            // The mode button is pressed from the requested value, not from a device reading;
            // OperativeModeChanged refreshes the buttons again when the device reports.
            UpdateButtonStates(operationMode);
        }
    }
}
