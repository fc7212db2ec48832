/*
 * Holds a device's IM0 data as 16-bit transport words and renders its fields as text. The
 * two-argument constructor converts the words into a byte crumb array. Each Property taken from
 * the parameter set is cut out of that array by its crumb position and count, then converted to
 * text. The order number is read straight from the words instead. ToString lists ten named
 * properties as aligned "name ....: value" lines.
 */
using System;
using log4net;


using System.Text;
using System.Net;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Encapsulates the IM0 data of a device.
	/// </summary>
	public class IM0Data
	{
		/// <summary>
		/// The raw words, their byte form and the parameter set are only filled by the two-argument
		/// constructor, so an instance built with the empty constructor has none of them.
		/// </summary>
		private ushort[] m_TransportValue;
		private byte[] m_Crumbs;
		private ParameterSet m_ParameterSet;

		private Object Tag
		{
			get;
			set;
		}



		#region public properties for the data values

		public string ManufacturerIDValueText
		{
			get
			{
				return "";
			}
		}

		public string OrderNumberValueText
		{
			get
			{
				// With no transport words there is nothing to read, so an empty string is
				// returned.
				if (m_TransportValue == null)
				{
					return "";
				}
				else
				{
					System.Text.StringBuilder retVal = new System.Text.StringBuilder(54); // maximal length is 27 characters not bytes
					Property.Union charPair = new Property.Union();
					// Reads words 1 through 9 and skips word 0. Each word gives two characters, B1
					// first and then B0, so the result always has 18 characters.
					for (int i = 1; i < 10; i++)
					{
						charPair.UShort = m_TransportValue[i];
						retVal.Append(System.Convert.ToChar(charPair.B1));
						retVal.Append(System.Convert.ToChar(charPair.B0));
					}
					return retVal.ToString();
				}
			}
		}

		public string SerialNumberValueText
		{
			get
			{
				// The value is read from the crumbs using the position and count that the
				// SerialNumber property defines.
				return GetPropertyValueText(this.m_ParameterSet["SerialNumber"]);
			}
		}

		public string HardwareRevisionValueText
		{
			get
			{
				return "";
			}
		}

		public string FirmwareRevisionValueText
		{
			get
			{
				return "";
			}
		}

		public string RevisionCóunterValueText
		{
			get
			{
				return "";
			}
		}

		public string ProfileIdentifierValueText
		{
			get
			{
				return "";
			}
		}

		public string ProfileSpecificTypeValueText
		{
			get
			{
				return "";
			}
		}

		public string IMVersionValueText
		{
			get
			{
				return "";
			}
		}

		public string IMSupportedDataValueText
		{
			get
			{
				return "";
			}
		}

		public string ManufacturingDate
		{
			get
			{
				return "";                
			}
		}

		public string BootloaderRevisionValueText
		{
			get
			{
				return "";
			}
		}

		public string MLFB
		{
			get
			{
				// The raw order number can carry leading or trailing blanks, so they are trimmed
				// here.
				return this.OrderNumberValueText.Trim();
			}
		}
		#endregion

		#region CTors
		public IM0Data()
		{
		}

		public IM0Data(ushort[] transportValue, ParameterSet parameterSet)
		{
			m_TransportValue = transportValue;
			// Property text conversion works on bytes, so the byte form is computed once here and
			// reused for every property.
			m_Crumbs = Property.TransportValueToCrumbs(m_TransportValue);
			m_ParameterSet = parameterSet;
		}
		#endregion

		#region public methods (mostly for testing reasons)

		public string GetPropertyValueText(Property property)
		{
			// Copies CrumbCount bytes starting at CrumbPos. If m_Crumbs is null or too short for
			// that range, Array.Copy throws. For example, CrumbPos 4 and CrumbCount 2 copy bytes 4
			// and 5.
			byte[] buffer = new byte[property.CrumbCount];
			Array.Copy(m_Crumbs, property.CrumbPos, buffer, 0, property.CrumbCount);

			return property.ConvertToString(property.CrumbsToValue(buffer));
		}

		public virtual ushort[] GetIM0DataFromDevice(string ipAddress)
		{
			return null;
		}

		public virtual ushort[] GetIM0DataFromDevice(System.Net.IPAddress ipAddress)
		{
			return null;
		}

		public virtual ushort[] GetIM0DataFromDevice(ParameterSet parameterSet)
		{
			return null;
		}

		#endregion

		#region private methods
		private void AddProperty(System.Text.StringBuilder sb, Property property, int length)
		{
			sb.Append('\t');
			sb.Append(property.Text);
			sb.Append(' ');
			// Pads the name with dots so that all values line up. The loop adds length minus the
			// text length plus one dots. For example, length 10 and a name of 6 characters give 5
			// dots.
			for (int i = property.Text.Length; i <= length; i++)
			{
				sb.Append('.');
			}
			sb.Append(": ");
			sb.Append(GetPropertyValueText(property));
			sb.Append("\r\n");
		}
		#endregion

		#region overriden methods
		public override string ToString()
		{
			string[] ID = {
				"ManufacturerID", "OrderNumber", "SerialNumber", "HardwareRevision", "FirmwareRevision", "RevisionCounter",
				"ProfileIdentifier", "ProfileSpecificType", "IMVersion", "IMSupportedData"};

			Property[] ps = new Property[10];
			int maxID = 0;
			// Finds the longest of the ten property texts; it sets the dot padding for every line.
			for (int i = 0; i < 10; i++)
			{
				ps[i] = m_ParameterSet[ID[i]];
				if (maxID < ps[i].Text.Length)
				{
					maxID = ps[i].Text.Length;
				}
			}

			Manufacturer manufacturerProperty = m_ParameterSet["ManufacturerID"] as Manufacturer;
			Text orderNumberProperty = m_ParameterSet["OrderNumber"] as Text;
			Text serialNumberProperty = m_ParameterSet["SerialNumber"] as Text;
			UShort hardwareRevisionProperty = m_ParameterSet["HardwareRevision"] as UShort;

			FirmwareRevision firmwareRevisionProperty = m_ParameterSet["FirmwareRevision"] as FirmwareRevision;
			Integer revisionCounterProperty = m_ParameterSet["RevisionCounter"] as Integer;
			ProfileIdentifier profileIdentifierProperty = m_ParameterSet["ProfileIdentifier"] as ProfileIdentifier;
			ProfileSpecificType profileSpecificTypeProperty = m_ParameterSet["ProfileSpecificType"] as ProfileSpecificType;
			IMVersion imVersionProperty = m_ParameterSet["IMVersion"] as IMVersion;
			IMSupportedData imSupportedDataProperty = m_ParameterSet["IMSupportedData"] as IMSupportedData;

			System.Text.StringBuilder sb = new System.Text.StringBuilder(500);
			for (int i = 0; i < 10; i++)
			{
				AddProperty(sb, ps[i], maxID);
			}

			return sb.ToString();
		}
		#endregion
	}
}
