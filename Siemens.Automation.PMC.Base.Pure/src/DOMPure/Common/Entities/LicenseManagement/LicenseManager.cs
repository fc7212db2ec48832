/*
 * Declares an empty class with only a do-nothing parameterless constructor.
 */
namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.LicenseManagement
{
    #region LicenseManager
    public class LicenseManager
    {
        public LicenseManager()
        { 
        }
    }
    #endregion
}
