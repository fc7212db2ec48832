using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.MassOperationOptions;
using Siemens.Automation.PMC.Controls.Dialogs.Repositories;

namespace Siemens.Automation.PMC.Controls.Dialogs
{
    /// <summary>
    /// Options of a firmware mass operation: whether the configuration is compared before and
    /// after the update, preset with the saved choices.
    /// </summary>
    public class MassOperationOptionsDialog : SimpleDialog, IMassOperationOptionsDialog
    {
        private readonly ComboBox m_Before;
        private readonly ComboBox m_After;

        public MassOperationOptionsDialog(IMassOperationOptionsDialogRepository repository)
        {
            Text = "Options";
            m_Before = AddRow("Compare configuration before update", CreateComboBox());
            m_After = AddRow("Compare configuration after update", CreateComboBox());
            Fill(m_Before, repository.CompareConfigurationBeforeUpdateOptions, repository.SavedCompareConfigurationBeforeUpdateOption);
            Fill(m_After, repository.CompareConfigurationAfterUpdateOptions, repository.SavedCompareConfigurationAfterUpdateOption);
        }

        public IMassOperationConsistencyCheckOption CompareConfigurationBeforeUpdate
        {
            get { return m_Before.SelectedItem as IMassOperationConsistencyCheckOption; }
        }

        public IMassOperationConsistencyCheckOption CompareConfigurationAfterUpdate
        {
            get { return m_After.SelectedItem as IMassOperationConsistencyCheckOption; }
        }

        private static ComboBox CreateComboBox()
        {
            var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            comboBox.Format += (s, e) => e.Value = ((IMassOperationConsistencyCheckOption)e.ListItem).SerializableResult.ToString();
            return comboBox;
        }

        private static void Fill(ComboBox comboBox, System.Collections.Generic.List<IMassOperationConsistencyCheckOption> options, IMassOperationConsistencyCheckOption saved)
        {
            foreach (IMassOperationConsistencyCheckOption option in options)
            {
                comboBox.Items.Add(option);
                if (saved != null && option.SerializableResult.Equals(saved.SerializableResult))
                {
                    comboBox.SelectedItem = option;
                }
            }
            if (comboBox.SelectedIndex < 0 && comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }
    }
}
