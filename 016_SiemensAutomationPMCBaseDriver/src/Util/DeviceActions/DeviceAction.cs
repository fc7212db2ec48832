using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.Driver.Util.DeviceActions
{
    /// <summary>
    /// contains all informations and methods to call a device action; a menu action runs its sub-actions in turn
    /// </summary>
    public class DeviceAction : IDeviceAction
    {
        private readonly string name;
        private readonly string localizedName;
        private readonly string menuName;
        private readonly DeviceActionTypeEnum type;
        private readonly TimeSpan timeout;
        private int menuPosition;
        private DeviceActionStateEnum state;
        private volatile bool cancelled;
        private readonly IDictionary<string, DeviceActionParameter> parameters = new Dictionary<string, DeviceActionParameter>();
        private readonly IDictionary<string, IDeviceAction> subActions = new Dictionary<string, IDeviceAction>();

        public DeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : this(name, localizedName, menuName, type, new TimeSpan(0, 0, 30))
        {
        }

        public DeviceAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
        {
            this.name = name;
            this.localizedName = localizedName;
            this.menuName = menuName;
            this.type = type;
            this.timeout = timeout;
            parameters.Add(DeviceActionParamNames.PasswordRequired, new DeviceActionParameter(DeviceActionParamNames.PasswordRequired, false));
            parameters.Add(DeviceActionParamNames.PasswordHelp, new DeviceActionParameter(DeviceActionParamNames.PasswordHelp, null));
        }

        public string Name { get { return name; } }
        public string LocalizedName { get { return localizedName; } }
        public string MenuName { get { return menuName; } }
        public int MenuPosition { get { return menuPosition; } set { menuPosition = value; } }
        public IDictionary<string, DeviceActionParameter> Parameters { get { return parameters; } }
        public IDictionary<string, IDeviceAction> SubActions { get { return subActions; } }
        public DeviceActionTypeEnum Type { get { return type; } }
        public DeviceActionStateEnum State { get { return state; } set { state = value; } }
        public TimeSpan Timeout { get { return timeout; } }
        public virtual TimeSpan AbortTimeout { get { return timeout; } }

        public virtual bool Prepare()
        {
            cancelled = false;
            return true;
        }

        /// <summary>
        /// runs the sub-actions in turn until one fails or the action is cancelled
        /// </summary>
        public virtual bool Execute()
        {
            foreach (IDeviceAction sub in subActions.Values)
            {
                if (cancelled)
                    return false;
                if (!sub.Prepare() || !sub.Execute())
                    return false;
            }
            return true;
        }

        public virtual void Cancel()
        {
            cancelled = true;
            foreach (IDeviceAction sub in subActions.Values)
                sub.Cancel();
        }
    }
}
