/*
 * Declares a warning-level byte drop-down property with matching converter and editor types, all
 * inheriting behaviour unchanged from the byte drop-down base classes.
 */
using System.Resources;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.Properties
{
	public class WarningLevelTypeConverter : DropDownListByteTypeConverter
	{
	}

	public class WarningLevelTypeEditor : DropDownListByteTypeEditor
	{
	}

	[DataContract(Name = "WarningLevel")]
	public class WarningLevel : DropDownListByte
	{
	}
}
