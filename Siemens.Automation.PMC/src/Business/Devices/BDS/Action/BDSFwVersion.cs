/*
 * Reads and checks firmware versions for a BDS device action. GetFwString reads the version
 * compound from the device and stores the raw words in the parameter set. It then returns the
 * application or bootloader version property for the requested stream. CheckFwVersion parses the
 * device's sales version string and runs its checks in a fixed order. The first check that fails
 * sets its error on the action's Status and makes the method return false.
 */
using System;
using System.Reflection;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class BDSFwVersion : FwVersion, IFwVersion
    {
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceAction m_DeviceAction;

        internal BDSFwVersion(DeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
        }

        string IFwVersion.GetFwString(SystemFileStreamId streamId)
        {
            try
            {
                // Only these four stream ids are served. Any other id falls through to the final
                // empty string, the same result as a failed read or a caught exception.
                if (streamId == SystemFileStreamIds.COM800_APPLICATION ||
                    streamId == SystemFileStreamIds.COM800_BOOTLOADER ||
                    streamId == SystemFileStreamIds.COM800_APPLICATION_SIGNED ||
                    streamId == SystemFileStreamIds.COM800_BOOTLOADER_SIGNED)
                {
                    ushort[] rfvResult;
                    ParameterSetInstances paraProps = m_DeviceAction.Device.ParameterSetProperties;
                    if (!m_DeviceAction.ReceiveFromDevice(paraProps.Get<IAddress>("BDS_ID_FW_VERSION"), out rfvResult))
                        return "";
                    
                    // The received words are stored in the parameter set before either version
                    // property is read back from it below.
                    paraProps.Get<ICompound>(@"BDS_ID_FW_VERSION").TransportValue = rfvResult;
                    
                    if (streamId == SystemFileStreamIds.COM800_APPLICATION || streamId == SystemFileStreamIds.COM800_APPLICATION_SIGNED)
                        return paraProps.Get<IProperty>(@"BDS_ID_FW_VERSION_IDENT_FW_VERSION_FW_VERSION_APP_FW_VERSION").Value.ToString();
                    else if (streamId == SystemFileStreamIds.COM800_BOOTLOADER || streamId == SystemFileStreamIds.COM800_BOOTLOADER_SIGNED)
                        return paraProps.Get<IProperty>(@"BDS_ID_FW_VERSION_IDENT_FW_VERSION_FW_VERSION_BL_FW_VERSION").Value.ToString();
                }
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Exception in COM800 GetFwString(){0} method: {1}", streamId.ToByte(), ex);
                return "";
            }
            return "";
        }

        bool IFwVersion.CheckFwVersion(DeviceVersion toCheckVersion)
        {
            string deviceVersionString = ((BDSDeviceAction)m_DeviceAction).ImData.SoftwareRevision.SalesVersionString;

            // Strips one leading letter, so a sales version such as "V2.1.0" becomes "2.1.0",
            // which Version can parse. An empty string throws at the index, and a string Version
            // cannot parse throws from its constructor; neither is caught here.
            if (Char.IsLetter(deviceVersionString[0]))
            {
                deviceVersionString = deviceVersionString.Substring(1);
            }
            Version deviceVersion = new Version(deviceVersionString);

            // A missing target version is reported as an unknown firmware file before any
            // comparison runs.
            if (toCheckVersion.Version == null)
            {
                m_DeviceAction.Status.SetError<UnknownFirmwareFileError>();
                return false;
            }

            if (CheckSameFirmwareUpdate(deviceVersion, toCheckVersion))
            {
                m_DeviceAction.Status.SetError<SameFirmwareUpdateError>();
                return false;
            }

            if (!CheckBackwardUpdate(deviceVersion, toCheckVersion))
            {
                m_DeviceAction.Status.SetError<BackwardFirmwareUpdateError>();
                return false;
            }

            // The target must also match an entry in the device's "FirmwareList" drop-down
            // collection, or it counts as unknown.
            if (!IsItKnownVersion(toCheckVersion, (DropDownCollection)m_DeviceAction.Device.ParameterSet.DictionaryDropDown["FirmwareList"]))
            {
                m_DeviceAction.Status.SetError<UnknownFirmwareFileError>();
                return false;
            }

            if ((m_DeviceAction.Device is COM100Device) && !toCheckVersion.IsEmpty)
            {
                // For this device subtype, every 1.x target and every 2.0.x target is rejected.
                // For example, 2.0.5 fails here while 2.1.0 passes.
                if ((toCheckVersion.Version.Major == 1)
                    || ((toCheckVersion.Version.Major == 2) && (toCheckVersion.Version.Minor == 0))
                   )
                {
                    m_DeviceAction.Status.SetError<WrongUpdatePackageError>();
                    return false;
                }
            }
            return true;
        }

        protected bool CheckSameFirmwareUpdate(Version fromVersion, DeviceVersion toVersion)
        {
            // When the EnableAnyFirmwareUpdate toggle exists and is active, the same-version rule
            // is skipped, so the current version can be installed again.
            if (Utils.FeatureToggle.EnableAnyFirmwareUpdate != null && Utils.FeatureToggle.EnableAnyFirmwareUpdate.IsActive)
                return false;

            // True only for equal versions, for example 2.1.0 against 2.1.0. A null fromVersion
            // gives false.
            return ((fromVersion != null) && (toVersion.Version.CompareTo(fromVersion) == 0));
        }
    }
}
