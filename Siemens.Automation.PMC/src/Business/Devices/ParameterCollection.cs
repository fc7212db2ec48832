/*
 * Plain list of Parameter entries that serializes with Parameters as the XML root.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business.Devices
{
	[Serializable]
	[XmlRoot("Parameters")]
	public class ParameterCollection : List<Parameter>
	{
	}
}
