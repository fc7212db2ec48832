using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices.DeviceActionError
{
    /// <summary>
    /// Interface for defining generic Device action errors
    /// </summary>
    public interface IDeviceActionError
    {
        /// <summary>This will give the device action exception was thrown from</summary>
        DeviceAction DeviceAction
        {
            get;
        }

        /// <summary>Contains the error message shown to user when a device action fails.</summary>
        string Text
        {
            get;
        }

        /// <summary>
        /// Additional details about the exception which occurs.
        /// </summary>
        string Details
        {
            get;
        }

        /// <summary>
        /// If this property is true, then ignore the current device action as no exception is set
        /// </summary>
        bool IsNull
        {
            get;
        }

        /// <summary>Sets the device action exception occurs from. In case of null exceptions, it is 
        /// unique and does not require to be set</summary>
        void Initialize(DeviceAction devieAction);

        /// <summary>
        /// This function queries the concrete type of the passed parameter and returns whether object
        /// is of passed specific exception type
        /// </summary>
        bool Is<TDeviceActionError>()
            where TDeviceActionError : class, IDeviceActionError;

        /// <summary>
        /// Provides a clone of the current device action error, and resets the DeviceAction to the passed value
        /// </summary>
        IDeviceActionError GetCloneForDeviceAction(DeviceAction deviceAction);
    }
}
