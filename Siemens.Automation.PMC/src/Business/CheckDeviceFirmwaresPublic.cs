/*
 * Produces firmware-update messages from the public latest-firmware list; it differs from the
 * internal variant only in that list and in the resource text. Check passes the items,
 * UpdateCheckerPublic.LatestFirmwareList and this type to CheckDeviceFirmware.Check, and the
 * constructor stores what Message formats.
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
    class CheckDeviceFirmwaresPublic : CheckMessage
    {
        private Version m_FirmwareVersion;
        private string m_FirmwareType;
        private string m_DeviceType;

        /// <summary>
        /// Arguments fill the resource placeholders in this order: firmware-type text, version,
        /// device type, then the item names joined by ", ".
        /// </summary>
        public override string Message => string.Format(Siemens.Automation.PMC.Properties.Resource.NewFirmwareUpdateAvailable,m_FirmwareType, m_FirmwareVersion, m_DeviceType, Handles.Select(x => x.Name).ToString(", "));

        public CheckDeviceFirmwaresPublic()
        {
        }

        public CheckDeviceFirmwaresPublic(IProjectItemHandle[] handles, string downloadAddress, Version firmwareVersion, UpdateChecker.FirmwareTypes firmwareType, string deviceType)
        {
            SetHandles(handles);
            m_DoubleClickAction = () => UpdateChecker.StartBrowserWithDownloadAddress(downloadAddress);
            m_FirmwareVersion = firmwareVersion;
            m_FirmwareType = CheckDeviceFirmware.GetFirmwareType(firmwareType);
            m_DeviceType = deviceType;
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            return CheckDeviceFirmware.Check(handles, UpdateCheckerPublic.LatestFirmwareList, typeof(CheckDeviceFirmwaresPublic));
        }
    }
}
