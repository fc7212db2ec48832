using System;
using System.Collections.Generic;
using System.Drawing;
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
            m_List.MinimumSize = m_List.Size;
            // the table sizes its columns by the rows beside it (Mono leaves out a control that spans them): it takes the
            // grid's width, so all its columns show
            AddRow(m_List).Parent.MinimumSize = new Size(m_List.Width + m_List.Margin.Horizontal, 0);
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
            m_List.EndEdit();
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
