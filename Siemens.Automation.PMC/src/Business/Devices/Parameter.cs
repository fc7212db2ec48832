/*
 * Holds one XML element P with attributes K, C and V. ToString renders them as {K,C,V}.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
	[Serializable]
	[XmlType(TypeName = "P")]
	public class Parameter
	{
		public Parameter()
		{
		}

		public Parameter(string k, string c, PropertyByteProperties v)
		{
			K = k;
			C = c;
			V = v;
		}

		[XmlAttribute]
		public string K { get; set; }

		[XmlAttribute]
		public string C { get; set; }

		/// <summary>
		/// XmlSerializer skips writing V when it equals Visible.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(PropertyByteProperties.Visible)]
#pragma warning disable 618
		public PropertyByteProperties V { get; set; }
#pragma warning restore 618

		public override string ToString()
		{
			// A null K or C becomes empty text. For example, (null, "x", Visible) gives
			// "{,x,Visible}".
			return string.Concat("{", K, ",", C, ",", V, "}");
		}
	}
}
