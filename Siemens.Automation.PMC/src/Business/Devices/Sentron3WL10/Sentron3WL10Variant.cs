/*
 * Holds one device variant: its ETU key and the datapoints that variant supports.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    [DebuggerDisplay("ETU = {ETU}")]
    public class Sentron3WL10Variant
    {
        internal string ETU { get; set; }
        internal IList<Sentron3WL10VariantDatapoint> Datapoints { get; set; }
    }
}
