using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.ATC6300;

namespace Siemens.Automation.PMC.Controls.Dialogs
{
    /// <summary>
    /// Picks the remote variable of an ATC6x00 that is to be activated or deactivated.
    /// </summary>
    public class Atc6300RemoteVariableDialog : SimpleDialog, IAtc6300RemoteVariableDialog
    {
        private readonly ListBox m_List;
        private bool m_IsActivating;
        private List<ATC6x00RemoteVariable> m_RemoteVariables = new List<ATC6x00RemoteVariable>();

        public Atc6300RemoteVariableDialog()
        {
            m_List = AddRow(new ListBox { Width = 260, Height = 200, DisplayMember = "Name" });
            IsActivating = true;
        }

        public bool IsActivating
        {
            get { return m_IsActivating; }
            set
            {
                m_IsActivating = value;
                Text = value ? "Activate remote variable" : "Deactivate remote variable";
            }
        }

        public List<ATC6x00RemoteVariable> RemoteVariables
        {
            get { return m_RemoteVariables; }
            set
            {
                m_RemoteVariables = value ?? new List<ATC6x00RemoteVariable>();
                m_List.Items.Clear();
                m_List.Items.AddRange(m_RemoteVariables.ToArray());
                if (m_List.Items.Count > 0)
                {
                    m_List.SelectedIndex = 0;
                }
            }
        }

        public ATC6x00RemoteVariable SelectedVariable
        {
            get { return m_List.SelectedItem as ATC6x00RemoteVariable; }
        }
    }
}
