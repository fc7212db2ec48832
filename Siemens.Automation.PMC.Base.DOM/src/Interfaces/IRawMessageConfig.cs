using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// A raw message is a short definition; full settings come from IMessageConfig.
    /// </summary>
    public interface IRawMessageConfig
    {
        /// <summary>
        /// Returns the name of the messages.
        /// Displayed in  measuring point list in MES3000 configuration user interface, e.g. in assignment to switching or measurement devices.
        /// </summary>
        string Name { get;}
        /// <summary>
        /// Returns the description of the message.
        ///  Not displayed in  measuring point list in MES3000 configuration user interface, just a comment.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Returns the type of the message category.
        /// Setup in  measuring point assignment in MES3000 configuration user interface, e.g. in assignment to switching or measurement devices.
        /// E.g. if measuring point value is above upper limit, user could setup a process alarm message with message category "Production setback".
        /// </summary>
        MessageCategoryTypeEnum CategoryType { get; }
        /// <summary>
        /// Represents some kind of identifier.
        /// Used as display name in MES3k.
        /// Examples for IDFromProvider of the messages are: status word bit number, message number.
        /// </summary>
        int IDFromProvider { get; }

        /// <summary>
        /// returns the value of the message in the given language
        /// </summary>
        /// <param name="cultureInfo">the culture</param>
        string GetText(System.Globalization.CultureInfo cultureInfo);
    }
}
