/*
 * A device action with nothing to connect to: construction is left to the base class, and starting
 * communication succeeds without doing any work.
 */
using NodaTime;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.Folder
{
    public class FolderDeviceAction : DeviceAction
    {
        #region Constructor

        public FolderDeviceAction(Device device, string actionText)
            : base(device, actionText)
        {
        }
        #endregion

        /// <summary>
        /// Always returns true and opens no port or socket, so the start is always reported as
        /// successful.
        /// </summary>
        public override bool StartCommunication()
        {
            //Do nothing
            return true;
        }

       
    }
}
