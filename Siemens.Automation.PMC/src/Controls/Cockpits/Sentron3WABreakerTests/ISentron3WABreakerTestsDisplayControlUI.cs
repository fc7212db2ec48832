/*
 * UI refresh contract; UpdateUIState takes a Guid and an optional empty-data flag that defaults to
 * false.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests
{
    public interface ISentron3WABreakerTestsDisplayControlUI
    {
        void UpdateUIState(Guid newGuid, bool dataEmpty = false);
    }
}
