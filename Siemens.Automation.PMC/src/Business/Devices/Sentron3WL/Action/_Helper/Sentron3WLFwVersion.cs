/*
 * Reads the firmware version of a device through its owning DeviceAction and decides whether a
 * requested firmware download may proceed. Both public reads call ReceiveFromDevice with the
 * address of the VersionFirmwareBinary parameter and then use the result. GetFwString copies the
 * action's status back at the end, so the status after the call matches the status before it.
 * CheckFwVersion instead leaves its errors on that status for the caller to inspect when it
 * returns false.
 */
using System;
using log4net;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action._Helper

{
    internal class Sentron3WLFwVersion : FwVersion, IFwVersion
    {
        /// <summary>
        /// The action supplies the device, the status and ReceiveFromDevice for every read, and its
        /// Status carries the errors that CheckFwVersion reports.
        /// </summary>
        private readonly DeviceAction m_DeviceAction;

        internal Sentron3WLFwVersion(DeviceAction deviceAction)
        {
            this.m_DeviceAction = deviceAction;
        }

        public string GetFwString(SystemFileStreamId streamId)
        {
            // Snapshot taken before any read; the finally block copies it back, so errors set by
            // ReceiveFromDevice or by an exception do not stay on the action.
            DeviceActionStatus tmpStatus = DeviceActionStatus.Clone(this.m_DeviceAction.Status);
            try
            {
                // Only the COM35 application stream is read; any other stream id falls through to
                // the final return of null, not the empty string used for a failed read.
                if (streamId == SystemFileStreamIds.COM35_APPLICATION)
                {
                    ushort[] version;
                    // The received words are not used here; the returned text comes from the
                    // VersionFirmwareBinary property after a successful read.
                    if (!this.m_DeviceAction.ReceiveFromDevice(this.m_DeviceAction.Device.ParameterSetProperties.Get<IAddress>("VersionFirmwareBinary"), out version))
                    {
                        return string.Empty;
                    }

                    if (streamId == SystemFileStreamIds.COM35_APPLICATION)
                    {
                        return this.m_DeviceAction.Device.ParameterSetProperties.Get<IProperty>("VersionFirmwareBinary").Value.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                // The stream id is logged as its byte value together with the exception, and the
                // caller gets an empty string.
                logger.ErrorFormat("Exception in COM35 GetFwString(){0} method: {1}", streamId.ToByte(), e);
                return string.Empty;
            }
            finally
            {
                this.m_DeviceAction.Status.SetFromOtherStatusObject(tmpStatus);
            }

            return null;
        }



        public bool CheckFwVersion(DeviceVersion toVersion)
        {
            // With this toggle active, no device read or version check happens and any firmware is
            // accepted.
            if (FeatureToggle.EnableAnyFirmwareUpdate.IsActive)
            {
                // any FW can be downloaded 
                return true;
            }
            // read software version from the device

            ushort[] version;
            if (!this.m_DeviceAction.ReceiveFromDevice(this.m_DeviceAction.Device.ParameterSetProperties.Get<IAddress>("VersionFirmwareBinary"), out version))
            {
                // A broken network is not treated as a refusal: the error is cleared and the
                // update allowed, while any other read failure returns false with its error still
                // set.
                if (this.m_DeviceAction.Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                {
                    this.m_DeviceAction.Status.Reset();
                    return true;
                }
                return false;
            }

            // The raw words are converted before use, and only the VersionStringMajMin text is
            // passed on to the backward check and the same-version check.
            var transportVersion = new PmcVersion(TransportValueConverter.TransportValueToCrumbs(version));
            var fromVersion = new Version(transportVersion.VersionStringMajMin);

            // check if it is a backward update
            if (!CheckBackwardUpdate(fromVersion, toVersion))
            {
                // The error type tells the caller why the update was refused; each refusing check
                // sets a different one.
                this.m_DeviceAction.Status.SetError<DeviceActionError.BackwardFirmwareUpdateError>();
                return false;
            }

            //check the same version update
            if (CheckSameFirmwareUpdate(new DeviceVersion(transportVersion.VersionStringMajMin), toVersion))
            {
                this.m_DeviceAction.Status.SetError<DeviceActionError.SameFirmwareUpdateError>();
                return false;
            }

            // check if the new version is known version and listed in the DDC
            if (!IsItKnownVersion(toVersion, (DropDownCollection)this.m_DeviceAction.Device.ParameterSet.DictionaryDropDown["FirmwareListForFWUpdate"]))
            {
                this.m_DeviceAction.Status.SetError<DeviceActionError.UnknownFirmwareFileError>();
                return false;
            }

            return true;
        }

        public bool CheckSameFirmwareUpdate(DeviceVersion fromVersion, DeviceVersion toVersion)
        {
            // True when both versions compare as equal; CheckFwVersion treats that as a
            // same-version error.
            return toVersion.Version.CompareTo(fromVersion.Version) == 0;
        }

        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
    }
}
