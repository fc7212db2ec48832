using System.Collections.Generic;
using System.Globalization;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.Driver.Util
{
    /// <summary>
    /// holds the actions of a driver keyed by their name
    /// </summary>
    public class DeviceActionProvider : IDeviceActionProvider
    {
        protected IDictionary<string, IDeviceAction> deviceActions = new Dictionary<string, IDeviceAction>();
        private CultureInfo cultureInfo = CultureInfo.CurrentUICulture;

        public virtual IEnumerator<IDeviceAction> GetActions()
        {
            return deviceActions.Values.GetEnumerator();
        }

        public virtual CultureInfo CultureInfo
        {
            get { return cultureInfo; }
            set { cultureInfo = value; }
        }
    }
}
