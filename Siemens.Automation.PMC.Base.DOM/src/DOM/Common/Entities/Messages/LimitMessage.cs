namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages
{
    using System;

    using Siemens.Automation.PMC.Base.DOM.Framework;
    using Siemens.Automation.PMC.Base.Datatypes.Enums;
    using Siemens.Automation.PMC.Base.Interfaces;

    /// <summary>
    /// Class stores all important members for each arrived NC message
    /// </summary>
    [Serializable]
    public class LimitMessage : Message
    {
        /// <summary>
        /// <see cref="LimitMessageType"/> for detailed description.
        /// </summary>
        [ShouldFireProperyChanged]
        [MakesTheObjectDirty]
        [CloneBehaviour(CloneBehaviourEnum.Deep)]
        private LimitTypeEnum limitMessageType;

        /// <summary>
        /// The type name is shared by all instances and is excluded from cloning.
        /// </summary>
        [CloneBehaviour(CloneBehaviourEnum.None)]
        private static ResourceText typeName = new ResourceText("LimitMessageTypeName");

        /// <summary>
        /// Initializes a new instance of the <see cref="LimitMessage"/> class.
        /// </summary>
        /// <param name="source">
        /// The source of the message. Normaly the spindelzustand from wich the message is comming.
        /// </param>
        /// <param name="rawLimitMessage">
        /// The <see cref="LimitRawMessage"/> which should base on.
        /// </param>
        public LimitMessage(ConfigurableElement source, LimitRawMessage rawLimitMessage)
            : base(source, rawLimitMessage)
        {
            // The limit type is fixed at construction and no public setter is shown.
            this.limitMessageType = rawLimitMessage.LimitType;
        }

        /// <summary>
        /// Improved copy constructor of the <see cref="Message"/> class.
        /// </summary>
        /// <param name="from">
        /// Message-class object from which the new message object will be initialized.
        /// </param>
        public LimitMessage(LimitMessage from) : base(from) 
        {
            this.limitMessageType = from.limitMessageType;
        }

        /// <summary>
        /// Improved copy constructor of the <see cref="Message"/> class.
        /// </summary>
        /// <param name="from">
        /// Message-class object from which the new message object will be initialized.
        /// </param>
        /// <param name="rawMessageConfig">
        /// Defines the code and type of the automatically generated raw message the generated
        /// message should base on.
        /// </param>
        /// <param name="source">
        /// The source of the message. Normaly the spindelzustand from wich the message is comming.
        /// </param>
        public LimitMessage(LimitMessage from, IRawMessageConfig rawMessageConfig, ConfigurableElement source) : base(from, rawMessageConfig, source) 
        {
            this.limitMessageType = from.limitMessageType;
        }

        /// <summary>
        /// Method not supported.
        /// </summary>
        /// <returns>Nothing.</returns>
        /// <exception cref="NotSupportedException">Always.</exception>
        public override ConfigurableElement PMCClone()
        {
            // Cloning is not supported; use the copy constructors instead.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the <see cref="ResourceText"/> typename of this element.
        /// </summary>
        public override ResourceText TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// Gets the type of the limit message
        /// </summary>
        public LimitTypeEnum LimitMessageType
        {
            get { return this.limitMessageType; }
        }

        /// <summary>
        /// Method for comparing objects of this class and its sub-classes.
        /// </summary>
        /// <param name="obj">
        /// The object which will be compared with the current object
        /// </param>
        /// <returns>
        /// True indicates that both objects are equal, false the objects are NOT equal
        /// </returns>
        public override bool PMCEquals(ConfigurableElement obj)
        {
            LimitMessage limitMessage = obj as LimitMessage;

            if (limitMessage == null)
            {
                return false;
            }

            if (ReferenceEquals(this, limitMessage))
            {
                return true;
            }

            // The limit type is compared first, and the base Message comparison decides the rest.
            if (this.limitMessageType != limitMessage.limitMessageType)
            {
                return false;
            }

            return base.PMCEquals(obj);
        }
    }
}
