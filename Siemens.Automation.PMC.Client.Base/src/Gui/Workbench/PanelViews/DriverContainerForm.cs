using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Dialog hosting the configuration control of a device; OK keeps the changes made in it.
    /// </summary>
    public class DriverContainerForm : Form
    {
        private Panel panelData = new Panel();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public DriverContainerForm()
        {
            this.Text = "Configuration";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ClientSize = new Size(400, 300);

            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(232, 268);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(316, 268);
            this.panelData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelData.Bounds = new Rectangle(0, 0, 400, 260);

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
        }

        /// <summary>
        /// The configuration control shown in the dialog; the dialog grows to fit it.
        /// </summary>
        public Control PropertyData
        {
            get { return this.panelData.Controls.Count > 0 ? this.panelData.Controls[0] : null; }
            set
            {
                this.panelData.Controls.Clear();
                if (value != null)
                {
                    this.ClientSize = new Size(System.Math.Max(400, value.Width), value.Height + 40);
                    value.Dock = DockStyle.Fill;
                    this.panelData.Controls.Add(value);
                }
            }
        }
    }

    /// <summary>
    /// Dialog hosting the configuration control of a measuring point.
    /// </summary>
    public class MPContainerForm : DriverContainerForm
    {
    }
}
