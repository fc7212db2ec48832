/*
 * Supplies the MCCB-specific names and checks used during a firmware update. MccbGlobalState and
 * MccbFirmwareUpdateState map the generic state queries to property paths on the device.
 * ComAccCanFwVersion reads the COM_ACC_IDENT_FW compound through its DeviceAction and returns the
 * application or bootloader version text. Any other stream, a failed read or an exception yields
 * an empty string. CheckFwVersion rejects a version that goes backward from the action's IM data
 * revision or is missing from FirmwareComList, and sets the matching error on the action's Status.
 */
using log4net;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils.Converter;
using System;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal class MccbGlobalState : IGlobalState
    {
        string IGlobalState.GetGlobalStateName()
        {
            return "COM_STATE";
        }

        string IGlobalState.GetUpdateModeName()
        {
            return "COM_STATE_UpdateMode";
        }

        string IGlobalState.GetBootloaderModeName()
        {
            return "";
        }

        string IGlobalState.GetIsReadyName()
        {
            return "";
        }
    }

    internal class MccbFirmwareUpdateState : IFirmwareUpdateState
    {
        string IFirmwareUpdateState.GetFirmwareUpdateStateName()
        {
            return "COM_ACC_FIRMWARE_UPDATE_STATE";
        }

        string IFirmwareUpdateState.GetPreparedName()
        {
            // Each flag is addressed as compound/element under the COM_ACC_FIRMWARE_UPDATE_STATE
            // compound returned above.
            return "COM_ACC_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_PREPARED";
        }

        string IFirmwareUpdateState.GetPreparedErrorName()
        {
            return "COM_ACC_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_PREPARE_ERROR";
        }

        string IFirmwareUpdateState.GetVerifyErrorName()
        {
            return "COM_ACC_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_VERIFY_ERROR";
        }

        string IFirmwareUpdateState.GetUpdateErrorName()
        {
            return "COM_ACC_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_UPDATE_ERROR";
        }

        string IFirmwareUpdateState.GetSequenceErrorName()
        {
            return "COM_ACC_FIRMWARE_UPDATE_STATE/FW_UPDATE_STATE_SEQUENCE_ERROR";
        }
    }

    internal class ComAccCanFwVersion : FwVersion, IFwVersion
    {
        private readonly DeviceAction m_DeviceAction;
        /// <summary>
        /// Hides the base logger with one named after this class.
        /// </summary>
        private new static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal ComAccCanFwVersion(DeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
        }

        string IFwVersion.GetFwString(SystemFileStreamId streamId)
        {
            try
            {
                if (streamId == SystemFileStreamIds.COM060_APPLICATION ||
                    streamId == SystemFileStreamIds.COM060_BOOTLOADER)
                {
                    ushort[] modbusData;
                    ParameterSetInstances paras = m_DeviceAction.Device.ParameterSetProperties;
                    if (!m_DeviceAction.ReceiveFromDevice(paras.Get<IAddress>("COM_ACC_IDENT_FW"), out modbusData))
                    {
                        return "";
                    }

                    // The words are stored in the compound before the two element reads below, so
                    // those values come from the words just received.
                    paras.Get<Properties.ICompound>("COM_ACC_IDENT_FW").TransportValue = modbusData;
                    if (streamId == SystemFileStreamIds.COM060_APPLICATION)
                    {
                        return
                            paras.Get<Properties.IProperty>("COM_ACC_IDENT_FW_IDENT_FW_VERSION_FW_VERSION_APP_FW_VERSION")
                                .Value.ToString();
                    }
                    if (streamId == SystemFileStreamIds.COM060_BOOTLOADER)
                    {
                        return
                            paras.Get<Properties.IProperty>("COM_ACC_IDENT_FW_IDENT_FW_VERSION_FW_VERSION_BL_FW_VERSION")
                                .Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                s_Logger.ErrorFormat("Exception in COM060 GetFwString(){0} method: {1}", streamId.ToByte(), ex);
                return "";
            }
            return "";
        }

        bool IFwVersion.CheckFwVersion(Properties.DeviceVersion toCheckVersion)
        {
            // The cast requires the action to be an MCCBDeviceAction; only the major and minor
            // parts of its software revision are compared.
            var currentVersion =
                    new Version(((MCCBDeviceAction) m_DeviceAction).ImData.SoftwareRevision.VersionStringMajMin);

            // The backward check runs first, so a file that is both older and unknown reports only
            // the backward-update error.
            if (!CheckBackwardUpdate(currentVersion, toCheckVersion))
            {
                m_DeviceAction.Status.SetError<DeviceActionError.BackwardFirmwareUpdateError>();
                return false;
            }
            if (!IsItKnownVersion(toCheckVersion, (Properties.DropDownCollection)m_DeviceAction.Device.ParameterSet.DictionaryDropDown["FirmwareComList"]))
            {
                m_DeviceAction.Status.SetError<DeviceActionError.UnknownFirmwareFileError>();
                return false;
            }
            return true;
        }
    }
}
