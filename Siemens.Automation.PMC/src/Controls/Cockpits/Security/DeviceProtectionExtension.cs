
/*
 * Reads two separate flags out of a DeviceProtectionState value: whether it is one of the
 * protected states, and whether it is one of the waiting states.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Extensions for DeviceProtectionState enum
    /// </summary>
    internal static class DeviceProtectionExtension
    {
        /// <summary>
        /// True for both protected states, whether waiting or not; any other value gives false.
        /// </summary>
        internal static bool Protected(this DeviceProtectionState thisEnum)
        {
            return (thisEnum == DeviceProtectionState.ProtectedNotWaiting) || (thisEnum == DeviceProtectionState.ProtectedWaiting);
        }

        /// <summary>
        /// True for both waiting states, protected or not.
        /// </summary>
        internal static bool Waiting(this DeviceProtectionState thisEnum)
        {
            return (thisEnum == DeviceProtectionState.NotProtectedWaiting) || (thisEnum == DeviceProtectionState.ProtectedWaiting);
        }
    }
    
    
}
