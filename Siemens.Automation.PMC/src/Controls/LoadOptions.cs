using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Asks which parts of copied or imported items are taken over (communication, I&amp;M0,
    /// I&amp;M1-4, TD500 test data). The choice is kept in KernelSettings.DialogsToIgnore; with
    /// "do not ask again" the stored choice is used without showing the dialog.
    /// </summary>
    public class LoadOptions : XtraForm
    {
        private readonly CheckBox m_Communication;
        private readonly CheckBox m_Im0;
        private readonly CheckBox m_Im14;
        private readonly CheckBox m_TD500TestData;
        private readonly CheckBox m_DontShowAgain;

        public LoadContext LoadContext { get; private set; }

        public LoadOptions(LoadOptionsType loadOptionsType)
        {
            Text = loadOptionsType == LoadOptionsType.Import ? "Import options" : "Paste options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 200);

            m_Communication = new CheckBox { Text = "Communication parameters", Location = new Point(12, 12), Size = new Size(296, 22) };
            m_Im0 = new CheckBox { Text = "I&&M0 data", Location = new Point(12, 38), Size = new Size(296, 22) };
            m_Im14 = new CheckBox { Text = "I&&M1-4 data", Location = new Point(12, 64), Size = new Size(296, 22) };
            m_TD500TestData = new CheckBox { Text = "TD500 test data", Location = new Point(12, 90), Size = new Size(296, 22) };
            m_DontShowAgain = new CheckBox { Text = "Do not ask again", Location = new Point(12, 132), Size = new Size(296, 22) };
            var okButton = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 168), Size = new Size(75, 23) };
            var cancelButton = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 168), Size = new Size(75, 23) };
            Controls.Add(m_Communication);
            Controls.Add(m_Im0);
            Controls.Add(m_Im14);
            Controls.Add(m_TD500TestData);
            Controls.Add(m_DontShowAgain);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The TD500 choice is offered only when the items hold TD500 devices. Cancel keeps the
        /// stored (or default) choice.
        /// </summary>
        public void TryShowDialog(bool hasTDs)
        {
            DialogStateLoadOptions state;
            KernelSettings.Default.DialogsToIgnore.TryGetValue(DialogId.LoadOptions, out state);
            if (!state.IsDontShowAgain)
            {
                m_Communication.Checked = state.IsCommunication;
                m_Im0.Checked = state.IsIm0;
                m_Im14.Checked = state.IsIm14;
                m_TD500TestData.Checked = state.IsTD500TestData;
                m_TD500TestData.Visible = hasTDs;
                if (ShowDialog() == DialogResult.OK)
                {
                    state = new DialogStateLoadOptions(m_DontShowAgain.Checked, m_Communication.Checked, m_Im0.Checked, m_Im14.Checked, m_TD500TestData.Checked);
                    KernelSettings.Default.DialogsToIgnore.Set(DialogId.LoadOptions, state);
                }
            }

            LoadContext.Parts parts = LoadContext.Parts.None;
            if (state.IsCommunication) parts |= LoadContext.Parts.Communication;
            if (state.IsIm0) parts |= LoadContext.Parts.IM0;
            if (state.IsIm14) parts |= LoadContext.Parts.IM14;
            if (state.IsTD500TestData) parts |= LoadContext.Parts.TD500TestData;
            LoadContext = new LoadContext(parts);
        }
    }
}
