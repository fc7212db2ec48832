using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
	/// <summary>
	/// Alarm event layered on RuntimeValue. The message data lives in one MessageEventInfo, and
	/// every property below reads or writes it.
	/// </summary>
	[System.Serializable]
	public class MessageEvent : RuntimeValue
	{
		/// <summary>
		/// Creates a MessageEvent for MessageStateType.Acknowledged.
		/// </summary>
		/// <param name="forMessage"></param>
		public static MessageEvent CreateAckMessage(MessageEvent forMessage)
		{
			// The copy gets its own MessageEventInfo, so changing the acknowledgement leaves the
			// event passed in untouched.
			MessageEvent retVal = new MessageEvent(forMessage);
			retVal.timestamp = DateTime.UtcNow;
			// OldState is read from the source before State is overwritten, so it holds the state
			// that was acknowledged. IsDone, MustSuppressMessages and IsAcknowledged rely on it.
			retVal.OldState = forMessage.State;
			retVal.State = Enums.Messages.MessageStateTypeEnum.Acknowledged;
			// If the "old State" was "Went Out", then there is no "need" to show it any longer.
			if (retVal.OldState == Enums.Messages.MessageStateTypeEnum.WentOut)
			{
				// Acknowledging a went-out message completes it, so it is marked deleted at once.
				retVal.Deleted = true;
			}
			return retVal;
		}
	
		/// <summary>
		/// Creates a MessageEvent for MessageStateType.Deleted.
		/// </summary>
		/// <param name="forMessage"></param>
		public static MessageEvent CreateDelMessage(MessageEvent forMessage)
		{
			// Unlike the acknowledge and went-out factories, this keeps the source timestamp and
			// leaves OldState as copied.
			MessageEvent retVal = new MessageEvent(forMessage);
			retVal.Deleted = true;
			retVal.State = Enums.Messages.MessageStateTypeEnum.Deleted;
			return retVal;
		}
		/// <summary>
		/// Creates a MessageEvent for MessageStateType.WentOut.
		/// </summary>
		/// <param name="forMessage"></param>
		public static MessageEvent CreateWentOut(MessageEvent forMessage)
		{
			MessageEvent retVal = new MessageEvent(forMessage);
			// OldState is copied unchanged, so an acknowledged message that goes out keeps
			// OldState Acknowledged and counts as done in IsDone.
			retVal.timestamp = DateTime.UtcNow;
			retVal.State = Enums.Messages.MessageStateTypeEnum.WentOut;
			return retVal;
		}
		private MessageEventInfo messageEventInfo = null;


		private static Dictionary<string, string> CloneDict(Dictionary<string, string> dict)
		{
			Dictionary<string, string> retVal = new Dictionary<string, string>(dict.Count);
			foreach (KeyValuePair<string, string> each in dict)
			{
				retVal.Add(each.Key, each.Value);
			}
			return retVal;
		}

		/// <summary>
		/// Copy constructor. Sets all fields with values from "from".
		/// </summary>
		/// <param name="from"></param>
		public MessageEvent(MessageEvent from)
			: base(from.sourceID, from.timestamp, from.quality)
		{
			// The constructor builds a new MessageEventInfo, so Equals never reports this copy
			// equal to its source.
			this.messageEventInfo = new MessageEventInfo(from.messageEventInfo);
		}

		/// <summary>
		/// Constructor with internal Parameters
		/// </summary>
		/// <param name="newSourceID"></param>
		/// <param name="newTimestamp"></param>
		/// <param name="newQuality"></param>
		/// <param name="newMessageID"></param>
		/// <param name="newState"></param>
		/// <param name="newPlaceholders"></param>
		/// <param name="newMessageVersion"></param>
		/// <param name="newCategoryID"></param>
		[Obsolete()]
		public MessageEvent(int newSourceID, DateTime newTimestamp, Enums.QualityEnum newQuality, int newMessageID,
			Enums.Messages.MessageStateTypeEnum newState, Dictionary<string, string> newPlaceholders, int newMessageVersion, int newCategoryID)
			: base(newSourceID, newTimestamp, newQuality)
		{
			// This overload does not set Active, WithoutWentOut, CameInAckRequired, Suppressed or
			// MessageCategoryType.
			this.messageEventInfo = new MessageEventInfo();
			messageEventInfo.MessageEventState = new MessageEventState(newState);
			messageEventInfo.MessageID = newMessageID;
			messageEventInfo.Placeholders = newPlaceholders;
			messageEventInfo.MessageVersion = newMessageVersion;
			messageEventInfo.CategoryID = newCategoryID;
		}
		public MessageEvent(int newSourceID, DateTime newTimestamp, Enums.QualityEnum newQuality, int newMessageID,
			Enums.Messages.MessageStateTypeEnum newState, Dictionary<string, string> newPlaceholders, int newMessageVersion, int newCategoryID,
			bool inActive, bool inWithoutWentout, bool inCameInAckRequired, Enums.Messages.MessageCategoryTypeEnum inMessageCategoryType)
			: base(newSourceID, newTimestamp, newQuality)
		{
			this.messageEventInfo = new MessageEventInfo();
			messageEventInfo.MessageEventState = new MessageEventState(newState);
			messageEventInfo.MessageID = newMessageID;
			// A new event always starts unsuppressed, whatever its state.
			messageEventInfo.Suppressed = false;
			messageEventInfo.Active = inActive;
			messageEventInfo.WithoutWentOut = inWithoutWentout;
			messageEventInfo.CameInAckRequired = inCameInAckRequired;
			messageEventInfo.MessageCategoryType = inMessageCategoryType;
			messageEventInfo.Placeholders = newPlaceholders;
			messageEventInfo.MessageVersion = newMessageVersion;
			messageEventInfo.CategoryID = newCategoryID;
		}

		/// <summary>
		/// Implements <see cref="object.ToString()"/> for this class.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Text.StringBuilder toRet = new System.Text.StringBuilder();
			toRet.Append("Time: ");
			toRet.Append(timestamp);
			toRet.Append(" SID: ");
			toRet.Append(sourceID);
			// The info text is appended directly after the source ID with no separator.
			toRet.Append(messageEventInfo.ToString());
			return toRet.ToString();
		}
		/// <summary>
		/// Implements <see cref="object.Equals(object)"/> for this class
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			// Any other type is not equal.
			if (!(obj is MessageEvent))
				return false;
			MessageEvent rv = (MessageEvent)obj;
			// Two events are equal only when they share the same MessageEventInfo instance.
			if (!object.ReferenceEquals(this.messageEventInfo, rv.messageEventInfo))
				return false;
			return base.Equals(obj);
		}
		/// <summary>
		/// The ID of the message.
		/// </summary>
		public int MessageID
		{
			get
			{
				return this.messageEventInfo.MessageID;
			}
		}

		/// <summary>
		/// The version of the message.
		/// </summary>
		public int MessageVersion
		{
			get
			{
				return this.messageEventInfo.MessageVersion;
			}
			set
			{
				this.messageEventInfo.MessageVersion = value;
			}
		}

		/// <summary>
		/// The ID of the message category.
		/// </summary>
		public int CategoryID
		{
			get
			{
				return this.messageEventInfo.CategoryID;
			}
			set
			{
				this.messageEventInfo.CategoryID = value;
			}
		}

		/// <summary>
		/// The current state of the message event.
		/// </summary>
		public Enums.Messages.MessageStateTypeEnum State
		{
			get
			{
				return this.messageEventInfo.MessageEventState.State;
			}
			set
			{
				this.messageEventInfo.MessageEventState.State = value;
			}
		}

		/// <summary>
		/// The state this event had before the last acknowledgement. CreateAckMessage sets it.
		/// </summary>
		public Enums.Messages.MessageStateTypeEnum OldState
		{
			get
			{
				return this.messageEventInfo.MessageEventState.OldState;
			}
			set
			{
				this.messageEventInfo.MessageEventState.OldState = value;
			}
		}

		/// <summary>
		/// Marks a message as outdated. Use the CreateAckMessage and CreateDelMessage to get the
		/// proper MessageEvents.
		/// </summary>
		public bool Deleted
		{
			get
			{
				return this.messageEventInfo.MessageEventState.Deleted;
			}
			set
			{
				this.messageEventInfo.MessageEventState.Deleted = value;
			}
		}

		/// <summary>
		/// Placholders for text substitution in MesageTexts
		/// </summary>
		public System.Collections.Generic.Dictionary<string, string> Placeholders
		{
			get
			{
				return this.messageEventInfo.Placeholders;
			}
			set
			{
				this.messageEventInfo.Placeholders = value;
			}
		}
		public bool Active
		{
			get
			{
				return this.messageEventInfo.Active;
			}
		}
		public bool Suppressed
		{
			get
			{
				return this.messageEventInfo.Suppressed;
			}
			set
			{
				this.messageEventInfo.Suppressed = value;
			}
		}
		public bool WithoutWentOut
		{
			get
			{
				return this.messageEventInfo.WithoutWentOut;
			}
		}

		public bool CameInAckRequired
		{
			get
			{
				return this.messageEventInfo.CameInAckRequired;
			}
		}

		public Enums.Messages.MessageCategoryTypeEnum MessageCategoryType { get { return messageEventInfo.MessageCategoryType; } }

		/// <summary>
		/// Compares two messages for relevance. Is subject to change.
		/// </summary>
		/// <param name="toCompare"></param>
		/// <returns></returns>
		public bool IsMoreSignificant(MessageEvent toCompare)
		{
			// A lower MessageCategoryType value is more significant. On equal categories the
			// higher or equal State wins, so two events with the same category and state each
			// count as more significant than the other.
			if (toCompare == null)
				return false;
			if (this.MessageCategoryType > toCompare.MessageCategoryType)
				return false;
			if (this.MessageCategoryType < toCompare.MessageCategoryType)
				return true;
			if (this.State < toCompare.State)
				return false;
			return true;
		}
		/// <summary>
		/// Checks of the Message is done all is fine has been completed. This does not imclude
		/// the Removal of acknowledged messages.
		/// </summary>
		/// <returns></returns>
		public bool IsDone()
		{
			// A message that needs no acknowledgement is done once it goes out. Otherwise both
			// went-out and acknowledged must have happened, in either order.
			if (!CameInAckRequired && this.State == Enums.Messages.MessageStateTypeEnum.WentOut)
				return true;
			if (this.OldState == Enums.Messages.MessageStateTypeEnum.Acknowledged && this.State == Enums.Messages.MessageStateTypeEnum.WentOut)
				return true;
			if (this.OldState == Enums.Messages.MessageStateTypeEnum.WentOut && this.State == Enums.Messages.MessageStateTypeEnum.Acknowledged)
				return true;
			return false;
		}

		/// <summary>
		/// Checks if this message needs to cause suppression of other messages
		/// </summary>
		/// <returns></returns>
		public bool MustSuppressMessages()
		{
			// Only a message that is still in, or was acknowledged while still in, suppresses
			// others. Everything else returns false.
			if (this.State == Enums.Messages.MessageStateTypeEnum.WentOut)
				return false;
			if (this.State == Enums.Messages.MessageStateTypeEnum.Acknowledged && this.OldState == Enums.Messages.MessageStateTypeEnum.WentOut)
				return false;
			if (this.State == Enums.Messages.MessageStateTypeEnum.CameIn)
				return true;
			if (this.State == Enums.Messages.MessageStateTypeEnum.Acknowledged && this.OldState == Enums.Messages.MessageStateTypeEnum.CameIn)
				return true;
			return false;
		}

		/// <summary>
		/// A "XXX" state means that the message needs to be vanished from the list. "XXX" is not a state, but
		/// it means a message is simply vanished. An acknowledged message that has no "need to be acknowledged"
		/// will vanish. the same applies for output when no wentout has been received.
		/// </summary>
		/// <returns></returns>
		public bool IsXXX()
		{
			// True when the message went out and expects a went-out, when it is acknowledged but
			// not yet deleted, or when it still awaits acknowledgement and is not deleted.
			if (this.State == Enums.Messages.MessageStateTypeEnum.WentOut && !this.WithoutWentOut)
				return true;
			if (this.State == Enums.Messages.MessageStateTypeEnum.Acknowledged && !this.Deleted)
				return true;
			return NeedsAcknowledgement() && !this.Deleted;
		}

		public bool IsAcknowledged()
		{
			// OldState counts as well, so a message acknowledged and then gone out still reports
			// acknowledged.
			return (this.State == Enums.Messages.MessageStateTypeEnum.Acknowledged ||
				this.OldState == Enums.Messages.MessageStateTypeEnum.Acknowledged);
		}

		public bool NeedsAcknowledgement()
		{
			return CameInAckRequired && !IsAcknowledged();
		}
	}
}
