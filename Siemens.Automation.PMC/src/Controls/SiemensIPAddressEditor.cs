using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Editor of an IPv4 address; FinishEditing is raised when Enter is pressed or the editor is
    /// left. LeadingZero shows each byte with three digits.
    /// </summary>
    public class SiemensIPAddressEditor : TextBox
    {
        public event EventHandler FinishEditing;

        public bool LeadingZero { get; set; }

        /// <summary>
        /// The typed address in dotted form (without leading zeros), or the text as typed when it
        /// is no address.
        /// </summary>
        public string GetIPAddress()
        {
            var parts = Text.Split('.');
            byte b;
            if (parts.Length == 4 && parts.All(x => byte.TryParse(x.Trim(), out b)))
            {
                return string.Join(".", parts.Select(x => byte.Parse(x.Trim()).ToString()));
            }
            return Text;
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                IPAddress address;
                base.Text = LeadingZero && value != null && IPAddress.TryParse(value, out address)
                    ? string.Join(".", address.GetAddressBytes().Select(x => x.ToString("000")))
                    : value;
            }
        }

        public void ProcessSysCommand(SysCommand cmd)
        {
            SiemensEditors.Process(this, cmd);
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
