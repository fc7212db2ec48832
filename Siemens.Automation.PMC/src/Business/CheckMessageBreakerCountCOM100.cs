/*
 * Reports each COM100 gateway that has more than one device attached below it, with one message
 * per gateway naming it. Check is lazy, so the counting happens only when the result is
 * enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Annotations;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckMessageBreakerCountCOM100 : CheckMessage
    {
        /// <summary>
        /// See <see cref="CheckMessage.Message"/>
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format(Siemens.Automation.PMC.Properties.Resource.CheckMessageBreakerCountCOM100, Handles.First().Name);
            }
        }

        CheckMessageBreakerCountCOM100(IProjectItemHandle handle)
        {
            SetHandles(handle);
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            // Two children give a message, and one or none give nothing; Count() walks the whole
            // child sequence.
            return handles.Where(x=> x.TypeId == TypeId.COM100).Where(handle => handle.GetGatewayChildren().Count() > 1).Select(handle => new CheckMessageBreakerCountCOM100(handle));
        }
    }
}
