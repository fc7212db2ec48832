/*
 * Extends IMessageProviderRuntime with the same SendNewMessageByProviderID signature that
 * IMessageSender declares, plus Remove by message id. State, timestamp, quality and placeholders
 * travel together in one call.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IMessageProviderRuntimeSendable : IMessageProviderRuntime
    {
        void SendNewMessageByProviderID(int providerID, MessageStateTypeEnum newState, DateTime newTimestamp,
                                            QualityEnum newQuality, Dictionary<string, string> newPlaceholders); 
        void Remove(int messageID);
    }
}
