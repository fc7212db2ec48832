/*
 * Builds the firmware-update parameter control from the whole device selection instead of per
 * device type, and enables only the module sections the selection needs. One
 * UpdateModuleFirmwareControl is created on first request and reused, and ChangeCulture forwards
 * to it.
 */
using System.Globalization;
using System.Linq;

using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    internal class MassOperationTypeFirmwareUpdate : MassOperationType
    {
        private UpdateModuleFirmwareControl m_ParameterControl;

        public MassOperationTypeFirmwareUpdate(IMassOperationCommand command) : base(command)
        {
        }

        /// <summary>
        /// Returns null when no line has a Profibus or Profinet module in either communication
        /// slot; the control is still created before that check. Example: one line with Profinet in
        /// Slot2 and none with Profibus sets ProfinetRequired true and ProfibusRequired false. The
        /// Dido and NConductor flags are always false here.
        /// </summary>
        internal override IParameterControl GetParameterControl(System.Collections.Generic.IEnumerable<MassOperationDeviceLine> devices)
        {
            var anyProfibusModule = devices.Any(x => x.Handle.Communication.Slot1 == ModuleType.Profibus || x.Handle.Communication.Slot2 == ModuleType.Profibus);
            var anyProfiNetModule = devices.Any(x => x.Handle.Communication.Slot1 == ModuleType.Profinet || x.Handle.Communication.Slot2 == ModuleType.Profinet);

            var anyDidoModule = false;
            var anyNConductorModule = false;

            if (m_ParameterControl == null)
            {
                m_ParameterControl = new UpdateModuleFirmwareControl(new PacProfibusModuleFirmwareUpdater(null), new PacProfinetModuleFirmwareUpdater(null), null, null);
            }
            
            if (!anyProfibusModule && !anyProfiNetModule)
            {
                return null;
            }

            m_ParameterControl.ProfibusRequired = anyProfibusModule;
            m_ParameterControl.ProfinetRequired = anyProfiNetModule;
            m_ParameterControl.NConductorRequired = anyNConductorModule;
            m_ParameterControl.DidoRequired = anyDidoModule;
            m_ParameterControl.UpdateVisiblity();

            return m_ParameterControl;
        }

        /// <summary>
        /// Only this class's control is updated; base.ChangeCulture is not called, so the base
        /// per-type cache is not reached.
        /// </summary>
        public override void ChangeCulture(CultureInfo culture)
        {
            if(m_ParameterControl != null)
            {
                m_ParameterControl.ChangeCulture(culture);
            }
        }
    }
}
