/*
 * Turns ON and OFF changes of a message into suppress or unsuppress calls on the providers of the
 * messages it suppresses. It finds the runtime provider of the incoming message by source ID and
 * reads that message's configuration to get its list of suppressed message IDs. Each suppressed ID
 * is routed to the provider that owns that ID, and the incoming message ID is passed along as the
 * cause. A missing provider, a missing configuration or an empty list ends handling without any
 * action.
 */
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM;
using System.Reflection;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using log4net;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{
    /// <summary>
    /// Allows access to a class containing message suppressed by a suppressing message.
    /// </summary>
    public class SuppressionHandler
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// To be connected to the MessageChangedEvent of IMessageProvider.
        /// </summary>
        public void MessageChanged(object source, MessageChangedEventArgs messageChangedEventArgs)
        {
            MessageEvent message = messageChangedEventArgs.Message;

            // Any other state leaves the suppression as it is.
            if (message.State != MessageStateTypeEnum.ON &&
                message.State != MessageStateTypeEnum.OFF)
            {
                return;
            }
           
            //Find the message in the config

            IMessageProviderRuntime messageProvider = (IMessageProviderRuntime)MessageProviderRuntimeFactory.Instance.GetMessageProviderRuntime(message.SourceID);

            if (messageProvider == null)
            {
                return;
            }

            IMessageConfig messageConfig = messageProvider.GetMessage(message.MessageID);
            if (messageConfig == null)
            {
                // The guard avoids building the debug string when debug logging is off.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("No message configuration for :" + message.ToString());
                }
               return;
            }

            if (messageConfig.SupressedMessages.Count == 0)
            {
                return;
            }
            
            // Each suppressed ID is looked up on its own because it can belong to a different
            // provider; IDs with no provider are skipped.
            foreach(int supressedMessageID in messageConfig.SupressedMessages)
            {
                IMessageProviderRuntime messageProviderToSuppress = MessageProviderRuntimeFactory.Instance.GetMessageProviderRuntimeForMessageID(supressedMessageID);
                
                if (messageProviderToSuppress != null)
                {
                    // The incoming message decides the direction, suppressing or releasing every
                    // message in the list.
                    if(message.MustSuppressMessages())
                    {
                        messageProviderToSuppress.SuppressMessage(supressedMessageID, message.MessageID);
                    }
                    else
                    {
                        messageProviderToSuppress.UnsuppressMessage(supressedMessageID, message.MessageID);
                    }

                }
            }
        }
    }
}
