/*
 * Adds an open/close toggle button for tie breaker 1 to the ATC6300 button handler. CustomInit
 * stores the tie breaker status if the device's online status provides one, and it shows the
 * button only for a nonzero layout type. CheckIn and CheckOut add and remove a listener on that
 * status, so the button caption follows the breaker state. A click sends the opposite of the
 * current state through the device's "BreakerOpenClose" command.
 */
using System;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.ATC6300;
using Siemens.Automation.PMC.Business.Devices.ATC6500;
using Siemens.Automation.PMC.Business.Devices.AtcOnlineStatus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.ATCOverview {
    public class ATC6500ButtonHandler :ATC6300ButtonHandler {

        private ILineBreakerOnlineStatus m_TB1BreakerOnlineStatus;

        protected override void CustomInit() {
            base.CustomInit();
            
            // The as-cast gives null for other online status kinds. The field then stays null, and
            // every later use checks for that.
            var onlineStatus2LineTb = m_AtcDevice.OnlineStatus as ITwoLineWithTBAtcOnlineStatus;
            if (onlineStatus2LineTb != null) {
                // Tie Breaker is available or not depends on Layout Type in Device's Architecture
                m_TB1BreakerOnlineStatus = onlineStatus2LineTb.TieBreaker1;
            }

            // set the visibilities based on the layout type.
            var device = m_Device as ATC6500Device;
            // A device that is not an ATC6500Device hides the button, and so does a layout value
            // of 0. Any other layout value shows it.
            var isLayoutTypeGeneral = device != null && (int)device.LayoutType != 0;
            m_Display.BarButtonOnOffTB1.Visibility = isLayoutTypeGeneral ?  BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void OnOffLine_ItemTBClick(object sender, ItemClickEventArgs e) {
            if (m_TB1BreakerOnlineStatus == null) {
                return;
            }

            // The command is the opposite of the current state: a closed breaker gets
            // OpenBreakerTB1, and an open one gets CloseBreakerTB1.
            SendCommand(m_TB1BreakerOnlineStatus.IsClosed ? OpenClose.OpenBreakerTB1 : OpenClose.CloseBreakerTB1);
        }

        protected override void SubscribeEventHandlers() {
            base.SubscribeEventHandlers();

            m_Display.BarButtonOnOffTB1.ItemClick += OnOffLine_ItemTBClick;
        }

        public override void CheckIn() {
            base.CheckIn();

            if (m_TB1BreakerOnlineStatus != null) {
                m_TB1BreakerOnlineStatus.IsClosedValueChanged += TB1OnlineStatusChanged;
            }
        }

        /// <summary>
        /// The listener is removed before base.CheckOut runs, which is the reverse of the order in
        /// CheckIn.
        /// </summary>
        public override void CheckOut() {

            if (m_TB1BreakerOnlineStatus != null) {
                m_TB1BreakerOnlineStatus.IsClosedValueChanged -= TB1OnlineStatusChanged;
            }

            base.CheckOut();
        }

        private void TB1OnlineStatusChanged(object sender, bool e) {
            RefreshTB1Button();
        }

        protected override void UpdateTooltip() {
            base.UpdateTooltip();

            RefreshTB1Button();
        }

        private void RefreshTB1Button() {
            if (m_TB1BreakerOnlineStatus == null) {
                return;
            }
            

             // The caption names the action a click would perform: "open" while the breaker is
             // closed, "close" while it is open.
             m_Display.BarButtonOnOffTB1.Caption = !m_Display.BarButtonOnOffTB1.Enabled ?
                 null :   //When the button is disabled, then clear the button caption
                 m_TB1BreakerOnlineStatus.IsClosed ? Resource.OpenTieBreaker1 : Resource.CloseTieBreaker1;
        }

        private void SendCommand(OpenClose openClose) {

            var command = m_Device.ParameterSet.DictionaryCommands["BreakerOpenClose"] as Command;
            // The as-cast gives null if the entry is not a Command, and in that case nothing is
            // sent.
            if (command != null) {
                m_Device.CmdDeviceAction(command, (action) =>
                {
                    action.DisableProgressBar = true;
                    // This is a direct cast, so the action created for this command must implement
                    // IBreakerOpenCloseAction.
                    var breakerOpenCloseAction = (IBreakerOpenCloseAction)action;
                    breakerOpenCloseAction.SelectedBreakerAndOperation = openClose;
                });
            }
        }

    }
}
