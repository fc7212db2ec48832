using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Actions provide methods that can be executed by a user for a specific device.
    /// The class supplies a ID that is used by the driver itself and the name that is
    /// provided to the user.
    /// </summary>
    public interface IDeviceAction
    {
        string Name
        {
            get;
        }

        string LocalizedName
        {
            get;
        }

        string MenuName
        {
            get;
        }
        
        int MenuPosition
        {
            get;
            set;
        }

        bool Prepare();
        /// <summary>
        /// Execution of Device Actions at Devices
        /// </summary>
        /// <returns>
        /// true, if action is executed, 
        /// false, if it went wrong
        /// </returns>
        bool Execute();

        /// <summary>
        /// Interrupts the execution of the action immediately if no sub-action is currently selected. Otherwise the current sub-action will be 
        /// finished by executing it. The execution of all sub-actions will be stopped after that.
        /// </summary>
        void Cancel();

        IDictionary<string, DeviceActionParameter> Parameters { get; }

        IDictionary<string, IDeviceAction> SubActions { get; }

        DeviceActionTypeEnum Type
        {
            get;
        }

        DeviceActionStateEnum State { get; set; }

        TimeSpan Timeout
        {
            get;
        }

        TimeSpan AbortTimeout { get; }
    }
}
