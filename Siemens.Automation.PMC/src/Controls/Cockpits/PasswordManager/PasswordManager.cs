using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.PasswordHandling;

namespace Siemens.Automation.PMC.Controls.Cockpits.PasswordManager
{
    /// <summary>
    /// Lists the saved passwords of the password safe; selected entries can be deleted.
    /// </summary>
    public class PasswordManager : Form
    {
        private static Size? s_Size;
        private readonly ListView listView = new ListView();
        private readonly Button buttonDelete = new Button();
        private readonly PasswordSafe m_Safe = PasswordSafe.Load();

        public PasswordManager(Index index)
        {
            Text = "Passwords";
            if (s_Size.HasValue)
            {
                Size = s_Size.Value;
            }
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.Columns.Add("Device", 200);
            listView.Columns.Add("Last changed", 150);
            listView.Columns.Add("Last used", 150);
            buttonDelete.Dock = DockStyle.Bottom;
            buttonDelete.Text = "Delete";
            buttonDelete.Click += (s, e) => DeleteSelected();
            Controls.Add(listView);
            Controls.Add(buttonDelete);
            FormClosed += (s, e) => s_Size = Size;
            Fill();
        }

        /// <summary>
        /// Forgets the stored window layout; the next manager opens with the default size.
        /// </summary>
        public static void ResetLayout()
        {
            s_Size = null;
        }

        private void Fill()
        {
            listView.Items.Clear();
            foreach (PasswordSafeEntry entry in m_Safe.PasswordSafeDeviceSpecific.GetAll())
            {
                listView.Items.Add(new ListViewItem(new string[] { entry.Key.ToString(), entry.Value.LastChanged.ToString(), entry.Value.LastUsed.ToString() }) { Tag = entry.Key });
            }
            foreach (PasswordSafeValue value in m_Safe.PasswordSafeGeneral.GetAll())
            {
                listView.Items.Add(new ListViewItem(new string[] { value.Name, value.LastChanged.ToString(), value.LastUsed.ToString() }) { Tag = value });
            }
        }

        private void DeleteSelected()
        {
            foreach (ListViewItem item in listView.SelectedItems)
            {
                PasswordSafeKey key = item.Tag as PasswordSafeKey;
                if (key != null)
                {
                    m_Safe.PasswordSafeDeviceSpecific.Reset(key.Mlfb, key.Serial);
                }
                else
                {
                    m_Safe.PasswordSafeGeneral.Reset(((PasswordSafeValue)item.Tag).Password);
                }
            }
            m_Safe.Save();
            Fill();
        }
    }
}
