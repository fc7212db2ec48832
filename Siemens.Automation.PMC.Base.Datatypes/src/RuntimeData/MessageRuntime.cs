using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
    /// <summary>
    /// Runtime Message that combines the standard information of
    /// a runtime value with the message information
    /// </summary>
    [Serializable()]
    public class MessageRuntime : Siemens.Automation.PMC.Base.Datatypes.RuntimeData.RuntimeValue
    {
        //unique message id in the database
        private int messageID;
        /// <summary>
        /// Set only in the constructor, like every field here except Deleted.
        /// </summary>
        public int MessageID
        {
            get { return messageID; }
        }

        // the mdeviceid of the message which signaled
        private string sourceAsString;
        /// <summary>
        /// Kept apart from the integer base source ID. Nothing here ties the two together.
        /// </summary>
        public string SourceAsString
        {
            get { return sourceAsString; }
        }

        // Text of the message.
        private string text;
        public string Text
        {
            get { return text; }
        }

        // Category of the message.
        private int messageCategoryID;
        public int MessageCategoryID
        {
            get { return messageCategoryID; }
        }

        // Current state of the message
        private MessageStateTypeEnum state;
        public MessageStateTypeEnum State
        {
            get { return state; }
        }

        // Flag, indicating if message has been deleted
        private Boolean deleted =false;
        /// <summary>
        /// The only member that can change after construction. The constructor value replaces the
        /// false initializer.
        /// </summary>
        public Boolean Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        /// <summary>
        /// Constructor that takes the input parameters
        /// </summary>
        /// <param name="newSourceID"></param>
        /// <param name="newTimestamp"></param>
        /// <param name="newQuality"></param>
        /// <param name="newMessageID"></param>
        /// <param name="newSourceAsString"></param>
        /// <param name="newText"></param>
        /// <param name="newMessageCategoryID"></param>
        /// <param name="newState"></param>
        /// <param name="newDeleted"></param>
        public MessageRuntime(int newSourceID, DateTime newTimestamp, QualityEnum newQuality,
                            int newMessageID, string newSourceAsString, string newText,
                            int newMessageCategoryID, MessageStateTypeEnum newState, Boolean newDeleted)
            : base(newSourceID, newTimestamp, newQuality)
        {
            this.messageID = newMessageID;
            this.sourceAsString = newSourceAsString;
            this.text = newText;
            this.messageCategoryID = newMessageCategoryID;
            this.state = newState;
            this.deleted = newDeleted; 
        }

        /// <summary>
        /// ToString Methode that creates a string for debugging
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Debug text only. The source shown is the integer source ID, and SourceAsString,
            // quality and category are left out.
            return " Time: " + timestamp + " - State: " +state+ " - ID: " +messageID + " - source: "+ sourceID + " - Deleted: " +deleted+ " - Text: " + text ;
        }
    }
}
