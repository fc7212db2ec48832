/*
 * Declares a type converter, a type editor and a DemandSyncMode value class for one drop-down list
 * property. Each has only an empty constructor, so all behaviour comes from the DropDownList
 * bases.
 */
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
    #region  TypeConverter
    public class DemandSyncModeTypeConverter : DropDownListTypeConverter
    {
        public DemandSyncModeTypeConverter() { }
    }
    #endregion

    #region  TypeEditor
    public class DemandSyncModeTypeEditor : DropDownListTypeEditor
    {
        public DemandSyncModeTypeEditor() { }
    }
    #endregion

    #region  Class Definition
    /// <summary>
    /// The DataContract name fixes the serialized name, so renaming the class keeps stored data
    /// readable.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = "DemandSyncMode")]
    public class DemandSyncMode : DropDownList
    {
        public DemandSyncMode() { }
    }
    #endregion
}
