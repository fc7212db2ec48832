/*
 * Declares a digital in/out mode drop-down property with matching converter and editor types, all
 * inheriting their behaviour unchanged from the drop-down base classes.
 */
using System.Resources;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.Properties
{
	public class DigitalInOutModeTypeConverter : DropDownListTypeConverter
	{
	}

	public class DigitalInOutModeTypeEditor : DropDownListTypeEditor
	{
	}

	[DataContract(Name = "DigitalInOutMode")]
	public class DigitalInOutMode : DropDownList
	{
	}
}
