/*
 * Reports each COM800 gateway that has more than eight devices attached below it, with one message
 * per gateway and the gateway as its only handle.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckMessageBreakerCountCOM800 : CheckMessage
    {
        /// <summary>
        /// See <see cref="CheckMessage.Message"/>
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format(Siemens.Automation.PMC.Properties.Resource.CheckMessageBreakerCountCOM800, Handles.First().Name);
            }
        }

        CheckMessageBreakerCountCOM800(IProjectItemHandle handle)
        {
            SetHandles(handle);
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            // Limit check: nine children produce a message, and eight or fewer produce none. The
            // filter is evaluated only when the result is enumerated.
            return handles.Where(x => x.TypeId == TypeId.COM800).Where(handle => handle.GetGatewayChildren().Count() > 8).Select(handle => new CheckMessageBreakerCountCOM800(handle));
        }
    }
}
