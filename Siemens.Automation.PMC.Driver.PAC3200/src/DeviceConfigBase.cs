using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Base of the device configurations of 013's generation (016's DeviceConfigBase serves
    /// 014's): 013's business object with the module provider members a device overrides.
    /// </summary>
    [Serializable]
    public abstract class DeviceConfigBase : BusinessObject, IDeviceModuleConfigProvider
    {
        protected Dictionary<uint, IDeviceModuleConfig> deviceModules = new Dictionary<uint, IDeviceModuleConfig>();

        public abstract ReadOnlyDictionary<uint, IDeviceModuleConfig> DeviceModules { get; }

        public abstract void AssignNewDeviceModule(uint slot, IDeviceModuleConfig dmConfig);

        public abstract void RemoveDeviceModule(uint slot);

        public abstract bool isNewDeviceModuleAssignable(IDeviceModuleConfig dmConfig, out uint slot);

        public abstract bool isNewDeviceModuleAssignable(uint slot, IDeviceModuleConfig dmConfig);
    }
}
