/*
 * A device subtype for breakers that adds an OverSerialGateway flag. Its static Initialize does
 * nothing, and IsParameterSetLoaded always reports false.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class BreakerDevice : Device
    {        
        #region properties
          
        public bool OverSerialGateway
        {
            get;
            set;
        }

        #endregion

        #region methods

        [UsedImplicitly]
        public static void Initialize()
        {
        }

        [UsedImplicitly]
        public static bool IsParameterSetLoaded { get { return false; } }

        #endregion
    }
}
