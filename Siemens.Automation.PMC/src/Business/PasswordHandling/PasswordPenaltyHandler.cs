/*
 * Waits out a device's wrong-password penalty by polling a Modbus holding register that holds the
 * remaining time in milliseconds. WaitForPasswordDowncountReady reads it once; above 5000 ms it
 * shows a modal progress dialog while a background thread polls and closes it, otherwise it polls
 * on the calling thread every 500 ms until zero. The dialog receives this object as its
 * IStoppable; Stop sets IsStopped, which the worker checks before each poll.
 */
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    class PasswordPenaltyHandler : IStoppable
    {
        /// <summary>
        /// The worker closes the dialog with Cancel both on a user stop and on a failed read, so in
        /// the dialog path both end as Cancelled.
        /// </summary>
        public enum PasswordDowncountResult
        {
            Elapsed,
            Cancelled,
            CommunicationError,
        }

        public bool IsStoppable { get; private set; }

        public bool IsStopped { get; private set; }

        private readonly Address m_Address;
        private readonly DeviceAction m_Action;
        /// <summary>
        /// Created on the calling thread for each long wait, then updated and closed from the
        /// worker thread.
        /// </summary>
        private PercentageProgressBar m_WaitforPasswordDialog;
        /// <summary>
        /// Keeps its earlier value, null at first, when sum is 0.
        /// </summary>
        private string m_ActionText;

        internal PasswordPenaltyHandler(ushort address, DeviceAction action)
        {
            m_Address = new Address(address);
            m_Action = action;
            IsStoppable = true;
            IsStopped = false;
        }

        public void Stop()
        {
            // The worker closes the dialog at its next poll, so the action goes on only once it
            // reads no more.
            IsStopped = true;
        }

        public void Resume()
        {
            //nothing to do
        }

        /// <summary>
        /// count and sum only build the progress text; a sum of 0 leaves it unchanged.
        /// </summary>
        public PasswordDowncountResult WaitForPasswordDowncountReady(int count, int sum)
        {
            var response = m_Action.FunctionCaller.Read<ushort[]>(m_Action.Master, m_Address,
                                                                  ModbusFunctionCodes.ReadHoldingRegisters3);
            if (response.CallState != CallStateEnum.Finished)
            {
                return PasswordDowncountResult.CommunicationError;
            }

            // For example, 12000 takes the dialog path and 3000 the inline poll.
            int ms = TransportValueConverter.TransportValueToInt32(response.Result);

            if (ms > 5000)
            {
                // show loading dialog instead
                if (sum > 0)
                {
                    m_ActionText = string.Format(Resource.PasswordPenaltyCount, count, sum);
                }

                // The worker starts once the dialog is shown, as it reads and closes
                // m_WaitforPasswordDialog.
                var worker = new Thread(WaitForPasswordWithProgressbar)
                {
                    Name = "Wrong password penalty time...",
                    IsBackground = true
                };
                m_WaitforPasswordDialog = new PercentageProgressBar(Resource.PasswortPenltyTime,
                                                                    ProgressBarUpdateMode.Manual, 0, 100, this)
                {
                    TopMost = true
                };
                m_WaitforPasswordDialog.Shown += (sender, e) => worker.Start();
                // ShowDialog blocks until the worker closes the dialog; only OK, set when the
                // count reached zero, counts as elapsed.
                if (m_WaitforPasswordDialog.ShowDialog() != DialogResult.OK)
                {
                    return PasswordDowncountResult.Cancelled;
                }
                return PasswordDowncountResult.Elapsed;
            }

            // Short penalties block the caller about 500 ms per round; a value of 0 or less
            // returns Elapsed at once.
            while (ms > 0)
            {
                Thread.Sleep(500);
                response = m_Action.Master.ReadHoldingRegisters(m_Address);
                if (response.CallState != CallStateEnum.Finished)
                {
                    return PasswordDowncountResult.CommunicationError;
                }
                ms = TransportValueConverter.TransportValueToInt32(response.Result);
            }
            return PasswordDowncountResult.Elapsed;
        }

        private void WaitForPasswordWithProgressbar()
        {
            // The register is read again so the 100 percent base is the time left when the dialog
            // appeared.
            var response = m_Action.FunctionCaller.Read<ushort[]>(m_Action.Master, m_Address,
                                                                  ModbusFunctionCodes.ReadHoldingRegisters3);
            if (response.CallState != CallStateEnum.Finished)
            {
                m_WaitforPasswordDialog.Close(DialogResult.Cancel);
                return;
            }

            double ms = TransportValueConverter.TransportValueToInt32(response.Result);
            // The loop runs only when saveMS is above 0, so the division is safe from zero; with
            // 12000 at start and 6000 later, progress is 6000*100/12000 = 50.
            var saveMS = ms;
            while (ms > 0)
            {
                if (IsStopped)
                {
                    m_WaitforPasswordDialog.Close(DialogResult.Cancel);
                    return;
                }

                Thread.Sleep(500);
                response = m_Action.Master.ReadHoldingRegisters(m_Address);
                if (response.CallState != CallStateEnum.Finished)
                {
                    m_WaitforPasswordDialog.Close(DialogResult.Cancel);
                    return;
                }
                ms = TransportValueConverter.TransportValueToInt32(response.Result);
                m_WaitforPasswordDialog.SetCurrentProgress(ms*100/saveMS, m_ActionText);
            }
            // OK is what makes WaitForPasswordDowncountReady return Elapsed.
            m_WaitforPasswordDialog.Close(DialogResult.OK);
        }
    }
}
