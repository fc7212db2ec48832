using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using System.Collections.Generic;
using System.Text;
using Siemens.Automation.PMC.Base.Serialisation;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{
    /// <summary>
    /// This class represents a lightweight struct-like encapsulation of all data
    /// which belongs to a SendMessage event.
    /// </summary>
    class SendMessageHolder
    {
		/// <summary>
		/// This constructor initializes a new instance of the SendMessageHolder class.
		/// </summary>
		/// <param name="sender">The sender of the message.</param>
		/// <param name="providerID">The provider id of the message.</param>
		/// <param name="newState">The new message state.</param>
		/// <param name="newTimestamp">The new time stamp.</param>
		/// <param name="newQuality">The new quality.</param>
		/// <param name="newPlaceholders">The new placeholders.</param>
		public SendMessageHolder(
            MessageProviderRuntime sender,
            int providerID,
            MessageStateTypeEnum newState,
			DateTime newTimestamp,
            QualityEnum newQuality,
            Dictionary<string,string> newPlaceholders)
        {
            // The placeholder dictionary is stored by reference, not copied.
            this.Sender = sender;
            this.ProviderID = providerID;
            this.NewState = newState;
            this.NewTimeStamp = newTimestamp;
            this.TheQualityEnum = newQuality;
            this.NewPlaceholders = newPlaceholders;
        }

        /// <summary>
        /// Writes the state of holder into the given MessageEvent.
        /// </summary>
        /// <param name="me">The message event to write into.</param>
        public void WriteInto(MessageEvent me)
        {
            // WriteInto overwrites all four fields, including Placeholders with the shared
            // dictionary reference, which may be null.
            me.State = this.NewState;
            me.Timestamp = this.NewTimeStamp;
            me.Quality = TheQualityEnum;
            me.Placeholders = NewPlaceholders;
        }

        /// <summary>
        /// This method returns a describing string for debugging and/or message publishing 
        /// purposes.
        /// </summary>
        /// <returns>A string descibing the contents of the holder.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SenderID: ");
            // The sender may be null; the text then shows "<null>" instead of an ID.
            if (Sender != null)
                sb.Append(Sender.ID);
            else
                sb.Append("<null>");
            sb.Append(" PID: ");
            sb.Append(this.ProviderID);
            sb.Append(" Time: ");
            sb.Append(this.NewTimeStamp);
            return sb.ToString();
        }

        #region Fields

		public MessageProviderRuntime Sender = null;
        public int ProviderID;
        /// <summary>
        /// Defaults are used only if the fields are reset after construction, because the
        /// constructor assigns every field.
        /// </summary>
        public MessageStateTypeEnum NewState = MessageStateTypeEnum.Invalid;
		/// <summary>
		/// Evaluated at construction and then overwritten by the constructor argument.
		/// </summary>
		public DateTime NewTimeStamp = DateTime.UtcNow;
        public QualityEnum TheQualityEnum;
        public Dictionary<string, string> NewPlaceholders = null;
    
        #endregion
    }
}
