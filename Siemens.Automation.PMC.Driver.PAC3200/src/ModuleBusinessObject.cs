using System;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// 013's business object of a PAC3200 module's config (the configs themselves are 014's business objects): the
    /// module's entity adds its broken rules, of which it has none, to its own.
    /// </summary>
    [Serializable]
    internal class ModuleBusinessObject : BusinessObject
    {
    }
}
