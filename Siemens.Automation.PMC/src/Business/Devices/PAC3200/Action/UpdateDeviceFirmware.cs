using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
    /// <summary>
    /// Updates the PAC3200 firmware from a .bin file: the blocks go to the firmware update data
    /// register, the update command starts the flashing, and the device is then waited for until
    /// it answers again.
    /// </summary>
    public class UpdateDeviceFirmware : PAC3200UpdateDeviceAction
    {
        private readonly FirmwareFile m_FirmwareFile = new FirmwareFile();

        public UpdateDeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
        }

        protected override string ConfirmationText
        {
            get
            {
                IMData im0Data = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
                return string.Format(Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE,
                    im0Data.IsNullObject ? "<" + Resource.Unknown + ">" : im0Data.SoftwareRevision.SalesVersionString,
                    m_FirmwareFile.SalesVersion.SalesVersionString);
            }
        }

        public override bool DeviceValidation()
        {
            return base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }

        protected override bool Confirmation()
        {
            if (!SelectUpdateFile(Resource.FileFilterFirmware, ""))
            {
                return false;
            }
            if (!LoadFirmwareFile())
            {
                return false;
            }
            return ConfirmationDialog();
        }

        /// <summary>
        /// Only a valid firmware file made for the PAC3200 is accepted.
        /// </summary>
        protected override bool LoadFirmwareFile()
        {
            if (!m_FirmwareFile.Validate(mUpdateFilePath) || m_FirmwareFile.MDeviceCode != "PAC3200")
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            return true;
        }

        /// <summary>
        /// A failed write ends the update as failed; a device that does not come back after the
        /// update command ends it as timed out.
        /// </summary>
        public override void Execute()
        {
            if (!IsInternalNetwork())
            {
                Status.SetError<WriteRejectedError>();
                return;
            }

            ProgressBarDialog.ShowControlBox(false);
            ushort numberOfBlocks = GetNumberOfFwBlDataBlocks(m_FirmwareFile.Length);
            int offset = 0;
            for (ushort block = 0; block < numberOfBlocks; block++)
            {
                if (!SendToDevice(new Address(FW_UPDATE_DATA_ADDRESS), new ActionCommand(CreateFwBlDataBlock(numberOfBlocks, block, offset, m_FirmwareFile.Data))))
                {
                    mFailed = true;
                    return;
                }
                ProgressBarDialog.SetCurrentProgress(95.0 * block / numberOfBlocks, Resource.ActUpdDev_TransferFw);
                offset += 239;
            }

            ProgressBarDialog.SetCurrentProgress(97, Resource.ActUpdDev_RebootDev);
            if (!SendToDevice(new Address(FW_UPDATE_COMMAND_ADDRESS), new ActionCommand(new ushort[] { FW_UPDATE_COMMAND })))
            {
                mFailed = true;
                return;
            }

            mTimeout = !WaitForDeviceToReboot();
            ProgressBarDialog.SetCurrentProgress(100, mTimeout ? Resource.ActUpdDev_Interrupted : Resource.ActUpdDev_Finished);
        }
    }
}
