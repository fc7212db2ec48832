#region Using Directives

#endregion

namespace Siemens.Automation.PMC.Business.Communication 
{
    /// <summary>
    ///  This class handles a request and its related response.
    /// </summary>
    public class CommandRequest : IRequest
    {
        bool m_CmdDeviceActionSucceed = false;

        /// <summary>
        /// When ActionStoppedByUser is true the return value of ActionSucceed is not relevant
        /// Processing => ActionStoppedByUser == false => ActionSucceed == false
        /// Stopped => ActionStoppedByUser == true => ActionSucceed == false  
        /// </summary>
        bool m_DeviceActionStoppedByUser = false;

        /// <summary>
        /// property for DeviceAction
        /// </summary>
        public  Siemens.Automation.PMC.Business.Devices.DeviceAction DeviceAction { get; set; }

        bool IRequest.ActionSucceed
        {
            get { return m_CmdDeviceActionSucceed; }
        }

        /// <summary>
        /// When ActionStoppedByUser is true the return value of ActionSucceed is not relevant
        /// Processing => ActionStoppedByUser == false => ActionSucceed == false
        /// Stopped => ActionStoppedByUser == true => ActionSucceed == false  
        /// </summary>
        bool IRequest.ActionStoppedByUser
        {
            get { return m_DeviceActionStoppedByUser; }
        }

        ///<summary>The id of the channel from which the request is obtained</summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// Runs the device action, then takes success and stop state from its status. Cancelled
        /// counts as stopped by the user. The return value says whether the action needs a reaction
        /// afterwards, not whether it succeeded.
        /// </summary>
        bool IRequest.Process()
        {
            DeviceAction.ProcessAction();
            // Any status that is not critical counts as success.
            m_CmdDeviceActionSucceed = !DeviceAction.Status.IsCritical;
            m_DeviceActionStoppedByUser = DeviceAction.Status.IsStopped || DeviceAction.Status.IsCancelled;

            return DeviceAction.ActionNeedsReactionAfterwards;
        }
    }
}
