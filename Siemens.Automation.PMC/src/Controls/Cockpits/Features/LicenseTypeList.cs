/*
 * License kinds, ETU_Protection (0) and ETU_Application (1).
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    public enum LicenseTypeList
    {
        ETU_Protection,
        ETU_Application
    }
}
