/*
 * Declares a byte-based digital in/out mode drop-down with matching converter and editor types.
 * Each one takes all of its behaviour unchanged from the byte drop-down base classes.
 */
using System.Resources;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.Properties
{
	public class DigitalInOutModeByteTypeConverter : DropDownListByteTypeConverter
	{
	}

	public class DigitalInOutModeByteTypeEditor : DropDownListByteTypeEditor
	{
	}

	/// <summary>
	///		DropDownList, welches für EnumConfigByte genutzt werden kann
	/// </summary>
	[DataContract(Name = "DigitalInOutModeByte")]
	public class DigitalInOutModeByte : DropDownListByte
	{
	}
}
