/*
 * Returns a fixed resource message alone, with no device text or action phrase, and keeps the base
 * communication details.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public class WrongUpdatePackageNoFwpUnder2_0 : DeviceActionError
    {
        #region Members
        public override string Text
        {
            get { return string.Format(Resource.ActUpdDev4200_FWUpdateToSignedUnder2_0_CAT_MESSAGE); }
        }
        #endregion
    }
}
