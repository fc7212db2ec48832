/*
 * Supplies the project-side strings for the compared columns of the Modbus RTU gateway search
 * grid: the Modbus address, the firmware version and the parent gateway id of a project device
 * handle. A null handle or column, a handle outside the project, or any other column name yields
 * an empty string.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Common
{
    using System.Collections.Generic;
    using System.Globalization;

    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Utils;

    /// <summary>
    ///     This class extends the DetectDifferencesFunctionality to do corresponding thing for the modbus RTU Gateway devices
    /// </summary>
    internal class DetectDifferencesFunctionalitySerialGateway : DetectDifferencesFunctionality
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DetectDifferencesFunctionalitySerialGateway" /> class.
        /// </summary>
        public DetectDifferencesFunctionalitySerialGateway(ProjectHandler projectHandler, GridView gridViewResult)
            : base(projectHandler, gridViewResult)
        {
            ColumnsToMatch = new List<string>
            {
                "gridColumnModbusAddress",
                "gridColumnFirmwareVersion",
                "gridColumnGatewayDevice"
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
                case "gridColumnModbusAddress":
                    value = handle.Communication.ModbusAddress.ToString(CultureInfo.CurrentUICulture);
                    break;
                case "gridColumnFirmwareVersion":
                    value = CompareSearchParameters.GetFirmwareVersion(handle);
                    int firmwareVersion;
                    // This follows the same rule as for directly connected devices: Sentron3VL/3WL
                    // firmware gets a V prefix only when its first character parses as an integer.
                    // For example, 3.0 becomes V3.0, while an empty or already-prefixed value is
                    // left unchanged.
                    if (!value.IsNullOrEmpty() && (handle.TypeId == TypeId.Sentron3VL || handle.TypeId == TypeId.Sentron3WL)
                        && int.TryParse(value[0].ToString(CultureInfo.CurrentCulture), NumberStyles.Integer, CultureInfo.CurrentCulture, out firmwareVersion))
                    {
                        value = "V" + value;
                    }

                    break;
                case "gridColumnGatewayDevice":
                    // The column compares the parent gateway's id as text.
                    value = handle.GatewayParentId.ToString();
                    break;
            }

            return value;
        }
    }
}
