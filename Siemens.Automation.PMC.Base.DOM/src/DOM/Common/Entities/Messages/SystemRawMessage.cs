using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages
{
    [Serializable]
    public class SystemRawMessage : RawMessage
    {
        /// <summary>
        /// This constructor should only be used, when the message is under development.
        /// After developping a message, it has to be propagated into the <code>PredefinedRawMessageManager</code>,
        /// the message definitin xml file and the resource file.
        /// </summary>
        /// <param name="systemMessageElement"></param>
        public SystemRawMessage(SystemMessageElement systemMessageElement) : this(
            systemMessageElement.Name, systemMessageElement.Description, systemMessageElement.Type,
            systemMessageElement.SystemMessageType)
        {           
        }

        public SystemRawMessage(
            string name,
            string description,
            Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.MessageCategoryTypeEnum categoryType,
            Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.SystemMessageTypeEnum systemMessageType)
            : base(name, description, categoryType)
        {
            this.systemMessageType = systemMessageType;

            // i.e. avoid overwriting properties of the classes (by remembering references to their instances) 
            // that are derived from this class
            if (this.text == null)
            {
                // The resource key depends on the enum member name, so renaming a
                // SystemMessageTypeEnum member changes which resource is looked up.
                this.text = new ResourceText("SystemRawMessage_"
                    + Enum.GetName(typeof(SystemMessageTypeEnum), systemMessageType));
            }
        }

        public SystemMessageTypeEnum SystemMessageType
        {
            get
            {
                return this.systemMessageType;
            }
        }

        /// <summary>
        /// Returns an integer that can be used to identify the Message in the underlieing <code>RawEventProvider</code>
        /// </summary>
        public override int IDFromProvider
        {
            get
            {
                // The enum's numeric value is the provider ID, so changing enum values changes
                // message identity.
                return (int)this.systemMessageType;
            }
        }

        /// <summary>
        /// Indicates the event type of the system raw message as a member of Enun SystemMessageTypeEnum.
        /// </summary>
        Siemens.Automation.PMC.Base.Datatypes.Enums.Messages.SystemMessageTypeEnum systemMessageType;
	
    }
}
