/*
 * Supplies the project-side value of each compared column in the Ethernet device-search result
 * grid. The constructor names the columns to compare, and GetValueFromHandle turns a project
 * device handle into the display string for one of them. The values come from the handle's TCP
 * communication settings, order number, plant identifier, firmware and bootloader data. An empty
 * string comes back for a null handle or column, a handle not in the project, or a column name
 * without a case.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Common
{
    using System.Collections.Generic;

    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Properties;

    /// <summary>
    ///     This class extends the DetectDifferencesFunctionality to do corresponding thing for the IpLess protocol devices
    /// </summary>
    internal class DetectDifferencesFunctionalityEthernet : DetectDifferencesFunctionality
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DetectDifferencesFunctionalityEthernet" /> class.
        /// </summary>
        public DetectDifferencesFunctionalityEthernet(ProjectHandler projectHandler, GridView gridViewResult)
            : base(projectHandler, gridViewResult)
        {
            // Each name is matched against col.Name in GetValueFromHandle, and a listed name with
            // no case there yields an empty string. A subclass constructor can replace this list
            // after this one runs.
            ColumnsToMatch = new List<string>
            {
                "colGateway",
                "colIpAddress",
                "colMACAddress",
                "colNetmask",
                "colOrderNumber",
                "colPlantIdentifier",
                "colFirmwareVersion",
                "colPort"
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
                case "colGateway":
                    value = handle.Communication.Tcp.Gateway.ToString();
                    break;
                case "colIpAddress":
                    value = handle.Communication.Tcp.HostAddress.ToStorageString();
                    break;
                case "colPort":
                    // UDC devices report their HTTP port in this column, and every other type
                    // reports the TCP port.
                    if (handle.TypeId != TypeId.UDC)
                    {
                        value = handle.Communication.Tcp.Port.ToString();
                    }
                    else
                    {
                        value = handle.Communication.Tcp.HttpPort.ToString();
                    }

                    break;
                case "colMACAddress":
                    value = handle.Communication.Tcp.MacAddress;
                    break;
                case "colNetmask":
                    value = handle.Communication.Tcp.SubnetMask.ToString();
                    break;
                case "colOrderNumber":
                    // For Sentron3WL the column shows a fixed order number instead of the one
                    // stored in the communication settings.
                    if (handle.TypeId == TypeId.Sentron3WL)
                    {
                        value = "3WL9111-0AT65-0AA0";
                    }
                    else
                    {
                        value = handle.Communication.OrderNumber;
                    }

                    break;
                case "colPlantIdentifier":
                    value = handle.Communication.PlantIdentifier;
                    break;
                case "colFirmwareVersion":
                    value = CompareSearchParameters.GetFirmwareVersion(handle);
                    break;
                case "colBootLoaderVersion":
                    // Empty when the raw body's parameter set has no BootloaderRevision property,
                    // otherwise the property's string form.
                    value = handle.GetRawBody().ParameterSetProperties.Get<IProperty>("BootloaderRevision") != null ?
                        handle.GetRawBody().ParameterSetProperties.Get<IProperty>("BootloaderRevision").ToString() : string.Empty;
                    break;
            }

            return value;
        }
    }
}
