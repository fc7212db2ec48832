/*
 * Switches a 3WA device between parameter sets A and B. Confirmation and Execute each read the
 * active set from Etu_ETU_STATE and compare the Etu_PARASET_STATE configuration value with the
 * current communication interface. When B is active and the two match, the prompt offers B to A
 * and Execute writes 0; in every other case the prompt offers A to B and Execute writes 1, always
 * to address 0xF618.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class SetParameterSet : Sentron3WADeviceAction
    {
        public SetParameterSet(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            if (!this.CheckWriteProtection())
                return false;

            var targetParameterSet = "B";
            var activeParamterSet = "A";
            var isBActive = IsParameterSetBActive();

            // This stays Cancel unless the dialog lambda runs and sets it, so a dialog that never
            // ran counts as a refusal.
            var dlgResult = DialogResult.Cancel;

            int? paraSetStatePcfgValue = PcfgSupportedInterface("Etu_PARASET_STATE");
            int? currentCommunicationInterface = CurrentCommunicationInterface();

            // Only both values missing aborts. With one value missing, the lifted comparisons
            // below evaluate false, so the A to B prompt is used.
            if (!paraSetStatePcfgValue.HasValue && !currentCommunicationInterface.HasValue)
                return false;

            if (isBActive)
            {
                // For example, with B active, configuration value 2 and interface 2 give the B to
                // A prompt, while interface 1 falls through to the A to B prompt.
                if (paraSetStatePcfgValue >= 0)
                {
                    if (paraSetStatePcfgValue == currentCommunicationInterface)
                    {
                        activeParamterSet = "B";
                        targetParameterSet = "A";
                        DoInMainThread(() =>
                        {
                            dlgResult = FeedbackHandler.Show(
                                String.Format(Resource.ChangeParameterConfirmation_CAT_MESSAGE, activeParamterSet, targetParameterSet),
                                "",
                                PmcFeedbackBoxButton.YesNo,
                                PmcFeedbackBoxIcon.Question);
                        });

                        // Any answer other than Yes marks the status cancelled as well as
                        // returning false.
                        if (dlgResult != DialogResult.Yes)
                            Status.IsCancelled = true;

                        return dlgResult == DialogResult.Yes;
                    }
                }
            }

            // This is reached when B is not active or the configuration value does not match the
            // interface, and it keeps the default A to B labels.
            DoInMainThread(() =>
            {
                dlgResult = FeedbackHandler.Show(
                    String.Format(Resource.ChangeParameterConfirmation_CAT_MESSAGE, activeParamterSet, targetParameterSet),
                    "",
                    PmcFeedbackBoxButton.YesNo,
                    PmcFeedbackBoxIcon.Question);
            });

            if (dlgResult != DialogResult.Yes)
                Status.IsCancelled = true;

            return dlgResult == DialogResult.Yes;
        }

        public override void Execute()
        {
            ushort value = 0xF618;
            ushort newValue = 1;

            int? paraSetStatePcfgValue = PcfgSupportedInterface("Etu_PARASET_STATE");
            int? currentCommunicationInterface = CurrentCommunicationInterface();

            // Execute returns here without a progress step or a write.
            if (!paraSetStatePcfgValue.HasValue && !currentCommunicationInterface.HasValue)
                return;

            if (IsParameterSetBActive())
            {
                // This repeats Confirmation's B to A condition against a fresh device read, so the
                // value written follows the direction offered as long as the device state has not
                // changed in between.
                if ((paraSetStatePcfgValue >= 0) && (paraSetStatePcfgValue == currentCommunicationInterface))
                    newValue = 0;
            }

            ProgressBarDialog.PerformStep(25);
            var address = new Address(value);
            var actionCommand = new ActionCommand(new ushort[] { newValue });
            SendToDevice(address, actionCommand);

            ProgressBarDialog.PerformStep(50);
        }


        /// <summary>
        /// Returns true only when the read yields exactly 1; a failed read yields 0 and so reports
        /// B as not active.
        /// </summary>
        public bool IsParameterSetBActive()
        {
            var result = false;

            var currentEtuState = "Etu_ETU_STATE";
            if (GetDeviceResponse(currentEtuState) == 1)
                result = true;
            return result;
        }

        protected long GetDeviceResponse(string etuState)
        {
            long getDeviceValue = 0;
            var compound = Device.ParameterSetChannels.Get(etuState).GetShadow<ICompound>();
            // The child at bit offset 13 is the field taken from the received value.
            var compoundElement = compound.GetChildAtBitOffset(13);

            ushort[] value;
            bool isSucceeded = ReceiveFromDevice((IAddress)compound, out value);
            if (isSucceeded)
            {
                // The received words are converted to one Int32 before the child's bits are
                // extracted from it.
                getDeviceValue = compoundElement.GetBitCrumbValue(TransportValueConverter.TransportValueToInt32(value));
            }
            return getDeviceValue;
        }
    }
}
