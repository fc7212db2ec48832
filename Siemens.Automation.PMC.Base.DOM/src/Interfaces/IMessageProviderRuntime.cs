using System;
using System.Globalization;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Runtime.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// The steering class for the message runtime. It has the knowledge about all messages
    /// for a certain provider and has procedures in order to send new messages to the MessageCollector.
    /// </summary>
    /// <remarks>
    /// This interface describes the behaviour of a class that knows all messages that has been triggered by
    /// any parts of the plant.
    /// Each part of a plant that has some kind of message management capabilities owns a MessageProvider.
    /// </remarks>
    public interface IMessageProviderRuntime : IMessageConfigHolder, IDisposable
    {
        /// <summary>
        /// A plain int with no fixed meaning in this contract; the persistence layer stores it
        /// alongside the provider.
        /// </summary>
        int UserState { get; set; }

        /// <summary>
        /// Use this to check a message ID before acknowledging, suppressing or removing it.
        /// </summary>
        bool ContainsMessage(int idMessage);

        /// <summary>
        /// The flag chooses whether clearing also sends a delete message or removes the messages
        /// silently.
        /// </summary>
        void Clear(bool sendDeleteMessage);
        

        /// <summary>
        /// Acknowledge a selected message of a message provider
        /// </summary>
        /// <param name="messageID">The ID of the message to acknowledge.</param>
        void AcknowledgeMessage(int messageID);

        /// <summary>
        /// Suppress a certain message.
        /// </summary>
        /// <param name="messageID">The message to suppress</param>
        /// <param name="suppressorId">The id of the entity to suppress - typically provider id.</param>
        void SuppressMessage(int messageID, int suppressorId);

        /// <summary>
        /// Unsuppress a certain message
        /// </summary>
        /// <param name="messageID">The message to unsuppress</param>
        /// <param name="suppressorId">The id of the entity that suppressed the message - typically the providder id.</param>
        void UnsuppressMessage(int messageID, int suppressorId);

        /// <summary>
        /// Removes one message from the current set; Clear empties the whole set.
        /// </summary>
        void RemoveCurrentMessage(int messageID);

        MessageEvent[] GetCurrentMessages();
        /// <summary>
        /// Returns a single message out of the current set; MostSignificantMessageChanged reports
        /// when it changes.
        /// </summary>
        MessageEvent GetMostSignificantMessage();
        /// <summary>
        /// Takes a culture, so the text of the same event can come out in different languages for
        /// different clients.
        /// </summary>
        MessageRuntime ConvertEventToRuntime(MessageEvent messageEvent, CultureInfo cultureInfo);

        /// <summary>
        /// Registeres a customer delegate for notification of the message provider. This allows bundeling the
        /// notification for more than one message provider in a message collector scenario.
        /// </summary>
        /// <param name="handler">the event handler</param>
        /// <returns>An array with the current messages for these provider.</returns>
        MessageEvent[] RegisterForMessageChanged(
            EventHandler<MessageChangedEventArgs> handler);
        /// <summary>
        /// Subscribers attached here receive every change, while RegisterForMessageChanged also
        /// returns the current messages as a starting snapshot.
        /// </summary>
        event EventHandler<MessageChangedEventArgs> MessageChanged;
        event EventHandler<MessageChangedEventArgs> MostSignificantMessageChanged;
        /// <summary>
        /// Applies a changed message configuration to a provider that is already running.
        /// </summary>
        void Update(IMessageConfig messageConfig);
    }
}
