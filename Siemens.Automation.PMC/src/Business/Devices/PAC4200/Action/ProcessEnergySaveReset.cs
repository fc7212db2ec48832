/*
 * Lets the user choose counters whose saved copies are then reset on the device, by writing a
 * selector to register 65324 for each one. Confirmation gives the dialog both the copyable and the
 * resettable lists from the device and keeps the form for Execute. For each chosen counter,
 * Execute looks up the parameter-set channel with the same name. It derives the selector from that
 * channel's name rather than from the chosen counter's own name.
 */
using Siemens.Automation.PMC.Controls;
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class ProcessEnergySaveReset : PAC4200DeviceAction
    {
        #region ----------Fields----------
        /// <summary>
        /// Created in Confirmation and read in Execute, so Execute needs a successful Confirmation
        /// first.
        /// </summary>
        private CopyCountersForm mCopyCounterForm = null;
        #endregion

        public ProcessEnergySaveReset(Device device, string actionText) : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            if (!this.CheckWriteProtection())
            {
                return false;
            }

            List<IChannel> copyableCounterCollection;
            List<IChannel> resetCounterCollection;
            this.Device.GetCopyableCounterList(out copyableCounterCollection, out resetCounterCollection);
            mCopyCounterForm = new CopyCountersForm(copyableCounterCollection, resetCounterCollection, this.Device);

            if (mCopyCounterForm.ShowDialog() != DialogResult.OK)
            {
                // Closing the dialog without OK records a cancel and stops the action here.
                Status.IsCancelled = true;
                return false;
            }

            return true;
        }

        public override void Execute()
        {
            // Three chosen counters give steps of about 33.33 each, which add up to 100.
            var progressPart = (Convert.ToDouble(100) / Convert.ToDouble(mCopyCounterForm.CounterCollection.Count));

            foreach (IChannel counter in mCopyCounterForm.CounterCollection)
            {
                // A chosen counter with no channel of that name in the parameter set gets no
                // command, but still uses up its progress share.
                IChannel copyCounterParam = this.Device.ParameterSetChannels.Get<IChannel>(counter.Name);
                try
                {
                    if (copyCounterParam != null)
                    {
                        // Selector 1, 2 or 3 picks the active, reactive or apparent copy; any
                        // other channel name sends 0.
                        UInt16 counterSelection = 0;
                        switch (copyCounterParam.Name)
                        {
                            case "Counter/CopyOfProcessActiveEnergy_1":
                                counterSelection = 1;
                                break;
                            case "Counter/CopyOfProcessReactiveEnergy_1":
                                counterSelection = 2;
                                break;
                            case "Counter/CopyOfProcessApparentEnergy_1":
                                counterSelection = 3;
                                break;
                        }

                        SendToDevice(new Address(65324), new ActionCommand(new ushort[] { counterSelection }));
                    }
                }
                catch (Exception ex)
                {
                    // Errors from one counter are logged and set as a Modbus error without
                    // stopping the remaining counters.
                    logger.Error(ex.Message);
                    Status.SetError<DeviceActionError.ModbusExceptionError>();
                }
                this.ProgressBarDialog.PerformStep(progressPart);
            }
            // With nothing chosen the loop does nothing, so the whole bar is filled here.
            if (mCopyCounterForm.CounterCollection.Count < 1)
            {
                this.ProgressBarDialog.PerformStep(100);
            }
        }
    }
}
