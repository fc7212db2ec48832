using System;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// If set, this property is not shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
    public class DoNotShowAttribute : Attribute
    {
        /// <summary>
        /// Each call returns a new instance; the attribute is a plain marker with no state.
        /// </summary>
        public static DoNotShowAttribute getInstance()
        {
            return new DoNotShowAttribute();
        }

    }
}
