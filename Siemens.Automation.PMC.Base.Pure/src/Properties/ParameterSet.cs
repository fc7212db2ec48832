using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// The parameter set of a device: its drop-down collections, its error texts and its rules.
	/// </summary>
	public class ParameterSet
	{
		private Dictionary<string, DropDownCollection> dictionaryDropDown = new Dictionary<string, DropDownCollection>();

		private Dictionary<string, string> errorMessages = new Dictionary<string, string>();

		private Dictionary<string, PropertyRoot> dictionaryProperties = new Dictionary<string, PropertyRoot>();

		private List<Property> properties = new List<Property>();

		private Dictionary<string, DataPoint> dictionaryDataPoints = new Dictionary<string, DataPoint>();

		/// <summary>
		/// The data points of the device by their selector.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, DataPoint> DictionaryDataPoints
		{
			get { return dictionaryDataPoints; }
		}

		/// <summary>
		/// The property of the name from any property tree of the set, the root property of a tree
		/// under its key (the file's properties under ""); null when none has it.
		/// </summary>
		public Property this[string name]
		{
			get
			{
				PropertyRoot named;
				if (name != null && dictionaryProperties.TryGetValue(name, out named))
				{
					return named.Root;
				}
				foreach (PropertyRoot root in dictionaryProperties.Values)
				{
					Property property;
					if (root.CreateDictionary().TryGetValue(name, out property))
					{
						return property;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// All properties of the set by their name.
		/// </summary>
		[XmlIgnore]
		public IDictionary<string, Property> Parameters
		{
			get
			{
				Dictionary<string, Property> parameters = new Dictionary<string, Property>();
				foreach (PropertyRoot root in dictionaryProperties.Values)
				{
					foreach (KeyValuePair<string, Property> pair in root.CreateDictionary())
					{
						parameters[pair.Key] = pair.Value;
					}
				}
				return parameters;
			}
		}

		/// <summary>
		/// The properties of the file; after reading they stand below the root of key "".
		/// </summary>
		[XmlArray("Properties")]
		[XmlArrayItem(typeof(Property)), XmlArrayItem(typeof(String)), XmlArrayItem(typeof(PluggedModule)), XmlArrayItem(typeof(IPAddress)), XmlArrayItem(typeof(SerialProtocol)), XmlArrayItem(typeof(SerialGateway)), XmlArrayItem(typeof(CompoundProperty))]
		public List<Property> Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// The drop-down collections by their type name.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, DropDownCollection> DictionaryDropDown
		{
			get { return dictionaryDropDown; }
		}

		/// <summary>
		/// The property trees of the set by their root category.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, PropertyRoot> DictionaryProperties
		{
			get { return dictionaryProperties; }
		}

		/// <summary>
		/// The error texts by their key; each is a format taking the limits and the refused value.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, string> ErrorMessages
		{
			get { return errorMessages; }
		}

		/// <summary>
		/// The error text of the property's parameter set for the key; the key itself when the set
		/// has none.
		/// </summary>
		public static string GetErrorMessage(Property property, string key)
		{
			string text;
			if (property.ParameterSet != null && property.ParameterSet.errorMessages.TryGetValue(key, out text))
			{
				return text;
			}
			return key;
		}

		/// <summary>
		/// Checks the property against the rules of the parameter set; a set without rules accepts
		/// every value.
		/// </summary>
		public virtual bool ValidateProperty(Property property, out string errMsg)
		{
			errMsg = null;
			return true;
		}

		/// <summary>
		/// Adjusts the parameters depending on the changed one; a set without rules adjusts none.
		/// </summary>
		public virtual void AdjustParameter(Property property)
		{
		}

		/// <summary>
		/// Whether the device has an RS485 interface; a set without one answers false.
		/// </summary>
		public virtual bool HasRS485Interface()
		{
			return false;
		}

		/// <summary>
		/// The device date in the text form of the current culture.
		/// </summary>
		public virtual string DeviceDateToString(DateTime date)
		{
			return date.ToShortDateString();
		}

		/// <summary>
		/// The device time (kept in UTC) in the local time of the current culture.
		/// </summary>
		public virtual string DeviceTimeToString(DateTime time)
		{
			return UtcToLocal(time).ToLongTimeString();
		}

		/// <summary>
		/// A device time stamp (seconds since 1970 UTC, four bytes, high byte first) as date and time.
		/// </summary>
		public virtual string DeviceTimestampToString(byte[] timestamp)
		{
			uint seconds = (uint)(timestamp[0] << 24 | timestamp[1] << 16 | timestamp[2] << 8 | timestamp[3]);
			DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
			return DeviceDateToString(UtcToLocal(time)) + " " + DeviceTimeToString(time);
		}

		public virtual DateTime LocalToUtc(DateTime time)
		{
			return time.ToUniversalTime();
		}

		public virtual DateTime UtcToLocal(DateTime time)
		{
			return DateTime.SpecifyKind(time, DateTimeKind.Utc).ToLocalTime();
		}

		/// <summary>
		/// The language package a firmware version belongs to; a set without packages has pack 0 only.
		/// </summary>
		public virtual int GetLanguagePack(string version)
		{
			return 0;
		}

		/// <summary>
		/// The Modbus link of the property; a set without registers has none.
		/// </summary>
		public virtual DeviceConnector GetDeviceConnector(Property property)
		{
			return null;
		}

		/// <summary>
		/// Stores the property's value in the set; a set without rules only takes the value.
		/// </summary>
		public virtual void SetValue(Property property)
		{
		}

		/// <summary>
		/// Adjusts the property to the others of the set; a set without rules leaves it.
		/// </summary>
		public virtual void AdjustProperty(Property property)
		{
		}

		public virtual bool HasEthernetInterface()
		{
			return false;
		}

		public virtual RS485Interface GetRS485Interface()
		{
			return null;
		}

		public virtual void SetRS485Interface(RS485Interface rs485Interface)
		{
		}

		public virtual EthernetInterface GetEthernetInterface()
		{
			return null;
		}

		public virtual void SetEthernetInterface(EthernetInterface ethernetInterface)
		{
		}

		public virtual System.Net.IPAddress GetIPAddress()
		{
			return null;
		}

		public virtual void SetIPAddress(System.Net.IPAddress address)
		{
		}

		/// <summary>
		/// The port of the device's serial gateway; 0 for a set without one.
		/// </summary>
		public virtual int GetPortSerialGateway()
		{
			return 0;
		}

		public virtual int BaudrateFromTransportValue(ushort[] value)
		{
			return value[0];
		}

		public virtual ushort[] BaudrateToTransportValue(int baudRate)
		{
			return new ushort[] { (ushort)baudRate };
		}

		public virtual string BitSettingFromTransportValue(ushort[] value)
		{
			return null;
		}

		public virtual ushort[] BitSettingToTransportValue(string bitSetting)
		{
			return null;
		}

		/// <summary>
		/// Range, limits and unit of a measurement channel; a set without channels has none.
		/// </summary>
		public virtual ChannelDescriptor GetChannelDescriptor(object channel)
		{
			return null;
		}

		/// <summary>
		/// Reads a parameter set from its XML file with the serializer of the derived set.
		/// </summary>
		protected static ParameterSet Open(string filename, XmlSerializer ser)
		{
			ParameterSet parameterSet;
			using (Stream stream = File.OpenRead(filename))
			{
				parameterSet = (ParameterSet)ser.Deserialize(stream);
			}
			PropertyGroup root = new PropertyGroup();
			foreach (Property property in parameterSet.properties)
			{
				property.ParameterSet = parameterSet;
				root.Properties.Add(property);
			}
			parameterSet.dictionaryProperties[""] = new PropertyRoot(root);
			return parameterSet;
		}
	}
}
