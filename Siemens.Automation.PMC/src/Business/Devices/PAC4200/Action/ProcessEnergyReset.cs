/*
 * Lets the user pick process energy counters in a dialog, then resets each chosen counter on the
 * device by writing a selector to register 65325. Confirmation builds the form and keeps it in a
 * field. Execute reads that field, so it depends on Confirmation having run first. Execute sends
 * one command per chosen counter and moves the progress bar forward by an equal share each time.
 */
using Siemens.Automation.PMC.Controls;
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class ProcessEnergyReset : PAC4200DeviceAction
    {
        #region ----------Fields----------
        /// <summary>
        /// Set by Confirmation and read by Execute; stays null until the dialog has been built.
        /// </summary>
        private ResetCounterForm mResetCounterForm = null;
        #endregion

        public ProcessEnergyReset(Device device, string actionText) : base(device, actionText)
        {         
        }

        protected override bool Confirmation()
        {
            if (!this.CheckWriteProtection())
            {
                return false;
            }

            List<IChannel> dummyList;
            List<IChannel> resetCounterCollection;
            // Only the second list, the resettable counters, fills this dialog; the copyable list
            // is discarded.
            this.Device.GetCopyableCounterList(out dummyList, out resetCounterCollection);
            mResetCounterForm = new ResetCounterForm(resetCounterCollection, this.Device);

            if (mResetCounterForm.ShowDialog() != DialogResult.OK)
            {
                // A dismissed dialog marks the action cancelled and returns false instead of going
                // on.
                Status.IsCancelled = true;
                return false;
            }

            return true;
        }

        public override void Execute()
        {
            // Each counter gets an equal share of 100, so three counters step about 33.33 each.
            var progressPart = (Convert.ToDouble(100) / Convert.ToDouble(mResetCounterForm.CounterCollection.Count));

            foreach (IChannel counter in mResetCounterForm.CounterCollection)
            {
                try
                {
                    // A name that matches none of the cases leaves the selector at 0, and 0 is
                    // still sent.
                    UInt16 counterSelection = 0;
                    switch (counter.Name)
                    {
                        case "Counter/ProcessActiveEnergy_1":
                            counterSelection = 1;
                            break;
                        case "Counter/ProcessReactiveEnergy_1":
                            counterSelection = 2;
                            break;
                        case "Counter/ProcessApparentEnergy_1":
                            counterSelection = 3;
                            break;
                    }
                        SendToDevice(new Address(65325), new ActionCommand(new ushort[] { counterSelection }));                 
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    Status.SetError<DeviceActionError.ModbusExceptionError>();
                }
                this.ProgressBarDialog.PerformStep(progressPart);
            }
            // An empty selection never enters the loop, so the bar is filled in one step here.
            if (mResetCounterForm.CounterCollection.Count < 1)
            {
                this.ProgressBarDialog.PerformStep(100);
            }
        }
    }
}
