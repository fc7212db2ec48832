/*
 * Declares a device action that adds no behaviour to DeviceAction: each constructor forwards its
 * arguments unchanged to the matching base constructor, the second one also passing a timeout.
 */
using System.Reflection;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Driver.Util.DeviceActions;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
   internal class AccessProtectionMenuAction : DeviceAction
   {
      /// <summary>
      /// Per-class logger, resolved by reflection from the declaring type.
      /// </summary>
      public static readonly ILog logger =
         LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      public AccessProtectionMenuAction(string name, string localizedName, string menuName,
          DeviceActionTypeEnum type)
          : base(name, localizedName, menuName, type)
      { }

      public AccessProtectionMenuAction(string name, string localizedName, string menuName,
          DeviceActionTypeEnum type, System.TimeSpan timeout)
         : base(name, localizedName, menuName, type, timeout)
      { }

   }
}
