using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Event argument for statusChannel event
    /// </summary>
    /// <param name="sender">The caller</param>
    /// <param name="e">the args</param>
    public delegate void StatusChannelValueEventHandler(object sender, ChannelValueEventArgs e);
}
