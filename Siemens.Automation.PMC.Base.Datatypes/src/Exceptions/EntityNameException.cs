using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Resources;

namespace Siemens.Automation.PMC.Base.Datatypes.Exceptions {
    /// <summary>
    /// The Exception that is thrown if an Entity with the same name already exists.
    /// </summary>
    [Serializable]
    public class EntityNameException : PMCException {
        /// <summary>
        /// ToString prints only these two fields, so an exception made through the message-only
        /// constructors prints "A entity with the same name '' already exists."
        /// </summary>
        private string entityName = "";
        private string entityTypeName = "entity";
        /// <summary>
        /// A new EntityNameException without Message.
        /// </summary>
        public EntityNameException() : base() { }
        /// <summary>
        /// A new EntityNameException with Message.
        /// </summary>
        /// <param name="message">The Message.</param>
        public EntityNameException(string message) : base(message) { }
        /// <summary>
        /// A new EntityNameException with inner Exception.
        /// </summary>
        /// <param name="message">The Message.</param>
        /// <param name="inner">An Exception that is the original cause
        /// of the EntityNameException.</param>
        public EntityNameException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// A new EntityNameException with the specified entityName and entityTypeName.
        /// Will lead to a default message of the form
        /// "A (entity|entity type) with the same name (entity) already exists."
        /// </summary>
        /// <param name="entityName">The name of the entity.</param>
        /// <param name="entityTypeName">E.g. "device", "project", "limit" ...</param>
        public EntityNameException(string entityName, string entityTypeName) :
            base(string.Format(Siemens.Automation.PMC.Properties.Resources.EntityNameException,
            entityTypeName, entityName)) {
            // The base message comes from the resource format string, with the type name as
            // argument 0 and the entity name as argument 1.
            this.entityName = entityName;
            this.entityTypeName = entityTypeName;
        }
        /// <summary>
        /// Converts a EntityNameException to a string.
        /// </summary>
        /// <returns>A string that represents the EntityNameException.</returns>
        public override string ToString() {
            // Message, inner exception and stack trace are not part of this text.
            return "A " + this.entityTypeName + " with the same name '" + this.entityName +
                "' already exists.";
        }
        #region Serialization
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="serializationInfo">Exception serialization info.</param>
        /// <param name="context">Exception context.</param>
        public EntityNameException(SerializationInfo serializationInfo,
            StreamingContext context) :
            base(serializationInfo, context) {
            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");
            // These keys must match the names written in GetObjectData, or deserialization throws
            // when it looks them up.
            this.entityName = serializationInfo.GetString("entityName");
            this.entityTypeName = serializationInfo.GetString("entityTypeName");
        }
        /// <summary>
        /// Serializes this Exception object.
        /// </summary>
        /// <param name="serializationInfo">Exception serialization info.</param>
        /// <param name="context">Exception context.</param>
        public override void GetObjectData(SerializationInfo serializationInfo,
            StreamingContext context) {
            base.GetObjectData(serializationInfo, context);
            if (serializationInfo == null)
                throw new ArgumentNullException("serializationInfo");
            // Keys written here are read back by the serialization constructor; rename both
            // together.
            serializationInfo.AddValue("entityName", entityName);
            serializationInfo.AddValue("entityTypeName", entityTypeName);
        }
        #endregion
    }
}
