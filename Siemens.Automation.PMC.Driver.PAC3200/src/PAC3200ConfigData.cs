using System;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Data a PAC3200's configuration carries beside its parameters: whether its default
    /// measuring points are to be created on the next change.
    /// </summary>
    [Serializable]
    public class PAC3200ConfigData
    {
        public bool CreateDefaultMeasuringPoints;
    }
}
