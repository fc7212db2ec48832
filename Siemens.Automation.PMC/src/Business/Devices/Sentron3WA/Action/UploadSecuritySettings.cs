/*
 * Uploads the Modbus TCP whitelist settings of communication modules from the device.
 * GetAvailableModuleList checks slots A and B and queues one whitelist compound name for each slot
 * whose value equals Com190moduleValueMember. Execute reads each queued compound with
 * ReceiveFromDevice, stores the raw words as the compound's TransportValue and applies them
 * through AdjustProperty. After each successful read it rebuilds both per-module element lists of
 * 40 entries. A network-broken error ends the loop; other failures skip to the next compound.
 * Progress is set to 10, 50 and 80, and the security-settings event is raised at the end.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;


namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class UploadSecuritySettings : Sentron3WADeviceAction
    {
        /// <summary>
        /// Rebuilt by GetCom190Module0securityPropertiesToBeRead with four elements for each of ten
        /// filter indexes.
        /// </summary>
        private List<ICompoundElement> Com190Module0securityPropertiesToRead = new List<ICompoundElement>();
        private List<ICompoundElement> Com190Module1securityPropertiesToRead = new List<ICompoundElement>();
        /// <summary>
        /// Filled by GetAvailableModuleList with at most one whitelist compound name per slot.
        /// </summary>
        private List<string> m_SecurityPropertiesToBeRead = new List<string>();
        private bool m_isModuleAPresent;
        private bool m_isModuleBPresent;
        /// <summary>
        /// The same Device passed to the base; slot values are read from it.
        /// </summary>
        private Device m_Device;

        /// <summary>
        /// The slot value that marks a slot as holding the module these whitelist properties belong
        /// to.
        /// </summary>
        private readonly int Com190moduleValueMember = 2;
     
        public UploadSecuritySettings(Device device, string text)
            : base(device, text)
        {
            m_Device = device;
        }

        private void GetAvailableModuleList()
        {
            // Convert.ToInt16 turns a null value into 0, so an empty slot counts as absent; a slot
            // value of 2 counts as present.
            m_isModuleAPresent = Convert.ToInt16(m_Device.GetProperty<IProperty>("ModuleSlotA").Value.Value) == Com190moduleValueMember;
            m_isModuleBPresent = Convert.ToInt16(m_Device.GetProperty<IProperty>("ModuleSlotB").Value.Value) == Com190moduleValueMember;

            //Add only if Communication Module is present
            if(m_isModuleAPresent)
            {
                m_SecurityPropertiesToBeRead.Add("ComProfinet_0_CONF_MODBUSTCP_WHITELIST");
            }
            if (m_isModuleBPresent)
            {
                m_SecurityPropertiesToBeRead.Add("ComProfinet_1_CONF_MODBUSTCP_WHITELIST");
            }
        }

        public override void Execute()
        {
            #region
            // If neither slot matches, the list stays empty, the loop does nothing, and progress
            // and the UI event still follow.
            GetAvailableModuleList();

            ProgressBarDialog.SetCurrentProgress(10);

            //Read required security profinet attributes
            foreach (string propertyName in m_SecurityPropertiesToBeRead)
            {
                var compound = Device.ParameterSetProperties.Get<ICompound>(propertyName);
                ushort[] values;
                // On failure, a network-broken error stops all remaining reads; any other error
                // moves on to the next compound.
                if (!(ReceiveFromDevice(compound, out values)))
                    if (Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                        break;
                    else
                        continue;

                // The raw register words become the compound's transport value, and AdjustProperty
                // applies them to the device's properties.
                compound.TransportValue = values;
                Device.AdjustProperty(compound);
                // Both lists are rebuilt after every successful read, whichever module the
                // compound belonged to; each method also assigns a fresh list.
                Com190Module0securityPropertiesToRead.Clear();
                GetCom190Module0securityPropertiesToBeRead();
                Com190Module1securityPropertiesToRead.Clear();
                GetCom190Module1securityPropertiesToBeRead();
            }

            // Progress moves from 50 to 80 with no work in between.
            ProgressBarDialog.SetCurrentProgress(50);

            ProgressBarDialog.SetCurrentProgress(80);
            // Raised even when reads failed or were skipped, so the UI refreshes from whatever
            // values the properties now hold.
            Device.InvokeSecuritySettingsUpdated(); //Update UI
            #endregion 
        }

        /// <summary>
        /// This function collects only required Module compound elements which needs to be read. It is done to optimize the no.of elements
        /// </summary>
        private void GetCom190Module0securityPropertiesToBeRead()
        {
            // Names are built as prefix, field and index; index 3 gives
            // ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_3, for 40 elements in total.
            Com190Module0securityPropertiesToRead = new List<ICompoundElement>();
            // loop to read 10 filter items
            for (int i = 0; i < 10; i++)
            {
                Com190Module0securityPropertiesToRead.Add(Device.ParameterSetProperties.Get<ICompoundElement>("ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_" + i));
                Com190Module0securityPropertiesToRead.Add(Device.ParameterSetProperties.Get<ICompoundElement>("ComProfinet_0_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_" + i));
                Com190Module0securityPropertiesToRead.Add(Device.ParameterSetProperties.Get<ICompoundElement>("ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPLowerBound_" + i));
                Com190Module0securityPropertiesToRead.Add(Device.ParameterSetProperties.Get<ICompoundElement>("ComProfinet_0_CONF_MODBUSTCP_WHITELIST_IPUpperBound_" + i));
            }
        }

        /// <summary>
        /// This function collects only required Module compound elements which needs to be read. It is done to optimize the no.of elements
        /// </summary>
        private void GetCom190Module1securityPropertiesToBeRead()
        {
            // Same pattern as module 0 but with the ComProfinet_1 prefix, for 40 elements in
            // total.
            Com190Module1securityPropertiesToRead = new List<ICompoundElement>();
            // loop to read 10 filter items
            for (int i = 0; i < 10; i++)
            {
                Com190Module1securityPropertiesToRead.Add(Device.ParameterSetProperties.Get<ICompoundElement>("ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ENABLED_" + i));
                Com190Module1securityPropertiesToRead.Add(Device.ParameterSetProperties.Get<ICompoundElement>("ComProfinet_1_CONF_MODBUSTCP_WHITELIST_FilterConfigurationFlags_ROLE_SUPER_USER_" + i));
                Com190Module1securityPropertiesToRead.Add(Device.ParameterSetProperties.Get<ICompoundElement>("ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPLowerBound_" + i));
                Com190Module1securityPropertiesToRead.Add(Device.ParameterSetProperties.Get<ICompoundElement>("ComProfinet_1_CONF_MODBUSTCP_WHITELIST_IPUpperBound_" + i));
            }
        }
    }  
}
