using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Links one property of a parameter set to its Modbus requests; the raw value is the
	/// property's transport value.
	/// </summary>
	public class DeviceConnector : IRequestable
	{
		private TypeConverter valueConverter;

		private Type valueType;

		public Property Property { get; set; }

		public object Tag { get; set; }

		public IRequestInfoProvider RequestInfoProvider { get; set; }

		public TypeConverter ValueConverter
		{
			get { return valueConverter; }
			set { valueConverter = value; }
		}

		public Type ValueType
		{
			get { return valueType ?? (Property.Value != null ? Property.Value.GetType() : typeof(object)); }
			set { valueType = value; }
		}

		public object Value
		{
			get { return Property.Value; }
			set { Property.Value = value; }
		}

		public ushort[] TransportValue
		{
			get { return Property.TransportValue; }
			set { Property.TransportValue = value; }
		}

		public override string ToString()
		{
			return Property != null ? Property.Name : base.ToString();
		}
	}
}
