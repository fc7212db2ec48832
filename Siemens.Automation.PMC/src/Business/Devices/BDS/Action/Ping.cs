/*
 * Reads the device type and IM0 data from the device and exposes the IM0 data through
 * IIM0DataProvider. If the call does not finish, its call state is copied into Status and the
 * device-type check is skipped.
 */
using System.Linq;


namespace Siemens.Automation.PMC.Business.Devices.BDS.Action
{
    public class Ping : BDSDeviceAction, IIM0DataProvider
    {
        #region IIM0DataProvider interface implementation

        IMData IIM0DataProvider.Im0Data
        {
            get { return m_Im0Data; }
        }

        /// <summary>
        /// Holds NullData until Execute runs. GetDeviceType assigns it through the out parameter on
        /// every normal return, even when the call does not finish.
        /// </summary>
        private IMData m_Im0Data = IMData.NullData;

        #endregion // IIM0DataProvider interface implementation

        public Ping(Device device, string actionText) : base(device, actionText) {}

        public override void Execute()
        {
            string deviceType;
            var result = GetDeviceType(out deviceType, out m_Im0Data);
            if (result != Protocols.Modbus.CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum(result);
                return;
            }

            // Runs only after a successful call; reports a changed device when the returned type
            // is not in the list.
            if (!(TypeId.FromType(Device.GetType()).GetDeviceTypes()).Contains(deviceType))
            {
                Status.SetError<DeviceActionError.DeviceChangedError>();
            }
        }
    }
}
