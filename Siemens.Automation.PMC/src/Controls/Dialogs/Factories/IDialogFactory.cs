/*
 * Creates three dialogs: the digital outputs dialog from a list of output instances, the remote
 * variable dialog with no arguments, and the mass operation options dialog from a repository.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Controls.Dialogs.Repositories;

namespace Siemens.Automation.PMC.Controls.Dialogs.Factories
{
    public interface IDialogFactory
    {
        IChangingDigitalOutputsDialog CreateChangingDigitalOutputsDialog(IList<DigitalOutputInstance> bitCrumbs);
        IAtc6300RemoteVariableDialog CreateAtc6300RemoteVariableDialog();
        IMassOperationOptionsDialog CreateMassOperationOptionsDialog(IMassOperationOptionsDialogRepository repository);
    }
}
