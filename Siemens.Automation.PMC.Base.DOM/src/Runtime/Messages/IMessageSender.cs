/*
 * Single-method sender; IMessageProviderRuntimeSendable declares the same signature, taking state,
 * timestamp, quality and a placeholder map.
 */
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{
    public interface IMessageSender
    { 
        void SendNewMessageByProviderID(int providerID, MessageStateTypeEnum newState, DateTime newTimestamp,
                                        QualityEnum newQuality, Dictionary<string, string> newPlaceholders);
    }
}
