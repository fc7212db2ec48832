/*
 * Writes new connection settings to the device and has it switch to them. Execute first checks
 * write protection and has a ChangeConnectionHelper read the current connection settings. It then
 * writes the RS485, PROFIBUS and PROFINET parameters, but only for buses that appear among the
 * supplied connection properties. Last, a DHCP-capable TCP strategy sends and applies the IP
 * interface parameters. Once those are applied, a callback waits and rebuilds communication with
 * the device. FinalizeAction signals a parameter-set change unless the action was cancelled.
 */
using System;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    /// <summary>
    ///     This action sends parameters to device that applies them:
    ///     It writes IP, net mask, etc. into device and tells it to
    ///     apply these parameters and switch to them.
    /// </summary>
    [UsedImplicitly]
    public class ChangeConnection : PAC3220DeviceAction, IChangeConnectionWithCommand, IConnectionProperties
    {
        /// <summary>
        /// Register address and zero-valued command, handed out through the
        /// IChangeConnectionWithCommand properties below.
        /// </summary>
        private readonly IAddress m_ActivateChangedIpCommandAddress = new Address(65301);
        private readonly ActionCommand m_AcitaveteChangedIpCommandData = new ActionCommand(0);

        /// <summary>
        /// Created anew in each Execute; its SlotInfo is overwritten by each bus block before that
        /// block's write.
        /// </summary>
        private ChangeConnectionHelper m_ChangeConnectionHelper;

        public ChangeConnection(Device device, string actionText) :
            base(device, actionText)
        {
        }

        #region IConnectionProperties Members

        /// <summary>
        /// Must be set before Execute, which invokes it again for every bus check and also passes
        /// it to the helper.
        /// </summary>
        public Func<PropertyGridProperties> ConnectionProperties { get; set; }

        #endregion

        #region IChangeConnectionWithCommand Members

        public IAddress ActiavteChangedIpCommandAddress
        {
            get { return m_ActivateChangedIpCommandAddress; }
        }

        public ActionCommand ActivateChangedIpCommandData
        {
            get { return m_AcitaveteChangedIpCommandData; }
        }

        #endregion

        protected override bool Confirmation()
        {
            return (StandardConfirmation());
        }

        /// <summary>
        ///     Writes all IP parameters to device and tells it to apply
        ///     the new IP configuration.
        /// </summary>
        public override void Execute()
        {
            ProgressBarDialog.SetCurrentProgress(10);

            // Execution continues if either the General or the Communication scope passes
            // CheckWriteProtection; if both fail, FirmwareWriteProtectionError is recorded before
            // the helper is even created.
            if (!(CheckWriteProtection(WriteProtectionScopes.General) || CheckWriteProtection(WriteProtectionScopes.Communication)))
            {
                this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return;
            }
            // The helper gets this action's CreateCommunication factory and reads the connection
            // settings before any bus write below.
            m_ChangeConnectionHelper = new ChangeConnectionHelper(this, this.ConnectionProperties);
            m_ChangeConnectionHelper.CreateCommunication = CreateCommunication;
            m_ChangeConnectionHelper.ReadConnectionSettings();

            ProgressBarDialog.SetCurrentProgress(12);
            // Each bus block runs only when some property name ends with its suffix. It requires
            // the General scope on its own, not just Communication. If its write fails, the whole
            // Execute ends, so later buses and the IP write are skipped.
            if (ConnectionProperties().Any(x => x.Name.EndsWith("PacRS485_Address")))
            {
                if (!(CheckWriteProtection(WriteProtectionScopes.General)))
                {
                    this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                    return;
                }
                // The prefix is characters 2 to 6 of the property name, and its last character
                // selects the slot. Example: if those characters are "ABCD3", the prefix is
                // "ABCD3" and SlotInfos[3] is used. That character must be a digit or int.Parse
                // throws.
                var prefix = ConnectionProperties().First(x=>x.Name.EndsWith("PacRS485_Address")).Name.Substring(2,5);
                this.m_ChangeConnectionHelper.SlotInfo = SlotInfos[int.Parse(prefix.Substring(4))];

                if (!m_ChangeConnectionHelper.WriteRS485CommParams(prefix))
                {
                    return;
                }
                // Waits one second after a successful RS485 write before the next bus block.
                Thread.Sleep(1000);
            }
            if (ConnectionProperties().Any(x => x.Name.EndsWith("PROFIBUSAddress")))
            {
                if (!(CheckWriteProtection(WriteProtectionScopes.General)))
                {
                    this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                    return;
                }
                var prefix = ConnectionProperties()
                    .First(x => x.Name.EndsWith("PROFIBUSAddress")).Name.Substring(2, 5);
                this.m_ChangeConnectionHelper.SlotInfo = SlotInfos[int.Parse(prefix.Substring(4))];

                if (!m_ChangeConnectionHelper.WritePBCommParams(prefix))
                {
                    return;
                }
            }
            if (ConnectionProperties().Any(x => x.Name.EndsWith("PROFINET_IPAddress")))
            {
                if (!(CheckWriteProtection(WriteProtectionScopes.General)))
                {
                    this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                    return;
                }
                var prefix = ConnectionProperties()
                    .First(x => x.Name.EndsWith("PROFINET_IPAddress")).Name.Substring(2, 5);
                this.m_ChangeConnectionHelper.SlotInfo = SlotInfos[int.Parse(prefix.Substring(4))];

                if (!m_ChangeConnectionHelper.WritePNCommParams(prefix,""))
                {
                    return;
                }
            }

            // Starting value of the progress that the TCP strategy advances by reference.
            var progress = 0d;
            // If both scopes fail, the error is recorded and the IP write is skipped. A failed IP
            // write returns at once, without the final wait and the 100% progress.
            if (!(CheckWriteProtection(WriteProtectionScopes.General)) &&
                !(CheckWriteProtection(WriteProtectionScopes.Communication)))
            {
                this.Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
            }
            else if (!WriteDeviceCommParams(ref progress))
            {
                return;
            }
            
            // Waits three seconds after the IP parameters are written, then reports completion.
            Thread.Sleep(3000);

            ProgressBarDialog.SetCurrentProgress(100);
        }

        /// <summary>
        /// A cancelled action skips both the parameter-set change notification and the base
        /// finalization.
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
        /// Callback run by the TCP strategy after the IP parameters are sent and applied. It waits
        /// six seconds, then prepares and re-establishes communication, presumably at the new
        /// address.
        /// </summary>
        private void ToDoAfterIpParametersSentAndApplied()
        {
            Thread.Sleep(6000);
            PrepareCommunication();
            EstablishCommunication();
            ProgressBarDialog.SetCurrentProgress(90);
        }

        private bool WriteDeviceCommParams(ref double progress)
        {
            var strategy = new DhcpCapableDeviceChangeTcpConnectionStrategy(this, new IpQueryingStrategy(this), true);

            if (!strategy.SendAndApplyIpInterfaceParameters(ref progress, ToDoAfterIpParametersSentAndApplied))
            {
                return false;
            }
            return true;
        }
    }
}
