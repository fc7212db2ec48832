/*
 * Internal class with only an empty constructor; instances carry no state.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal class DeviceIdentificationResponse
    {
        #region Constructors
        public DeviceIdentificationResponse()
        {
        }
        #endregion   
    }
}
