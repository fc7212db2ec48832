/*
 * Reads the device's firmware revision through Modbus device identification and decides whether a
 * firmware file's version may be installed. GetFwString returns the revision entry as ASCII.
 * CheckFwVersion parses major and minor from the same entry, then applies the inherited
 * backward-update and known-version checks. Each rejection records an error on the action's status
 * and returns false.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using Siemens.Automation.PMC.Protocols.Modbus;
using DeviceVersion = Siemens.Automation.PMC.Business.Properties.DeviceVersion;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Automation.PMC.Business.Devices.CDCActionHelpers
{
    public class CDCFwVersion : FwVersion, IFwVersion
    {
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly DeviceAction m_DeviceAction;

        internal CDCFwVersion(DeviceAction deviceAction)
        {
            this.m_DeviceAction = deviceAction;
        }

        string IFwVersion.GetFwString(SystemFileStreamId streamId)
        {
            // Entry 2 of the response is the one the table below lists as the revision. The code
            // removes every zero byte before decoding, so padding never reaches the returned
            // string.
            var deviceIdentificationResponses = m_DeviceAction.Master.ReadDeviceIdentification(0, 0);

            // 0x0000: VendorName
            // 0x0001: ProductCode
            // 0x0002: MajorMicroRevision
            // 0x0003: ProductUrl
            // 0x0004: ProductName
            // 0x0005: ModelName
            // 0x0006: UserApplicationName
            // 0x0007-0x7F Reserved for Siemens special devices.
            // 0x80-0xFF OEM

            return System.Text.Encoding.ASCII.GetString(deviceIdentificationResponses.Result[2].Where(x=>x!=0).ToArray());
        }

        bool IFwVersion.CheckFwVersion(DeviceVersion toCheckVersion)
        {
            // While this toggle is active, every version is accepted without contacting the
            // device.
            if (Utils.FeatureToggle.EnableAnyFirmwareUpdate.IsActive) {
                return true;
            }

            try
            {
                var deviceIdentificationResponses = m_DeviceAction.Master.ReadDeviceIdentification(0, 0);

                // Zero bytes are not removed here; the regex ignores anything after the version.
                string deviceIdentificationString = System.Text.Encoding.ASCII.GetString(deviceIdentificationResponses.Result[2]);
                // The pattern skips leading letters and spaces, then needs two or three
                // dot-terminated numbers. Example: "V 3.1.2" gives group 1 = "3.1.2".
                Regex versionNumberRegex = new Regex(@"^[a-zA-Z ]*(([0-9]+\.){2,3}[0-9]*).*");
                Match match = versionNumberRegex.Match(deviceIdentificationString);
                if (match.Groups.Count < 2)
                {
                    s_Logger.Warn("Device has unknown firmware: " + deviceIdentificationString);
                    m_DeviceAction.Status.SetError<Business.Devices.DeviceActionError.UnknownFirmwareFileError>();
                    return false;
                }

                string[] splittedVersion = match.Groups[1].ToString().Split('.');
                // Only major and minor are compared. Example: "3.1.2" becomes Version(3, 1). A
                // string with no such version leaves group 1 empty, so int.Parse throws and the
                // catch reports UnknownFirmwareError.
                Version devVersion = new Version(int.Parse(splittedVersion[0]), int.Parse(splittedVersion[1]));

                if (!CheckBackwardUpdate(devVersion, toCheckVersion))
                {
                    m_DeviceAction.Status.SetError<Business.Devices.DeviceActionError.BackwardFirmwareUpdateError>();
                    return false;
                }

                // The version to install is checked against the device's "FirmwareList" drop-down
                // collection.
                if (!IsItKnownVersion(toCheckVersion, 
                    (Business.Properties.DropDownCollection)m_DeviceAction.Device.ParameterSet.DictionaryDropDown["FirmwareList"]))
                {
                    s_Logger.Warn("Device has unknown firmware: " + deviceIdentificationString);
                    m_DeviceAction.Status.SetError<Business.Devices.DeviceActionError.UnknownFirmwareFileError>();
                    return false;
                }
            }
            catch (Exception exception)
            {
                // Any failure, including a communication error from the identification read, is
                // logged and reported as UnknownFirmwareError.
                s_Logger.Error("Exception during getting FW version. " + exception.Message);
                m_DeviceAction.Status.SetError<Business.Devices.DeviceActionError.UnknownFirmwareError>();
                return false;
            }

            return true;
        }
    }
}
