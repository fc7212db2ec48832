namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages
{
	using Siemens.Automation.PMC.Base.Datatypes.Enums;
	using Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings;
	using Siemens.Automation.PMC.Base.DOM.Framework;
	using System;

    /// <summary>
    /// Represents a raw limit message for log file output and message panel output produced by
    /// limited configurable elements for example NGPointValue.
    /// </summary>
    /// <example>
    /// <list type="table">
    /// <listheader><term> Example </term><description> Formatted message </description></listheader>
    /// <item><term> Min_Limit_Mandatory </term><description> $TEXT$ Leergefäß Kraft [daN] unterschreitet die untere Sollgrenze </description></item>
    /// <item><term> Min_Limit_Error </term><description> $TEXT$ Leergefäß Kraft [daN] unterschreitet die untere Eingriffsgrenze </description></item>
    /// <item><term> Min_Limit_Deselectable </term><description> $TEXT$ Leergefäß Kraft [daN] unterschreitet die untere Warngrenze </description></item>
    /// </list>
    /// </example>
	[Serializable]
    public class LimitRawMessage : RawMessage
    {
        private LimitTypeEnum limitType;

        /// <summary>
        /// Initializes a new instance of the <see cref="LimitRawMessage"/> class.
        /// </summary>
        /// <param name="limitMessageElement">the limit message element with the limit message detail information</param>
        public LimitRawMessage( LimitMessageElement limitMessageElement )
            : base( limitMessageElement.Name, limitMessageElement.Description, limitMessageElement.Type )
        {
            // limitMessageElement must not be null, because the base constructor call above
            // already reads its members.
            this.limitType = limitMessageElement.LimitMessageType;

            // Only a text the base constructor left unset is replaced, so a text supplied there is
            // kept.
            if ( text == null )
            {
                // The resource key is built from the enum member name, for example
                // "LimitRawMessage_Min_Limit_Error". Renaming a LimitTypeEnum member therefore
                // changes the key, and a value with no defined member gives a null name and just
                // the prefix.
                text = new ResourceText( "LimitRawMessage_" + Enum.GetName( typeof( LimitTypeEnum ), this.limitType ) );
            }
        }

        /// <summary>
        /// Gets the type of the limit.
        /// </summary>
        /// <value>The type of the limit.</value>
        public LimitTypeEnum LimitType
        {
            get
            {
                return this.limitType;
            }
        }

        /// <summary>
        /// Gets the ID from the provider.
        /// Returns the value of the limit type as an integer
        /// </summary>
        /// <value>The ID from the provider.</value>
        public override int IDFromProvider
        {
            get
            {
                // The ID is the numeric value of the limit type, so changing the enum's underlying
                // values changes the IDs reported to the provider.
                return (int)this.limitType;
            }
        }
    }
}
