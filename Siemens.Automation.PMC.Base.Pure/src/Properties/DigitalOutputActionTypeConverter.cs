/*
 * Declares a type converter, a type editor and the DigitalOutputAction value class for one
 * drop-down property. None adds members, so converting, editing and list handling all come from
 * the DropDownList bases.
 */
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    #region  TypeConverter
    public class DigitalOutputActionTypeConverter : DropDownListTypeConverter
    {
        public DigitalOutputActionTypeConverter() { }
    }
    #endregion

    #region  TypeEditor
    public class DigitalOutputActionTypeEditor : DropDownListTypeEditor
    {
        public DigitalOutputActionTypeEditor() { }
    }
    #endregion

    #region  Class Definition
    /// <summary>
    /// The serialized contract name stays DigitalOutputAction even if the class is renamed.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "DigitalOutputAction")]
    public class DigitalOutputAction : DropDownList
    {
        public DigitalOutputAction() { }
    }
    #endregion
}
