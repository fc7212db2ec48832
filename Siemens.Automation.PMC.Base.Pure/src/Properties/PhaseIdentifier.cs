/*
 * Declares a phase-identifier drop-down property together with its converter and editor types,
 * each of which inherits all behaviour unchanged from the drop-down base classes.
 */
using System.Resources;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.Properties
{
		public class PhaseIdentifierTypeConverter : DropDownListTypeConverter
	{

	}

	public class PhaseIdentifierTypeEditor : DropDownListTypeEditor
	{

	}

	// Phase Identifier
	[DataContract(Name = "PhaseIdentifier")]
	public class PhaseIdentifier : DropDownList
	{	
	}
}
