/*
 * Abstract base for message definitions: it keeps the name, description and category handed in by
 * a subclass constructor and exposes them read-only through IRawMessageConfig. Subclasses supply
 * the provider ID and the localizable text, and GetText forwards the requested culture to that
 * text.
 */
#region Using Directives

using System;
using System.Globalization;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Interfaces;

#endregion

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities
{
    [Serializable]
    public abstract class RawMessage : IRawMessageConfig
    {
        protected string name;
        protected string description;
        protected MessageCategoryTypeEnum categoryType;
        protected ResourceText text;

        protected RawMessage(string name, string description, MessageCategoryTypeEnum categoryType)
        {
            this.name = name;
            this.description = description;
            this.categoryType = categoryType;
        }

        #region IRawMessageConfig Members

        public string Name
        {
            get { return this.name; }
        }

        public string Description
        {
            get { return this.description; }
        }

        public MessageCategoryTypeEnum CategoryType
        {
            get { return this.categoryType; }
        }

        public abstract int IDFromProvider { get; }

        /// <summary>
        /// Relies on a subclass having assigned the text field; this class never sets it.
        /// </summary>
        public string GetText(CultureInfo cultureInfo)
        {
            return this.text.GetText(cultureInfo);
        }

        #endregion
    }
}
