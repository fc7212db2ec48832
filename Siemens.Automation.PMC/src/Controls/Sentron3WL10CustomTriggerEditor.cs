using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.CustomTrigger;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Editor of a custom trigger of a digital output: picks the source channel (register byte);
    /// OK raises FinishEditing and Value holds the register value the logic builds.
    /// </summary>
    public class Sentron3WL10CustomTriggerEditor : Form
    {
        private readonly CustomTriggerLogic m_Logic;
        private readonly ComboBox m_Source = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
        private readonly Button m_Ok = new Button { Dock = DockStyle.Bottom, Text = "OK" };

        public event EventHandler FinishEditing;

        public Sentron3WL10CustomTriggerEditor(CustomTriggerLogic logic)
        {
            m_Logic = logic;
            Text = logic.DigitalOutputName;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 60);
            Controls.Add(m_Source);
            Controls.Add(m_Ok);
            foreach (CustomTriggerSourceChannel channel in logic.FlagsetList)
            {
                m_Source.Items.Add(channel);
            }
            m_Source.SelectedItem = logic.TriggerSource;
            m_Source.SelectedIndexChanged += (s, e) => m_Logic.SetBitCrumb(((CustomTriggerSourceChannel)m_Source.SelectedItem).TransformedAddress);
            m_Ok.Click += (s, e) =>
            {
                FinishEditing?.Invoke(this, EventArgs.Empty);
                Close();
            };
        }

        public int Value
        {
            get { return m_Logic.Value; }
        }
    }
}
