using System;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Attribut for disabling w property, if this is ever needed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
    public class ExclusiveReadOnlyAttribute : Attribute
    {
        /// <summary>
        /// Each call returns a new instance; the attribute carries no data and works as a marker.
        /// </summary>
        public static ExclusiveReadOnlyAttribute getInstance()
        {
            return new ExclusiveReadOnlyAttribute();
        }
    }
}
