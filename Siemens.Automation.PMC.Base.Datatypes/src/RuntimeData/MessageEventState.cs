/*
 * Tracks a message's current state, the state before it, and a deleted flag. Setting State moves
 * the previous value into OldState, except that CameIn sets both to CameIn. Acknowledged and
 * WentOuted therefore look at the last two states, and Equals compares all three fields.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
    [Serializable]
    public class MessageEventState
    {
        private MessageStateTypeEnum state;
        private MessageStateTypeEnum oldState;
        private bool deleted = false;
     
        public MessageEventState(MessageStateTypeEnum inState, MessageStateTypeEnum inOldState, Boolean inDeleted)
        {
            state = inState;
            oldState = inOldState;
            deleted = inDeleted;
        }
        
        public MessageEventState(MessageStateTypeEnum inState, MessageStateTypeEnum inOldState)
        {
            state = inState;
            oldState = inOldState;
            deleted = false;
        }
        
        /// <summary>
        /// The single-state form starts without history: OldState equals State.
        /// </summary>
        public MessageEventState(MessageStateTypeEnum inState)
        {
            state = inState;
            oldState = inState;
            deleted = false;
        }
        
        public MessageEventState(MessageEventState from)
        {
            state = from.state;
            oldState = from.oldState;
            deleted = from.deleted;
        }
        
        /// <summary>
        /// Leaves both states at the enum's default zero value and deleted at false.
        /// </summary>
        public MessageEventState()
        {
        }
        
        public MessageStateTypeEnum State
        {
            // Example: with state Acknowledged, setting WentOut gives oldState Acknowledged and
            // state WentOut, so both Acknowledged and WentOuted return true. Setting CameIn
            // instead makes both fields CameIn and clears that history.
            set
            {
                oldState = state;
                state = value;
                if (state == MessageStateTypeEnum.CameIn)
                    oldState = state;
            }
            get
            {
                return state;
            }
        }

        /// <summary>
        /// Setting OldState directly bypasses the shift-and-reset logic of the State setter.
        /// </summary>
        public MessageStateTypeEnum OldState
        {
            set
            {
                oldState = value;
            }
            get
            {
                return oldState;
            }
        }
        
        public Boolean Deleted
        {
            set
            {
                deleted = value;
            }
            get
            {
                return deleted;
            }
          
        }
        
        /// <summary>
        /// True if either of the last two states is Acknowledged. It stays true through one further
        /// transition, and two transitions to other states make it false.
        /// </summary>
        public Boolean Acknowledged
        {
            get
            {
                if (oldState == MessageStateTypeEnum.Acknowledged || state == MessageStateTypeEnum.Acknowledged)
                    return true;
                else
                    return false;
            }
        }

        public Boolean WentOuted
        {
            get
            {
                if (oldState == MessageStateTypeEnum.WentOut || state == MessageStateTypeEnum.WentOut)
                    return true;
                else
                    return false;
            }
        }
        
        /// <summary>
        /// OldState is not part of the text, so two objects that print the same can still differ
        /// under Equals.
        /// </summary>
        public override string ToString ()
        {
            StringBuilder outString = new StringBuilder ();
            outString.Append (" State: ");
            outString.Append (State);
            outString.Append (" Del: ");
            outString.Append (Deleted );
            return outString.ToString ();
        }
        
        /// <summary>
        /// Only another MessageEventState with equal state, oldState and deleted counts as equal.
        /// The as cast turns any other type into null, which returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // If parameter cannot be cast to MessageEventState it is not equal.
            MessageEventState p = obj as MessageEventState;
            if ((object)p == null)
                return false;

            // Return true if the fields match:
            if (this.state != p.state)
                return false;
            if (this.oldState != p.oldState)
                return false;
            if (this.deleted  != p.deleted)
                return false;
            return true;
        }
    }
} // namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
