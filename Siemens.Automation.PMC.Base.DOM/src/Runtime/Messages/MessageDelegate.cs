/*
 * Delegate that takes a value, a limit, the limit type and a message state, and returns nothing.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{
    public delegate void SendDelegate(double value, double limit,
                                      LimitTypeEnum lte, MessageStateTypeEnum mste);

}
