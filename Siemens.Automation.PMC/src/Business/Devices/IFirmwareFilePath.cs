/*
 * Gets or sets the path of a firmware file.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    public interface IFirmwareFilePath
    {
        string FilePath { get; set; }
    }
}
