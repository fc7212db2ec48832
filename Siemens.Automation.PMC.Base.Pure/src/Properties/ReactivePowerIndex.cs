/*
 * Declares a reactive-power-index drop-down property together with its converter and editor types.
 * All three inherit their entire behaviour unchanged from the drop-down base classes.
 */
using System.Resources;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.Properties
{
	public class ReactivePowerIndexTypeConverter : DropDownListTypeConverter
	{
	}

	public class ReactivePowerIndexTypeEditor : DropDownListTypeEditor
	{
	}

	/// <summary>
	///		DropDownList, welches für EnumConfigEntryArray genutzt werden kann
	/// </summary>
	[DataContract(Name = "ReactivePowerIndex")]
	public class ReactivePowerIndex : DropDownList
	{	
	}
}
