using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Asks which of the two module slots gets the firmware update; each choice is labelled with the
    /// text given for that slot (e.g. its module's firmware version).
    /// </summary>
    public class SelectSlotForModuleUpdateForm : SimpleDialog
    {
        private readonly RadioButton m_Slot1;

        public SelectSlotForModuleUpdateForm(string slot1Text, string slot2Text)
        {
            Text = "Select slot";
            m_Slot1 = AddRow(new RadioButton { Text = "Slot 1: " + slot1Text, AutoSize = true, Checked = true });
            AddRow(new RadioButton { Text = "Slot 2: " + slot2Text, AutoSize = true });
        }

        /// <summary>
        /// 1 or 2.
        /// </summary>
        public int SelectedSlotNumber
        {
            get { return m_Slot1.Checked ? 1 : 2; }
        }
    }
}
