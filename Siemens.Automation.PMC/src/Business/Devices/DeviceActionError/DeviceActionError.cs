/*
 * Base for the error objects a device action reports. Each error is bound once to its DeviceAction
 * and builds its messages through that action's FeedbackComposer and Device.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    public abstract class DeviceActionError : IDeviceActionError 
    {
        #region Members
        public DeviceAction DeviceAction { get; private set; }

        public abstract string Text { get; }

        public virtual string Details
        {
            get
            {return DeviceAction.FeedbackComposer.CommunicationMessageDetails();}
        }

        public virtual bool IsNull
        {
            get { return false; }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Binds the error to its action only once, and a second call throws. Passing null leaves
        /// the slot empty, so a later call can still set it.
        /// </summary>
        public void Initialize(DeviceAction devieAction)
        {
            if (DeviceAction == null)
            {
                DeviceAction = devieAction;
            }
            else
            {
                throw new InvalidOperationException("DeviceAction has already been set, you must not alter it.");
            }
        }

        public bool Is<TDeviceActionError>() where TDeviceActionError : class, IDeviceActionError
        {
            return this is TDeviceActionError;
        }

        public IDeviceActionError GetCloneForDeviceAction(DeviceAction deviceAction)
        {
            // MemberwiseClone copies every field, so subclass state carries over to the clone.
            // Clearing DeviceAction first lets Initialize accept the new action instead of
            // throwing.
            DeviceActionError result = (DeviceActionError)MemberwiseClone();
            result.DeviceAction = null;
            result.Initialize(deviceAction);
            return result;
        }
        #endregion
    }
}
