/*
 * IDialog reduces a dialog to ShowDialog returning a DialogResult. The mass operation options
 * dialog adds two read-only consistency check choices, one for before an update and one for after.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.MassOperationOptions;

namespace Siemens.Automation.PMC.Controls.Dialogs
{
    public interface IDialog
    {
        DialogResult ShowDialog();
    }

    public interface IMassOperationOptionsDialog : IDialog
    {
        IMassOperationConsistencyCheckOption CompareConfigurationBeforeUpdate { get; }
        IMassOperationConsistencyCheckOption CompareConfigurationAfterUpdate { get; }
    }
}
