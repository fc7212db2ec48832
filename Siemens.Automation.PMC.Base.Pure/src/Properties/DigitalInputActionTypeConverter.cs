/*
 * Declares a type converter, a type editor and the DigitalInputAction value class for one
 * drop-down property. Each has only an empty constructor and inherits all behaviour from the
 * DropDownList base classes.
 */
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    #region  TypeConverter
    public class DigitalInputActionTypeConverter : DropDownListTypeConverter
    {
        public DigitalInputActionTypeConverter() { }
    }
    #endregion

    #region  TypeEditor
    public class DigitalInputActionTypeEditor : DropDownListTypeEditor
    {
        public DigitalInputActionTypeEditor() { }
    }
    #endregion

    #region  Class Definition
    /// <summary>
    /// The serialized contract name stays DigitalInputAction even if the class is renamed.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "DigitalInputAction")]
    public class DigitalInputAction : DropDownList
    {
        public DigitalInputAction() { }
    }
    #endregion
}
