/*
 * Converts between raw transport bytes and typed property values for crumb-based device
 * parameters. SetContent decodes a byte array according to the element's PropertyFormat and
 * ByteCount and writes the result into the element. For date formats it also updates a companion
 * property whose name swaps "Date" for "Time". GetContent runs the reverse path, reading the
 * element's value and that companion to build the bytes. Crumb itself is a Property that names its
 * CompoundProperty by string and resolves it lazily through the ParameterSet dictionary. NewItem
 * and the constructor set up a fresh crumb with GUID-based naming and matching text resources.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;
using Siemens.Automation.PMC.Business.Devices;
using System.Globalization;

namespace Siemens.Automation.PMC.Business.Properties
{
  // --------------------------------------------------------------------------
  // Crumb
  // --------------------------------------------------------------------------
  [Serializable]
  public class Crumb : Property
  {
    /// <summary>
    /// Image index handed to the Property base constructor.
    /// </summary>
    private const int CRUMB_IMAGE_INDEX = 42;
    /// <summary>
    /// Cache for the resolved compound property, filled on the first read of CompoundProperty from
    /// the CrumbProperty name.
    /// </summary>
    private CompoundProperty m_CompoundProperty = null;

    /// <summary>
    /// These backing fields start false here, but the constructor sets both to true to match their
    /// DefaultValue(true) attributes. Values that XML serialization leaves out therefore read back
    /// as true.
    /// </summary>
    private bool m_Active = false;
    private bool m_CanReceive = false;
    
    // ----

    [System.Xml.Serialization.XmlAttribute()]
    [System.ComponentModel.Category("Device Interface")]
    [System.ComponentModel.DefaultValue(true)]
    public virtual bool Active
    {
      get
      {
        return m_Active;
      }
      set
      {
        m_Active = value;
      }
    }

    /// <summary>
    /// The auto-property's default of false matches its DefaultValue(false), so the constructor
    /// does not need to assign it.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute()]
    [System.ComponentModel.Category("Device Interface")]
    [System.ComponentModel.DefaultValue(false)]
    public virtual bool CanSend { get; set; }

    [System.Xml.Serialization.XmlAttribute()]
    [System.ComponentModel.Category("Device Interface")]
    [System.ComponentModel.DefaultValue(true)]
    public virtual bool CanReceive
    {
      get
      {
        return m_CanReceive;
      }
      set
      {
        m_CanReceive = value;
      }
    }

    /// <summary>
    /// Excluded from XML: only the name in CrumbProperty is persisted, and the object is looked up
    /// again from that name after loading.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore()]
    [System.ComponentModel.Category("Crumb Interface")]
    [System.ComponentModel.DisplayName("CompoundProperty")]
    [System.ComponentModel.TypeConverter(typeof(Controls.TreeSelector.NameTypeConverter))]
    [System.ComponentModel.Editor(typeof(Controls.TreeSelector.NameEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [Controls.TreeSelector.Item(typeof(CompoundProperty))]
    [Controls.TreeSelector.Tree("Property")]
    public CompoundProperty CompoundProperty
    {
      get 
      {
        // Resolves lazily. When nothing is cached and a name is set, the ParameterSet dictionary
        // is searched. An unknown name throws, and an entry that is not a CompoundProperty fails
        // the cast. An empty name, as set by the constructor, returns null without any lookup.
        if ((m_CompoundProperty == null) && !string.IsNullOrEmpty(CrumbProperty))
        {
          Item item;
          if (!ParameterSet.DictionaryProperties.TryGetValue(CrumbProperty, out item))
          {
            throw new Exception(string.Format("Crumb.CompoundProperty: CompoundProperty name {0} does not exist", CrumbProperty));
          }
          m_CompoundProperty = (CompoundProperty)item;
        }
        return m_CompoundProperty; 
      }
      set 
      { 
        // Assigning null clears the cache but keeps CrumbProperty, so the next read resolves the
        // old name again.
        m_CompoundProperty = value;
        if (value != null)
        {
          CrumbProperty = value.Name;
        }
      }
    }

    private string m_CrumbProperty;

    /// <summary>
    /// Hidden from the property grid; this name is the serialized link to the compound property.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute()]
    [Browsable(false)]
    public string CrumbProperty 
    {
      get
      {
        return m_CrumbProperty;
      }
      set
      {
        m_CrumbProperty = value;
      }
    }

    [System.Xml.Serialization.XmlAttribute()]
    [System.ComponentModel.Category("Crumb Interface")]
    public virtual int CrumbOffset { get; set; }

    [System.Xml.Serialization.XmlAttribute()]
    [System.ComponentModel.Category("Crumb Interface")]
    public virtual int CrumbCount { get; set; }

    [System.Xml.Serialization.XmlAttribute()]
    [System.ComponentModel.Category("Crumb Interface")]
    public virtual bool IsEvaluationOnUploadNeeded { get; set; }

    // ----

    internal static void SetContent(Devices.Device Device, ICompoundElement compoundElement, byte[] value)
    {
      // Decodes raw bytes into a value for compoundElement, chosen first by Format and, for
      // numeric formats, by ByteCount. Most cases only fill valueObject, which is written once
      // after the switch. The date cases write the element, and its Time companion, themselves.
      // Unsupported formats and widths throw NotSupportedException.
      object valueObject = null;

      switch (compoundElement.Format)
      {
        case PropertyFormat.None:
          throw new NotSupportedException();

        case PropertyFormat.Text:
          // Station names drop trailing whitespace from the decoded text; other text keeps it.
          if (compoundElement.Name.EndsWith("STATION_NAME") || compoundElement.Name.EndsWith("StationName"))
          {
            valueObject = value.CrumbsToText().TrimEnd();
          }
          else
          {
            valueObject = value.CrumbsToText();
          }
          break;

        case PropertyFormat.Text3WL:
          byte[] bytes = value;
          // Reads at most MaxValue bytes and stops at the first zero byte, so value must be at
          // least that long unless a zero comes earlier. Example: bytes 'A', 10, 'B', 0 give "A
          // B", because byte 10 is written as a space.
          StringBuilder sb = new StringBuilder((int)compoundElement.MaxValue);

          for (int i = 0; i < compoundElement.MaxValue; i++)
          {
            if (bytes[i] == 0)
            {
              break;
            }
            else if (bytes[i] == 10)
            {
              sb.Append(" ");
            }
            else
            {
              sb.Append(Convert.ToChar(bytes[i]));
            }
          }
          valueObject = sb.ToString();
          break;

        case PropertyFormat.Bool:
          switch (compoundElement.ByteCount)
          {
            case 1:
              // Any nonzero value at the given width reads as true.
              valueObject = (value.CrumbsToByte() != 0) ? true : false;
              break;

            case 2:
              valueObject = (value.CrumbsToInt16() != 0) ? true : false;
              break;

            case 4:
              valueObject = (value.CrumbsToUInt32() != 0) ? true : false;
              break;

            case 8:
            // Widths other than 1, 2 and 4 are rejected.
            case 14:
              throw new NotSupportedException();

            default:
              throw new NotSupportedException();
          }
          break;

        case PropertyFormat.MACAddress:
          valueObject = value.TransportValueToMACAddress();
          break;

        case PropertyFormat.MACAddressStraightFormat:
          // The bytes go through the format's SwapBytes first and then the same conversion as
          // MACAddress. The IP straight format below works the same way.
          valueObject = PropertyFormat.MACAddressStraightFormat.SwapBytes(value).TransportValueToMACAddress();
          break;

        case PropertyFormat.Integer:
          switch (compoundElement.ByteCount)
          {
            case 1:
              valueObject = value.CrumbsToByte();
              break;

            case 2:
              valueObject = value.CrumbsToInt16();
              break;

            case 4:
              valueObject = value.CrumbsToInt32();
              break;

            case 8:
              valueObject = value.CrumbsToLong();
              break;

            default:
              throw new NotSupportedException();
          }
          break;

        case PropertyFormat.Float:
          switch (compoundElement.ByteCount)
          {
            // A 2-byte float is returned as the raw unsigned short, not converted to a floating
            // value.
            case 2:
              valueObject = value.CrumbsToUShort();
              break;

            case 4:
              valueObject = value.CrumbsToFloat();
              break;
            default:
              throw new NotSupportedException();
          }
          break;

        case PropertyFormat.Date:
          {
            // The decoded time is converted from UTC to the device's local time and stored
            // directly. valueObject stays null, so the write after the switch is skipped.
            DateTime date = Device.UtcToLocal(value.CrumbsToDateTime());
            compoundElement.SetValueWithCheckIsEvaluationOnUploadNeeded(date, compoundElement.Scale);
            // The companion's name swaps "Date" for "Time", e.g. "StartDate" gives "StartTime"; if
            // no such property exists, only the date element is set. The companion receives the
            // full DateTime: through SetValue when the element needs evaluation on upload, and
            // through its Value with its own scale otherwise.
            IProperty time = Device.ParameterSetProperties.Get<IProperty>(compoundElement.Name.Replace("Date", "Time"));

            if (time != null)
            {
              if (compoundElement.IsEvaluationOnUploadNeeded)
              {
                time.SetValue(date);
              }
              else
              {
                time.Value.SetValue(date, time.GetScale());
              }
            }
            break;
          }

        case PropertyFormat.Date_Ymd:
          {
            DateTime date = value.CrumbsToDateTime();
            date = Device.UtcToLocal(date);
            compoundElement.SetValueWithCheckIsEvaluationOnUploadNeeded(date, compoundElement.Scale);
            IProperty time = Device.ParameterSetProperties.Get<IProperty>(compoundElement.Name.Replace("Date", "Time"));

            if (time != null)
            {
              // The companion gets a DateTime parsed from the time-of-day string alone, so it
              // carries the clock time with today's date rather than the decoded date.
              DateTime.TryParse(date.TimeOfDay.ToString(), out date);
              if (compoundElement.IsEvaluationOnUploadNeeded)
              {
                time.SetValue(date);
              }
              else
              {
                time.Value.SetValue(date, time.GetScale());
              }
            }
            break;
          }

        case PropertyFormat.Time:
          throw new System.NotSupportedException("Set transport value in time format is not supported, used together with date only");

        case PropertyFormat.Timestamp:
          // Timestamps are decoded through the device rather than through a byte-array extension.
          valueObject = Device.CrumbsToDateTime(value);
          break;

        case PropertyFormat.Compound:
          throw new NotSupportedException();

        case PropertyFormat.Version:
          valueObject = PmcVersion.GetPmcVersionString(value);
          break;

        case PropertyFormat.Manufacturer:
          // The manufacturer id is read as a 16-bit value before conversion.
          valueObject = IMData.ConvertImManufacturerId(value.CrumbsToInt16());
          break;

        case PropertyFormat.ProfileIdentifier:
          valueObject = value.CrumbsToUShort();
          break;

        case PropertyFormat.ProfileSpecificType:
          // Formatted as uppercase hex without padding, e.g. 6699 gives "1A2B" and 10 gives "A".
          valueObject = value.CrumbsToUShort().ToString("X");
          break;

        case PropertyFormat.IPAddress:
          valueObject = value.TransportValueToIPAddress();
          break;

        case PropertyFormat.IPAddressStraightFormat:
          valueObject = PropertyFormat.IPAddressStraightFormat.SwapBytes(value).TransportValueToIPAddress();
          break;

        case PropertyFormat.ImVersion:
          valueObject = IMData.ConvertImVersion(new BigEndianByteArray(value));
          break;

        case PropertyFormat.VersionCrumb:
          // Uses the first two bytes as the major and minor parts. A zero byte becomes "0", and
          // any other byte is turned to text through CrumbsToText. The "x.y" string is then
          // normalized through DeviceVersion.
          valueObject = new DeviceVersion(string.Format("{0}.{1}", (value[0] == 0 ? "0" : new byte[] { value[0] }.CrumbsToText()), (value[1] == 0 ? "0" : new byte[] { value[1] }.CrumbsToText()))).ToString();
          break;

        case PropertyFormat.ImSupportedData:
          valueObject = IMData.ConvertImSupportedData(new BigEndianByteArray(value));
          break;

        case PropertyFormat.Unsigned:
          switch (compoundElement.ByteCount)
          {
            case 1:
              valueObject = value.CrumbsToByte();
              break;

            case 2:
              valueObject = value.CrumbsToUShort();
              break;

            case 4:
              valueObject = value.CrumbsToUInt32();
              break;

            case 8:
              valueObject = value.CrumbsToULong();
              break;

            default:
              throw new NotSupportedException();
          }
          break;

        case PropertyFormat.Binary:
          valueObject = value;
          break;

        case PropertyFormat.FWVersion:
          valueObject = PmcVersion.ConvertToVersionFormat(value.CrumbsToTransportValue());
          break;

        case PropertyFormat.Date_Ymdh_BCD:
          {
            // Here the companion property receives the hour that is decoded alongside the date.
            IProperty time = Device.ParameterSetProperties.Get<IProperty>(compoundElement.Name.Replace("Date", "Time"));
            System.Tuple<DateTime, ushort> result = value.ByteBCD4ToDateTime();
            // A null decode result falls back to the element's Default text, parsed as
            // "dd.MM.yyyy" with the invariant culture and converted to local time. The companion
            // is not touched in that case.
            if (result == null)
            {
              compoundElement.Value.SetValue(Device.UtcToLocal(DateTime.ParseExact(compoundElement.Default, "dd.MM.yyyy", CultureInfo.InvariantCulture)), compoundElement.Scale);
            }
            else
            {
              Tuple<DateTime, ushort> data = result;
              time.SetValue(Convert.ToInt32(data.Item2));
              compoundElement.Value.SetValue(Device.UtcToLocal(data.Item1), compoundElement.Scale);
            }
            compoundElement.SetValueWithCheckIsEvaluationOnUploadNeeded(compoundElement.Value, compoundElement.Scale);
            valueObject = compoundElement.Value;
          }
          break;
        // These formats leave valueObject null, so decoding them leaves the element's value
        // unchanged; the default case does the same.
        case PropertyFormat.Date2:
          break;

        case PropertyFormat.Color:
          break;

        case PropertyFormat.BaudRate:
          break;

        case PropertyFormat.BitSettings:
          break;

        case PropertyFormat.FWVersion3WL:
          break;

        case PropertyFormat.Integer_:
          break;

        case PropertyFormat.Hex:
          break;

        case PropertyFormat.SnGTimestamp:
          break;

        case PropertyFormat.Unsigned100:
          break;

        case PropertyFormat.FWVersionBCM:
          break;

        case PropertyFormat.CompoundStraightFormat:
          break;

        default:
          break;
      }

      // A null valueObject means the case either wrote the value itself or decodes nothing.
      if (valueObject != null)
      {
        compoundElement.SetValueWithCheckIsEvaluationOnUploadNeeded(valueObject, compoundElement.Scale);
      }
    }

    internal static byte[] GetContent(Devices.Device device, ICompoundElement compoundElement)
    {
      // Encodes compoundElement's current value into transport bytes, the reverse of SetContent.
      // Formats without an encoding here return null, while None, Time and unsupported widths
      // throw.
      switch (compoundElement.Format)
      {
        case PropertyFormat.None:
          throw new NotSupportedException();

        case PropertyFormat.Text:
          // The buffer is always MaxValue bytes, and longer text is cut. Characters are copied in
          // pairs and then a final odd one, each char keeping only its low byte. Example: "ABC"
          // with MaxValue 8 gives length 3 and rest 1. The pair loop writes bytes 0 and 1 and
          // leaves i at 1, byte 2 takes 'C', and bytes 3 to 7 stay zero.
          byte[] bytes = new byte[(int)compoundElement.MaxValue];
          string sValue = compoundElement.Value.ToString();
          int length = sValue.Length;
          if (length > compoundElement.MaxValue)
          {
            length = (int)compoundElement.MaxValue;
          }
          int rest = length % 2;
          int i;

          for (i = 0; i < length / 2; i++)
          {
            bytes[2 * i] = (byte)sValue[2 * i];
            bytes[(2 * i) + 1] = (byte)sValue[(2 * i) + 1];
          }

          if (rest > 0)
          {
            bytes[2 * i] = (byte)sValue[2 * i];
          }

          return bytes;

        case PropertyFormat.Text3WL:
          byte[] bufferForHmiText3WL = new byte[(int)compoundElement.MaxValue];

          // An invalid value yields the MaxValue-sized buffer with every byte zero.
          if (compoundElement.Value.IsValueValid)
          {
            string s = compoundElement.Value.ToString();
            int count = s.Length;
            if (count > compoundElement.MaxValue)
            {
              count = (int)compoundElement.MaxValue;
            }

            for (int k = 0; k < count; k++)
            {
              bufferForHmiText3WL[k] = (byte)Convert.ToInt32(s[k]);
            }
          }

          return bufferForHmiText3WL;

        case PropertyFormat.Bool:
          // True encodes as 1 and false as 0 at widths 1, 2 or 4; other widths throw.
          if (compoundElement.Value.ToBool())
          {
            switch (compoundElement.ByteCount)
            {
              case 1:
                return new byte[] { 1 };

              case 2:
                return 1.Int16ToCrumbs();

              case 4:
                return 1.IntToCrumbs();

              default:
                throw new NotSupportedException();
            }
          }
          else
          {
            switch (compoundElement.ByteCount)
            {
              case 1:
                return new byte[] { 0 };

              case 2:
                return 0.Int16ToCrumbs();

              case 4:
                return 0.IntToCrumbs();

              default:
                throw new NotSupportedException();
            }
          }

        case PropertyFormat.Integer:
          switch (compoundElement.ByteCount)
          {
            case 1:
              return new byte[] { compoundElement.Value.ToByte() };

            case 2:
              return compoundElement.Value.ToShort().Int16ToCrumbs();

            case 4:
              return compoundElement.Value.ToInt().IntToCrumbs();

            case 8:
              return compoundElement.Value.ToLong().Int64ToCrumbs();

            default:
              throw new NotSupportedException();
          }

        case PropertyFormat.Float:
          int size = compoundElement.ByteCount;
          // Only 4-byte floats can be encoded, while SetContent also reads a 2-byte width.
          if (size == 4)
          {
            return compoundElement.Value.ToFloat().FloatToCrumbs();
          }
          else
          {
            throw new NotSupportedException();
          }          

        case PropertyFormat.Date:
        case PropertyFormat.Date_Ymd:
          {
            DateTime dateValue = compoundElement.Value.ToDateTime();
            // The date part comes from this element, and hour, minute and second come from the
            // companion "Time" property when one exists. Without a companion, the element's own
            // time is kept. The result is converted from local time to UTC before encoding.
            IProperty timeDate = device.ParameterSetProperties.Get<IProperty>(compoundElement.Name.Replace("Date", "Time"));

            if (timeDate != null)
            {
              DateTime timeValue = timeDate.Value.ToDateTime();
              dateValue = new DateTime(dateValue.Year, dateValue.Month, dateValue.Day, timeValue.Hour, timeValue.Minute, timeValue.Second);
            }

            dateValue = device.LocalToUtc(dateValue);
            return dateValue.DateTimeToCrumbs();
          }
        case PropertyFormat.Date_Ymdh_BCD:
          {
            DateTime dateValue = compoundElement.Value.ToDateTime();
            // The companion's integer value is encoded as the hour alongside the date.
            IProperty hour = device.ParameterSetProperties.Get<IProperty>(compoundElement.Name.Replace("Date", "Time"));
            return dateValue.DateTimeTo4byteBCD(hour.Value.ToInt());
          }
        case PropertyFormat.Time:
          throw new System.NotSupportedException("Get transport value in time format is not supported, used together with date only");

        case PropertyFormat.Timestamp:
          // Timestamps are encoded through the device, mirroring the decode in SetContent.
          return device.DateTimeToCrumbs(compoundElement.Value.ToDateTime());

        case PropertyFormat.Version:
          return compoundElement.Value.ToVersion().VersionToTransportValue().TransportValueToCrumbs();

        case PropertyFormat.Manufacturer:
          return compoundElement.Value.ToString().ManufacturerIdToTransportValue();

        case PropertyFormat.ProfileIdentifier:
          return compoundElement.Value.ToUShort().UShortToCrumbs();

        case PropertyFormat.ProfileSpecificType:
          throw new NotImplementedException();

        case PropertyFormat.IPAddress:
          return compoundElement.Value.ToString().IPAddressToTransportValueReturnByte();

        case PropertyFormat.IPAddressStraightFormat:
          return PropertyFormat.IPAddressStraightFormat.SwapBytes(compoundElement.Value.ToString().IPAddressToTransportValueReturnByte());

        case PropertyFormat.MACAddress:
          return compoundElement.Value.ToString().MACAddressToTransportValueReturnsByte();

        case PropertyFormat.MACAddressStraightFormat:
          return PropertyFormat.MACAddressStraightFormat.SwapBytes(compoundElement.Value.ToString().MACAddressToTransportValueReturnsByte());

        case PropertyFormat.Unsigned:
          switch (compoundElement.ByteCount)
          {
            case 1:
              return new byte[] { compoundElement.Value.ToByte() };

            case 2:
              return compoundElement.Value.ToUShort().UShortToCrumbs();

            case 4:
              return compoundElement.Value.ToUInt().UInt32ToCrumbs();

            case 8:
              return compoundElement.Value.ToULong().ULongToCrumbs();

            default:
              throw new NotSupportedException();
          }

        case PropertyFormat.ImVersion:
        case PropertyFormat.VersionCrumb:
          // Both formats share one encoding built from the value's string form.
          return compoundElement.Value.ToString().ImVersionToCrumbs();

        case PropertyFormat.ImSupportedData:
          // Encodes as two zero bytes, whatever the value.
          return new byte[2];

        case PropertyFormat.Binary:
          return compoundElement.Value.ToByteArray();

        default:
          // Formats with no encoding return null, so callers must handle a missing buffer.
          return null;
      }
    }

    // ----

    public Crumb()
      : base(CRUMB_IMAGE_INDEX)
    {
      // The empty name keeps the CompoundProperty getter from looking anything up until a name is
      // assigned.
      this.CrumbProperty = "";
      m_CanReceive = true;
      m_Active = true;
    }

    // ----

    public static Crumb NewItem()
    {
      // Builds a fresh crumb whose ID is a new GUID and whose name is that GUID's string. It then
      // registers empty "<name>_Text" and "<name>_Description" resources in the factory parameter
      // set. When GetFactory returns null, the crumb has no parameter set and no resources.
      Crumb crumhb = new Crumb();
      crumhb.ID = System.Guid.NewGuid();
      crumhb.m_Name = crumhb.ID.ToString();
      crumhb.Visible = true;

      crumhb.ParameterSet = ParameterSet.GetFactory();
      if (crumhb.ParameterSet != null)
      {
        crumhb.ParameterSet.AddResource(crumhb.m_Name + "_Text", "");
        crumhb.ParameterSet.AddResource(crumhb.m_Name + "_Description", "");
      }

      return crumhb;
    }

    // ----

    public override void SetActive(bool active)
    {
      // Sets this crumb's flag, then passes the state to each child in Items. Every child must be
      // a ParameterSetItem, or the cast throws.
      this.Active = active;

      foreach (object child in this.Items)
      {
        ((ParameterSetItem)child).SetActive(active);
      }
    }
  }
}
