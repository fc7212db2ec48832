namespace Siemens.Automation.PMC.Base.DOM.Tasks.Misc
{
    using System;
    using System.Collections.Generic;

    using Siemens.Automation.PMC.Base.DOM.Common.Entities;
    using Siemens.Automation.PMC.Base.DOM.Framework;
    using Siemens.Automation.PMC.Base.Datatypes.Enums;
    using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
    using Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks;

    /// <summary>
    /// Holds the information's about the suppressed messages.
    /// </summary>
    [Serializable]
    public class MessageSuppressorTask : Task
    {
        /// <summary>
        /// The activation message id.
        /// </summary>
        private int messageID;

        /// <summary>
        /// Holds the suppressed message list.
        /// </summary>
        [MakesTheObjectDirty]
        [ShouldFireProperyChanged]
        [CloneBehaviour(CloneBehaviourEnum.Shallow)]
        private List<Message> suppressedMessageList = new List<Message>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageSuppressorTask"/> class.
        /// This constructor initializes a new instance of the <see cref="MessageSuppressorTask"/> class by a given message id
        /// and a state which can be ok or not ok.
        /// </summary>
        /// <param name="messageId">The message id which identifies this task as a messagesuppressor task.</param>
        /// <param name="state">
        /// Indicates the trigger event (status of the cnc) which activates the delivery of the suppressed messages to outside.
        /// </param>
        /// <param name="name">Name of instance</param>
        /// <param name="description">Description of instance</param>
        public MessageSuppressorTask(int messageId, MessageStateTypeEnum state, string name, string description)
            : base(name, description)
        {
            // Only the field is set here; the trigger dictionary is built from this id just below.
            this.messageID = messageId;
            this.Activate = true;
            // The task is always active and event triggered, fired by the single message id and
            // state given.
            this.TriggerType = TriggerTypeEnum.Event;
            Dictionary<int, EventTriggerInfo.MessageTrigger> tmp = new Dictionary<int, EventTriggerInfo.MessageTrigger>();
            tmp.Add(this.messageID, new EventTriggerInfo.MessageTrigger(this.messageID, state));
            // The trigger map has exactly one entry, keyed by the activation message id.
            this.EventTrigger.TriggerMessages = ReadOnlyDictionary<int, EventTriggerInfo.MessageTrigger>.ReadOnly(tmp);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="from">MessageSuppressorTask to copy from.</param>
        public MessageSuppressorTask(MessageSuppressorTask from)
            : base(from)
        {
            this.messageID = from.messageID;
            this.Activate = from.Activate;
            // The trigger fields are assigned directly, so the copy shares the same event trigger
            // object as the source.
            this.triggerType = from.TriggerType;
            this.eventTrigger = from.EventTrigger;
        }

        private void Update(MessageSuppressorTask from)
        {
            // Existing messages are released with their back references before the source messages
            // are added.
            this.RemoveAllSuppressedMessages();
            foreach (Message msg in from.suppressedMessageList)
            {
                this.AddSMessage(msg);
            }
        }

        /// <summary>
        /// Update by call of the copy constructor.
        /// </summary>
        /// <param name="updateFrom">
        /// ConfigurableElement-class object to update from.
        /// </param>
        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            MessageSuppressorTask messageSupressorTask = updateFrom as MessageSuppressorTask;
            
            if (messageSupressorTask == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            this.messageID = messageSupressorTask.messageID;
            // Like Update, the current list is cleared with its back references before the source
            // messages are added.
            List<Message> sourceMessages = new List<Message>(messageSupressorTask.suppressedMessageList);
            this.RemoveAllSuppressedMessages();
            foreach (Message msg in sourceMessages)
            {
                this.AddSMessage(msg);
            }

            base.UpdateFrom(updateFrom);
        }

        private void AddSMessage(Message msg)
        {
            // Each message records this task as a user, so list additions must go through this
            // method to keep both sides in step.
            msg.AddUsedByElement(this);
            this.suppressedMessageList.Add(msg);
        }

        private void RemoveSMessage(Message msg)
        {
            msg.RemoveUsedByElement(this);
            this.suppressedMessageList.Remove(msg);
        }

        private void RemoveAllSuppressedMessages()
        {
            try
            {
                // Errors while releasing back references are swallowed so that the list is always
                // cleared.
                foreach (Message msg in this.suppressedMessageList)
                {
                    msg.RemoveUsedByElement(this);
                }
            }
            catch 
            {
            }

            this.suppressedMessageList.Clear();
        }

        /// <summary>
        /// Adds messages to the suppressed message list.
        /// </summary>
        /// <param name="msg"> The message which will be suppressed.</param>
        public void AddSuppressedMessage(Message msg)
        {
            this.AddSMessage(msg);
            this.Modified = true;
            // The event carries zeros for the old and new values; listeners learn only that the
            // list changed.
            this.FirePropertyChangeEvent(EntityPropertyEnum.SuppressedMessagesList.ToString(), 0, 0);
        }

        /// <summary>
        /// Removes messages from the suppressed message list.
        /// </summary>
        /// <param name="msg">The message which wil be removed from the suppressed message list.</param>
        public void RemoveSuppressedMessage(Message msg)
        {
            this.RemoveSMessage(msg);
            this.Modified = true;
            this.FirePropertyChangeEvent(EntityPropertyEnum.SuppressedMessagesList.ToString(), 0, 0);
        }

        /// <summary>
        /// Gets or sets the id of the message which identifies the message suppressor task as message suppressor task.
        /// </summary>
        public int MessageID
        {
            get
            {
                return this.messageID;
            }

            set
            {
                this.messageID = value;
            }
        }

        /// <summary>
        /// Get or sets the suppressed message list.
        /// </summary>
        public List<Message> SuppressedMessageList
        {
            get
            {
                return this.suppressedMessageList;
            }

            set
            {
                // New messages are added with their back references registered, as in
                // AddSuppressedMessage.
                List<Message> newMessages = new List<Message>(value);
                this.RemoveAllSuppressedMessages();
                foreach (Message msg in newMessages)
                {
                    this.AddSMessage(msg);
                }

                this.Modified = true;
                this.FirePropertyChangeEvent(EntityPropertyEnum.SuppressedMessagesList.ToString(), 0, 0);
            }
        }

        /// <summary>
        /// Method not implemented.
        /// </summary>
        /// <returns>Nothing.</returns>
        /// <exception cref="Exception">
        /// Always.
        /// </exception>
        public override ConfigurableElement PMCClone()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Is executed when this entity is removed from an project. You have to reverse all operations which 
        /// were executed in the <see cref="OnAddedInProjectBase"/> Method.
        /// </summary>
        /// <param name="project">The project this entity is currently a part of.</param>
        internal override void OnRemovedFromProjectBase(ProjectBase project)
        {
            base.OnRemovedFromProjectBase(project);

            // Reverses the registrations made in OnAddedInProjectBase for every listed message.
            foreach (Message msg in this.suppressedMessageList)
            {
                msg.RemoveUsedByElement(this);
            }
        }

        /// <summary>
        /// Is executed when this entity is added to an project. You have to do all operations
        /// which you have to on adding/setting the parent of this entity.
        /// </summary>
        /// <param name="project">The project this entity is a part of.</param>
        internal override void OnAddedInProjectBase(ProjectBase project)
        {
            base.OnAddedInProjectBase(project);

            // Registers this task as a user of every listed message once the task belongs to a
            // project.
            foreach (Message msg in this.suppressedMessageList)
            {
                msg.AddUsedByElement(this);
            }
        }
    }
}
