/*
 * Produces firmware-update messages from the internal latest-firmware list. Check hands the
 * project items, that list and this type to the shared CheckDeviceFirmware.Check. The constructor
 * records the firmware version, the firmware-type text, the device type and a double-click action
 * that opens the download address. Message then fills these, plus the item names joined with ", ",
 * into the internal update text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Update;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckDeviceFirmwaresInternal : CheckMessage
    {
        private Version m_FirmwareVersion;
        private string m_FirmwareType;
        private string m_DeviceType;

        public override string Message => string.Format(Siemens.Automation.PMC.Properties.Resource.NewInternalFirmwareUpdateAvailable,m_FirmwareType, m_FirmwareVersion, m_DeviceType, Handles.Select(x => x.Name).ToString(", "));

        public CheckDeviceFirmwaresInternal()
        {
        }

        public CheckDeviceFirmwaresInternal(IProjectItemHandle[] handles, string downloadAddress, Version firmwareVersion, UpdateChecker.FirmwareTypes firmwareType, string deviceType)
        {
            SetHandles(handles);
            // The lambda captures the address, so the browser opens only when the action runs, not
            // when the message is constructed.
            m_DoubleClickAction = () => UpdateChecker.StartBrowserWithDownloadAddress(downloadAddress);
            m_FirmwareVersion = firmwareVersion;
            m_FirmwareType = CheckDeviceFirmware.GetFirmwareType(firmwareType);
            m_DeviceType = deviceType;
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            return CheckDeviceFirmware.Check(handles, UpdateCheckerInternal.LatestFirmwareList, typeof(CheckDeviceFirmwaresInternal));
        }
    }

}
