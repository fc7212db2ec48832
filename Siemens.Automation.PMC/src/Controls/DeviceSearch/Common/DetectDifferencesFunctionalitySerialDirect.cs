/*
 * Gives the project-side value of each compared column in the direct Modbus RTU search grid. It
 * reads the COM port, Modbus address, RS485 baud rate, format and protocol, and firmware version
 * from a project device handle. The constructor sets the compared column names, and
 * GetValueFromHandle switches on the grid column's name. A null handle or column, a handle outside
 * the project, or an unlisted column returns an empty string.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Common
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Utils;

    /// <summary>
    ///     This class extends the DetectDifferencesFunctionality to do corresponding thing for the modbus RTU protocol devices
    /// </summary>
    internal class DetectDifferencesFunctionalitySerialDirect : DetectDifferencesFunctionality
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DetectDifferencesFunctionalitySerialDirect" /> class.
        /// </summary>
        public DetectDifferencesFunctionalitySerialDirect(ProjectHandler projectHandler, GridView gridViewResult)
            : base(projectHandler, gridViewResult)
        {
            // The names correspond to the case labels in GetValueFromHandle.
            ColumnsToMatch = new List<string>
            {
                "gridColumnModbusAddress",
                "gridColumnBaudRate",
                "gridColumnComPort",
                "gridColumnFormat",
                "gridColumnProtocol",
                "gridColumnFirmware"
            };
        }

        internal override string GetValueFromHandle(GridColumn col, IProjectItemHandle handle)
        {
            var value = "";

            if (handle == null || col == null || !IsHandleInProject(handle))
            {
                return value;
            }

            switch (col.Name)
            {
                case "gridColumnComPort":
                    // The stored interface name is looked up among the known COM ports so that its
                    // friendly name is shown. When no port has that name, the raw interface name
                    // is shown instead.
                    if (handle.Communication != null)
                    {
                        var port = PCIPort.Instance.ComPortData.Where(x => x.Name == handle.Communication.PCInterface).FirstOrDefault();
                        value = port != null ? port.FriendlyName : handle.Communication.PCInterface;
                    }

                    break;
                case "gridColumnModbusAddress":
                    value = handle.Communication.ModbusAddress.ToString(CultureInfo.CurrentUICulture);
                    break;
                case "gridColumnBaudRate":
                    value = handle.Communication.Rs485.BaudRate.ToDisplayString();
                    break;
                case "gridColumnFormat":
                    value = handle.Communication.Rs485.Format.ToDisplayString();
                    break;
                case "gridColumnFirmware":
                    value = CompareSearchParameters.GetFirmwareVersion(handle);
                    int firmwareVersion;
                    // For Sentron3VL or 3WL the V prefix is added only when the first character
                    // parses as an integer. So 4.1 becomes V4.1, while V4.1 or an empty value
                    // stays as it is.
                    if (!value.IsNullOrEmpty() && (handle.TypeId == TypeId.Sentron3VL || handle.TypeId == TypeId.Sentron3WL)
                        && int.TryParse(value[0].ToString(CultureInfo.CurrentCulture), NumberStyles.Integer, CultureInfo.CurrentCulture, out firmwareVersion))
                    {
                        value = "V" + value;
                    }

                    break;
                case "gridColumnProtocol":
                    value = handle.Communication.Rs485.Protocol.ToDisplayString();
                    break;
            }

            return value;
        }
    }
}
