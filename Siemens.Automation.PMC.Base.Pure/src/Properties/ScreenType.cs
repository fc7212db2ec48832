/*
 * A DropDownList subtype with data-contract name ScreenType and an empty constructor.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "ScreenType")]
    public class ScreenType : DropDownList
    {
        public ScreenType()
        {
        }
    }
}
