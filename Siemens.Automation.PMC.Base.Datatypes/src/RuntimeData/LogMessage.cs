/*
 * Serializable diagnostic message holding its text, source name, category and creation time. Every
 * value is set once in the constructor and afterwards only read.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.Datatypes.RuntimeData
{
    /// <summary>
    /// Diagnostics messages.
    /// </summary>
    [Serializable]
    public class LogMessage
    {
        private string text;
        private string source;
        private DateTime timestamp;
        private MessageCategoryTypeEnum type;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="newText">Text of the messages.</param>
        /// <param name="newSource">Source that triggers this message.</param>
        /// <param name="newType">Message type.</param>
        public LogMessage(string newText, string newSource, MessageCategoryTypeEnum newType)
        {
            text = newText;
            source = newSource;
            type = newType;
            // The timestamp is not passed in but read from the local clock at construction, so it
            // records when this object was built, in local time rather than UTC.
            timestamp = DateTime.Now;
        }

        public string Text
        {
            get { return text; }
        }

        public string Source
        {
            get { return source; }
        }

        public DateTime Timestamp
        {
            get { return timestamp; }
        }

        public MessageCategoryTypeEnum Type
        {
            get { return type; }
        }
    }
}
