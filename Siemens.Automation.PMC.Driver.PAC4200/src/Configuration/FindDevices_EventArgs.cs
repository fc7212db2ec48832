using System;
using Siemens.Automation.PMC.Driver.PAC4200.Configuration;

namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration
{
  /// <summary>
  /// EventArgs contains the state and the results of an ipless query
  /// </summary>
  public class FindDevices_EventArgs : EventArgs
  {
    /// <summary>
    /// The boot configuration of all devices, found in the network
    /// </summary>
    public readonly PAC4200BootConfigInfo[] DevicesFoundOnEthernet;
    /// <summary>
    /// current state
    /// </summary>
    public readonly IPlessStateEnum State;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="state">current working state</param>
    /// <param name="bootInfos">boot configuration of all connected devices</param>
    public FindDevices_EventArgs(IPlessStateEnum state, PAC4200BootConfigInfo[] bootInfos)
    {
      // The array is stored as given, not copied, so later changes to it are seen through this
      // object.
      State = state;
      DevicesFoundOnEthernet = bootInfos;
    }
  }
}
