using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    /// <summary>
    /// Security settings panel of the security cockpit; its logic registers a setter and a value
    /// getter per setting (see SecuritySettingsControl).
    /// </summary>
    public class IPwhitelisting : SecuritySettingsControl
    {
        private readonly DataGridView m_List;

        public IPwhitelisting()
        {
            m_List = new DataGridView { Width = 360, Height = 160, AllowUserToAddRows = true };
            m_List.Columns.Add("IPaddress", "IP address");
            m_List.Columns.Add("subnet", "Subnet");
            m_List.Columns.Add(new DataGridViewCheckBoxColumn { Name = "status", HeaderText = "Active" });
            AddRow(m_List);
        }

        public void RegisterAction(
            Action<ushort> setIPwhitelsitingProtection, Func<ParameterChannelValueChanges> iPwhitelsitingProtection,
            Func<bool> waitingForUserAction)
        {
            ClearRows();
            AddToggleRow("IPwhitelsitingProtection", value => setIPwhitelsitingProtection(value), iPwhitelsitingProtection);
            WaitingForUserAction = waitingForUserAction;
        }

        /// <summary>
        /// Shows the whitelist of the breaker: address, subnet and whether the entry is active.
        /// </summary>
        public void UpdateCurrentList(List<IPwhitelistingproperties> list)
        {
            m_List.Rows.Clear();
            if (list == null)
            {
                return;
            }
            foreach (IPwhitelistingproperties entry in list)
            {
                m_List.Rows.Add(entry.IPaddress, entry.subnet, entry.status);
            }
        }

        /// <summary>
        /// The whitelist as edited in the table.
        /// </summary>
        public List<IPwhitelistingproperties> getIPAddress()
        {
            var list = new List<IPwhitelistingproperties>();
            foreach (DataGridViewRow row in m_List.Rows)
            {
                if (!row.IsNewRow)
                {
                    list.Add(new IPwhitelistingproperties { IPaddress = Convert.ToString(row.Cells[0].Value), subnet = Convert.ToString(row.Cells[1].Value), status = Convert.ToBoolean(row.Cells[2].Value) });
                }
            }
            return list;
        }
    }
}
