/*
 * A DropDownList subtype with data-contract name CompareOperand, adding only an empty constructor.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
    [DataContract(Name = "CompareOperand")]
    public class CompareOperand : DropDownList
    {
        public CompareOperand()
        {
        }
    }
}
