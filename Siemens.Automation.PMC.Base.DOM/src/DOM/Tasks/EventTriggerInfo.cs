/*
 * Holds the message triggers of an event-driven task element, keyed by message ID, where each
 * trigger pairs a message ID with a runtime message state. The copy constructor, UpdateFrom and
 * the TriggerMessages setter all clear the dictionary and refill it with newly built
 * MessageTrigger copies, so this element keeps its own trigger instances. Triggers compare equal
 * by ID and state. PMCEquals checks the trigger collections first and then the base element.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Datatypes = Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
    [Serializable]
    public class EventTriggerInfo : ConfigurableElement
    {
        [Serializable]
        public class MessageTrigger
        {
            private int myMsgID = -1;
            public Datatypes.Enums.Messages.MessageStateTypeEnum RuntimeState;

            /// <summary>
            /// RuntimeState keeps the enum's default value with this constructor.
            /// </summary>
            public MessageTrigger(int msgID)
            {
                this.myMsgID = msgID;
            }

            public MessageTrigger(int msgID, Datatypes.Enums.Messages.MessageStateTypeEnum rtState)
            {
                this.myMsgID = msgID;
                this.RuntimeState = rtState;
            }

            public MessageTrigger(MessageTrigger from)
            {
                this.myMsgID = from.myMsgID;
                this.RuntimeState = from.RuntimeState;
            }

            public int MessageID
            {
                get
                {
                    return this.myMsgID;
                }
            }

            /// <summary>
            /// Both ID and state must match: a trigger with ID 5 in one state differs from one with
            /// ID 5 in another state.
            /// </summary>
            public override bool Equals(object obj)
            {
                MessageTrigger other = obj as MessageTrigger;
                if (other == null)
                {
                    return false;
                }
                if (ReferenceEquals(this, other))
                {
                    return true;
                }
                if (this.myMsgID != other.myMsgID)
                {
                    return false;
                }
                if (this.RuntimeState != other.RuntimeState)
                {
                    return false;
                }

                return true;
            }

            public override string ToString()
            {
                StringBuilder b = new StringBuilder();
                b.Append("Trigger msgID: ");
                b.Append(this.myMsgID);
                b.Append(" state: ");
                b.Append(this.RuntimeState);

                return b.ToString();
            }
        }

        /// <summary>
        /// Starts with empty name and description, and the field initializer supplies an empty
        /// trigger dictionary.
        /// </summary>
        public EventTriggerInfo()
            : base("", "")
        {
        }

        public EventTriggerInfo(EventTriggerInfo from)
            : base(from)
        {
            // The base copy constructor does not fill triggerMessages, so Update rebuilds it from
            // the source's triggers.
            this.Update(from);
        }

        [ShouldFireProperyChanged()]
        [MakesTheObjectDirty()]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private Dictionary<int, MessageTrigger> triggerMessages = new Dictionary<int, MessageTrigger>();

        /// <summary>
        /// One static text is shared by all instances, and CloneBehaviour None keeps it out of
        /// cloning.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("EventTriggerTypeName");

        public override ConfigurableElement PMCClone()
        {
            return new EventTriggerInfo(this);
        }

        /// <summary>
        /// Clears first, so the result holds exactly the source's triggers, each keyed by its own
        /// MessageID.
        /// </summary>
        private void Update(EventTriggerInfo from)
        {
            this.triggerMessages.Clear();
            foreach (MessageTrigger mt in from.triggerMessages.Values)
            {
                this.triggerMessages.Add(mt.MessageID, new MessageTrigger(mt));
            }
        }

        public override void UpdateFrom(ConfigurableElement updateFrom)
        {
            EventTriggerInfo other = updateFrom as EventTriggerInfo;
            if (other == null)
            {
                // A null argument or any other element type is rejected before any state changes.
                throw new ArgumentOutOfRangeException();
            }
            this.Update(other);
            base.UpdateFrom(updateFrom);
        }

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }

        public ReadOnlyDictionary<int, MessageTrigger> TriggerMessages
        {
            get
            {
                return ReadOnlyDictionary<int, MessageTrigger>.ReadOnly(this.triggerMessages);
            }
            set
            {
                this.triggerMessages.Clear();
                foreach (MessageTrigger mt in value.Values)
                {
                    // Two triggers with the same MessageID make Dictionary.Add throw
                    // ArgumentException, leaving only the triggers added before the duplicate.
                    this.triggerMessages.Add(mt.MessageID, new MessageTrigger(mt));
                }
                this.Modified = true;
                // The change is reported under the MsgIDTotalString property name.
                FirePropertyChangeEvent(Siemens.Automation.PMC.Base.Datatypes.Enums.EntityPropertyEnum.MsgIDTotalString.ToString(), 0, 0);
            }
        }

        public override bool PMCEquals(ConfigurableElement obj)
        {
            EventTriggerInfo other = obj as EventTriggerInfo;
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Differing trigger sets make the elements unequal without checking base properties.
            if (!EntityCollectionProperty.SortedCollectionEquals(this.triggerMessages, other.triggerMessages))
            {
                return false;
            }

            return base.PMCEquals(obj);
        }

    }
}
