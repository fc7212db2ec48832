using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Utils
{
    /// <summary>
    /// DisplayName of a property or enum member from the Resource table; a missing key shows the key itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizedDisplayNameAttribute(string name)
            : base(name)
        {
        }

        public override string DisplayName
        {
            get { return Resource.ResourceManager.GetString(DisplayNameValue) ?? DisplayNameValue; }
        }
    }
}
