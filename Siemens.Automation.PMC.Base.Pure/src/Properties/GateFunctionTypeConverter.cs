/*
 * Declares a converter, an editor and the GateFunction value class for one byte-valued drop-down
 * property. Unlike some sibling files, all three derive from the DropDownListByte bases, and none
 * adds behaviour.
 */
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using System.Drawing.Design;

namespace Siemens.Automation.PMC.Base.Properties
{
	#region  TypeConverter
	public class GateFunctionTypeConverter : DropDownListByteTypeConverter
	{
		public GateFunctionTypeConverter() {}
	} 
	#endregion

	#region  TypeEditor
	public class GateFunctionTypeEditor : DropDownListByteTypeEditor
	{
		public GateFunctionTypeEditor() {}
	} 
	#endregion

    #region  Class Definition
	/// <summary>
	/// The contract name GateFunction is what serialized data refers to.
	/// </summary>
	[System.Runtime.Serialization.DataContract(Name = "GateFunction")]
    public class GateFunction : DropDownListByte
    {
        public GateFunction() {}
    }
    #endregion

}
