/*
 * Holder with an id and a name; it lists its message config ids, and GetMessage returns one
 * IMessageConfig by id.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{
    public interface IMessageConfigHolder
    {
        int ID { get; }
        String Name { get; }

        IList<int> GetAllMessagesConfigIDs();

        IMessageConfig GetMessage(int idMessage);
    }
}
