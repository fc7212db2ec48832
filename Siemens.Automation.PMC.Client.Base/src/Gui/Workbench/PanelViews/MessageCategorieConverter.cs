using System;
using System.ComponentModel;

using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Converter fuer Text box, if string should be writable or readonly
    /// </summary>    
    public class MessageCategorieConverter : StringConverter
    {
        /// <summary>
        /// if property is writable true, false no
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only categories of type UserDefined may be renamed; built-in categories stay fixed.
            bool result = false;//false if name should not be allowed to be changed

            if (context.Instance is PropertyTable)
            {
                PropertyTable table = (PropertyTable)context.Instance;
                // For any other entity the field stays read-only.
                if (table.Entity is MessageCategory)
                {
                    MessageCategory messageCategory = (MessageCategory)table.Entity;
                    if (messageCategory.Type == MessageCategoryTypeEnum.Custom)
                        result = true;
                    else
                        result = false;
                }
            }
            return result;
        }

    }
}
