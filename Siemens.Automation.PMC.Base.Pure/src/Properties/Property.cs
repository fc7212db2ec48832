using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// One parameter of a device parameter set: a value with its text form, its transport form
	/// (16-bit words) and its crumbs (bytes).
	/// </summary>
	[DataContract(Name = "Property")]
	[KnownType(typeof(String))]
	[KnownType(typeof(IPAddress))]
	[KnownType(typeof(PluggedModule))]
	public class Property
	{
		/// <summary>
		/// Lays the integer types over their bytes; B0 is the lowest byte on the host.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct Union
		{
			[FieldOffset(0)] public byte B0;
			[FieldOffset(1)] public byte B1;
			[FieldOffset(2)] public byte B2;
			[FieldOffset(3)] public byte B3;
			[FieldOffset(0)] public ushort UShort;
			[FieldOffset(0)] public int Int;
			[FieldOffset(0)] public uint UInt;
			[FieldOffset(0)] public float Float;
		}

		[DataMember(Name = "Value")]
		private object m_Value;

		private List<Property> m_Properties = new List<Property>();

		public Property()
		{
			Init();
		}

		[XmlAttribute, DataMember(Name = "Name")]
		public string Name { get; set; }

		[XmlAttribute, DataMember(Name = "Type")]
		public string Type { get; set; }

		[XmlAttribute]
		public string Text { get; set; }

		[XmlAttribute]
		public string Description { get; set; }

		[XmlAttribute]
		public string CategoryText { get; set; }

		/// <summary>
		/// The name of the property this one belongs with (a time with its date).
		/// </summary>
		[XmlAttribute]
		public string AssociatedProperty { get; set; }

		/// <summary>
		/// The data point of the parameter set that carries the property, and the value that
		/// selects it there.
		/// </summary>
		[XmlAttribute]
		public string ParameterSelector { get; set; }

		[XmlAttribute]
		public string SelectorValue { get; set; }

		/// <summary>
		/// The position of the property's first crumb in its compound.
		/// </summary>
		[XmlAttribute]
		public int CrumbPos { get; set; }

		/// <summary>
		/// The compound property whose crumbs carry this one, and the position text of the property.
		/// </summary>
		[XmlAttribute]
		public string Parameter { get; set; }

		[XmlAttribute]
		public string Position { get; set; }

		/// <summary>
		/// A read-only parameter is only read from the device, never written.
		/// </summary>
		[XmlAttribute]
		public bool IsReadOnly { get; set; }

		/// <summary>
		/// The device register of the parameter (1-based, 0: none) and the number of its registers.
		/// </summary>
		[XmlAttribute]
		public int ParameterAddress { get; set; }

		[XmlAttribute]
		public int RegisterCount { get; set; }

		[XmlAttribute]
		public bool CanReadModbus { get; set; }

		[XmlAttribute]
		public bool CanWriteModbus { get; set; }

		private bool m_IsActive = true;

		/// <summary>
		/// An inactive parameter is neither shown nor exchanged with the device.
		/// </summary>
		[XmlAttribute, DefaultValue(true)]
		public bool IsActive
		{
			get { return m_IsActive; }
			set { m_IsActive = value; }
		}

		/// <summary>
		/// (De)activates the property with the properties below it.
		/// </summary>
		public void Activate(bool active)
		{
			IsActive = active;
			foreach (Property property in m_Properties)
			{
				property.Activate(active);
			}
		}

		private DeviceConnector m_DeviceConnector;

		/// <summary>
		/// The Modbus link of the property, made by its parameter set on first use.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public DeviceConnector DeviceConnector
		{
			get
			{
				if (m_DeviceConnector == null && ParameterSet != null)
				{
					m_DeviceConnector = ParameterSet.GetDeviceConnector(this);
				}
				return m_DeviceConnector;
			}
		}

		[XmlIgnore, Browsable(false)]
		public Type PropertyType { get; set; }

		[XmlIgnore, Browsable(false)]
		public Type ColumnType { get; set; }

		[XmlIgnore, Browsable(false)]
		public ParameterSet ParameterSet { get; set; }

		[XmlIgnore, Browsable(false)]
		public List<Property> Properties
		{
			get { return m_Properties; }
		}

		[XmlIgnore]
		public virtual object Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		[XmlIgnore, Browsable(false)]
		public virtual ushort[] TransportValue
		{
			get { return TransportValueInt; }
			set { TransportValueInt = value; }
		}

		[XmlIgnore, Browsable(false)]
		public virtual byte[] Crumbs
		{
			get { return CrumbsInt; }
			set { CrumbsInt = value; }
		}

		[XmlIgnore, Browsable(false)]
		public virtual int CrumbCount
		{
			get { return 4; }
		}

		/// <summary>
		/// The value as two words, high word first.
		/// </summary>
		protected ushort[] TransportValueInt
		{
			get
			{
				Union u = new Union();
				u.Int = Convert.ToInt32(Value);
				return ToWords(u);
			}
			set { Value = FromWords(value).Int; }
		}

		protected ushort[] TransportValueUInt32
		{
			get
			{
				Union u = new Union();
				u.UInt = Convert.ToUInt32(Value);
				return ToWords(u);
			}
			set { Value = FromWords(value).UInt; }
		}

		protected ushort[] TransportValueFloat
		{
			get
			{
				Union u = new Union();
				u.Float = Convert.ToSingle(Value);
				return ToWords(u);
			}
			set { Value = FromWords(value).Float; }
		}

		/// <summary>
		/// The value as four bytes, highest byte first.
		/// </summary>
		protected byte[] CrumbsInt
		{
			get
			{
				Union u = new Union();
				u.Int = Convert.ToInt32(Value);
				return new byte[] { u.B3, u.B2, u.B1, u.B0 };
			}
			set { Value = FromBytes(value).Int; }
		}

		protected byte[] CrumbsUInt32
		{
			get
			{
				Union u = new Union();
				u.UInt = Convert.ToUInt32(Value);
				return new byte[] { u.B3, u.B2, u.B1, u.B0 };
			}
			set { Value = FromBytes(value).UInt; }
		}

		/// <summary>
		/// The value as one word.
		/// </summary>
		protected ushort[] TransportValueUShort
		{
			get { return new ushort[] { Convert.ToUInt16(Value) }; }
			set { Value = value[0]; }
		}

		/// <summary>
		/// The value as two bytes, high byte first.
		/// </summary>
		protected byte[] CrumbsUShort
		{
			get
			{
				Union u = new Union();
				u.UShort = Convert.ToUInt16(Value);
				return new byte[] { u.B1, u.B0 };
			}
			set { Value = CrumbsToUShort(value); }
		}

		public static ushort CrumbsToUShort(byte[] crumbs)
		{
			Union u = new Union();
			u.B1 = crumbs[0];
			u.B0 = crumbs[1];
			return u.UShort;
		}

		/// <summary>
		/// Two bytes per word, high byte first.
		/// </summary>
		public static int TransportValueToInt(ushort[] transportValue)
		{
			return FromWords(transportValue).Int;
		}

		public static ushort[] IntToTransportValue(int value)
		{
			Union u = new Union();
			u.Int = value;
			return ToWords(u);
		}

		public static byte[] TransportValueToCrumbs(ushort[] transportValue)
		{
			byte[] crumbs = new byte[transportValue.Length * 2];
			Union u = new Union();
			for (int i = 0; i < transportValue.Length; i++)
			{
				u.UShort = transportValue[i];
				crumbs[2 * i] = u.B1;
				crumbs[2 * i + 1] = u.B0;
			}
			return crumbs;
		}

		/// <summary>
		/// One character per byte; the text ends at the first zero byte.
		/// </summary>
		public static string CrumbsToText(byte[] crumbs)
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder(crumbs.Length);
			foreach (byte crumb in crumbs)
			{
				if (crumb == 0)
				{
					break;
				}
				text.Append((char)crumb);
			}
			return text.ToString();
		}

		/// <summary>
		/// The parameter a property grid edits, from the descriptor of the context.
		/// </summary>
		public static Property GetContextProperty(ITypeDescriptorContext context)
		{
			if (context != null && context.PropertyDescriptor is ParameterPropertyDescriptor)
			{
				return (context.PropertyDescriptor as ParameterPropertyDescriptor).Property;
			}
			return null;
		}

		private static ushort[] ToWords(Union u)
		{
			Union hi = new Union();
			hi.B1 = u.B3;
			hi.B0 = u.B2;
			Union lo = new Union();
			lo.B1 = u.B1;
			lo.B0 = u.B0;
			return new ushort[] { hi.UShort, lo.UShort };
		}

		private static Union FromWords(ushort[] words)
		{
			Union hi = new Union();
			hi.UShort = words[0];
			Union lo = new Union();
			lo.UShort = words[1];
			Union u = new Union();
			u.B3 = hi.B1;
			u.B2 = hi.B0;
			u.B1 = lo.B1;
			u.B0 = lo.B0;
			return u;
		}

		private static Union FromBytes(byte[] bytes)
		{
			Union u = new Union();
			u.B3 = bytes[0];
			u.B2 = bytes[1];
			u.B1 = bytes[2];
			u.B0 = bytes[3];
			return u;
		}

		protected virtual void Init()
		{
			// a String parameter takes its text as it is
			PropertyType = this is String ? typeof(string) : typeof(int);
			ColumnType = typeof(string);
		}

		/// <summary>
		/// The value in its text form.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public string ValueString
		{
			get { return ConvertToString(); }
		}

		private Siemens.Automation.PMC.Base.InterfacesPure.IPropertyStateProvider stateProvider;

		/// <summary>
		/// The state (range, visibility) of the parameter; created on first read.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public Siemens.Automation.PMC.Base.InterfacesPure.IPropertyStateProvider StateProvider
		{
			get
			{
				if (stateProvider == null)
				{
					stateProvider = new PropertyStateProvider(this);
				}
				return stateProvider;
			}
			set { stateProvider = value; }
		}

		public virtual object GetValue()
		{
			return Value;
		}

		public virtual void SetValue(object value)
		{
			Value = value;
		}

		public virtual void AdjustParameterSet()
		{
		}

		public virtual object CrumbsToValue(byte[] crumbs)
		{
			return FromBytes(crumbs).Int;
		}

		public virtual string ConvertToString()
		{
			return ConvertToString(Value);
		}

		public virtual string ConvertToString(object value)
		{
			return Convert.ToString(value);
		}

		public virtual object ConvertFromString(string text)
		{
			string errMsg = null;
			object retVal = ConvertFromString(text, out errMsg);
			if (errMsg != null)
			{
				ShowErrorMessage(errMsg);
			}
			return retVal;
		}

		public virtual object ConvertFromString(string text, out string errMsg)
		{
			errMsg = null;
			return Convert.ChangeType(text, PropertyType);
		}

		public virtual object ConvertToColumnContent()
		{
			return ConvertToString();
		}

		public virtual object ConvertFromColumnContent(object value)
		{
			return ConvertFromString(value as string);
		}

		public virtual void FillPropertyList(List<ParameterPropertyDescriptor> propertyList)
		{
			propertyList.Add(new ParameterPropertyDescriptor(this, Name, null));
		}

		/// <summary>
		/// Refused texts are reported through the log; the property keeps its value.
		/// </summary>
		protected void ShowErrorMessage(string errMsg)
		{
			log4net.LogManager.GetLogger(typeof(Property)).Warn(errMsg);
		}
	}
}
