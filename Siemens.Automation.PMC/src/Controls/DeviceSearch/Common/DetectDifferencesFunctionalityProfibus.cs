/*
 * Maps a project device handle to the string shown in each compared column of the Profibus search
 * grid: bus address, firmware version or plant identifier. A null handle or column, or an unknown
 * column name, gives an empty string. Unlike the other variants, this one does not check
 * membership in the project before reading.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Common
{
    using System.Collections.Generic;

    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    using Siemens.Automation.PMC.Business;

    /// <summary>
    ///     This class extends the DetectDifferencesFunctionality to do corresponding thing for the Profibus protocol devices
    /// </summary>
    internal class DetectDifferencesFunctionalityProfibus : DetectDifferencesFunctionality
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DetectDifferencesFunctionalityProfibus" /> class.
        /// </summary>
        public DetectDifferencesFunctionalityProfibus(ProjectHandler projectHandler, GridView gridViewResult)
            : base(projectHandler, gridViewResult)
        {
            // These names are the case labels handled in GetValueFromHandle.
            ColumnsToMatch = new List<string>
            {
                "gridColumnProfibusAddress",
                "gridColumnFirmwareVersion",
                "gridColumnPlantIdentifier"
            };
        }

        internal override string GetValueFromHandle(GridColumn col, IProjectItemHandle handle)
        {
            var value = "";

            if (handle != null && col != null)
            {
                switch (col.Name)
                {
                    case "gridColumnProfibusAddress":
                        value = handle.Communication.Profibus.Address.ToString();
                        break;
                    case "gridColumnFirmwareVersion":
                        value = CompareSearchParameters.GetFirmwareVersion(handle);
                        // Sentron3VL and 3WL firmware strings without a leading V get one, so 2.1
                        // becomes V2.1. A null result from GetFirmwareVersion is returned as null.
                        if (value != null && !value.StartsWith("V") && (handle.TypeId == TypeId.Sentron3VL || handle.TypeId == TypeId.Sentron3WL))
                        {
                            value = "V" + value;
                        }

                        break;
                    case "gridColumnPlantIdentifier":
                        value = handle.Communication.PlantIdentifier;
                        break;
                }
            }

            return value;
        }
    }
}
