/*
 * Declares a type converter, a type editor and the DigitalOutputActionByte value class for one
 * drop-down property. The value class derives from DropDownListByte, while the converter and
 * editor derive from the plain DropDownList bases.
 */
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    #region  TypeConverter
    public class DigitalOutputActionByteTypeConverter : DropDownListTypeConverter
    {
        public DigitalOutputActionByteTypeConverter() { }
    }
    #endregion

    #region  TypeEditor
    public class DigitalOutputActionByteTypeEditor : DropDownListTypeEditor
    {
        public DigitalOutputActionByteTypeEditor() { }
    }
    #endregion

    #region  Class Definition
    /// <summary>
    /// The contract name DigitalOutputActionByte is what serialized data refers to.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "DigitalOutputActionByte")]
    public class DigitalOutputActionByte : DropDownListByte
    {
        public DigitalOutputActionByte() { }
    }
    #endregion
}
