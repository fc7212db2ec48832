using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Editor of an order number (MLFB): while typing, the MLFBProvider completes the text to the
    /// first known order number starting with it; FinishEditing is raised on Enter or on leaving.
    /// </summary>
    public class SiemensMLFBEditor : TextBox
    {
        private bool m_Completing;

        public event EventHandler FinishEditing;

        public IMLFBProvider MLFBProvider { get; set; }

        public void ProcessSysCommand(SysCommand cmd)
        {
            SiemensEditors.Process(this, cmd);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_Completing || MLFBProvider == null || !Focused || SelectionStart != Text.Length)
            {
                return;
            }
            string typed = Text;
            string mlfb = MLFBProvider.GetFirstMlfb(typed);
            if (!string.IsNullOrEmpty(mlfb) && mlfb.Length > typed.Length && mlfb.StartsWith(typed, StringComparison.OrdinalIgnoreCase))
            {
                m_Completing = true;
                Text = mlfb;
                Select(typed.Length, mlfb.Length - typed.Length);
                m_Completing = false;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {
                FinishEditing?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            FinishEditing?.Invoke(this, EventArgs.Empty);
        }
    }
}
