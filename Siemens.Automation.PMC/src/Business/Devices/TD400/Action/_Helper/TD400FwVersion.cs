/*
 * Reads the running application firmware version from the device and checks a target version
 * before an update. GetFwString requests the version address, takes the refreshed property value,
 * and restores the action's Status afterwards. CheckFwVersion compares the current major.minor
 * revision from IM data with the target and checks the target against the firmware list.
 */
using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.TD400.Action._Helper
{
    internal class TD400FwVersion : FwVersion, IFwVersion
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly DeviceAction m_DeviceAction;

        internal TD400FwVersion(DeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
        }

        string IFwVersion.GetFwString(SystemFileStreamId streamId)
        {
            // The snapshot is restored in finally, so a failed read or an exception here leaves
            // the action's status as it was.
            var originalStatus = DeviceActionStatus.Clone(m_DeviceAction.Status);
            try
            {
                if (streamId == SystemFileStreamIds.TD400_APPLICATION)
                {
                    ushort[] dummy;
                    // The received words are discarded and the value is read from the property
                    // afterwards; a failed receive returns "".
                    if (!m_DeviceAction.ReceiveFromDevice(m_DeviceAction.Device.ParameterSetProperties.Get<IAddress>("FwVersion_APP_MCU"), out dummy))
                    {
                        return "";
                    }
                    if (streamId == SystemFileStreamIds.TD400_APPLICATION)
                    {
                        return m_DeviceAction.Device.ParameterSetProperties.Get<IProperty>("FwVersion_APP_MCU").Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Exception in TD400 GetFwString(){0} method: {1}", streamId.ToByte(), ex);
                return "";
            }
            finally
            {
                m_DeviceAction.Status.SetFromOtherStatusObject(originalStatus);
            }

            // Reached for any stream id other than the application stream, which returns null
            // rather than "".
            return null;
        }

        bool IFwVersion.CheckFwVersion(DeviceVersion toVersion)
        {
            var currVersion = new Version((m_DeviceAction as TD400DeviceAction).ImData.SoftwareRevision.VersionStringMajMin);

            // The backward check runs first, so a downgrade reports BackwardFirmwareUpdateError
            // even when the file is also unknown.
            if (!CheckBackwardUpdate(currVersion, toVersion))
            {
                m_DeviceAction.Status.SetError<DeviceActionError.BackwardFirmwareUpdateError>();
                return false;
            }

            if (!IsItKnownVersion(toVersion, m_DeviceAction.Device.ParameterSet.DictionaryDropDown["FirmwareList"] as DropDownCollection))
            {
                m_DeviceAction.Status.SetError<DeviceActionError.UnknownFirmwareFileError>();
                return false;
            }

            return true;
        }
    }
}
