/*
 * UI state contract; the default arguments, dataEmpty false and isTdAvailable true, let callers
 * omit them.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests
{
    public interface ITdBreakerTestsDisplayControlUI
    {
        void UpdateUIState(Guid newGuid, bool dataEmpty = false);

        void UpdateTestButtonsState(bool isTdAvailable = true);

        bool IsAllTestDisabled();
    }
}
