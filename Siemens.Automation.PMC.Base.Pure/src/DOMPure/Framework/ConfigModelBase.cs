/*
 * Declares a BusinessObject subtype with a parameterless constructor and no members of its own.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    public class ConfigModelBase : BusinessObject
    {
        public ConfigModelBase()
        {}
     
    }
}
