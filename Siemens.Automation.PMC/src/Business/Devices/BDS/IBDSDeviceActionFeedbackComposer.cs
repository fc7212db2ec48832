/*
 * Declares filling wrong-module-configuration text from a device's IMData and from slot info keyed
 * by int.
 */
using Siemens.Automation.PMC.Business.Devices.BDS.Action;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices.BDS
{
    internal interface IBDSDeviceActionFeedbackComposer
    {
        void FillWrongModuleConfigText(IMData deviceIm0Data, Dictionary<int, PacDeviceAction.SlotInfo> slotInfo);
    }
}
