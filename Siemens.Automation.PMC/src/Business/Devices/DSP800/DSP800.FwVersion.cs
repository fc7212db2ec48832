/*
 * Reads firmware versions from the device and checks whether a firmware file may be installed.
 * GetFwString reads the firmware version compound over the device connection, stores it in the
 * parameter set, then returns the application or bootloader version, depending on the stream.
 * CheckFwVersion instead parses the sales version from the action's identification data, then
 * applies the inherited backward-update and known-version checks.
 */
using log4net;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using DeviceVersion = Siemens.Automation.PMC.Business.Properties.DeviceVersion;

namespace Siemens.Automation.PMC.Business.Devices.DSP800
{
    public class DSPFwVersion : FwVersion, IFwVersion
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DeviceAction m_DeviceAction;

        /// <summary>
        /// Constructor for FwVersion lib 
        /// </summary>
        /// <param name="deviceAction"></param>
        internal DSPFwVersion(DeviceAction deviceAction)
        {
            this.m_DeviceAction = deviceAction;
        }

        string IFwVersion.GetFwString(SystemFileStreamId streamId)
        {
            try
            {
                // Only the four application and bootloader streams, signed or not, are handled.
                // Any other stream id reaches the final return and gets an empty string.
                if (streamId == SystemFileStreamIds.DSP800_APPLICATION
                    || streamId == SystemFileStreamIds.DSP800_APPLICATION_SIGNED
                    || streamId == SystemFileStreamIds.DSP800_BOOTLOADER
                    || streamId == SystemFileStreamIds.DSP800_BOOTLOADER_SIGNED)
                {
                    var psInstance = m_DeviceAction.Device.ParameterSetProperties;

                    // Read out ident firmware version
                    var addrVersion = psInstance.Get<Protocols.IAddress>("DSP_ID_FW_VERSION");
                    ushort[] buf;
                    // A failed read returns an empty string and leaves the stored property
                    // unchanged.
                    if (!m_DeviceAction.ReceiveFromDevice(addrVersion, out buf))
                    {
                        return "";
                    }

                    // write received firmware version to parameter set property DSP_ID_FW_VERSION
                    var version = psInstance.Get<Business.Properties.ICompound>("DSP_ID_FW_VERSION");
                    // The version strings below are read from parameter-set properties, not from
                    // buf, so the received words are stored here first.
                    version.TransportValue = buf;

                    if (streamId == SystemFileStreamIds.DSP800_APPLICATION || streamId == SystemFileStreamIds.DSP800_APPLICATION_SIGNED)
                    {
                        return psInstance.Get<Business.Properties.IProperty>("DSP_ID_FW_VERSION_IDENT_FW_VERSION_FW_VERSION_APP_FW_VERSION").Value.ToString();
                    }
                    else if (streamId == SystemFileStreamIds.DSP800_BOOTLOADER || streamId == SystemFileStreamIds.DSP800_BOOTLOADER_SIGNED)
                    {
                        return psInstance.Get<Business.Properties.IProperty>("DSP_ID_FW_VERSION_IDENT_FW_VERSION_FW_VERSION_BL_FW_VERSION").Value.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged with the stream id as a byte and turned into an empty
                // string.
                s_Logger.ErrorFormat("Exception in DSP800 GetFwString(){0} method: {1}", streamId.ToByte(), e);
                return "";
            }

            return "";
        }

        bool IFwVersion.CheckFwVersion(DeviceVersion toCheckVersion)
        {
            try
            {
                // The cast requires the action to be a DSP800DeviceAction; any other action type
                // throws, and the catch below handles it.
                string devVersion = ((DSP800DeviceAction)m_DeviceAction).ImData.SoftwareRevision.SalesVersionString;
                if (Char.IsLetter(devVersion[0]))
                {
                    //Sometimes, the first character is not a full number but a character
                    devVersion = devVersion.Substring(1);
                }
                // Version needs two to four numeric parts, so a value such as "2" throws and
                // reaches the catch.
                Version deviceVersion = new Version(devVersion);

                if (!CheckBackwardUpdate(deviceVersion, toCheckVersion))
                {
                    m_DeviceAction.Status.SetError<BackwardFirmwareUpdateError>();
                    return false;
                }

                if (!IsItKnownVersion(toCheckVersion, (Business.Properties.DropDownCollection)m_DeviceAction.Device.ParameterSet.DictionaryDropDown["FirmwareList"]))
                {
                    m_DeviceAction.Status.SetError<UnknownFirmwareFileError>();
                    return false;
                }
            }
            catch (Exception exception)
            {
                // Unlike the rejections above, an exception sets no error on the status; it is
                // only logged before returning false.
                s_Logger.ErrorFormat("Exception in DSP800 CheckFwVersion() {0}", exception);
                return false;
            }

            return true;
        }
    }
}
