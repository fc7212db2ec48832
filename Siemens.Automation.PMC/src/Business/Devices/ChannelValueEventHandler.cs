using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// The delegate for device event
    /// </summary>
    public delegate void ChannelValueEventHandler(object sender, ChannelValueEventArgs e);
}
