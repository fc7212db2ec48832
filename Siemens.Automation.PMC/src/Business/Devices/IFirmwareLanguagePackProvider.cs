/*
 * Checks a firmware file and a language pack file together and returns a check result.
 */
using Siemens.Automation.PMC.Controls.MassOperations;

namespace Siemens.Automation.PMC.Business.Devices
{
    public interface IFirmwareLanguagePackProvider
    {
        FirmwareFileCheckResult FileCheck(string firmwarePath, string languagePackPath);
    }
}
