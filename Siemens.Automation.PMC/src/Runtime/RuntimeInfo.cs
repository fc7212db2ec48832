/*
 * Turns raw register reads from one device channel into numbers and display strings.
 * GetChannelValue and its siblings send ReadHoldingRegisters or ReadDiscreteInputs requests
 * through the device's communication channel. FormatChannelValue decodes the words according to
 * the channel's MeasurementFormatType, and the returned ChannelValueEventArgs carries the quality
 * in DataTransfer. UpdateData and ToOnlineValue store that result in LastValueEventArgs, and
 * ToValue formats the stored result rather than a parameter, so it must be set first. ToValue
 * picks a display style (SI-prefixed scaling, fixed decimals, temperatures, dropdown lookups,
 * durations or timestamps), and GetQuality appends the quality text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using System.Globalization;

namespace Siemens.Automation.PMC.Runtime
{
  /// <summary>
  /// Wraps a single IRuntimeInfo channel; every read, event and formatting call on an instance
  /// works on that channel and its Device.
  /// </summary>
  public class RuntimeInfo
  {
    /// <summary>
    /// Channel served by this instance; its Device supplies the communication channel, the time
    /// conversions and the device type checks used throughout.
    /// </summary>
    private readonly IRuntimeInfo m_RuntimeInfo;

    #region Event
    /// <summary>
    /// Raised only by UpdateData, with m_RuntimeInfo as sender; handlers are added and removed only
    /// through RegisterHandler and UnregisterHandler.
    /// </summary>
    private event ChannelValueEventHandler m_ChannelValueChangedEvent;
    #endregion

    #region ChannelValueEventArgs
    /// <summary>
    /// Last value an event have been triggered for.
    /// </summary>
    private ChannelValueEventArgs m_LastValueEventArgs;

    /// <summary>
    /// Last value an event have been triggered for.
    /// </summary>
    public ChannelValueEventArgs LastValueEventArgs
    {
      get
      {
        // Lazily creates an Offline placeholder, so ToValue never reads null before the first
        // UpdateData or ToOnlineValue call.
        if (m_LastValueEventArgs == null)
        {
          m_LastValueEventArgs = new ChannelValueEventArgs(m_RuntimeInfo, DataTransfer.Offline);
        }
        return m_LastValueEventArgs;
      }

      // Only UpdateData and ToOnlineValue replace the value, and both do it before anything is
      // formatted from it.
      private set
      {
        m_LastValueEventArgs = value;
      }
    }

    #endregion

    #region Factors to convert seconds to days and hours
    private const ulong SECONDS_PER_DAY = 86400;
    /// <summary>
    /// Used by the Hours display format to turn a count of seconds into whole hours.
    /// </summary>
    private const ulong SECONDS_PER_HOUR = 3600;
    #endregion

    /// <summary>
    /// Instance members that read or register the channel dereference this argument, so it must not
    /// be null.
    /// </summary>
    public RuntimeInfo(IRuntimeInfo runtimeInfo)
    {
      m_RuntimeInfo = runtimeInfo;
    }

    /// <summary>
    /// Subscribes only to the local event, which fires whenever UpdateData is called; this is
    /// separate from registering the channel with Runtime.
    /// </summary>
    public void RegisterHandler(ChannelValueEventHandler handler)
    {
      m_ChannelValueChangedEvent += handler;
    }

    /// <summary>
    /// Forwards this channel to the shared Runtime.Instance and passes the flag through unchanged.
    /// </summary>
    public void RegisterChannel(bool dontCareOfCommunicationState)
    {
      Runtime.Instance.RegisterChannel(m_RuntimeInfo, dontCareOfCommunicationState);
    }

    /// <summary>
    /// Passes the publisher along with the channel to Runtime; the matching UnregisterChannel
    /// overload takes the same publisher.
    /// </summary>
    public void RegisterChannelEventBased(IEventBasedPollingEventPublisher eventPublisher, bool dontCareOfCommunicationState)
    {
      Runtime.Instance.RegisterChannelEventBased(m_RuntimeInfo, eventPublisher, dontCareOfCommunicationState);
    }

    public void UnregisterHandler(ChannelValueEventHandler handler)
    {
      m_ChannelValueChangedEvent -= handler;
    }

    public void UnregisterChannel()
    {
      Runtime.Instance.UnregisterChannel(m_RuntimeInfo);
    }

    /// <summary>
    /// Counterpart of RegisterChannelEventBased; the parameterless UnregisterChannel calls a
    /// different Runtime overload without the publisher.
    /// </summary>
    public void UnregisterChannel(IEventBasedPollingEventPublisher eventPublisher)
    {
      Runtime.Instance.UnregisterChannel(m_RuntimeInfo, eventPublisher);
    }

    #region FormatValuesToK

    /// <summary>
    /// Rounds to the nearest ten and divides by 1000, giving thousands with two decimals: 4512
    /// becomes 451.2, rounds to 451 and ends as 4.51, shown as "4.51 kW" for unit "W". Math.Round
    /// rounds halves to even, so 452.5 becomes 452. The "k" is added only when the unit does not
    /// already start with it.
    /// </summary>
    public static string FormatValueToK(double value, string unit, string unScaledNumberFormat = "0.00")
    {
      // move decimal one to the left. eg. 4,51 -> 0,451
      value = value / 10;

      // round the value to full numbers. eg. 0,451 -> 0
      value = Math.Round(value);

      // move decimal two to the left. eg. 0 -> 0,00
      value = value / 100;

      return value.ToString(unScaledNumberFormat) + " " + (unit.StartsWith("k") ? unit : "k" + unit);
    }

    #endregion

    #region FormatValues
    /// <summary>
    /// Scales the value and adds a SI expression to the unit (e.g. 970,91 W).
    /// </summary>
    /// <param name="value">Value to scale</param>
    /// <param name="unit">Current unit without SI expression (e.g.: W)</param>
    /// <param name="unScaledNumberFormat"></param>
    /// <returns></returns>
    /// <remarks>
    /// Works for all values with an unit
    /// </remarks>
    public static string FormatValue(double value, string unit, string unScaledNumberFormat = "0.00")
    {
      double newValue;
      string newUnit;
      // Converts the input to the bare unit first, so a prefixed input like 970910 mW becomes
      // 970.91 W before a new prefix is chosen below.
      NormalizeValuesWithSI_Prefixes(value, unit, out newValue, out newUnit);
      // The bands compare the magnitude, so negative values get the same prefix and decimals as
      // positive ones. Each band applies its prefix factor and picks decimals that keep about four
      // significant digits; for example 4512 W lands in the under-10000 band and prints as "4.512
      // kW".
      double absoluteValue = Math.Abs(newValue);
      string numberFormat;

      // Zero keeps the bare unit and prints as "0.000".
      if (absoluteValue == 0)
      {
        numberFormat = "0.000";
      }
      else if (absoluteValue < 0.000001)
      {
        newValue = newValue * 1000000;
        newUnit = "µ" + newUnit;
        numberFormat = "";
      }
      else if (absoluteValue < 0.00001)
      {
        newValue = newValue * 1000000;
        newUnit = "µ" + newUnit;
        numberFormat = "0.000";
      }
      else if (absoluteValue < 0.0001)
      {
        newValue = newValue * 1000000;
        newUnit = "µ" + newUnit;
        numberFormat = "0.00";
      }
      else if (absoluteValue < 0.001)
      {
        newValue = newValue * 1000000;
        newUnit = "µ" + newUnit;
        numberFormat = "0.0";
      }
      else if (absoluteValue < 0.01)
      {
        newValue = newValue * 1000;
        newUnit = "m" + newUnit;
        numberFormat = "0.000";
      }
      else if (absoluteValue < 0.1)
      {
        newValue = newValue * 1000;
        newUnit = "m" + newUnit;
        numberFormat = "0.00";
      }
      else if (absoluteValue < 1)
      {
        newValue = newValue * 1000;
        newUnit = "m" + newUnit;
        numberFormat = "0.0";
      }
      else if (absoluteValue < 10)
      {
        numberFormat = "0.000";
      }
      else if (absoluteValue < 100)
      {
        numberFormat = "0.00";
      }
      else if (absoluteValue < 1000)
      {
        numberFormat = "0.0";
      }
      else if (absoluteValue < 10000)
      {
        newValue = newValue / 1000;
        newUnit = "k" + newUnit;
        numberFormat = "0.000";
      }
      else if (absoluteValue < 100000)
      {
        newValue = newValue / 1000;
        newUnit = "k" + newUnit;
        numberFormat = "0.00";
      }
      else if (absoluteValue < 1000000)
      {
        newValue = newValue / 1000;
        newUnit = "k" + newUnit;
        numberFormat = "0.0";
      }
      else if (absoluteValue < 10000000)
      {
        newValue = newValue / 1000000;
        newUnit = "M" + newUnit;
        numberFormat = "0.000";
      }
      else if (absoluteValue < 100000000)
      {
        newValue = newValue / 1000000;
        newUnit = "M" + newUnit;
        numberFormat = "0.00";
      }
      else if (absoluteValue < 1000000000)
      {
        newValue = newValue / 1000000;
        newUnit = "M" + newUnit;
        numberFormat = "0.0";
      }
      else if (absoluteValue < 10000000000)
      {
        newValue = newValue / 1000000000;
        newUnit = "G" + newUnit;
        numberFormat = "0.000";
      }
      else if (absoluteValue < 100000000000)
      {
        newValue = newValue / 1000000000;
        newUnit = "G" + newUnit;
        numberFormat = "0.00";
      }
      else if (absoluteValue < 1000000000000)
      {
        newValue = newValue / 1000000000;
        newUnit = "G" + newUnit;
        numberFormat = "0.0";
      }
      else if (absoluteValue < 10000000000000)
      {
        newValue = newValue / 1000000000000;
        newUnit = "T" + newUnit;
        numberFormat = "0.000";
      }
      else if (absoluteValue < 100000000000000)
      {
        newValue = newValue / 1000000000000;
        newUnit = "T" + newUnit;
        numberFormat = "0.00";
      }
      else if (absoluteValue < 1000000000000000)
      {
        newValue = newValue / 1000000000000;
        newUnit = "T" + newUnit;
        numberFormat = "0.0";
      }
      else if (absoluteValue >= 1000000000000000)
      {
        newValue = newValue / 1000000000000;
        newUnit = "T" + newUnit;
        numberFormat = "0";
      }
      else
      {
        numberFormat = unScaledNumberFormat;
      }

      return newValue.ToString(numberFormat) + " " + newUnit;
    }

    /// <summary>
    /// Electrical Voltage
    /// </summary>
    /// <param name="aDouble"></param>
    /// <returns></returns>
    public static double FormatValue(double aDouble)
    {
      // Truncates toward negative infinity at two decimals: 230.478 becomes 230.47, and -1.234
      // becomes -1.24.
      return Math.Floor(aDouble * 100) / 100;
    }

    /// <summary>
    /// Electrical Voltage (Temperature in K to change to °C)
    /// </summary>
    /// <param name="aDouble"></param>
    /// <returns></returns>
    public static double FormatValueKelvinToCelsius(double aDouble)
    {
      // The Kelvin value is truncated to two decimals before 273.15 is subtracted, so 300.159 K
      // becomes 300.15 and then about 27 °C.
      return Math.Floor(aDouble * 100) / 100 - 273.15;
    }

    /// <summary>
    /// Electrical Voltage (Temperature in K to change to °F)
    /// </summary>
    /// <param name="aDouble"></param>
    /// <returns></returns>
    public static double FormatValueKelvinToFahrenheit(double aDouble)
    {
      // Applies the same truncation and Celsius step, then multiplies by 9/5 and adds 32; 300.15 K
      // gives 27 °C and then 80.6 °F.
      return (Math.Floor(aDouble * 100) / 100 - 273.15) * 9D / 5D + 32D; ;
    }
    #endregion

    #region Quality

    /// <summary>
    /// The InvalidData, InvalidDataNoValue and Overflow texts get a leading space because
    /// ToOnlineValue appends them after a formatted value. The other named states are returned on
    /// their own, and any other state, including ValidData, adds nothing.
    /// </summary>
    public static string GetQuality(DataTransfer dataTransfer)
    {
      switch (dataTransfer)
      {
        case DataTransfer.InvalidData:
        case DataTransfer.InvalidDataNoValue:
          return " " + Properties.Resource.DataTransferInvalidData;
        case DataTransfer.Offline:
          return Properties.Resource.DataTransferOfflineNoLeadingSpace;
        case DataTransfer.NotSupported:
          return Properties.Resource.DataTransferNotSupported;
        case DataTransfer.CommunicationFault:
          return Properties.Resource.DataTransferCommunicationFault;
        case DataTransfer.NotAvailable:
          return Properties.Resource.NotAvailable;
        case DataTransfer.NotInRange:
          return Properties.Resource.NotInRange;
        case DataTransfer.Overflow:
          return " " + Properties.Resource.Overflow;
        default:
          return "";
      }
    }

    #endregion

    /// <summary>
    /// Reads the channel's registers, decodes them with FormatChannelValue, then checks each
    /// related item for extra quality or timestamp information. Later items can overwrite the
    /// DataTransfer set by earlier items or by the decoding, so the last one to set it wins. When
    /// canReceive is false, the args come back as ValidData without a value, timestamp or raw data
    /// being set here.
    /// </summary>
    public ChannelValueEventArgs GetChannelValue(IAddress address, bool canReceive, int scale, MeasurementFormatType formatType,
      IEnumerable<IParameterSetItem> items)
    {
      // The default timestamp is the read time. FormatChannelValue or a Timestamp item may replace
      // it, and a filtered channel item resets it to default.
      DateTime timestamp = DateTime.UtcNow;
      ChannelValueEventArgs e = new ChannelValueEventArgs(m_RuntimeInfo, DataTransfer.ValidData);
      // Check if communication channel is open.
      if (!canReceive)
      {
        return e;
      }

      // Possibly obsolete -- Request is queued and this check is dependent on the state at queuing time.
      if (!m_RuntimeInfo.Device.CommunicationChannel.State().IsConnected())
      {
        // A disconnected channel yields Offline without sending any request.
        e.DataTransfer = DataTransfer.Offline;
        return e;
      }

      // ActionSucceed is read right after Process returns; a failed main read becomes
      // CommunicationFault, and no items are examined in that case.
      ReadHoldingRegistersRequest request = m_RuntimeInfo.Device.CommunicationChannel.CreateRequest("ReadHoldingRegisters", address) as ReadHoldingRegistersRequest;
      m_RuntimeInfo.Device.CommunicationChannel.Process(request);
      if (((IRequest)request).ActionSucceed)
      {
        ushort[] rawData = request.Data;
        // Decoding happens before the items loop, so value reflects only the main read. rawData is
        // reused below and ends up holding the data of the last successful item read, which is
        // what gets stored in e.RawData.
        double value = FormatChannelValue(m_RuntimeInfo, scale, formatType, e, rawData, ref timestamp);
        #region IParameterSetItem->Data/NotSupported
        foreach (IParameterSetItem item in items)
        {
          // Each property byte item that is not filtered out by supported tags is read with a
          // request of its own.
          var propertyByte = item as IPropertyByte;
          // check if the current property byte is even supported by the device!
          if (propertyByte != null && !item.FilteredBySupportedTags())
          {
            ReadHoldingRegistersRequest request_2 = m_RuntimeInfo.Device.CommunicationChannel.CreateRequest("ReadHoldingRegisters", propertyByte) as ReadHoldingRegistersRequest;
            m_RuntimeInfo.Device.CommunicationChannel.Process(request_2);
            if (((IRequest)request_2).ActionSucceed)
            {
              rawData = request_2.Data;
              ushort nonScaledValue = 0;
              // Both cases bring three bits into the 0x70 position: LowByte shifts bits 12-14 down
              // by 8, and HighByte keeps bits 4-6 where they are. Any other format type leaves
              // nonScaledValue at 0.
              switch (propertyByte.PropertyByteFormatType)
              {
                case PropertyByteFormatType.LowByte:
                  nonScaledValue = TransportValueConverter.TransportValueToUInt16(rawData);
                  nonScaledValue = (ushort)((nonScaledValue & 0x7000) >> 8);
                  break;
                case PropertyByteFormatType.HighByte:
                  nonScaledValue = (ushort)(TransportValueConverter.TransportValueToUInt16(rawData) & 0x70);
                  break;             
              }
              // When all three bits are set, DataTransfer is left unchanged. Otherwise a clear
              // 0x40 bit gives NotAvailable, then a clear 0x10 bit gives NotInRange, and else
              // NotSupported. So 0x50 gives NotSupported, 0x60 gives NotInRange, and 0x30 or 0
              // gives NotAvailable.
              if (nonScaledValue != 0x70)
              {
                if ((nonScaledValue & 0x40) == 0)
                {
                  e.DataTransfer = DataTransfer.NotAvailable;
                }
                else if((nonScaledValue & 0x10) == 0)
                {
                  e.DataTransfer = DataTransfer.NotInRange;
                }
                else
                {
                  e.DataTransfer = DataTransfer.NotSupported;
                }
               
              }
            }
            else
            {
              e.DataTransfer = DataTransfer.CommunicationFault;
            }
          }

          // A compound element whose parent is a status bit with the bit present takes its quality
          // from EvaluateStatusBit, overriding anything set before.
          var compoundElement = item as ICompoundElement;
          if (compoundElement != null)
          {
            var statusBit = item.Parent as IStatusBit;
            if (statusBit != null && statusBit.StatusBitPresent)
            {
              e.DataTransfer = statusBit.EvaluateStatusBit();
            }
          }

          // Channel items supply the timestamp. A Timestamp-format item is read and then decoded
          // by the device. A channel filtered out by supported tags resets the timestamp to
          // default, and ToValue treats that as no timestamp because its Ticks are 0.
          var measurement = item as IChannel;
          if (measurement != null)
          {
            if (!measurement.FilteredBySupportedTags())
            {
              if (measurement.MeasurementFormatType == MeasurementFormatType.Timestamp)
              {
                ReadHoldingRegistersRequest request_3 = m_RuntimeInfo.Device.CommunicationChannel.CreateRequest("ReadHoldingRegisters", measurement) as ReadHoldingRegistersRequest;

                m_RuntimeInfo.Device.CommunicationChannel.Process(request_3);

                if (((IRequest)request_3).ActionSucceed)
                {
                  rawData = request_3.Data;
                  timestamp = m_RuntimeInfo.Device.TransportValueToDateTime(rawData);
                }
                else
                {
                  e.DataTransfer = DataTransfer.CommunicationFault;
                }
              }
            }
            else
            {
              timestamp = default(DateTime);
            }
          }
        }
        #endregion

        // Value and raw data are stored even when an item set a non-valid DataTransfer; the
        // formatting methods decide later what to show.
        e.Timestamp = timestamp;
        e.Value = value;
        e.RawData = rawData;

      }
      else
      {
        e.DataTransfer = DataTransfer.CommunicationFault;
      }
      return e;
    }

    /// <summary>
    /// Reads the channel through the Process overload that takes this instance and reports success,
    /// then keeps one byte of the first word. The args start as ValidData with NaN, so a call with
    /// canReceive false returns a NaN value marked valid.
    /// </summary>
    public ChannelValueEventArgs GetChannelValuePropertyByte(bool canReceive, PropertyByteFormatType propertyByteFormatType)
    {
      DateTime timestamp = DateTime.UtcNow;
      ChannelValueEventArgs e = new ChannelValueEventArgs()
      {
        Channel = m_RuntimeInfo,
        Value = double.NaN,
        DataTransfer = DataTransfer.ValidData,
        Timestamp = timestamp,
      };
      // Check if communication channel is open.
      if (canReceive)
      {
        IRequest request;
        if (m_RuntimeInfo.Device.CommunicationChannel.Process(out request, "ReadHoldingRegisters", this))
        {
          double value = double.NaN;
          ushort[] rawData = (request as ReadHoldingRegistersRequest).Data;
          // LowByte takes bits 8-15 of the 16-bit word and HighByte takes bits 0-7, so 0x1234
          // gives 18 or 52; any other type keeps NaN.
          switch (propertyByteFormatType)
          {
            case PropertyByteFormatType.LowByte:
              {
                value = (TransportValueConverter.TransportValueToUInt16(rawData) & 0xFF00) >> 8;
                break;
              }
            case PropertyByteFormatType.HighByte:
              {
                value = TransportValueConverter.TransportValueToUInt16(rawData) & 0xFF;
                break;
              }
          }
          e.Timestamp = timestamp;
          e.Value = value;
        }
        else
        {
          // If no request was handed back, the result is reported as Offline; a request that
          // exists but failed is a CommunicationFault.
          if (request == null)
          {
            e.DataTransfer = DataTransfer.Offline;
          }
          else
          {
            e.DataTransfer = DataTransfer.CommunicationFault;
          }
        }
      }
      return e;
    }

    public ChannelValueEventArgs GetChannelValueStatusChannel(IAddress statusChannel)
    {
      // Reads one discrete input. When the channel is not connected, no request is sent and the
      // args are returned as constructed, with ValidData.
      ChannelValueEventArgs e = new ChannelValueEventArgs(m_RuntimeInfo, DataTransfer.ValidData);
      // Possibly obsolete
      if (m_RuntimeInfo.Device.CommunicationChannel.State().IsConnected())
      {
        ReadDiscreteInputsRequest request = m_RuntimeInfo.Device.CommunicationChannel.CreateRequest("ReadDiscreteInputs", statusChannel) as ReadDiscreteInputsRequest;
        m_RuntimeInfo.Device.CommunicationChannel.Process(request);

        if (((IRequest)request).ActionSucceed)
        {
          // Only the first element of the returned array is read.
          var data = request.Data;
          // Status Channel returns 1 or 0.
          e.Value = data[0] ? 1 : 0;
        }
        else
        {
          e.DataTransfer = DataTransfer.CommunicationFault;
        }
      }
      return e;
    }

    /// <summary>
    /// Decodes register words into a double according to formatType, may replace timestamp through
    /// the ref parameter, and may downgrade e.DataTransfer. Formats that carry no number leave NaN,
    /// and format types without a case throw NotSupportedException. After decoding, some device
    /// types mark data made only of 0xFFFF words as having no value.
    /// </summary>
    public static double FormatChannelValue(IRuntimeInfo runtimeInfo, int scale, MeasurementFormatType formatType, ChannelValueEventArgs e, ushort[] data, ref DateTime timestamp)
    {
      double value = double.NaN;
      switch (formatType)
      {
        case MeasurementFormatType.Compound:
          // The word count picks the integer width: 1, 2 or 4 words map to 16, 32 or 64 bits, and
          // any other length leaves NaN. No scale is applied.
          switch (data.Length)
          {
            case 1:
              value = TransportValueConverter.TransportValueToInt16_BytesSwaped(data);
              break;
            case 2:
              value = TransportValueConverter.TransportValueToInt32_BytesSwaped(data);
              break;
            case 4:
              value = TransportValueConverter.TransportValueToInt64_BytesSwaped(data);
              break;
          }
          break;
        case MeasurementFormatType.Double:
          // Double is not scaled, unlike Float; a NaN result is reported as NotSupported.
          value = TransportValueConverter.TransportValueToDouble(data);
          if (double.IsNaN(value))
            e.DataTransfer = DataTransfer.NotSupported;
          break;
        case MeasurementFormatType.Float:
          // NaN marks the value NotSupported and infinity marks it InvalidDataNoValue, but the
          // value is still scaled and returned.
          value = TransportValueConverter.TransportValueToFloat(data);
          if (double.IsNaN(value))
          {
            e.DataTransfer = DataTransfer.NotSupported;
          }
          else if (double.IsInfinity(value))
          {
            e.DataTransfer = DataTransfer.InvalidDataNoValue;
          }
          value = ScaleValue(scale, value);
          break;
        #region Integer
        case MeasurementFormatType.Integer32:
          value = ScaleValue(scale, TransportValueConverter.TransportValueToInt32(data));
          break;
        case MeasurementFormatType.Integer32RegistersSwaped:
          value = ScaleValue(scale, TransportValueConverter.TransportValueToInt32_RegistersSwaped(data));
          break;
        #region PAC related extensions
        case MeasurementFormatType.Integer32_PAC1500:
          // This is integer division before scaling, so the remainder is dropped: a raw 123456
          // becomes 12.
          value = ScaleValue(scale, TransportValueConverter.TransportValueToInt32(data) / 10000);
          break;
        case MeasurementFormatType.Integer32_PAC1600:
          int extendend_scale_flag;
          // Reads another channel of the same device by name through its GetChannelValue. A
          // positive value there adds one to the scale, which means one more factor of ten.
          if (runtimeInfo.Device.ParameterSetChannels.Get<IRuntimeInfo>("PAC1600LowerHigherResolution").GetChannelValue().Value > 0.0)
          {
            extendend_scale_flag = 1;
          }
          else
          {
            extendend_scale_flag = 0;
          }
          value = ScaleValue(scale + extendend_scale_flag, TransportValueConverter.TransportValueToInt32(data));
          break;
        case MeasurementFormatType.Integer64_PAC1500:
          // Combines the two 32-bit halves in decimal, not binary: the first pair times 10^9 plus
          // the second pair. With halves 2 and 500 and scale 0 the sum is 2000000500, which the
          // division then turns into 200000.05.
          value = ScaleValue(scale,
            TransportValueConverter.TransportValueToUInt32(new[] { data[0], data[1] }) * 1000000000ul +
            TransportValueConverter.TransportValueToUInt32(new[] { data[2], data[3] }));
          value /= 10000;
          break;
        #endregion
        #endregion
        #region Unsigned
        case MeasurementFormatType.Unsigned32:
          value = ScaleValue(scale, TransportValueConverter.TransportValueToUInt32(data));
          break;
        // Uses the same resolution lookup as Integer32_PAC1600, applied to an unsigned 32-bit
        // value.
        case MeasurementFormatType.Unsigned32_PAC1600:
          int extendend_scale_factor;
          if (runtimeInfo.Device.ParameterSetChannels.Get<IRuntimeInfo>("PAC1600LowerHigherResolution").GetChannelValue().Value > 0.0)
          {
            extendend_scale_factor = 1;
          }
          else
          {
            extendend_scale_factor = 0;
          }
          value = ScaleValue(scale + extendend_scale_factor, TransportValueConverter.TransportValueToUInt32(data));
          break;
        case MeasurementFormatType.Unsigned64:
          value = ScaleValue(scale, TransportValueConverter.TransportValueToUInt64(data));
          break;
        #region Uncommon PDIF Format which swaps the bytes
        case MeasurementFormatType.Unsigned32BytesSwaped:
          value = ScaleValue(scale, TransportValueConverter.TransportValueToUInt32_BytesSwaped(data));
          break;
        // Uses four words: two for the value and two for a count of seconds added to a fixed base
        // date. When both first words are 0xFFFF there is no value, so NaN is returned and the
        // timestamp is left unchanged.
        case MeasurementFormatType.Unsgined32BytesSwapedTimeStamp:
          if (data[0] == ushort.MaxValue && data[1] == ushort.MaxValue)
          {
            value = double.NaN;
          }
          else
          {
            value = ScaleValue(scale, TransportValueConverter.TransportValueToUInt32_BytesSwaped(data.Take(2).ToArray()));
            timestamp = new DateTime(1999, 12, 31) + new TimeSpan(0, 0, (int)TransportValueConverter.TransportValueToUInt32_BytesSwaped(data.Skip(2).ToArray()));
          }
          break;
        // Same layout with a float value; NaN and infinity set the quality as in the Float case,
        // and the value is still scaled.
        case MeasurementFormatType.FloatBytesSwapedTimeStamp:
          if (data[0] == ushort.MaxValue && data[1] == ushort.MaxValue)
          {
            value = double.NaN;
          }
          else
          {
            value = TransportValueConverter.TransportValueToFloat(data.Take(2).ToArray());
            if (double.IsNaN(value))
            {
              e.DataTransfer = DataTransfer.NotSupported;
            }
            else if(double.IsInfinity(value))
            {
              e.DataTransfer = DataTransfer.InvalidDataNoValue;
            }
            value = ScaleValue(scale, value);
            timestamp = new DateTime(1999, 12, 31) + new TimeSpan(0, 0, (int)TransportValueConverter.TransportValueToUInt32_BytesSwaped(data.Skip(2).ToArray()));
          }
          break;
        case MeasurementFormatType.FloatBytesSwappedTimeStamp3WL10:
          // The converter returns both value and timestamp; no scale and no quality checks are
          // applied.
          value = TransportValueConverter.TransportValueToFloatSwappedBytesTimestamp(data, out timestamp);
          break;

        // Same layout as the bytes-swapped timestamp case, but decoded with registers swapped and
        // counted from a different base date.
        case MeasurementFormatType.Unsgined32RegistersSwappedTimeStamp3WL10:
          if (data[0] == ushort.MaxValue && data[1] == ushort.MaxValue)
          {
            value = double.NaN;
          }
          else
          {
            value = ScaleValue(scale, TransportValueConverter.TransportValueToUInt32_RegistersSwapped(data.Take(2).ToArray()));
            timestamp = new DateTime(2000, 1, 1) + new TimeSpan(0, 0, (int)TransportValueConverter.TransportValueToUInt32_RegistersSwapped(data.Skip(2).ToArray()));
          }
          break;
        case MeasurementFormatType.Unsgined32RegistersSwappedTimeStamp:
          if (data[0] == ushort.MaxValue && data[1] == ushort.MaxValue)
          {
            value = double.NaN;
          }
          else
          {
            value = ScaleValue(scale, TransportValueConverter.TransportValueToUInt32_RegistersSwapped(data.Take(2).ToArray()));
            timestamp = new DateTime(1999, 12, 31) + new TimeSpan(0, 0, (int)TransportValueConverter.TransportValueToUInt32_RegistersSwapped(data.Skip(2).ToArray()));
          }
          break;
        #endregion
        #endregion
        #region Unsigned16
        case MeasurementFormatType.Unsigned:
        case MeasurementFormatType.Unsigned16:
          value = ScaleValue(scale, TransportValueConverter.TransportValueToUInt16(data));
          break;

        // The value comes from the first word only. The timestamp seconds come from the words from
        // index 2 on, so word 1 is not read, and only a first word of 0xFFFF marks no value.
        case MeasurementFormatType.Unsigned16TimeStamp:
          if (data[0] == ushort.MaxValue)
          {
            value = double.NaN;
          }
          else
          {
            value = ScaleValue(scale, TransportValueConverter.TransportValueToUInt16(data.Take(1).ToArray()));
            timestamp = new DateTime(1999, 12, 31) + new TimeSpan(0, 0, (int)TransportValueConverter.TransportValueToUInt32_BytesSwaped(data.Skip(2).ToArray()));
          }
          break;
        #endregion
        #region Integer16

        case MeasurementFormatType.Integer16:
          value = ScaleValue(scale, TransportValueConverter.TransportValueToInt16(data));
          break;
        case MeasurementFormatType.GroupMessage:
          // Any nonzero word becomes 1 and zero stays 0; scale is ignored.
          value = TransportValueConverter.TransportValueToInt16(data) == 0 ? 0 : 1;
          break;
        #endregion
        #region LowByte/HighByte and LowByte Signed /HighByte Signed
        // LowByte takes bits 8-15 and HighByte takes bits 0-7, as in GetChannelValuePropertyByte.
        // The signed variants reinterpret that byte as sbyte, so 0xFF becomes -1.
        case MeasurementFormatType.LowByte:
          byte lowByte = (byte)((TransportValueConverter.TransportValueToUInt16(data) & 0xFF00) >> 8);
          value = ScaleValue(scale, lowByte);
          break;
        case MeasurementFormatType.HighByte:
          byte highByte = (byte)(TransportValueConverter.TransportValueToUInt16(data) & 0xFF);
          value = ScaleValue(scale, highByte);
          break;
        case MeasurementFormatType.LowByteSigned:
          sbyte lowByteSigned = (sbyte)((TransportValueConverter.TransportValueToInt16(data) & 0xFF00) >> 8);
          value = ScaleValue(scale, lowByteSigned);
          break;
        case MeasurementFormatType.HighByteSigned:
          sbyte highByteSigned = (sbyte)(TransportValueConverter.TransportValueToInt16(data) & 0xFF);
          value = ScaleValue(scale, highByteSigned);
          break;
        //write protection for PAC2200 and PAC3200
        case MeasurementFormatType.WriteProtectionForPAC3x20:
          // Uses e.Channel as the compound, unpacks the words into crumbs on it, and pushes each
          // active element's bits into its Content. value ends as the first byte of the last
          // active element's content, and stays NaN when the channel is not a compound or has no
          // active elements.
          ICompound compound = e.Channel as ICompound;
          if (compound != null)
          {
            compound.Value.SetValue(TransportValueConverter.TransportValueToCrumbs(data), compound.Scale);
            foreach (ICompoundElement ce in compound.GetActiveCompoundElements())
            {
              ce.Content = ParameterSetItemInstanceCompoundStatus.DistributeBitCrumb(compound.Value.ToByteArray(), ce.BitOffset, ce.BitCount);
              //write protection
              value = ce.Content[0];
            }
          }
          break;
        #endregion
        case MeasurementFormatType.FloatTimestamp:
          // Value and timestamp both come from the converter; a NaN value is reported as
          // NotSupported.
          value = TransportValueConverter.TransportValueToFloatTimestamp(data, out timestamp);
          if (double.IsNaN(value))
            e.DataTransfer = DataTransfer.NotSupported;
          break;

        // Text and the group below carry no number here, so value stays NaN. GetChannelValue still
        // keeps the raw words in e.RawData for display, for example GetUUID for UUID_BCM.
        case MeasurementFormatType.Text:
          break;

        case MeasurementFormatType.Format7_3WL:
        case MeasurementFormatType.Format10_3WL:
        case MeasurementFormatType.Format103_3WL:
        case MeasurementFormatType.Format138_3WL:
        case MeasurementFormatType.Format406_3WL:
        case MeasurementFormatType.Format412_3WL:
        case MeasurementFormatType.UUID_BCM:
        case MeasurementFormatType.RevesreRegisters:
          break;

        case MeasurementFormatType.MessageFormat_3WL:
          {
            DataTransfer messageTransfer;
            // The converter decides the quality as well as the value and timestamp, replacing
            // whatever DataTransfer e had.
            value = TransportValueConverter.TransportValueToMessageFormat_3WL(data, out timestamp, out messageTransfer);
            e.DataTransfer = messageTransfer;
            break;
          }

        case MeasurementFormatType.Timestamp:
          // Only the timestamp is decoded, by the device; value stays NaN.
          timestamp = runtimeInfo.Device.TransportValueToDateTime(data);
          break;

        case MeasurementFormatType.Harmonics_3WL:
          // The high byte is a signed decimal exponent and the low byte an unsigned mantissa: word
          // 0xFE19 gives exponent -2 and mantissa 25, so 25 × 10^-2 = 0.25 before scaling.
          sbyte exp = (sbyte)((TransportValueConverter.TransportValueToInt16(data) & 0xFF00) >> 8);
          byte mant = Convert.ToByte(TransportValueConverter.TransportValueToInt16(data) & 0xFF);
          value = ScaleValue(scale, mant * Math.Pow(10, exp));
          if (double.IsNaN(value))
          {
            e.DataTransfer = DataTransfer.NotSupported;
          }
          break;
        // Only the seconds count is kept as the value; the Timestamp display format turns it back
        // into a date.
        case MeasurementFormatType.SnGTimestamp:
          // Seconds is the whole count of seconds since 1970, not a 0-59 component.
          value = TransportValueConverter.TransportValueToSnGTimestamp(data).Seconds;
          break;


        case MeasurementFormatType.FloatSnGTimestamp:
          value = TransportValueConverter.TransportValueToFloatSnGTimestamp(data, out timestamp);
          break;
        case MeasurementFormatType.PACTimeStamp:
          // Only the timestamp is decoded; the Timestamp display format shows it without the
          // device's UtcToLocal conversion.
          timestamp = TransportValueConverter.TransportValueToPACTimestamp(data);
          break;
        case MeasurementFormatType.TimestampOn3Bytes:
          timestamp = TransportValueConverter.TransportValueToDateTime3Bytes(data);
          break;
        // The Modbus-device variants multiply by scale directly instead of using it as a power of
        // ten: scale 2 and raw 150 give 300, not 15000.
        case MeasurementFormatType.Float_ModbusDevice:
          value = TransportValueConverter.TransportValueToFloat(data);
          if (double.IsNaN(value))
          {
            e.DataTransfer = DataTransfer.NotSupported;
          }
          else if (double.IsInfinity(value))
          {
            e.DataTransfer = DataTransfer.InvalidDataNoValue;
          }
          value = scale * value;
          break;
        case MeasurementFormatType.Integer16_ModbusDevice:
          value = scale * TransportValueConverter.TransportValueToInt16(data);
          break;
        case MeasurementFormatType.Integer32_ModbusDevice:
          value = scale * TransportValueConverter.TransportValueToInt32(data);
          break;
        case MeasurementFormatType.Unsigned16_ModbusDevice:
          value = scale * TransportValueConverter.TransportValueToUInt16(data);
          break;
        case MeasurementFormatType.Unsigned32_ModbusDevice:
          value = scale * TransportValueConverter.TransportValueToUInt32(data);
          break;
        case MeasurementFormatType.Unsigned64_ModbusDevice:
          value = scale * (int)TransportValueConverter.TransportValueToUInt64(data);
          break;
        case MeasurementFormatType.TextTimeStamp:
          // The text length passed is twice the register count, and the text is parsed with the
          // current culture; DateTime.Parse throws FormatException on text it cannot parse.
          timestamp = DateTime.Parse(TransportValueConverter.TransportValueToText(data, data.Length * 2));
          break;
        default:
          throw new NotSupportedException(string.Format(
            "Channel.GetChannelValue Name = {0}, FormatType = {1} not supported", runtimeInfo.Name,
            formatType));
      }

      // Runs after decoding for every format. On MCCBDevice and BDSDevice, data made only of
      // 0xFFFF words is marked as having no value. All is true for an empty array, so empty data
      // is marked as well.
      if (runtimeInfo != null)
      {
        if (runtimeInfo.Device is MCCBDevice || runtimeInfo.Device is BDSDevice)
        {
          if (data.All(x => x == ushort.MaxValue))
            e.DataTransfer = DataTransfer.InvalidDataNoValue;
        }
      }

      // Breaker devices also treat words of 0x7FFF as missing, in any mix with 0xFFFF.
      if (runtimeInfo != null && runtimeInfo.Device is BreakerDevice)
      {
        if (data.All(x => (x == ushort.MaxValue || x == short.MaxValue)))
          e.DataTransfer = DataTransfer.InvalidDataNoValue;
      }

      return value;
    }

    public void UpdateData(ChannelValueEventArgs e)
    {
      // The args are stored before the event is raised, so handlers that read LastValueEventArgs
      // already see the new value.
      LastValueEventArgs = e;
      if (m_ChannelValueChangedEvent != null)
      {
        m_ChannelValueChangedEvent(m_RuntimeInfo, e);
      }
    }

    public string ToOfflineValue(string unit)
    {
      // Returns the same offline text that GetQuality returns for Offline.
      return Properties.Resource.DataTransferOfflineNoLeadingSpace;
    }

    public string ToOnlineValue(ChannelValueEventArgs channelValueEventArgs, string unit, DisplayFormatType displayFormat, MeasurementFormatType formatType,
      RuntimeDisplayValue runtimeDisplayValue)
    {
      // The args are stored first because ToValue formats LastValueEventArgs, not a parameter.
      // ValidData, InvalidData and Overflow show the formatted value followed by the quality
      // suffix. NotSupported on the two device types matched by name below shows "---", and every
      // other state shows only the quality text.
      LastValueEventArgs = channelValueEventArgs;
      if (channelValueEventArgs.DataTransfer == DataTransfer.ValidData ||
          channelValueEventArgs.DataTransfer == DataTransfer.InvalidData ||
          channelValueEventArgs.DataTransfer == DataTransfer.Overflow)
      {
        // Initialize a new variable with displayFormat
        DisplayFormatType retrivedFormatType = displayFormat;
        // A RawValue request bypasses unit, format and quality, and prints the double with default
        // formatting.
        if (runtimeDisplayValue.IsSet(RuntimeDisplayValue.RawValue))
        {
          return channelValueEventArgs.Value.ToString();
        }
        else if (formatType == MeasurementFormatType.UUID_BCM)
        {
          return GetUUID(channelValueEventArgs.RawData);
        }
        else
        {
          // On the two device types matched by name, percent values of 999 or more show "---"
          // instead of a number.
          if (unit == "%" && channelValueEventArgs.Value >= 999)
          {
            if ((m_RuntimeInfo.Device.GetType().Name == "PAC3200TDevice") || (m_RuntimeInfo.Device.GetType().Name == "PAC2200Device"))
            {
              return "---";
            }
          }
        }
        // For ValidData, GetQuality adds nothing; InvalidData and Overflow append their text after
        // a space.
        return ToValue(unit, retrivedFormatType, formatType) + GetQuality(channelValueEventArgs.DataTransfer);
      }
      else if(channelValueEventArgs.DataTransfer == DataTransfer.NotSupported)
      {
        if ((m_RuntimeInfo.Device.GetType().Name == "PAC3200TDevice") || (m_RuntimeInfo.Device.GetType().Name == "PAC2200Device"))
        {
          return "---";
        }
        else
          return GetQuality(channelValueEventArgs.DataTransfer);
      }
      else
        return GetQuality(channelValueEventArgs.DataTransfer);
    }

    public string ToOnlineValueBitCrumb(ICompoundElement compoundElement, ChannelValueEventArgs channelValueEventArgs, RuntimeDisplayValue runtimeDisplayValue)
    {
      // Derives the value of one bit group of a compound from the compound's args, builds new args
      // for that element, and formats them through ToOnlineValue. That call also makes these
      // derived args this instance's LastValueEventArgs.
      double bitCrumbValue = compoundElement.GetBitCrumbValue(channelValueEventArgs.Value);
      // The element's quality starts as the compound's quality; a present status bit overrides it
      // only when the compound data is valid.
      channelValueEventArgs.DataTransferBitRelated = channelValueEventArgs.DataTransfer;
      var statusBitCompoundElement = compoundElement as IStatusBit;
      if (statusBitCompoundElement != null && statusBitCompoundElement.StatusBitPresent)
      {
        if (channelValueEventArgs.DataTransfer == DataTransfer.ValidData)
        {
          channelValueEventArgs.DataTransferBitRelated = statusBitCompoundElement.EvaluateStatusBit();
        }
      }
      // BDS430 calculates a voltage value with an offset.
      if (compoundElement.Compound.RegisterCount == 120 || compoundElement.Compound.RegisterCount == 10)
      {
        // Register counts of 120 or 10 compute the crumb from the raw words instead of the double
        // value. The reversed-register check below runs afterwards and wins when both apply.
        bitCrumbValue = compoundElement.GetBitCrumbValue(channelValueEventArgs.RawData);
      }
      //For bigendian word swap  is required ie start reading from the reverse :-  Based on PAC2200-6557-01 (The requirement is to read the 6 word values in reverse order
      if (compoundElement.Compound.MeasurementFormatType == MeasurementFormatType.RevesreRegisters && channelValueEventArgs.RawData != null)
      {
        // The word order is reversed before extraction; Enumerable.Reverse yields a new sequence,
        // so e.RawData itself is not changed.
        bitCrumbValue = compoundElement.GetBitCrumbValue(channelValueEventArgs.RawData.Reverse().ToArray());
      }

      // The timestamp is carried over and the element becomes the channel, so dropdown lookups in
      // ToValue use the element's own collection.
      ChannelValueEventArgs channel = new ChannelValueEventArgs(bitCrumbValue, channelValueEventArgs.Timestamp, (IRuntimeInfo)compoundElement,
          channelValueEventArgs.DataTransferBitRelated);
      // convert to online value
      return ToOnlineValue(channel, ((IChannel)compoundElement).Unit, compoundElement.DisplayFormat, compoundElement.MeasurementFormatType, runtimeDisplayValue);
    }

    /// <summary>
    /// Builds text from each register's two bytes, B1 before B0, and inserts "-" before the
    /// register at index Length/2 (index 2 for four registers). Zero bytes are skipped and a byte
    /// of 10 becomes a space. Other bytes are written as hex without padding, so 0x05 gives "5".
    /// </summary>
    private string GetUUID(ushort[] values)
    {
      StringBuilder TempAString = new StringBuilder(200);
      TransportValueConverter.Union u = new TransportValueConverter.Union();
      for (int i = 0; i < values.Length; i++)
      {
        if (i == values.Length / 2)
          TempAString.Append("-");
        u.UShort = values[i];
        if (u.B1 != 0)
        {
          if (u.B1 == 10)
            TempAString.Append(" ");
          else
            TempAString.Append(string.Format("{0:X}", u.B1));
        }
        if (u.B0 != 0)
        {
          if (u.B0 == 10)
            TempAString.Append(" ");
          else
            TempAString.Append(string.Format("{0:X}", u.B0));
        }
      }
      return TempAString.ToString();
    }


    #region Private Methods/Helpers
    private string ToValue(string unit, DisplayFormatType displayFormat, MeasurementFormatType formatType)
    {
      // Formats LastValueEventArgs, never a parameter, so callers must set it first. A NaN value
      // of the listed numeric format types shows the not-valid text, unless the display format is
      // one of the dropdown or timestamp styles, which go on to the switch below. The timestamp
      // variants append the device-local time after "  -  ".
      var lastTimestamp = LastValueEventArgs.Timestamp;
      if (double.IsNaN(LastValueEventArgs.Value))
        switch (formatType)
        {
          case MeasurementFormatType.Double:
          case MeasurementFormatType.Float:
          case MeasurementFormatType.Float_ModbusDevice:
          case MeasurementFormatType.Unsgined32BytesSwapedTimeStamp:
          case MeasurementFormatType.FloatBytesSwapedTimeStamp:
          case MeasurementFormatType.Unsigned16TimeStamp:
            switch (displayFormat)
            {
              case DisplayFormatType.Dropdown:
              case DisplayFormatType.Timestamp:
              case DisplayFormatType.Timestamp_Dropdown:
              case DisplayFormatType.NormalDateTime:
              case DisplayFormatType.Timestamp_3Bytes:
                break;
              default:
                return Properties.Resource.NotValidData;
            }
            break;
        }

      switch (displayFormat)
      {
        case DisplayFormatType.Scale:
          // Scale to display unit
          return FormatValue(LastValueEventArgs.Value, unit);
        // A timestamp with zero Ticks, as set for filtered channels in GetChannelValue, adds
        // nothing after the value.
        case DisplayFormatType.Scale_Timestamp:
          // Scale to display unit
          return FormatValue(LastValueEventArgs.Value, unit) + ((lastTimestamp.Ticks == 0) ? "" : UtcToLocal("  -  ", lastTimestamp));
        case DisplayFormatType.Temperature:
          // Check Unit is K
          if (unit.Equals("K"))
          {
            if (PowerManagement.TemperatureUnitType == TemperatureUnitType.Celsius)
            {
              unit = "°C";
              return FormatValueKelvinToCelsius(LastValueEventArgs.Value) + unit;
            }
            unit = "°F";
            return FormatValueKelvinToFahrenheit(LastValueEventArgs.Value) + " " + unit;
          }
          return FormatValue(LastValueEventArgs.Value).ToString("0") + " " + unit;
        case DisplayFormatType.Temperature_Timestamp:
          // Check Unit is K
          if (unit.Equals("K"))
          {
            if (PowerManagement.TemperatureUnitType == TemperatureUnitType.Celsius)
            {
              unit = "°C";
              return FormatValueKelvinToCelsius(LastValueEventArgs.Value) + unit + ((lastTimestamp.Ticks == 0) ? "" : UtcToLocal("  -  ", lastTimestamp));
            }
            unit = "°F";
            return FormatValueKelvinToFahrenheit(LastValueEventArgs.Value) + unit + ((lastTimestamp.Ticks == 0) ? "" : UtcToLocal("  -  ", lastTimestamp));
          }
          // Non-Kelvin units use SI scaling here, unlike in the plain Temperature style.
          return FormatValue(LastValueEventArgs.Value, unit) + ((lastTimestamp.Ticks == 0) ? "" : UtcToLocal("  -  ", lastTimestamp));
        // The resolution string caps the decimals FormatValue3VA2 may use. Unlike Scale_Timestamp,
        // these variants append the timestamp even when its Ticks are 0.
        case DisplayFormatType.ScaleMinToX:
          return FormatValue3VA2(LastValueEventArgs.Value, unit, "1");
        case DisplayFormatType.ScaleMinToX_Timestamp:
          return FormatValue3VA2(LastValueEventArgs.Value, unit, "1") + UtcToLocal("  -  ", lastTimestamp);
        case DisplayFormatType.ScaleMinToX_X:
          return FormatValue3VA2(LastValueEventArgs.Value, unit, "0.1");
        case DisplayFormatType.ScaleMinToX_X_Timestamp:
          return FormatValue3VA2(LastValueEventArgs.Value, unit, "0.1") + UtcToLocal("  -  ", lastTimestamp);
        case DisplayFormatType.ScaleMinToX_XX:
          return FormatValue3VA2(LastValueEventArgs.Value, unit, "0.01");
        case DisplayFormatType.ScaleMinToX_XX_Timestamp:
          return FormatValue3VA2(LastValueEventArgs.Value, unit, "0.01") + UtcToLocal("  -  ", lastTimestamp);
        case DisplayFormatType.ScaleMinToX_XXX:
          return FormatValue3VA2(LastValueEventArgs.Value, unit, "0.001");
        case DisplayFormatType.ScaleMinToX_XXX_Timestamp:
          return FormatValue3VA2(LastValueEventArgs.Value, unit, "0.001") + UtcToLocal("  -  ", lastTimestamp);
        case DisplayFormatType.X:
          // The value is truncated to two decimals and then rounded to a whole number; percent is
          // written without a space.
          if (unit.Equals("%"))
          {
            return FormatValue(LastValueEventArgs.Value).ToString("0") + unit;
          }
          return FormatValue(LastValueEventArgs.Value).ToString("0") + " " + unit;
        case DisplayFormatType.X_X:
          // The fixed-decimal styles print the value unscaled, with the unit as given.
          return LastValueEventArgs.Value.ToString("0.0") + " " + unit;
        case DisplayFormatType.X_X_Timestamp:
          return LastValueEventArgs.Value.ToString("0.0") + " " + unit + UtcToLocal("  -  ", lastTimestamp);
        case DisplayFormatType.X_XX:
          return LastValueEventArgs.Value.ToString("0.00") + " " + unit;
        case DisplayFormatType.X_XX_Timestamp:
          return LastValueEventArgs.Value.ToString("0.00") + " " + unit + UtcToLocal("  -  ", lastTimestamp);
        case DisplayFormatType.X_XXX:
          return LastValueEventArgs.Value.ToString("0.000") + " " + unit;
        case DisplayFormatType.X_XXX_Timestamp:
          return LastValueEventArgs.Value.ToString("0.000") + " " + unit + UtcToLocal("  -  ", lastTimestamp);
        case DisplayFormatType.X_XXXXXXXXX:
          return LastValueEventArgs.Value.ToString("0.000000000") + " " + unit;
        case DisplayFormatType.X_XXXXXXXXX_Timestamp:
          return LastValueEventArgs.Value.ToString("0.000000000") + " " + unit + UtcToLocal("  -  ", lastTimestamp);
        case DisplayFormatType.Dropdown:
          {


            // Looks the value up as a key in the channel's DropDownCollection. Only the listed
            // integer-like format types are looked up; all others show the unknown-value text.
            DropDownCollection dropDownCollection = null;
            if (LastValueEventArgs.Channel is IChannel)
            {
              dropDownCollection = (LastValueEventArgs.Channel as IChannel).DropDownCollection;
            }
            if (dropDownCollection != null)
            {
              // search for a given key in the DropDownCollection
              DropDownListItem dropDownListItem;
              switch (formatType)
              {
                case MeasurementFormatType.LowByteSigned:
                case MeasurementFormatType.HighByteSigned:
                case MeasurementFormatType.Float:
                case MeasurementFormatType.Unsigned:
                case MeasurementFormatType.Integer64:
                case MeasurementFormatType.Integer32:
                case MeasurementFormatType.Integer32_PAC1500:
                case MeasurementFormatType.Integer16:
                case MeasurementFormatType.Unsigned64:
                case MeasurementFormatType.Unsigned32:
                case MeasurementFormatType.Unsigned32BytesSwaped:
                case MeasurementFormatType.Unsgined32BytesSwapedTimeStamp:
                case MeasurementFormatType.FloatBytesSwapedTimeStamp:
                case MeasurementFormatType.Unsigned16:
                case MeasurementFormatType.Unsigned16TimeStamp:
                case MeasurementFormatType.GroupMessage:
                case MeasurementFormatType.LowByte:
                case MeasurementFormatType.HighByte:
                case MeasurementFormatType.Bit:
                  // Convert.ToInt64 rounds halves to even, so 2.5 looks up key "2" and 3.5 looks
                  // up key "4"; the key text uses the current culture.
                  dropDownListItem = dropDownCollection.FindItemByValueMember(Convert.ToInt64(LastValueEventArgs.Value).ToString());
                  break;
                default:
                  return Properties.Resource.UnknownDropDownValueText;
              }

              if (dropDownListItem != null) return dropDownListItem.DisplayMember;
              return Properties.Resource.UnknownDropDownValueText;
            }
            // Without a collection, the raw value is shown in a fixed English message.
            return string.Format("No Dropdownlist was found! Received value: {0}", LastValueEventArgs.Value);
          }
        case DisplayFormatType.Timestamp_Dropdown:
          {
            // The timestamp comes first here, followed by the dropdown text. The channel is cast
            // to IChannel without a check, so another channel type throws InvalidCastException.
            // Convert.ToUInt16 throws OverflowException for values outside 0-65535.
            var timestampText = UtcToLocal("", lastTimestamp) + "  -  ";
            // Falls back to the entry with key "0" when the value has no entry. If neither exists
            // the unknown dropdown value text is shown.
            var dropDownListItem = ((IChannel)LastValueEventArgs.Channel).DropDownCollection.FindItemByValueMember(
              Convert.ToUInt16(LastValueEventArgs.Value).ToString(CultureInfo.InvariantCulture)
              );
            if (dropDownListItem == null)
            {
              dropDownListItem = ((IChannel)LastValueEventArgs.Channel).DropDownCollection.FindItemByValueMember("0");
            }
            if (dropDownListItem == null)
            {
              return timestampText + Properties.Resource.UnknownDropDownValueText;
            }
            return timestampText + dropDownListItem.DisplayMember;
          }
        case DisplayFormatType.Timestamp:
          {
            // Time
            var time = UtcToLocal("", lastTimestamp);
            //SnG device has different timestamp. calculating seconds to time.
            if (formatType == MeasurementFormatType.SnGTimestamp)
            {
              // ToLocalTime treats this Unspecified-kind date as UTC. The seconds are therefore
              // shown in the machine's local time zone with the current culture, not through the
              // device's UtcToLocal.
              DateTime sngStart = new DateTime(1970, 1, 1, 0, 0, 0);
              sngStart = sngStart.AddSeconds(LastValueEventArgs.Value);
              sngStart = sngStart.ToLocalTime();
              time = sngStart.ToString(Thread.CurrentThread.CurrentCulture);
            }
            // PAC timestamps are shown as decoded, with no local-time conversion.
            if (formatType == MeasurementFormatType.PACTimeStamp)
            {
              DateTime timestamp = LastValueEventArgs.Timestamp;
              time = timestamp.ToString(Thread.CurrentThread.CurrentCulture);
            }
            return time;
          }
        case DisplayFormatType.Hours:
          // Values in seconds become whole hours, so 7200 s shows "2 h" and 5399 s shows "1 h".
          // Other units show the truncated number with an "h" suffix. Without a device, "0" is
          // returned.
          if (m_RuntimeInfo.Device != null)
          {
            string channelUnit = ((IChannel)m_RuntimeInfo).Unit;
            uint value = (uint)LastValueEventArgs.Value;
            if (channelUnit == "s")
            {
              value = (uint)(LastValueEventArgs.Value / SECONDS_PER_HOUR);
            }
            return string.Format("{0} h", value);
          }
          return "0";
        // The remaining styles hand off to the helpers below. NormalDateTime prints the stored
        // timestamp as it is, and Timestamp_3Bytes decodes the raw words again instead of using
        // the stored timestamp.
        case DisplayFormatType.X_XXkUnit:
          return FormatValueToK(LastValueEventArgs.Value, unit);
        case DisplayFormatType.X_Div_10:
          return FormatValueToXDiv10(LastValueEventArgs.Value, unit);
        case DisplayFormatType.NormalDateTime:
          return lastTimestamp.ToString();
        case DisplayFormatType.HH_MM_SS:
          return FormatValueToHHMMSS(LastValueEventArgs.Value);
        case DisplayFormatType.HH_MM_SS_XXX:
          return FormatValueToHHMMSSXXX(LastValueEventArgs.Value);
        case DisplayFormatType.Timestamp_3Bytes:
          return FormatValueToTimestamp_3Bytes(LastValueEventArgs.RawData);
        case DisplayFormatType.X_1_650:
          return FormatValueTo_1_650(LastValueEventArgs.Value, unit);
        case DisplayFormatType.TimePeriod:
          return FormatValueToTimePeriod((uint)LastValueEventArgs.Value);
        case DisplayFormatType.DD_HH_MM_SS:
          return FormatValueToDDHHMMSS((int)LastValueEventArgs.Value);
        // An unhandled display format produces a fixed English message instead of throwing.
        default:
          return string.Format("Display Format Type {0} not supported!", displayFormat);
      }
    }

    /// <summary>
    /// Timeperiod in days, hours, minutes and seconds
    /// </summary>
    private string FormatValueToTimePeriod(uint value)
    {
      // Days, hours, minutes and seconds are each shown only when nonzero, joined with single
      // spaces. So 90061 s gives all four parts, 3600 s gives only the hours, and 0 gives an empty
      // string.
      TimeSpan test = new TimeSpan(0, 0, (int)value);
      string output = "";
      if (((uint)test.TotalDays) > 0)
      {
        output = string.Format(Siemens.Automation.PMC.Properties.Resource.Days, test.Days);
      }
      if (test.Hours > 0)
      {
        if (!string.IsNullOrEmpty(output))
        {
          output += " ";
        }
        output += string.Format(Siemens.Automation.PMC.Properties.Resource.Hours, test.Hours);
      }
      if (test.Minutes > 0)
      {
        if (!string.IsNullOrEmpty(output))
        {
          output += " ";
        }
        output += string.Format(Siemens.Automation.PMC.Properties.Resource.Minutes, test.Minutes);
      }
      if (test.Seconds > 0)
      {
        if (!string.IsNullOrEmpty(output))
        {
          output += " ";
        }
        output += string.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, test.Seconds);
      }
      return output;
    }

    /// <summary>
    /// Timeperiod in days, hours, minutes and seconds
    /// </summary>
    private string FormatValueToDDHHMMSS(int value)
    {

      // Unlike FormatValueToTimePeriod, once the leading nonzero unit is found every smaller unit
      // is shown even when zero. 3600 s gives hours, 0 minutes and 0 seconds, and 0 s still gives
      // the seconds text.
      TimeSpan test = new TimeSpan(0, 0, value);
      if (((uint)test.TotalDays) > 0)
      {
        return
          string.Format(Siemens.Automation.PMC.Properties.Resource.Days, test.Days) + " " +
          string.Format(Siemens.Automation.PMC.Properties.Resource.Hours, test.Hours) + " " +
          string.Format(Siemens.Automation.PMC.Properties.Resource.Minutes, test.Minutes) + " " +
          string.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, test.Seconds);
      }
      else
      {
        if (test.Hours > 0)
        {
          return
            string.Format(Siemens.Automation.PMC.Properties.Resource.Hours, test.Hours) + " " +
            string.Format(Siemens.Automation.PMC.Properties.Resource.Minutes, test.Minutes) + " " +
            string.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, test.Seconds);
        }
        else
        {
          if (test.Minutes > 0)
          {
            return
              string.Format(Siemens.Automation.PMC.Properties.Resource.Minutes, test.Minutes) + " " +
              string.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, test.Seconds);
          }
          else
          {
            return string.Format(Siemens.Automation.PMC.Properties.Resource.Seconds, test.Seconds);
          }
        }
      }
    }

    /// <summary>
    /// Converts to x/650
    /// </summary>
    private string FormatValueTo_1_650(double value, string unit)
    {
      // Divides by 650 and keeps two decimals, so 1300 gives "2.00" followed by the unit.
      double result = value / 650.0;
      return (result.ToString("0.00") + " " + unit);
    }

    /// <summary>
    /// Electrical Timestamp
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private string FormatValueToTimestamp_3Bytes(ushort[] value)
    {
      // Word 1 is the high half and word 0 the low half of a count of seconds, and word 2 adds
      // milliseconds, all on top of a fixed base date. Words [10, 1, 500] give 65546 s and 500 ms.
      // At least three words are needed, and the result uses the current culture's default date
      // format.
      uint time = (uint)(value[1] << 16) + value[0];
      DateTime dt = new DateTime(1999, 12, 31) + new TimeSpan(0, 0, 0, (int)time, value[2]);
      return dt.ToString();
    }

    private string FormatValueToHHMMSS(double value)
    {
      // The value is truncated to whole seconds and hours are not wrapped at 24, so 3725 gives
      // "01:02:05" and 90000 gives "25:00:00".
      UInt32 tempValue = (uint)value;
      // hours
      uint h = tempValue / 3600;
      uint temp = (tempValue - h * 3600);
      uint m = temp / 60;
      uint s = temp - m * 60;

      return h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00");
    }

    private static string FormatValueToHHMMSSXXX(double value)
    {
      UInt32 tempValue = (uint)value;
      // hours
      uint h = tempValue / 3600;
      uint temp = (tempValue - h * 3600);
      uint m = temp / 60;
      uint s = temp - m * 60;

      // The fractional part becomes milliseconds, so 3725.1234 gives "01:02:05.123".
      uint ms = (uint)Math.Round((value - tempValue) * 1000);
      return h.ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00") + "." + ms.ToString("000");
    }

    private static string FormatValueToXDiv10(double val, string unit)
    {
      // 235 gives "23.5" followed by the unit.
      return ((val / 10).ToString("0.0") + " " + unit);
    }

    /// <summary>
    /// Normalizes a scale value to have the unit +/- Prefix.
    /// </summary>
    /// <param name="value">e.g.: 3000</param>
    /// <param name="unit">e.g.: W</param>
    /// <param name="displayValue">e.g.: 3000</param>
    /// <param name="displayUnit">e.g.: kW</param>
    private static void NormalizeValuesWithSI_Prefixes(double value, string unit, out double displayValue, out string displayUnit)
    {
      // Only units longer than one character are checked for a prefix. The first character is
      // stripped and the value converted to the bare unit: 3 kW becomes 3000 W, and 500 mA becomes
      // 0.5 A. An unknown first character is put back, so "Hz" stays "Hz" with the value
      // unchanged.
      displayValue = value;
      if (unit.Length > 1)
      {
        string currentPrefix = unit.Substring(0, 1);
        unit = unit.Substring(1);

        switch (currentPrefix)
        {
          case "m":
            displayValue = displayValue / 1000;
            break;
          case "µ":
            displayValue = displayValue / 1000000;
            break;
          case "n":
            displayValue = displayValue / 1000000000;
            break;
          case "p":
            displayValue = displayValue / 1000000000000;
            break;
          case "k":
            displayValue = displayValue * 1000;
            break;
          case "M":
            displayValue = displayValue * 1000000;
            break;
          case "G":
            displayValue = displayValue * 1000000000;
            break;
          case "T":
            displayValue = displayValue * 1000000000000;
            break;
          default:
            // Could not resolve the prefix, so restore unit
            unit = currentPrefix + unit;
            break;
        }
      }
      displayUnit = unit;
    }

    /// <summary>
    /// Scales the value and adds a SI expression to the unit (e.g. 970,91 W).
    /// </summary>
    /// <param name="value">Value to scale/normalize</param>
    /// <param name="unit">Current unit without SI expression (e.g.: W)</param>
    /// <param name="displayValue"></param>
    /// <param name="displayUnit"></param>
    /// <param name="numberFormat"></param>
    /// <remarks>
    /// Works for all values with an unit
    /// </remarks>
    private static void NormalizeUnit(double value, string unit, out double displayValue, out string displayUnit, out string numberFormat)
    {
      // Works on the magnitude and reapplies the sign at the end. After converting a prefixed unit
      // to the bare unit, it picks a prefix from the floor of log10 in groups of three starting at
      // 10^4, so 1000-9999 keep the bare unit. A second log10 of the result picks the decimals:
      // three for one integer digit, two for two, one for three, none otherwise. 25000 W gives k,
      // then 25 with "0.00".
      displayValue = Math.Abs(value);
      double normalizingFactor;

      // get the sign of current value from input parameter value
      // store it as normalizing factor
      double absoluteValue = value < 0 ? -1 : 1;

      if (unit.Length > 1)
      {
        string currentPrefix = unit.Substring(0, 1);
        unit = unit.Substring(1);

        switch (currentPrefix)
        {
          case "m":
            normalizingFactor = 1000;
            displayValue = displayValue / normalizingFactor;
            break;
          case "µ":
            normalizingFactor = 1000000;
            displayValue = displayValue / normalizingFactor;
            break;
          case "n":
            normalizingFactor = 1000000000;
            displayValue = displayValue / normalizingFactor;
            break;
          case "p":
            normalizingFactor = 1000000000000;
            displayValue = displayValue / normalizingFactor;
            break;
          case "k":
            normalizingFactor = 1000;
            displayValue = displayValue * normalizingFactor;
            break;
          case "M":
            normalizingFactor = 1000000;
            displayValue = displayValue * normalizingFactor;
            break;
          case "G":
            normalizingFactor = 1000000000;
            displayValue = displayValue * normalizingFactor;
            break;
          case "T":
            normalizingFactor = 1000000000000;
            displayValue = displayValue * normalizingFactor;
            break;
          default:
            // Could not resolve the prefix, so restore unit
            unit = currentPrefix + unit;
            break;
        }
      }

      // The prefix factor used above is discarded; from here on normalizingFactor holds only the
      // factor of the new prefix.
      normalizingFactor = 1;
      double log = Math.Log10(Math.Abs(displayValue));

      #region Large Numbers
      // Magnitudes of 10^16 and more match no case and keep the bare unit with factor 1.
      if (Math.Abs(displayValue) >= 1)
      {
        switch ((int)(Math.Floor(log)))
        {
          case 0:
          case 1:
          case 2:
          case 3:
            break;
          case 4:
          case 5:
          case 6:
            normalizingFactor = normalizingFactor / 1000;
            unit = "k" + unit;
            break;
          case 7:
          case 8:
          case 9:
            normalizingFactor = normalizingFactor / 1000000;
            unit = "M" + unit;
            break;
          case 10:
          case 11:
          case 12:
            normalizingFactor = normalizingFactor / 1000000000;
            unit = "G" + unit;
            break;
          case 13:
          case 14:
          case 15:
            normalizingFactor = normalizingFactor / 1000000000000;
            unit = "T" + unit;
            break;
        }
      }
      #endregion
      #region Small Number
      else if (Math.Abs(displayValue) > 0)
      {
        // Magnitudes below 10^-12 match no case and stay in the bare unit; zero skips both
        // branches.
        switch ((int)(Math.Floor(log)))
        {
          case -1:
          case -2:
          case -3:
            normalizingFactor *= 1000;
            unit = "m" + unit;
            break;
          case -4:
          case -5:
          case -6:
            normalizingFactor *= 1000000;
            unit = "µ" + unit;
            break;
          case -7:
          case -8:
          case -9:
            normalizingFactor *= 1000000000;
            unit = "n" + unit;
            break;
          case -10:
          case -11:
          case -12:
            normalizingFactor *= 1000000000000;
            unit = "p" + unit;
            break;
        }
      }
      #endregion

      // write the value to display value, do the scaling as per the SI rules
      displayValue = displayValue * (normalizingFactor * absoluteValue);
      displayUnit = unit;
      log = Math.Abs(Math.Log10(Math.Abs(displayValue)));
      switch ((int)(Math.Floor(log)))
      {
        case 0:
          numberFormat = "0.000";
          break;
        case 1:
          numberFormat = "0.00";
          break;
        case 2:
          numberFormat = "0.0";
          break;
        default:
          numberFormat = "0";
          break;
      }
    }

    private static string FormatValue3VA2(double value, string unit, string resolution)
    {
      // Picks decimals by the number of integer digits, never more than the resolution allows.
      // With resolution "0.01", 5.678 prints "5.68" and 567.8 prints "567.8", while resolution "1"
      // prints 5.678 as "6". Every resolution gives no decimals from 1000 up to 10000, and from
      // 10000 on NormalizeUnit adds a prefix and its own decimals.
      double scaleValue = value;
      string unitScaled = unit;
      double absoluteValue = Math.Abs(scaleValue);
      string numberFormat = resolution;

      // switch according to the number of values before DOT
      if (absoluteValue < 10 && resolution == "0.001")
      {
        numberFormat = "0.000";
      }
      else if (absoluteValue < 100 && (resolution == "0.001" || resolution == "0.01"))
      {
        numberFormat = "0.00";
      }
      else if (absoluteValue < 1000 && (resolution == "0.001" || resolution == "0.01" || resolution == "0.1"))
      {
        numberFormat = "0.0";
      }
      else if (absoluteValue < 10000)
      {
        numberFormat = "0";
        // round the value - no decimal places
      }
      else
      {
        NormalizeUnit(scaleValue, unit, out scaleValue, out unitScaled, out numberFormat);
      }

      return scaleValue.ToString(numberFormat) + " " + unitScaled;
    }

    /// <summary>
    /// Scales a value up or down by the given scale factor
    /// </summary>
    /// <param name="scale">Scale Factor</param>
    /// <param name="value">Scaling value</param>
    /// <returns>scaled value</returns>
    private static double ScaleValue(int scale, double value)
    {
      // Multiplies or divides by 10 once per step: scale -2 turns 12345 into 123.45, and scale 3
      // turns 7 into 7000.
      if (scale == 0)
      {
        return value;
      }

      if (scale > 0)
      {
        for (int i = 0; i < scale; i++)
        {
          value *= 10;
        }
      }
      else
      {
        for (int i = scale; i < 0; i++)
        {
          value /= 10;
        }
      }
      return value;
    }

    private string UtcToLocal(string separator, DateTime lastTimestamp)
    {
      // The device converts the UTC timestamp, and the separator is placed in front of the result.
      return separator + m_RuntimeInfo.Device.UtcToLocal(lastTimestamp);
    }
    #endregion Private Methods
  }
}
