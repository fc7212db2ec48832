using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.Driver.Util
{
    /// <summary>
    /// Standard implementation of IParameterFormatProvider: the proposed values of a parameter and their display texts
    /// </summary>
    [Serializable]
    public class ParameterFormatProvider : IParameterFormatProvider
    {
        protected ParameterFormatType type;
        protected List<object> proposedValues = new List<object>();
        protected Dictionary<object, string> localizedStrings = new Dictionary<object, string>();

        public ParameterFormatProvider(ParameterFormatType type)
        {
            this.type = type;
        }

        public ParameterFormatType ParameterFormatType { get { return type; } }
        public Dictionary<object, string> LocalizedStrings { get { return localizedStrings; } }
        public List<object> ProposedValues { get { return proposedValues; } }
    }
}
