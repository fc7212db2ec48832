/*
 * Switches the source of user output B by writing twice to the same object, subindex and address.
 * The first write sends 0x0000 and the second sends 0x2000, with a half-second pause between them.
 * Confirmation must pass the write-protection check before the standard prompt is shown.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    using System;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

    internal class SetUserOutputtoParameterSet : Sentron3WLDeviceAction
    {
        public SetUserOutputtoParameterSet(Device device, string actionText)
            : base(device, actionText)
        {
        }

        /// <summary>
        /// A failed write-protection check returns false at once, so the standard confirmation is
        /// never shown.
        /// </summary>
        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
            {
                return false;
            }
            return StandardConfirmation();
        }

        public override void Execute()
        {
            ushort w_ObjectNo = 0xA11A;
            ushort w_Data = 0x0000;   //Control off
            ushort w_Subindex = 161; //Output B
            ushort w_Address = 25; //Source

            ProgressBarDialog.PerformStep(25);
            //Controller OFF
            SendToDevice(new Address(w_ObjectNo, w_Subindex, w_Address), new ActionCommand(new ushort[] { w_Data }));
            ProgressBarDialog.PerformStep(25);
            // Waits 500 ms so the off value is written some time before the user value.
            System.Threading.Thread.Sleep(500);

             w_Data = 0x2000;   //Control User

            //Controller ON
            SendToDevice(new Address(w_ObjectNo, w_Subindex, w_Address), new ActionCommand(new ushort[] { w_Data }));
            // The three progress steps of 25, 25 and 50 add up to 100.
            ProgressBarDialog.PerformStep(50);
        }
    }
}
