/*
 * Represents a device found behind a gateway during a device search, and links it to matching
 * project items. The constructor stores the host gateway handle and the identification, and copies
 * the gateway's serial port settings together with the device's Modbus address. SetHandles then
 * filters the index for candidates and picks the selected handle. Serial and order numbers are
 * compared with surrounding nulls and whitespace removed, while ATC5300 devices match by type
 * alone.
 */
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.ATC5300;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway.CommunicationParameterCheckers;

namespace Siemens.Automation.PMC.Controls.DeviceSearch
{
    public class SerialDeviceBehindGateway : SearchDevice, Interfaces.ISerialBehindGatewayDeviceInfo
    {
        #region implementation of ISerialBehindGatewayDeviceInfo
        public string HostDeviceName
        {
            // Returns an empty string rather than null when no host handle is set.
            get { return HostDeviceHandle == null ? "" : HostDeviceHandle.Name; }
        }
    
        public IProjectItemHandle HostDeviceHandle { get; set; }
           

        #endregion



        /// <summary>
        /// not the physical target device address, but the one which the gateway uses to forward the telegram (not ip address)
        /// </summary>
        public int ModbusAddress
        {
            get { return DeviceIdentificationData.ModbusAddress; }
        }

        public DeviceIdentificationData DeviceIdentificationData { get; private set; }
        internal IRs485Parameters GatewayRsModuleParameters { get; private set; }
        IRs485Parameters Interfaces.ISerialBehindGatewayDeviceInfo.GatewayRsModuleParameters => GatewayRsModuleParameters;

        public SerialDeviceBehindGateway(IProjectItemHandle hostDevice, DeviceIdentificationData deviceIdentificationData, Index index,
            SerialPortParameters gatewayRsModulParameters, IProjectItemHandle newHandle = null)
        {
            HostDeviceHandle = hostDevice;
            DeviceIdentificationData = deviceIdentificationData;
            // Reads DeviceType right away, so identification data must not be null here, even
            // though SetHandles guards against null.
            TypeId = deviceIdentificationData.DeviceType;

            // Null port settings leave GatewayRsModuleParameters null. The Modbus address comes
            // from the identification data, not from the port settings.
            GatewayRsModuleParameters = gatewayRsModulParameters==null?null:new Rs485Parameters(gatewayRsModulParameters.BaudRate, gatewayRsModulParameters.Format,
                gatewayRsModulParameters.SerialProtocolType,
                deviceIdentificationData.ModbusAddress);
            // Must run after TypeId is set, because SetHandles picks its branch by TypeId.
            SetHandles(index, newHandle);
        }


        public void SetHandles(Index index, IProjectItemHandle newHandle = null)
        {
            if (DeviceIdentificationData == null)
            {
                return; //empty upgrade list
            }
            // Nulls are trimmed first, then whitespace. Example: "AB12 \0\0" becomes "AB12 " and
            // then "AB12".
            var serialNumber = DeviceIdentificationData.SerialNumber != null
                ? DeviceIdentificationData.SerialNumber.Trim('\0').Trim()
                : null;

            var orderNumber = DeviceIdentificationData.Mlfb != null
                ? DeviceIdentificationData.Mlfb.Trim('\0').Trim()
                : null;

            // Without a serial number or index items, no device except ATC5300 can be matched, so
            // nothing is set.
            if (TypeId != TypeId.ATC5300)
            {
                if (string.IsNullOrEmpty(serialNumber) || index == null || index.Items == null)
                {
                    return; // cannot analyze, if no index or serial number
                }
            }

            if (TypeId==TypeId.Sentron3WT||TypeId==TypeId.Sentron3WL)
            {
                // 3WT and 3WL candidates match on the trimmed serial number only.
                SetHandles(index.Items.Where(x => x.Communication.SerialNumber != null && x.Communication.SerialNumber.Trim('\0').Trim() == serialNumber).ToList());
                // The order of preference is: newHandle if it is a candidate, then the current
                // selection if its serial equals the untrimmed identification serial, then the
                // first candidate with that untrimmed serial. That last step can yield null when
                // only the trimmed forms match.
                SelectedHandle = newHandle != null && Handles.Contains(newHandle)
                    ? newHandle
                    : SelectedHandle.Communication.SerialNumber == DeviceIdentificationData.SerialNumber ? SelectedHandle : Handles.FirstOrDefault(x => x.Communication.SerialNumber == DeviceIdentificationData.SerialNumber);
            }
            else if (TypeId == TypeId.ATC5300)
            {
                // all ATC5300 devices should appear to the user. So no filtering of serial number or order
                // here.
                SetHandles(index.Items.Where(x => TypeId == TypeId.ATC5300 && x.TypeId == TypeId.ATC5300));
                // Prefers newHandle if it is a candidate, else the first ATC5300 in the list.
                SelectedHandle = newHandle != null && Handles.Contains(newHandle)
                    ? newHandle
                    : Handles.FirstOrDefault(x => x.TypeId == TypeId);
            }
            else // all other devices
            {
                // Only this branch needs an order number. 3WT, 3WL and ATC5300 go on without one.
                if (string.IsNullOrEmpty(orderNumber))
                {
                    return; // cannot analyze, if no order number
                }

                // if this is a new device, the affected handle is the only handle which has the same serial number
                SetHandles(index.Items.Where(
                    x => x.Communication.SerialNumber != null && x.Communication.SerialNumber.Trim('\0').Trim() == serialNumber
                         && x.Communication.OrderNumber != null && x.Communication.OrderNumber.Trim('\0').Trim()==orderNumber).ToList());
                // Same preference as the 3WT/3WL branch, but the untrimmed serial and order number
                // must both match. This keeps a selection made in an earlier search.
                SelectedHandle = newHandle != null && Handles.Contains(newHandle)
                    ? newHandle
                    : SelectedHandle.Communication.SerialNumber == DeviceIdentificationData.SerialNumber
                      && SelectedHandle.Communication.OrderNumber == DeviceIdentificationData.Mlfb
                        ? SelectedHandle // A selection could already be set from a former search. 
                        : Handles.FirstOrDefault(x => x.Communication.SerialNumber == DeviceIdentificationData.SerialNumber
                                                      && x.Communication.OrderNumber == DeviceIdentificationData.Mlfb);
            }
        }


    }
}
