/*
 * Gathers the status-output channels a device supports, lets the user set them in a modal dialog,
 * and then writes the chosen states to the device. Confirmation picks the channels by device tag
 * and stores the dialog, so it has to run before Execute, which reads that dialog's
 * BitCrumbCollection. Execute first packs all DS69 crumbs into one bit mask and sends it. It then
 * encodes each DS68 crumb as a code in the StatusOutputModuls property and writes it, together
 * with the profibus bits when any were present. A progress bar advances after each write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using System.Threading;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Device action whose confirmation step collects user input and whose Execute performs the
    /// writes; both steps share the two fields below.
    /// </summary>
    public class DigitalOutputControl : Sentron3WLDeviceAction
    {
        /// <summary>
        /// Assigned in Confirmation and read by Execute and the helpers; it stays null until
        /// Confirmation reaches the dialog step, so Execute depends on that call order.
        /// </summary>
        private ChangingDigitalOutputs3WL m_DigitalOutputsDialog;

        public DigitalOutputControl(Device device, string actionText)
            : base(device, actionText)
        {
        }

        /// <summary>
        /// Channels offered to the dialog; entries are only ever appended, in Confirmation,
        /// according to the device tags.
        /// </summary>
        private readonly List<ICompoundElement> m_DigitalStatusOutputChannels = new List<ICompoundElement>();

        protected override bool Confirmation()
        {

            // A failed write-protection check stops the action before any channel is gathered or
            // any dialog is shown, and it does not mark the action cancelled.
            if (!CheckWriteProtection() )
            {
                return false;
            }

            // The base result is ignored; only the write-protection check and the dialog decide
            // the return value.
            base.Confirmation();

            // Any one of these three tags adds the six DS69 profibus bit channels; a device with
            // several tag groups gets all of them, in the order DS69 bits, module 1, module 2.
            if (Device.Tags.Contains("COM15") || Device.Tags.Contains("COM16") || Device.Tags.Contains("COM35"))
            {
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS69/StatusProfibusBits/bit1"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS69/StatusProfibusBits/bit2"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS69/StatusProfibusBits/bit3"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS69/StatusProfibusBits/bit4"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS69/StatusProfibusBits/bit5"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS69/StatusProfibusBits/bit6"));
            }

            // DO1 adds the six statuses of output module 1; the Status1 to Status6 name suffix
            // later selects the code written for each.
            if (Device.Tags.Contains("DO1"))
            {
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul1_Status1"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul1_Status2"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul1_Status3"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul1_Status4"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul1_Status5"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul1_Status6"));
            }

            // DO2 adds the same six statuses for output module 2, which are written without the
            // high-byte packing applied to module 1.
            if (Device.Tags.Contains("DO2"))
            {
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul2_Status1"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul2_Status2"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul2_Status3"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul2_Status4"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul2_Status5"));
                m_DigitalStatusOutputChannels.Add(Device.ParameterSetChannels.Get<ICompoundElement>("DS68/StatusOutputModuls/StatusOutputModul2_Status6"));
            }

            // The dialog receives this action and the gathered channels; its BitCrumbCollection is
            // what Execute writes.
            m_DigitalOutputsDialog = new ChangingDigitalOutputs3WL(this, m_DigitalStatusOutputChannels);

            // Any result other than OK marks the status cancelled and returns false.
            if (m_DigitalOutputsDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }

            return true;

        }

        public override void Execute()
        {
           // Whether any DS69 crumb is present, not its value, decides if the profibus bits are
           // sent at all and if they go along with each module write.
           bool profibusBitsMustSet = m_DigitalOutputsDialog.BitCrumbCollection.Any(x => x.Name.Contains(@"DS69/StatusProfibusBits"));

            // Example: three DS68 crumbs and two DS69 crumbs give 3 + 1 + 1 = 5 steps of 20
            // percent each: one taken here, one after the profibus send and one per module write,
            // reaching 100.
            int numberOfSteps = CalculateNumberOfSteps(profibusBitsMustSet);
            double percentPerStep = (100.0 / Convert.ToDouble(numberOfSteps));
            ProgressBarDialog.PerformStep(percentPerStep);
            #region StatusProfibusBits

            // Looked up by name; if it is null, the profibus send is skipped silently while the
            // progress bar still advances.
            IDeviceProperty statusProfibusBits = Device.ParameterSetProperties.Get<IDeviceProperty>("StatusProfibusBits");

            if (profibusBitsMustSet)
            {
                SetAndSendStatusProfibusBits(statusProfibusBits);
                ProgressBarDialog.PerformStep(percentPerStep);
            }

            #endregion

            #region StatusOutputModuls

            // If this is null, every module write is skipped, but the loop below still advances
            // the progress bar once per crumb.
            IDeviceProperty statusOutputModuls = Device.ParameterSetProperties.Get<IDeviceProperty>("StatusOutputModuls");

            // Each DS68 crumb is sent in its own write, in the order of the collection.
            foreach (ICompoundElement bitCrumb in m_DigitalOutputsDialog.BitCrumbCollection.Where(x => x.Name.Contains(@"DS68/StatusOutputModuls")))
            {
                SetAndSendStatusOutputModuls(bitCrumb, statusProfibusBits, statusOutputModuls, profibusBitsMustSet);
                ProgressBarDialog.PerformStep(percentPerStep);
            }

            #endregion
        }

        private int CalculateNumberOfSteps(bool profibusBitsMustSet)
        {
            // Counts every crumb that is not a DS69 profibus bit, which equals the number of
            // module writes as long as the collection holds only DS68 and DS69 crumbs.
            int numberOfStatusProfibusSteps = m_DigitalOutputsDialog.BitCrumbCollection.Count(x => !x.Name.Contains(@"DS69/StatusProfibusBits"));
            int numberOfOutputModuleSteps = profibusBitsMustSet ? 1 : 0;

            // The extra 1 covers the step Execute takes before any write, so the result is at
            // least 1 and the percentage division in Execute never divides by zero.
            return numberOfStatusProfibusSteps + numberOfOutputModuleSteps + 1;
        }

        private void SetAndSendStatusOutputModuls(ICompoundElement bitCrumb, IDeviceProperty statusProfibusBits, IDeviceProperty statusOutputModuls, bool profibusBitsMustSet)
        {
            #region StatusOutputModuls

            if (statusOutputModuls != null)
            {
                // Suffix StatusN maps to code 2N-1 when set and 2N when not, e.g. Status3 gives 5
                // or 6; a name with no matching suffix leaves the property's previous value in
                // place.
                if (bitCrumb.Name.EndsWith(@"Status1"))
                {
                    SetStatusOutputModuls(statusOutputModuls, bitCrumb, 1, 2);
                }
                else if (bitCrumb.Name.EndsWith(@"Status2"))
                {
                    SetStatusOutputModuls(statusOutputModuls, bitCrumb, 3, 4);
                }
                else if (bitCrumb.Name.EndsWith(@"Status3"))
                {
                    SetStatusOutputModuls(statusOutputModuls, bitCrumb, 5, 6);
                }
                else if (bitCrumb.Name.EndsWith(@"Status4"))
                {
                    SetStatusOutputModuls(statusOutputModuls, bitCrumb, 7, 8);
                }
                else if (bitCrumb.Name.EndsWith(@"Status5"))
                {
                    SetStatusOutputModuls(statusOutputModuls, bitCrumb, 9, 10);
                }
                else if (bitCrumb.Name.EndsWith(@"Status6"))
                {
                    SetStatusOutputModuls(statusOutputModuls, bitCrumb, 11, 12);
                }

                // For module 1 the code moves into the high byte and the low byte is filled with
                // 255, e.g. code 5 becomes (5 << 8) + 255 = 1535 (0x05FF), while a module 2 code
                // stays 0x0005.
                if (bitCrumb.Name.Contains("StatusOutputModul1"))
                {
                    statusOutputModuls.SetValueRaw((statusOutputModuls.Value.ToUShort() << 8) + 255);
                }

                // The profibus property, already set by SetAndSendStatusProfibusBits, is written
                // again with every module write when profibus bits were present.
                List<IAddress> addresses = new List<IAddress> { statusOutputModuls };
                if (profibusBitsMustSet && statusProfibusBits != null)
                {
                    addresses.Add(statusProfibusBits);
                }
                ICommandExecutor executor = Master.GetExecutor(RequestTypeEnum.Write, this, addresses);

                // Step is called until it reports no more work, with the configured breaker delay
                // between calls.
                while (executor.Step())
                {
                    Thread.Sleep(KernelSettings.Default.CommunicationDelayForBreaker);
                }
            }
            #endregion
        }
        private void SetAndSendStatusProfibusBits(IDeviceProperty statusProfibusBits)
        {
            #region StatusProfibusBits

            if (statusProfibusBits != null)
            {
                // Starting from 0 means bits for channels absent from the dialog are sent as
                // cleared.
                statusProfibusBits.SetValueRaw(0);

                foreach (ICompoundElement bitCrumb in m_DigitalOutputsDialog.BitCrumbCollection.Where(x => x.Name.Contains(@"DS69/StatusProfibusBits")))
                {
                    // bitN maps to mask 1 << (N-1), so bit1 is 1 and bit6 is 32.
                    if (bitCrumb.Name.EndsWith(@"bit1"))
                    {
                        SetStatusProfibusBits(statusProfibusBits, bitCrumb, 1);
                    }
                    else if (bitCrumb.Name.EndsWith(@"bit2"))
                    {
                        SetStatusProfibusBits(statusProfibusBits, bitCrumb, 2);
                    }
                    else if (bitCrumb.Name.EndsWith(@"bit3"))
                    {
                        SetStatusProfibusBits(statusProfibusBits, bitCrumb, 4);
                    }
                    else if (bitCrumb.Name.EndsWith(@"bit4"))
                    {
                        SetStatusProfibusBits(statusProfibusBits, bitCrumb, 8);
                    }
                    else if (bitCrumb.Name.EndsWith(@"bit5"))
                    {
                        SetStatusProfibusBits(statusProfibusBits, bitCrumb, 16);
                    }
                    else if (bitCrumb.Name.EndsWith(@"bit6"))
                    {
                        SetStatusProfibusBits(statusProfibusBits, bitCrumb, 32);
                    }
                }

                // All bits go out in one command built from the property's transport value,
                // followed by the breaker delay before the module writes start.
                SendToDevice(statusProfibusBits, new ActionCommand(statusProfibusBits.TransportValue));
                Thread.Sleep(KernelSettings.Default.CommunicationDelayForBreaker);
            }

            #endregion
        }

        /// <summary>
        /// The shift argument is used as a ready-made mask that is ORed in or cleared, not as a
        /// shift count.
        /// </summary>
        private static void SetStatusProfibusBits(IDeviceProperty deviceProperty, ICompoundElement bitCrumb, byte shift)
        {
            byte newValue;

            // Only a valid value whose text is "1" or "True" counts as on; an invalid value or any
            // other text clears the bit.
            if (bitCrumb.Value.IsValueValid && (bitCrumb.Value.ToString() == @"1" || bitCrumb.Value.ToString() == @"True"))
            {
                newValue = 0;
                if (!string.IsNullOrEmpty(deviceProperty.Value.ToString()))
                {
                    newValue = deviceProperty.Value.ToByte();
                }
                // Example: current value 5 (101b) with mask 2 gives 7 (111b).
                newValue |= shift;

                deviceProperty.SetValueRaw(newValue);
            }
            else
            {
                short negativeValue = 0;
                if (!string.IsNullOrEmpty(deviceProperty.Value.ToString()))
                {
                    negativeValue = deviceProperty.Value.ToShort();
                }
                // Clearing reads the value as a short and ANDs it with the inverted mask, e.g. 7
                // with mask 2 gives 5.
                negativeValue &= (short)~shift;
                deviceProperty.SetValueRaw(negativeValue);
            }
        }

        /// <summary>
        /// Writes yesValue for a valid "1" or "True" crumb and noValue otherwise, including when
        /// the crumb value is invalid.
        /// </summary>
        private static void SetStatusOutputModuls(IDeviceProperty deviceProperty, ICompoundElement bitCrumb, int yesValue, int noValue)
        {
            if (bitCrumb.Value.IsValueValid && (bitCrumb.Value.ToString() == @"1" || bitCrumb.Value.ToString() == @"True"))
            {
                deviceProperty.SetValueRaw(yesValue);
            }
            else
            {
                deviceProperty.SetValueRaw(noValue);
            }

        }

    }
}
