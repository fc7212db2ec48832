/*
 * A message built from a system raw message: it takes its system message type from the raw
 * configuration and reports its own type name. The static helper reads the centrally defined
 * system messages from the SystemMessages section of the application preferences.
 */
using System;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages
{
    /// <summary>
    /// Summary description for SystemMessage.
    /// </summary>
    [Serializable]
    public class SystemMessage : Message
    {
        private static ResourceText typeName = new ResourceText("SystemMessageTypeName");

        private SystemMessageTypeEnum sysMessageType;
        public SystemMessage(
            ConfigurableElement source,
            SystemRawMessage rawSystemMessage
            )
            : base(source, rawSystemMessage)
        {
            // Goes through the property setter, which only stores the value and raises no change
            // event.
            this.SystemMessageType = rawSystemMessage.SystemMessageType;
        }

        public override ResourceText TypeName
        {
            get { return SystemMessage.typeName; }
        }

        public SystemMessageTypeEnum SystemMessageType
        {
            get { return this.sysMessageType; }
            set { this.sysMessageType = value; }
        }

        /// <summary>
        /// Get centrally defined system message collection. 
        /// </summary>
        public static SystemMessageCollection GetSystemMessageCollection()
        {
            // The section is expected to be a SystemMessageSectionHandler; the as cast gives null
            // for any other type.
            SystemMessageSectionHandler systemMessages =
                SPCPreferences.Instance.GetSection("SystemMessages") as SystemMessageSectionHandler;
            return systemMessages.SystemMessageCollection;
        }
    }
}
