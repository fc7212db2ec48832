using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// Description of a property or enum member from the Resource table; a missing key shows the key itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string name)
            : base(name)
        {
        }

        public override string Description
        {
            get { return Resource.ResourceManager.GetString(DescriptionValue) ?? DescriptionValue; }
        }
    }
}
