/*
 * Declares a type converter, a type editor and the DigitalInputActionByte value class for one
 * drop-down property. The value class derives from DropDownListByte, but the converter and editor
 * derive from the plain DropDownList bases.
 */
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    #region  TypeConverter
    public class DigitalInputActionByteTypeConverter : DropDownListTypeConverter
    {
        public DigitalInputActionByteTypeConverter() { }
    }
    #endregion

    #region  TypeEditor
    public class DigitalInputActionByteTypeEditor : DropDownListTypeEditor
    {
        public DigitalInputActionByteTypeEditor() { }
    }
    #endregion

    #region  Class Definition
    /// <summary>
    /// The contract name DigitalInputActionByte is what serialized data refers to.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "DigitalInputActionByte")]
    public class DigitalInputActionByte : DropDownListByte
    {
        public DigitalInputActionByte() { }
    }
    #endregion
}
