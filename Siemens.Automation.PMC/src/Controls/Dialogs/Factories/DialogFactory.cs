/*
 * Creates the concrete dialogs behind the dialog interfaces. Each method builds a new instance on
 * every call and passes its argument, where it has one, straight to that dialog's constructor.
 */
using Siemens.Automation.PMC.Controls.Dialogs.Repositories;

namespace Siemens.Automation.PMC.Controls.Dialogs.Factories
{
    public class DialogFactory : IDialogFactory
    {
        public IChangingDigitalOutputsDialog CreateChangingDigitalOutputsDialog(System.Collections.Generic.IList<DigitalOutputInstance> bitCrumbs)
        {
            return new ChangingDigitalOutputs(bitCrumbs);
        }

        public IAtc6300RemoteVariableDialog CreateAtc6300RemoteVariableDialog()
        {
            return new Atc6300RemoteVariableDialog();
        }

        public IMassOperationOptionsDialog CreateMassOperationOptionsDialog(IMassOperationOptionsDialogRepository repository)
        {
            return new MassOperationOptionsDialog(repository);
        }
    }
}
