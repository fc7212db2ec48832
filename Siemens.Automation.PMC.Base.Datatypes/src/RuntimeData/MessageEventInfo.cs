/*
 * Holds the state of one message occurrence: its ID, version and category ID, the flags active,
 * suppressed, came-in acknowledgement required and without went out, a category type, an event
 * state object and text placeholders. Each of these has a public getter and setter, so any holder
 * can change them after construction. The copy constructor gives the copy its own placeholder
 * dictionary. Equals compares nine fields, and neither Equals nor ToString looks at the
 * placeholders.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData {
	[Serializable]
	public class MessageEventInfo {
		/// <summary>
		/// Stays null unless set through Placeholders or copied from a source whose dictionary is
		/// not null.
		/// </summary>
		private Dictionary<string, string> placeholders;
        private int messageID;
        private int messageVersion;	
        private int categoryID;
		private Boolean active = false;
		private Boolean withoutWentOut = false;
		private Boolean cameInAckRequired = false;
		private Boolean suppressed = false;
		private MessageCategoryTypeEnum messageCategoryType = MessageCategoryTypeEnum.None;
		/// <summary>
		/// Null until it is assigned through the setter or by the copy constructor.
		/// </summary>
		private MessageEventState messageEventState = null;

		#region constructor
		public MessageEventInfo() { }

		/// <summary>
		/// A null source throws NullReferenceException when the first field is read.
		/// </summary>
		public MessageEventInfo(MessageEventInfo from) {
			this.active = from.active;
			this.withoutWentOut = from.withoutWentOut;
			this.cameInAckRequired = from.cameInAckRequired;
			this.messageCategoryType = from.messageCategoryType;
            // Builds a new MessageEventState from the source's state instead of sharing the
            // source's reference.
            this.messageEventState = new MessageEventState(from.MessageEventState);
			this.suppressed = from.suppressed;
            this.categoryID = from.categoryID;
            this.messageID = from.messageID;
            this.messageVersion = from.messageVersion;
			// If the source has no placeholders, the copy's dictionary also stays null.
			if (from.placeholders != null) {
				// Copies the entries into a new dictionary of the same size, so adding or removing
				// keys in one object leaves the other unchanged.
				this.placeholders = new Dictionary<string, string>(from.placeholders.Count);
				foreach (KeyValuePair<string, string> keyValue in from.placeholders)
					this.placeholders.Add(keyValue.Key, keyValue.Value);
			}
		}


		#endregion

        #region Getter / Setter

        public Boolean Suppressed {
			get { return suppressed; }
			set { this.suppressed = value; }
		}

        public MessageEventState MessageEventState {
            get { return messageEventState; }
            set { this.messageEventState = value; }
        }

		public Boolean Active {
			get { return active; }
			set { this.active = value; }
		}

		public Boolean WithoutWentOut {
			get { return withoutWentOut; }
			set { this.withoutWentOut = value; }
		}

		public Boolean CameInAckRequired {
			get { return cameInAckRequired; }
			set { this.cameInAckRequired = value; }
		}

		public MessageCategoryTypeEnum MessageCategoryType {
			get { return messageCategoryType; }
			set { this.messageCategoryType = value; }
		}
		public Dictionary<string, string> Placeholders {
			get { return placeholders; }
			set { placeholders = value; }
		}

        /// <summary>
        /// Get or Set the message ID.
        /// </summary>
        public int MessageID {
            get { return this.messageID; }
            set { this.messageID = value; }
        }

        /// <summary>
        /// Get or Set the message version.
        /// </summary>
        public int MessageVersion {
            get { return this.messageVersion; }
            set { this.messageVersion = value; }
        }

        /// <summary>
        /// Get or Set the category ID.
        /// </summary>
        public int CategoryID {
            get { return this.categoryID; }
            set { this.categoryID = value; }
        }

        #endregion

        #region Misc
        /// <summary>
		/// Overrides the Objects.ToString() method.
		///</summary>
        public override string ToString() {
			// Output has the form " MID: <id><state> Act: <bool> ...". The event state is appended
			// with no label or separator, and appends nothing when it is null.
			System.Text.StringBuilder stb = new System.Text.StringBuilder();
			stb.Append(" MID: ");
			stb.Append(messageID);
			stb.Append(this.messageEventState);
			stb.Append(" Act: " );
			stb.Append(Active);
			stb.Append(" WWO: " );
			stb.Append(WithoutWentOut);
			stb.Append(" CIA: " );
			stb.Append(CameInAckRequired);
			stb.Append(" SIG: " );
			stb.Append(MessageCategoryType);
			return stb.ToString();
		}


		/// <summary>
		/// Check if all message info data are the same
		/// </summary>
		/// <param name="obj"></param>
		public override bool Equals(object obj) {

			// We got something to compare to...?
			if (obj == null)
				return false;

			// Should be of same type....
			if (!(obj is MessageEventInfo))
				return false;

			// Placeholders take no part in the comparison, so two infos whose placeholder texts
			// differ can still be equal.
			MessageEventInfo meInfo = (MessageEventInfo)obj;

			// Let's start to test values...
			if (suppressed != meInfo.suppressed)
				return false;

			if (active != meInfo.active)
				return false;

			if (withoutWentOut != meInfo.withoutWentOut)
				return false;

			if (cameInAckRequired != meInfo.cameInAckRequired)
				return false;

			if (messageCategoryType != meInfo.messageCategoryType)
				return false;

            // Uses the != operator on MessageEventState rather than its Equals method.
            if (this.messageEventState != meInfo.messageEventState)
                return false;

            if (categoryID != meInfo.categoryID)
				return false;

            if (messageID != meInfo.messageID)
                return false;

            if (messageVersion != meInfo.messageVersion)
				return false;

			// Reached only when all nine compared fields match.
			return true;
		}
        #endregion
	}
}
