using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Siemens.Automation.PMC.Business.MassParameterization.ExportImport
{
    /// <summary>
    /// Lets the user pick the one device type whose devices are exported together.
    /// </summary>
    internal class DeviceTypeChooser : XtraForm
    {
        private readonly ListBox m_Types;

        public DeviceTypeChooser(IEnumerable<TypeId> types)
        {
            Text = PMC.Properties.Resource.MassParameterExportAction;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 240);

            m_Types = new ListBox { Location = new Point(12, 12), Size = new Size(276, 186) };
            foreach (TypeId typeId in types)
            {
                m_Types.Items.Add(typeId);
            }
            m_Types.SelectedIndex = 0;
            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 208), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 208), Size = new Size(75, 23) };
            m_Types.DoubleClick += (sender, args) => { DialogResult = DialogResult.OK; };
            Controls.Add(m_Types);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public TypeId SelectedTypeId
        {
            get { return (TypeId)m_Types.SelectedItem; }
        }
    }
}
