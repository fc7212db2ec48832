using System;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    /// <summary>
    /// Hardware tree of a custom library.
    /// </summary>
    [Serializable]
    public class CustomLibraryHardwareTree : HardwareTree
    {
        public CustomLibraryHardwareTree(ConfigurableElement rootData)
            : base(rootData)
        {
        }
    }
}
