using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Dialog shown before a project goes to a device when several of its items share one external
    /// identifier: it lists those items with their identifiers for the user to change. OK writes
    /// the entered identifiers into the given project (the copy to send); Cancel leaves it as it is.
    /// </summary>
    public class ExternalIdentifierHandling : XtraForm
    {
        private readonly IList<IProjectItemHandle> m_Items;
        private readonly DataGridView m_Grid;

        public ExternalIdentifierHandling(Project project, Device device)
        {
            m_Items = project.GetDuplicateExternalIdentifier();
            Text = device.Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 260);

            m_Grid = new DataGridView { Location = new Point(12, 12), Size = new Size(376, 200), AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            m_Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", ReadOnly = true, Width = 250 });
            m_Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "ExternalIdentifier", ValueType = typeof(int), Width = 120 });
            foreach (var item in m_Items)
            {
                m_Grid.Rows.Add(item.Name, item.Communication.ExternalIdentifier);
            }
            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(232, 226), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(313, 226), Size = new Size(75, 23) };
            okButton.Click += (sender, e) => Apply();
            Controls.Add(m_Grid);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private void Apply()
        {
            m_Grid.EndEdit();
            for (int i = 0; i < m_Items.Count; i++)
            {
                m_Items[i].Communication.ExternalIdentifier = System.Convert.ToInt32(m_Grid.Rows[i].Cells[1].Value);
            }
        }
    }
}
