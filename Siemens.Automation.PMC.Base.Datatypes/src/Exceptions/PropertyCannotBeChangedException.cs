using System;
using System.Text;
using System.Threading;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions
{
    /// <summary>
    /// Exception that is raised when a property cannot be changed.
    /// </summary>
    [Serializable()]
    public class PropertyCannotBeChangedException : PMCException
    {
        /// <summary>
        /// The property name under which to obtain the resource string.
        /// </summary>
        protected string propertyName = null;

        /// <summary>
        /// The entity identifier used to concretize the exception message, i. e. the identifier of the entity
        /// whose property cannot be changed.
        /// </summary>
        protected string entityIdentifier = null;

        /// <summary>
        /// No message is passed to the base. The text shown comes from ToString, which Message
        /// returns.
        /// </summary>
        public PropertyCannotBeChangedException(string propertyName, string entityIdentifier)
        {
            this.propertyName = propertyName;
            this.entityIdentifier = entityIdentifier;
        }

        /// <summary>
        /// Constructor with message parameter.
        /// </summary>
        /// <param name="message">text of the exception</param>
        public PropertyCannotBeChangedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor used for remoting.
        /// </summary>
        /// <param name="serializationInfo">serialization info object</param>
        /// <param name="context">streaming context</param>
        public PropertyCannotBeChangedException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        {
            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            // The keys must match GetObjectData. Both values are read on every deserialization,
            // and NameLenghtException relies on this because it restores nothing itself.
            this.propertyName = serializationInfo.GetString("propertyName");
            this.entityIdentifier = serializationInfo.GetString("entityIdentifier");
        }

        /// <summary>
        /// Sets an object with all parameters needed to serialize this exception object
        /// </summary>
        /// <param name="serializationInfo">serialization info object</param>
        /// <param name="context">streaming context</param>
        public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            base.GetObjectData(serializationInfo, context);

            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");

            serializationInfo.AddValue("propertyName", this.propertyName);
            serializationInfo.AddValue("entityIdentifier", this.entityIdentifier);
        }

        /// <summary>
        /// The text is the localized resource for the calling thread's UI culture when ToString is
        /// called, not when the exception was thrown. If the key is missing, GetString returns null
        /// and nothing is appended.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Siemens.Automation.PMC.Properties.Resources.ResourceManager.GetString("ExceptionPropertyCannotBeChangedException", Thread.CurrentThread.CurrentUICulture));

            // The detail line is added only when both values are non-empty. Example: entity
            // "Feeder1" and property "Name" give the resource text, a line break, then
            // "Feeder1:Name".
            if (!(string.IsNullOrEmpty(this.propertyName) || string.IsNullOrEmpty(this.entityIdentifier)))
            {
                sb.Append(Environment.NewLine);
                sb.Append(this.entityIdentifier);
                sb.Append(":");
                sb.Append(this.propertyName);
            }
    
            return sb.ToString();
        }

        /// <summary>
        /// Returns ToString, so a message given to the string constructor is never shown through
        /// Message. No stack trace is included.
        /// </summary>
        public override string Message
        {
            get
            {
                return this.ToString();
            }
        }

    }


    [Serializable()]
    public class NameLenghtException : PropertyCannotBeChangedException
    {
        /// <summary>
        /// GetObjectData does not write this, so it reads 0 after deserialization. ToString does
        /// not show it.
        /// </summary>
        private int length;

        public NameLenghtException(int length, string propertyName, string entityIdentifier)
            : base(propertyName, entityIdentifier)
        {
            this.length = length;
        }

        // <summary>
        // Constructor used for remoting.
        // </summary>
        // <param name="serializationInfo">serialization info object</param>
        // <param name="context">streaming context</param>
        public NameLenghtException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        {
        }

        // <summary>
        // Sets an object with all parameters needed to serialize this exception object
        // </summary>
        // <param name="serializationInfo">serialization info object</param>
        // <param name="context">streaming context</param>
        public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            base.GetObjectData(serializationInfo, context);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Same layout as the base ToString but with its own resource key, spelled as it is in
            // the resources.
            sb.Append(Siemens.Automation.PMC.Properties.Resources.ResourceManager.GetString("ExceptionNameLenghtException", Thread.CurrentThread.CurrentUICulture));

            if (!string.IsNullOrEmpty(this.propertyName) && !string.IsNullOrEmpty(this.entityIdentifier))
            {
                sb.Append(Environment.NewLine);
                sb.Append(this.entityIdentifier);
                sb.Append(":");
                sb.Append(this.propertyName);
            }

            return sb.ToString();
        }

        public override string Message
        {
            get
            {
                return this.ToString();
            }
        }
    }
}
