using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls.Cockpits.Security;

namespace Siemens.Automation.PMC.Controls.Cockpits.Status
{
    /// <summary>
    /// Lists the device services (identification, monitoring, archive, Modbus gateway, MindSphere,
    /// MQTT) with their offline setting and, while the runtime runs, their state on the device.
    /// A check box switches a service on (1) or off (0) through the setter registered for it.
    /// </summary>
    public class ServiceStatusControl : UserControl
    {
        private static readonly string[] s_ServiceNames =
        {
            "Internal identification", "Internal device monitoring", "Internal archive", "Internal Modbus gateway",
            "External identification", "External Modbus gateway", "External MindSphere", "MQTT"
        };

        private readonly TableLayoutPanel m_Table;
        private readonly CheckBox[] m_Settings = new CheckBox[s_ServiceNames.Length];
        private readonly Label[] m_States = new Label[s_ServiceNames.Length];
        private Action<ushort>[] m_Setters = new Action<ushort>[0];
        private Func<ParameterChannelValueChanges>[] m_Changes = new Func<ParameterChannelValueChanges>[0];
        private Func<bool> m_IsReadOnly = () => false;
        private bool m_Updating;

        public ServiceStatusControl()
        {
            // an empty last row takes the room below the services (the last row of a table takes what its rows leave)
            m_Table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = s_ServiceNames.Length + 1, AutoScroll = true };
            for (int i = 0; i < s_ServiceNames.Length; i++)
            {
                int index = i;
                m_Table.Controls.Add(new Label { Text = s_ServiceNames[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                m_Settings[i] = new CheckBox { AutoSize = true };
                m_Settings[i].CheckedChanged += (s, e) => OnSettingChanged(index);
                m_Table.Controls.Add(m_Settings[i], 1, i);
                m_States[i] = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
                m_Table.Controls.Add(m_States[i], 2, i);
            }
            Controls.Add(m_Table);
        }

        /// <summary>
        /// Takes per service a setter and a getter of its values, in the order of the service
        /// names, and last a function telling whether the settings are read only.
        /// </summary>
        public void RegisterAction(
            Action<ushort> setInternalIdentification, Func<ParameterChannelValueChanges> internalIdentification,
            Action<ushort> setInternalDeviceMonitoring, Func<ParameterChannelValueChanges> internalDeviceMonitoring,
            Action<ushort> setInternalArchive, Func<ParameterChannelValueChanges> internalArchive,
            Action<ushort> setInternalModbusGateway, Func<ParameterChannelValueChanges> internalModbusGateway,
            Action<ushort> setExternalIdentification, Func<ParameterChannelValueChanges> externalIdentification,
            Action<ushort> setExternalModbusGateway, Func<ParameterChannelValueChanges> externalModbusGateway,
            Action<ushort> setExternalMindsphere, Func<ParameterChannelValueChanges> externalMindsphere,
            Action<ushort> setMqttService, Func<ParameterChannelValueChanges> mqttService,
            Func<bool> isReadOnly)
        {
            m_Setters = new[] { setInternalIdentification, setInternalDeviceMonitoring, setInternalArchive, setInternalModbusGateway, setExternalIdentification, setExternalModbusGateway, setExternalMindsphere, setMqttService };
            m_Changes = new[] { internalIdentification, internalDeviceMonitoring, internalArchive, internalModbusGateway, externalIdentification, externalModbusGateway, externalMindsphere, mqttService };
            m_IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Shows the device states only while the runtime is running.
        /// </summary>
        public void SetVisibility(bool running)
        {
            foreach (Label state in m_States)
            {
                state.Visible = running;
            }
        }

        public void UpdateControl(bool refresh)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(UpdateControl), refresh);
                return;
            }
            m_Updating = true;
            try
            {
                for (int i = 0; i < m_Changes.Length; i++)
                {
                    ParameterChannelValueChanges changes = m_Changes[i]();
                    m_Settings[i].Checked = changes.PropertyValue != 0;
                    m_Settings[i].Enabled = !m_IsReadOnly();
                    m_States[i].Text = changes.ChannelValue != 0 ? "On" : "Off";
                    m_States[i].Font = Font.GetFont(changes.IsDifferent);
                }
            }
            finally
            {
                m_Updating = false;
            }
            if (refresh)
            {
                Refresh();
            }
        }

        private void OnSettingChanged(int index)
        {
            if (!m_Updating && index < m_Setters.Length)
            {
                m_Setters[index](m_Settings[index].Checked ? (ushort)1 : (ushort)0);
            }
        }
    }
}
