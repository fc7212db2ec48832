using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Provides actions for actions view and for tree-node-menu
    /// The properties are enough, because the actions are executed dirctly at
    /// the device-runtime (and not on the DOM).
    /// </summary>
    public interface IDeviceActionProvider
    {
        IEnumerator<IDeviceAction> GetActions();

        CultureInfo CultureInfo
        {
            get;
            set;
        }
    }
}
