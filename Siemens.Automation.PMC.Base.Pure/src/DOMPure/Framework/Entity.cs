using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework.Tree;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Drivers;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
}
