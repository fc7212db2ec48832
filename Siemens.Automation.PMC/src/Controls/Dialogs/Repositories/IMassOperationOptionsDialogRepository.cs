/*
 * Feeds the mass operation options dialog. For the before-update and after-update comparisons, it
 * gives a list of available consistency check options and the saved choice.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.MassOperationOptions;

namespace Siemens.Automation.PMC.Controls.Dialogs.Repositories
{
    public interface IMassOperationOptionsDialogRepository
    {
        List<IMassOperationConsistencyCheckOption> CompareConfigurationBeforeUpdateOptions { get; }
        List<IMassOperationConsistencyCheckOption> CompareConfigurationAfterUpdateOptions { get; }
        IMassOperationConsistencyCheckOption SavedCompareConfigurationBeforeUpdateOption { get; }
        IMassOperationConsistencyCheckOption SavedCompareConfigurationAfterUpdateOption { get; }
    }
}
