/*
 * Supplies the row numbers for the device name, the start of the communication parameters and the
 * start of the properties in the mass parameterization export/import layout.
 */
namespace Siemens.Automation.PMC.Business.MassParameterization.ExportImport
{
    internal interface ICoordinateProvider
    {
        int DeviceNameRow { get; }

        int CommunicationParametersRowStart { get; }

        int PropertiesRowStart { get; }
    }
}
