/*
 * Supplies the choices and the stored selections for the two configuration consistency checks of a
 * mass operation. Both choice lists start with a no-op option and end with a cancel option. They
 * differ only in the middle entry, which loads differences from the device before the update and
 * to the device after it. The lists are built once per repository instance, while the saved
 * selections are read from KernelSettings.Default on every access.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.MassOperationOptions;

namespace Siemens.Automation.PMC.Controls.Dialogs.Repositories
{
    public class MassOperationOptionsDialogRepository : IMassOperationOptionsDialogRepository
    {
        /// <summary>
        /// Its property returns this list as is, so any change a caller makes to it persists for
        /// this repository instance.
        /// </summary>
        private readonly List<IMassOperationConsistencyCheckOption> m_CompareConfigurationBeforeUpdateOptions =
            new List<IMassOperationConsistencyCheckOption>()
                {
                    new MassOperationConsistencyCheckOptionNone(),
                    new MassOperationConsistencyCheckOptionLoadDifferencesFromDevice(),
                    new MassOperationConsistencyCheckOptionCancel()
                };

        /// <summary>
        /// Same layout as the before-update list, but the middle option pushes differences to the
        /// device instead of loading them from it.
        /// </summary>
        private readonly List<IMassOperationConsistencyCheckOption> m_CompareConfiguratioAfterUpdateOptions =
            new List<IMassOperationConsistencyCheckOption>()
                {
                    new MassOperationConsistencyCheckOptionNone(),
                    new MassOperationConsistencyCheckOptionLoadDifferencesToDevice(),
                    new MassOperationConsistencyCheckOptionCancel()
                };
        public List<IMassOperationConsistencyCheckOption> CompareConfigurationBeforeUpdateOptions
        {
            get { return m_CompareConfigurationBeforeUpdateOptions; }
        }

        public List<IMassOperationConsistencyCheckOption> CompareConfigurationAfterUpdateOptions
        {
            get { return m_CompareConfiguratioAfterUpdateOptions; }
        }

        /// <summary>
        /// Not cached here, so a change to the stored setting shows up on the next read.
        /// </summary>
        public IMassOperationConsistencyCheckOption SavedCompareConfigurationBeforeUpdateOption
        {
            get { return KernelSettings.Default.MassOperationOptionCompareConfigurationBeforeUpdate; }
        }

        public IMassOperationConsistencyCheckOption SavedCompareConfigurationAfterUpdateOption
        {
            get { return KernelSettings.Default.MassOperationOptionCompareConfigurationAfterUpdate; }
        }
    }
}
