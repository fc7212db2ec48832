/*
 * Holds one cloud group: its name, sampling period and channel names.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class CloudDataGroup
    {
        public int SamplingPeriod { get; set; }

        public IList<string> ChannelNames { get; set; }

        public string Name { get; set; }
    }
}
