/*
 * Read-only device views for HMI use. IHmiDevice gives the name, documentation, wiring type and
 * the measuring point ID held in a slot. IHmiSwitchingDevice adds assembly technique, device type,
 * five protection settings typed as nested SwitchingDevice types, and an Active flag.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
	public interface IHmiDevice
	{
		string Name { get; }
		string Documentation { get; }
		DeviceWiringTypeEnum WiringType { get; }

		/// <summary>
		/// get MeasuringPointID for slot or 0 for position
		/// </summary>
        int GetMeasuringPointIDInSlot(MeasuringPointSlotEnum slot);
	}


	public interface IHmiSwitchingDevice : IHmiDevice
	{
		SwitchingDeviceAssemblyTechniqueEnum AssemblyTechnique { get; }

		SwitchingDeviceTypeEnum SwitchingDeviceType { get; }

		SwitchingDevice.OverloadProtectionL OverloadProtectionLValue { get; }
		SwitchingDevice.NConductorProtection NConductorProtectionValue { get; }
		SwitchingDevice.ShorttimeDelayedShortcircuitProtection ShorttimeDelayedShortcircuitProtectionValue { get; }
		SwitchingDevice.UndelayedShortcircuitProtection UndelayedShortcircuitProtectionValue { get; }
		SwitchingDevice.GroundFaultProtection GroundFaultProtectionValue { get; }

		bool Active { get; }
	}
}
