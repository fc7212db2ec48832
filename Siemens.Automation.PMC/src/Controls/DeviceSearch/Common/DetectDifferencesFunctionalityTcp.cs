/*
 * Narrows the Ethernet comparison to TCP devices. The constructor replaces the inherited column
 * list, dropping plant identifier, firmware and port and adding the serial number.
 * GetValueFromHandle answers the serial and order number columns itself and hands every other
 * column to the Ethernet version.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Common
{
    using System.Collections.Generic;

    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    using Siemens.Automation.PMC.Business;

    /// <summary>
    ///     This class extends the DetectDifferencesFunctionalityEthernet to do corresponding things for the tcp protocol
    ///     devices
    /// </summary>
    internal class DetectDifferencesFunctionalityTcp : DetectDifferencesFunctionalityEthernet
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DetectDifferencesFunctionalityTcp" /> class.
        /// </summary>
        public DetectDifferencesFunctionalityTcp(ProjectHandler projectHandler, GridView gridViewResult)
            : base(projectHandler, gridViewResult)
        {
            // This assignment runs after the base constructor, so it overwrites the eight-name
            // Ethernet list.
            ColumnsToMatch = new List<string>
            {
                "colGateway",
                "colIpAddress",
                "colMACAddress",
                "colNetmask",
                "colOrderNumber",
                "colSerialNumber"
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
                case "colSerialNumber":
                    value = handle.Communication.SerialNumber;
                    break;
                case "colOrderNumber":
                    // The order number is read straight from the communication settings, so the
                    // fixed Sentron3WL order number of the Ethernet variant does not apply here.
                    value = handle.Communication.OrderNumber;
                    break;
                default:
                    return base.GetValueFromHandle(col, handle);
            }

            return value;
        }
    }
}
