/*
 * Writes the connection settings edited in a property grid to a PAC3200 device, one port kind
 * after another. Execute builds a ChangeConnectionHelper over the ConnectionProperties delegate
 * and reads the current settings. Then, for each of RS485, PROFIBUS and PROFINET whose property
 * names appear in the grid, it points the helper at slot 1 and writes that port's parameters,
 * returning at the first write that fails. Device-level parameters are written last.
 * FinalizeAction announces the parameter-set change only when the action was not cancelled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using System.ServiceModel.Channels;
using NodaTime;


namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
    [UsedImplicitly]
    public class ChangeConnection : PAC3200DeviceAction, IConnectionProperties
    {
        /// <summary>
        /// Invoked anew for each port check in Execute, so the grid contents are queried again
        /// every time.
        /// </summary>
        public Func<Controls.PropertyGridProperties> ConnectionProperties { get; set; }

        private ChangeConnectionHelper m_ChangeConnectionHelper;

        public ChangeConnection(Device device, string actionText)
            : base(device, actionText)
        {
            m_DontValidateOnIPCollision = false;
        }

        protected override void FinalizeAction()
        {
            if (!Status.IsCancelled)
            {
                Device.TriggerParameterSetChanged();
                base.FinalizeAction();
            }
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            this.ProgressBarDialog.SetCurrentProgress(10);
            // The action's own CreateCommunication is handed to the helper so that the helper
            // opens connections the same way this action does.
            m_ChangeConnectionHelper = new ChangeConnectionHelper(this, ConnectionProperties)
                                        {
                                            CreateCommunication = CreateCommunication
                                        };
            m_ChangeConnectionHelper.ReadConnectionSettings();
            this.ProgressBarDialog.SetCurrentProgress(12);
            //Write Serial communication data, if RS485-Port available
            if (ConnectionProperties().Any(x => x.Name.EndsWith("PacRS485_Address")))
            {
                // All three port kinds are written through the module in slot 1, which is
                // SlotInfos[1].
                m_ChangeConnectionHelper.SlotInfo = SlotInfos[1];
                // A failed write returns at once, which skips the device parameters and leaves the
                // progress bar short of 100.
                if (!m_ChangeConnectionHelper.WriteRS485CommParams("Slot1")) return;
            }
            //Write PROFIBUS communication data, if PROFIBUS-Port available
            if (ConnectionProperties().Any(x => x.Name.EndsWith("PROFIBUSAddress")))
            {
                m_ChangeConnectionHelper.SlotInfo = SlotInfos[1];
                if (!m_ChangeConnectionHelper.WritePBCommParams("Slot1")) return;
            }
            
            //Write PROFINET communication data, if PROFINET-Port available
            if (ConnectionProperties().Any(x => x.Name.EndsWith("PROFINET_IPAddress")))
            {            
                m_ChangeConnectionHelper.SlotInfo = SlotInfos[1];
                if (!m_ChangeConnectionHelper.WritePNCommParams("Slot1", "step7")) return;
            }

            try
            {
                if (!m_ChangeConnectionHelper.WriteDeviceCommParams()) return;
            }
            catch (Exception)
            {
                // The exception is recorded and does not return, so progress is still set to 100
                // below.
                Status.SetError<DeviceActionError.ModbusExceptionError>();
            }

            this.ProgressBarDialog.SetCurrentProgress(100);
        }
    }
}
