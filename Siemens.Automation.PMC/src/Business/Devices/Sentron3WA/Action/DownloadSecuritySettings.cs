/*
 * Writes the Modbus TCP whitelist settings to each module slot that reports the module value 2.
 * Confirmation first updates the security properties, then checks write protection, and only then
 * runs the standard confirmation. Execute reads the ModuleSlotA and ModuleSlotB properties. For
 * each matching slot, it sends the register address and transport value of that slot's whitelist
 * compound. A failed send or an exception is recorded in Status rather than thrown.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class DownloadSecuritySettings : Sentron3WADeviceAction
    {
        #region Fields

        private bool m_isModuleAPresent;
        private bool m_isModuleBPresent;
        private Device m_Device;
        private bool m_response;
        /// <summary>
        /// Slot value that marks a slot as holding the module to configure; it is compared after
        /// converting the slot property with Convert.ToInt16.
        /// </summary>
        private readonly int Com190moduleValueMember = 2;

        #endregion
        #region Constructors

        public DownloadSecuritySettings(Device device, string text) : base(device, text)
        {
            m_Device = device;
        }
        #endregion

        #region Protected Methods

        protected override bool Confirmation()
        {
            // A false write-protection check returns false before StandardConfirmation is reached.
            Device.UpdateSecurityProperties();
            if (!this.CheckWriteProtection())
            {
                return false;
            }

            return this.StandardConfirmation();
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            ProgressBarDialog.SetCurrentProgress(10);
            // These reads sit outside the try block, so a missing property or a non-numeric value
            // here is not turned into CommandFailedError.
            m_isModuleAPresent = Convert.ToInt16(m_Device.GetProperty<IProperty>("ModuleSlotA").Value.Value) == Com190moduleValueMember;
            m_isModuleBPresent = Convert.ToInt16(m_Device.GetProperty<IProperty>("ModuleSlotB").Value.Value) == Com190moduleValueMember;
            ProgressBarDialog.SetCurrentProgress(20);
            try
            {
                if (m_isModuleAPresent)
                {
                    var moduleAProperty = Device.ParameterSetProperties.Get<ICompound>("ComProfinet_0_CONF_MODBUSTCP_WHITELIST");
                    ProgressBarDialog.SetCurrentProgress(50);
            
                    // The whole compound is written in one request, starting at its register
                    // address.
                    m_response = SendToDevice(new Address(moduleAProperty.RegisterAddress), new ActionCommand(moduleAProperty.TransportValue));
                    if (!m_response)
                    {
                        Status.SetError<LoadSecuritySettingsToDeviceFailedError>();
                        // Returning here means slot B is not written and the bar is not driven to
                        // 100 or followed by the pause.
                        return;
                    }
                }

                if (m_isModuleBPresent)
                {
                    var moduleBProperty = Device.ParameterSetProperties.Get<ICompound>("ComProfinet_1_CONF_MODBUSTCP_WHITELIST");
                    m_response = SendToDevice(new Address(moduleBProperty.RegisterAddress), new ActionCommand(moduleBProperty.TransportValue));
                    ProgressBarDialog.SetCurrentProgress(80);
                    if (!m_response)
                    {
                        // Unlike slot A, this failure falls through to the final progress update
                        // and pause.
                        Status.SetError<LoadSecuritySettingsToDeviceFailedError>();
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from either send ends up here, so a slot A exception also skips
                // slot B.
                Status.SetError<CommandFailedError>();
            }

            ProgressBarDialog.SetCurrentProgress(100, "");
            // Holds the full bar on screen for half a second before Execute returns.
            System.Threading.Thread.Sleep(500);
        }

        #endregion
    }
}
