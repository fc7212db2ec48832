/*
 * Declares the handler signature for proxy timer events that carry ProxyTimerElapsedEventArgs.
 */
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using System.Timers;

namespace Siemens.Automation.PMC.Base.Communication
{
    public delegate void ProxyTimerElapsedEventHandler(object sender, ProxyTimerElapsedEventArgs e);
}
