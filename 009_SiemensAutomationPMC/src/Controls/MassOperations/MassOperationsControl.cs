using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    /// <summary>
    /// Mass operations panel: the operation types to choose from and one line per device of the project.
    /// </summary>
    public class MassOperationsControl : UserControl
    {
        private readonly ComboBox comboBoxType = new ComboBox();
        private readonly DataGridView gridLines = new DataGridView();
        private readonly BindingList<MassOperationDeviceLine> m_Lines = new BindingList<MassOperationDeviceLine>();
        private ProjectHandler m_ProjectHandler;

        public MassOperationsControl()
        {
            comboBoxType.Dock = DockStyle.Top;
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.DisplayMember = "Text";
            comboBoxType.DataSource = new MassOperationTypes();
            gridLines.Dock = DockStyle.Fill;
            gridLines.ReadOnly = true;
            gridLines.DataSource = m_Lines;
            base.Controls.Add(gridLines);
            base.Controls.Add(comboBoxType);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ProjectHandler ProjectHandler
        {
            get { return m_ProjectHandler; }
            set
            {
                m_ProjectHandler = value;
                Reset();
            }
        }

        /// <summary>
        /// Drops all lines and lists the devices of the current project again.
        /// </summary>
        public void Reset()
        {
            m_Lines.Clear();
            Project project = m_ProjectHandler?.Project;
            if (project == null)
            {
                return;
            }
            foreach (IProjectItemHandle handle in project.Index.Items.Where(x => x.TypeId != TypeId.Project))
            {
                m_Lines.Add(new MassOperationDeviceLine(handle));
            }
        }
    }
}
