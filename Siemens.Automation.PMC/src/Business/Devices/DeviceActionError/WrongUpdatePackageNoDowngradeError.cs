/*
 * Returns a fixed resource message alone, with no device text or action phrase, and keeps the base
 * communication details.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class WrongUpdatePackageNoDowngradeError : DeviceActionError
    {
        #region Members
        public override string Text
        {
            get { return string.Format(Resource.ActUpdDev4200_FWUpdateToNonSigned_CAT_MESSAGE); }
        }
        #endregion
    }
}
