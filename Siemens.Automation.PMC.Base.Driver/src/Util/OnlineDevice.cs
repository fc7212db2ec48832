using System;

using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.Driver.Util {

    /// <summary>
    /// Base for online devices, where derived classes prepare and run device actions and report
    /// connection state.
    /// </summary>
    public abstract class OnlineDevice : IOnlineDevice {

        #region Fields

        /// <summary>
        /// The connected config
        /// </summary>
        protected IDeviceConfig deviceConfig;

        /// <summary>
        /// State of the device
        /// </summary>
        protected DeviceOnlineStateEnum state;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Execute the DeviceAction
        /// </summary>
        /// <param name="deviceAction"></param>
        /// <returns>true if success</returns>
        public abstract bool Execute(DeviceAction deviceAction);

        /// <summary>
        /// Prepare execution of the DeviceAction
        /// </summary>
        /// <param name="deviceAction"></param>
        /// <returns>true if success</returns>
        public abstract bool Prepare(DeviceAction deviceAction);

        #endregion Methods

        /// <summary>
        /// Leaves deviceConfig null and skips the null check, so a derived class using this
        /// constructor must set deviceConfig itself.
        /// </summary>
        protected OnlineDevice() {
        }

        public OnlineDevice(IDeviceConfig deviceConfig) {
            if (deviceConfig == null) {
                throw new ArgumentNullException("deviceConfig");
            }
            this.deviceConfig = deviceConfig;
        }

        #region IOnlineDevice-Implementation

        /// <summary>
        /// reports the current state
        /// </summary>
        public virtual DeviceOnlineStateEnum State {
            // Nothing in this class assigns state or raises StateChanged; derived classes do both.
            get { return state; }
        }

        /// <summary>
        /// checks if an Profibus Module is connected with the PC
        /// </summary>
        /// <returns>true if an Profibus Module is connected with the PC, otherwise false</returns>
        public virtual bool IsSlot1ProfibusModulePresent() {
            // The default reports no module and is overridden for hardware that has one.
            return false;
        }

        /// <summary>
        /// checks which ProfibusModule is connected with the PC
        /// </summary>
        /// <returns>the type of the connected module</returns>
        public virtual Slot1ModuleType GetSlot1ModuleType() {
            return Slot1ModuleType.NotPresent;
        }

        /// <summary>
        /// The StateChanged event is raised when the state of the connection changes
        /// </summary>
        public virtual event System.EventHandler<DeviceOnlineStateChangedEventArgs> StateChanged;

        /// <summary>
        /// Empty shutdown hook for derived classes.
        /// </summary>
        public virtual void OnShutdown() {

        }

        #endregion IOnlineDevice-Implementation
    }
}
