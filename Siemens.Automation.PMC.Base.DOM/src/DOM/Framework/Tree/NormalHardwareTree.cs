/*
 * A HardwareTree subclass with no behaviour of its own; it only passes the root element to
 * HardwareTree.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    [Serializable]
    public class NormalHardwareTree : HardwareTree
    {
        public NormalHardwareTree(ConfigurableElement rootData)
            : base(rootData)
        {
        }
    }
}
