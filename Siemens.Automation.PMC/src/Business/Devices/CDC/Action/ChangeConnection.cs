using System;
using System.Threading;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    /// <summary>
    /// Changes the device's IP settings and then reconnects at the new address.
    /// </summary>
    public class ChangeConnection : CDCDeviceAction, IChangeConnectionWithCommand, IConnectionProperties
    {
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        #region Internal use
        /// <summary>
        /// Writing ActivateChangedIpCommandData to this address makes the device apply the IP
        /// parameters it was sent.
        /// </summary>
        private readonly Protocols.IAddress m_ActivateChangedIpCommandAddress = new Protocols.Address(65301); //-- 0xFF15.
        private readonly Protocols.ActionCommand m_AcitaveteChangedIpCommandData = new Protocols.ActionCommand(0);
        #endregion

        public Protocols.IAddress ActiavteChangedIpCommandAddress
        {
            get
            {
                return m_ActivateChangedIpCommandAddress;
            }
        }

        public Protocols.ActionCommand ActivateChangedIpCommandData
        {
            get
            {
                return m_AcitaveteChangedIpCommandData;
            }
        }

        
        public ChangeConnection(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        /// <summary>
        /// The 3 s pause comes before progress is shown as finished. When the parameter write
        /// fails, the action returns with no pause.
        /// </summary>
        public override void Execute()
        {
            var progress = 0D;
            if (!WriteDeviceCommParams(ref progress))
                return;
            Thread.Sleep(3000);
            ProgressBarDialog.SetCurrentProgress(100);
        }

        /// <summary>
        /// The parameter-set change is raised only for actions that were not cancelled, so views do
        /// not refresh after an abort.
        /// </summary>
        protected override void FinalizeAction()
        {
            if (!Status.IsCancelled)
            {
                Device.TriggerParameterSetChanged();
                base.FinalizeAction();
            }
        }
        
        /// <summary>
        /// Runs after the new IP parameters are sent and applied. The device gets 6 s before
        /// reconnecting, then up to 90 s to reboot.
        /// </summary>
        private void ToDoAfterIpParametersSentAndApplied()
        {
            //-- give CDC some time to adopt itself to the new IP-address (about 6 sec..)
            Thread.Sleep(6000);

            PrepareCommunication();
            EstablishCommunication();

            ProgressBarDialog.SetCurrentProgress(90);

            WaitForDeviceToReboot(90000);
        }

        /// <summary>
        /// Writes network parameters to IP-based device. 
        /// If the device is DHCP capable and has a manually assigned IP address than it will be handled by a "safe method" where already manually assigned IP address will be retained.
        /// </summary>
        /// <param name="progress">Current progress of action.</param>
        /// <returns>Execution status.</returns>
        private bool WriteDeviceCommParams(ref double progress)
        {
            // The false argument and the strategy both come from the DHCP-capable helper. Whether
            // a manually set IP is kept is decided there.
            var commManager = new DhcpCapableDeviceChangeTcpConnectionStrategy(this, new IpQueryingStrategy(this), false);

            if (!commManager.SendAndApplyIpInterfaceParameters(ref progress, ToDoAfterIpParametersSentAndApplied))
                return false;

            return true;
        }       

    }
}
