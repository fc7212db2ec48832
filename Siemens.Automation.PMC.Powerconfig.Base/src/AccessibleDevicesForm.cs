// Written from its caller (PconfAccessibleDevicesPresenter.Show): lists the devices a scan found.
using System;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
    /// <summary>
    /// Shows the scan results (text from the collection's ToStringDelegate); OK hands back the selected one.
    /// </summary>
    public class AccessibleDevicesForm : Form
    {
        private ListBox listDevices = new ListBox();
        private SortedCollection dataSource;

        public AccessibleDevicesForm()
        {
            this.Text = "Accessible devices";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(400, 260);
            listDevices.SetBounds(10, 10, 380, 210);
            listDevices.DoubleClick += new EventHandler(ok_Click);
            Button ok = new Button();
            ok.Text = "OK";
            ok.SetBounds(235, 228, 75, 23);
            ok.Click += new EventHandler(ok_Click);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(315, 228, 75, 23);
            this.Controls.AddRange(new Control[] { listDevices, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        public SortedCollection DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                listDevices.Items.Clear();
                foreach (object text in dataSource.ValuesToString)
                    listDevices.Items.Add(text);
                if (listDevices.Items.Count > 0)
                    listDevices.SelectedIndex = 0;
            }
        }

        public object SelectedObject
        {
            get
            {
                if (dataSource == null || listDevices.SelectedIndex < 0)
                    return null;
                return dataSource.Values[listDevices.SelectedIndex];
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            if (listDevices.SelectedIndex >= 0)
                this.DialogResult = DialogResult.OK;
        }
    }
}
