/*
 * Exposes one bit field of a compound status value as a channel, a compound element, a status bit
 * and runtime info. Live values are not polled for this field. Subscriptions go to the compound
 * named by CompoundStatusName, and Value extracts this field's bits from that compound's last
 * value. Static helpers extract a field from 16-bit words, from bytes or from an integer value.
 * The RuntimeInfo member holds last-value state fed through the public UpdateData and formats
 * values for display.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Siemens.Automation.PMC.Business.MeasureHistory;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
  [DebuggerDisplay("{Property.Name}")]
  public class ParameterSetItemInstanceBitCrumb : ParameterSetItemInstanceProperty,
    ICompoundElement,
    IChannel,
    ICockpitValueInfo,
    IStatusBit,
    IRuntimeInfo,
    IBitCrumbRuntimeInfoLastEventArgsUpdate
  {
    #region members

    /// <summary>
    /// Only the public UpdateData changes this object's last value; IRuntimeInfo.Value reads from
    /// the compound instead.
    /// </summary>
    private readonly RuntimeInfo m_RuntimeInfo;

    #endregion

    /// <summary>
    /// Active and DisplayFormat are copied from the definition so they can change per instance.
    /// </summary>
    public ParameterSetItemInstanceBitCrumb(ParameterSetInstances parameterSetInstances, BitCrumb bitCrumb)
      : base(parameterSetInstances, bitCrumb)
    {
      m_RuntimeInfo = new RuntimeInfo(this);
      ((IChannel)this).Active = bitCrumb.Active;
      ((IChannel)this).DisplayFormat = bitCrumb.DisplayFormat;
    }

    /// <summary>
    /// Items in the Properties category are never reported as cyclically updated; otherwise the
    /// Active flag decides.
    /// </summary>
    bool ICockpitValueInfo.IsUpdatedCyclic
    {
      get
      {
        return ((IParameterSetItem)this).ParameterSetInstances.Category == ParameterSetCategory.Properties ? false : ((ICompoundElement)this).Active;
      }
    }

    public BitCrumb BitCrumb
    {
      get
      {
        return (BitCrumb) ParameterSetItem;
      }
    }

    bool IChannel.Active { get; set; }

    bool IChannel.CanReceive
    {
      get { return BitCrumb.CanReceive; }
    }

    bool IChannel.CanSend
    {
      get { return BitCrumb.CanSend; }
    }

    DisplayFormatType IChannel.DisplayFormat { get; set; }

    string IChannel.DropDownListName
    {
      get { return BitCrumb.DropDownListName; }
    }

    DropDownCollection IChannel.DropDownCollection
    {
      get { return BitCrumb.ParameterSet.GetDropDownCollection(BitCrumb.DropDownListName); }
    }

    bool IChannel.LimitMonitoring
    {
      get { return false; }
    }

    MeasurementFormatType IChannel.MeasurementFormatType
    {
      get { return BitCrumb.FormatType; }
    }

    MeasurementType IChannel.MeasurementType
    {
      get { return MeasurementType.None; }
    }

    /// <summary>
    /// The limits go through IProperty; the getter casts to int, so a fractional MinValue or
    /// MaxValue is truncated.
    /// </summary>
    int IChannel.MinLimit
    {
      get { return (int)((IProperty)this).MinValue; }
      set { ((IProperty)this).MinValue = value; }
    }

    int IChannel.MaxLimit
    {
      get { return (int)((IProperty)this).MaxValue; }
      set { ((IProperty)this).MaxValue = value; }
    }

    PhaseType IChannel.PhaseType
    {
      get { return PhaseType.None; }
    }

    int IChannel.Scale
    {
      get { return BitCrumb.Scale; }
    }

    /// <summary>
    /// The channel always reports 0 here, while the public SourceId comes from the definition.
    /// </summary>
    int IChannel.SourceID
    {
      get { return 0; }
    }

    string IChannel.Unit
    {
      get { return BitCrumb.Unit; }
      set { BitCrumb.Unit = value; }
    }

    /// <summary>
    /// Without a compound name, a null object is returned, so CheckIn, CheckOut and Value always
    /// have a target to call.
    /// </summary>
    IRuntimeInfo IChannel.GetRuntimeInfoBase()
    {
      if (BitCrumb.CompoundStatusName.IsNotNullOrEmpty())
        return ((IParameterSetItem)this).ParameterSetInstances.Get<IRuntimeInfo>(
          BitCrumb.CompoundStatusName);

      return new RuntimeInfoNullObject();
    }

    IRuntimeInfo IChannel.GetRuntimeInfoDetails()
    {
      return this;
    }

    bool ICompoundElement.Active
    {
      get { return ((IChannel) this).Active; }
      set { ((IChannel) this).Active = value; }
    }

    int ICompoundElement.BitOffset
    {
      get { return BitCrumb.BitOffset; }
    }

    int ICompoundElement.BitCount
    {
      get { return BitCrumb.BitCount; }
    }

    public int ByteOffset
    {
      // This derives from BitOffset. Example: BitOffset 32 gives 4.
      get { return ((ICompoundElement) this).BitOffset/8; }
    }

    int ICompoundElement.ByteCount
    {
      // Whole bytes plus one more for any remaining bits. Example: BitCount 16 gives 2, BitCount
      // 12 gives 2.
      get { return BitCrumb.BitCount/8 + (BitCrumb.BitCount%8 <= 0 ? 0 : 1); }
    }

    ICompound ICompoundElement.Compound
    {
      get { return ParameterSetInstances.Get<ICompound>(BitCrumb.CompoundStatusName); }
    }

    byte[] ICompoundElement.Content
    {
      get { return BitCrumb.GetContent(((IParameterSetItem) this).ParameterSetInstances.Device, this); }
      set { BitCrumb.SetContent(((IParameterSetItem) this).ParameterSetInstances.Device, this, value); }
    }

    long ICompoundElement.GroupMask
    {
      get { return BitCrumb.GroupMask; }
    }

    /// <summary>
    /// This is always false and the setter ignores its value, so
    /// SetValueWithCheckIsEvaluationOnUploadNeeded always takes the Value.SetValue(value, scale)
    /// branch.
    /// </summary>
    bool ICompoundElement.IsEvaluationOnUploadNeeded
    {
      get
      {
        return false;
      }
      set { }
    }

    void ICompoundElement.SetValueWithCheckIsEvaluationOnUploadNeeded(object value, int scale)
    {
      ICompoundElement _this = this;
      if (_this.IsEvaluationOnUploadNeeded)
        _this.SetValue(value);
      else
        _this.Value.SetValue(value, scale);
    }

    /// <summary>
    /// Reads the compound's current value as a byte array and extracts this field with the
    /// byte-based layout below.
    /// </summary>
    double ICompoundElement.GetBitCrumbValue()
    {
      ICompoundElement _this = this;

      return GetBitCrumbValue(_this.Compound.Value.ToByteArray(), _this.BitOffset, _this.BitCount, _this.Format);
    }

    double ICompoundElement.GetBitCrumbValue(ushort[] transportValue)
    {
      ICompoundElement _this = this;
      return GetBitCrumbValue(transportValue, _this.BitOffset, _this.BitCount, _this.Format);
    }

    /// <summary>
    /// Maps a whole numeric value to this field with the integer overload, including group-message
    /// collapsing.
    /// </summary>
    long ICompoundElement.GetBitCrumbValue(double value)
    {
      ICompoundElement _this = this;
      return GetBitCrumbValue(value, _this.BitOffset, _this.BitCount, _this.MeasurementFormatType, _this.GroupMask);
    }

    bool IStatusBit.StatusBitPresent
    {
      get { return BitCrumb.StatusBitPresent; }
    }

    /// <summary>
    /// Takes the first child as the status bit and gives null when there are no children; a child
    /// that is not an ICompoundElement makes the cast throw.
    /// </summary>
    ICompoundElement IStatusBit.StatusBit
    {
      get
      {
        // returns the first childnode of the current item
        var paramSetChildItemArray = ((IParameterSetItem)this).GetChildren().ToArray();
        return paramSetChildItemArray.Length == 0 ? null : (ICompoundElement)paramSetChildItemArray[0];
      }
    }

    /// <summary>
    /// First() throws when the item has no children, so the caller must first check
    /// StatusBitPresent or StatusBit.
    /// </summary>
    DataTransfer IStatusBit.EvaluateStatusBit()
    {
      // gets the first child node(that should be the status bit) of the current BitCrumb
      // and evaluates it
      IParameterSetItem _this = this;
      return ParameterSetInstances.Device.EvaluateStatusBit((ICompoundElement)_this.GetChildren().First());
    }


    Device IRuntimeInfo.Device
    {
      get { return ((IParameterSetItem) this).ParameterSetInstances.Device; }
    }

    string IRuntimeInfo.Name
    {
      get { return ParameterSetItem.Name; }
    }

    ChannelValueEventArgs IRuntimeInfo.LastValueEventArgs
    {
      get
      {
        return m_RuntimeInfo.LastValueEventArgs;
      }
    }

    /// <summary>
    /// Takes the compound's last value and applies the integer overload with this field's offset,
    /// count, format and group mask.
    /// </summary>
    RuntimeInfoValue IRuntimeInfo.Value
    {
      get
      {
        var channelValueBase = ((IChannel)this).GetRuntimeInfoBase().LastValueEventArgs;
        ICompoundElement CE = this;
        var resultvalue = GetBitCrumbValue(channelValueBase.Value, CE.BitOffset, CE.BitCount, CE.MeasurementFormatType, CE.GroupMask);
        return new RuntimeInfoValue(resultvalue);
      }
    }

    /// <summary>
    /// Handlers subscribe to the compound, not to this element, so one compound update reaches
    /// every bit field checked in on it.
    /// </summary>
    void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, bool doNotCareOfCommunicationState)
    {
      ((IChannel)this).GetRuntimeInfoBase().CheckIn(handler, doNotCareOfCommunicationState);
    }

    void IRuntimeInfo.CheckIn(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher, bool doNotCareOfCommunicationState)
    {
      ((IChannel)this).GetRuntimeInfoBase().CheckIn(handler, eventPublisher, doNotCareOfCommunicationState);
    }

    void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler)
    {
      ((IChannel)this).GetRuntimeInfoBase().CheckOut(handler);
    }

    void IRuntimeInfo.CheckOut(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher)
    {
      ((IChannel)this).GetRuntimeInfoBase().CheckOut(handler, eventPublisher);
    }

    /// <summary>
    /// The explicit UpdateData below does nothing, so updates that arrive only through IRuntimeInfo
    /// never reach m_RuntimeInfo.
    /// </summary>
    ChannelValueEventArgs IRuntimeInfo.GetChannelValue()
    {
      return null;
    }

    void IRuntimeInfo.UpdateData(ChannelValueEventArgs e)
    {
    }

    /// <summary>
    /// The offline text uses the unit from IProperty.
    /// </summary>
    string IRuntimeInfo.ToOfflineValue()
    {
      return m_RuntimeInfo.ToOfflineValue(((IProperty)this).Unit);
    }

    string IRuntimeInfo.ToOnlineValue(ChannelValueEventArgs channelValueEventArgs, RuntimeDisplayValue runtimeDisplayValue)
    {
      return m_RuntimeInfo.ToOnlineValueBitCrumb(this, channelValueEventArgs, runtimeDisplayValue);
    }

    #region methods

    /// <summary>
    /// Each word is split high byte first, so 0x1234 becomes bytes 0x12 and 0x34, and then the byte
    /// overload reads the result.
    /// </summary>
    internal static double GetBitCrumbValue(ushort[] values, int bitOffset, int bitCount, PropertyFormat propertyFormat)
    {
      if (values == null || values.Length == 0)
        return 0.0;

      var bytes = new byte[values.Length * 2];

      for (int i = 0; i < values.Length; i++)
      {
        bytes[i * 2] = (byte)(values[i] >> 8);
        bytes[i * 2 + 1] = (byte)(values[i] & 0xFF);
      }

      return ParameterSetItemInstanceBitCrumb.GetBitCrumbValue(bytes, bitOffset, bitCount, propertyFormat);
    }

    /// <summary>
    /// Bit offsets count from the least significant bit of each 16-bit word. Bits 0-7 of word k are
    /// in byte 2k+1, and bits 8-15 are in byte 2k. Each pass reads up to the end of the current
    /// byte and appends those bits above the ones already read. Example: offset 4, count 8. The
    /// first pass takes the high 4 bits of byte 1. The second takes the low 4 bits of byte 0 and
    /// places them at result bits 4-7.
    /// </summary>
    internal static double GetBitCrumbValue(byte[] values, int bitOffset, int bitCount, PropertyFormat propertyFormat)
    {
      if (values == null || values.Length == 0)
        return 0.0;

      long result = 0;
      // Mask for bits to read at the current position
      byte mask;

      int startBit = bitOffset;
      int bitsToRead = bitCount;
      int resultPosition = 0;

      while (bitsToRead > 0)
      {
        int firstByteSwapped = (startBit%16) < 8 ? 1 : 0;
        int currentByteIndex = (startBit/16)*2 + firstByteSwapped;
        // The amount of bits to read in the current iteration
        byte amountOfBitsToRead = (byte)(8 - startBit%8);
        amountOfBitsToRead = bitsToRead > amountOfBitsToRead ? amountOfBitsToRead : (byte)bitsToRead;
        // Calculate mask
        mask = (byte)((1 << amountOfBitsToRead) - 1);
        mask = mask != 0 ? mask : (byte)0xFF;

        // Read value from the current position
        long currentValue = (values[currentByteIndex] >> startBit%8) & mask;
        // Move value to the current position in the result
        result += (currentValue << resultPosition);

        bitsToRead -= amountOfBitsToRead;
        startBit += amountOfBitsToRead;
        resultPosition += amountOfBitsToRead;
      }

      double returnresult = result;

      // For Float the low 16 bits of the result are the first word and the next 16 are the second,
      // and the pair is decoded as a float.
      if (propertyFormat == PropertyFormat.Float)
      {
        returnresult = TransportValueConverter.TransportValueToFloat(new[] { (ushort)result, (ushort)(result >> 16) });
      }

      return returnresult;
    }

    /// <summary>
    /// The value is truncated to long, shifted right by bitOffset and masked to bitCount bits
    /// counted from the least significant bit. For GroupMessage, the optional group mask is applied
    /// and any nonzero result becomes 1. Example: 240 with offset 4 and count 4 gives 15, and with
    /// group mask 2 that gives 2, which becomes 1.
    /// </summary>
    internal static long GetBitCrumbValue(double value, int bitOffset, int bitCount, MeasurementFormatType measurementFormatType, long groupMask)
    {
      long longValue = (long)value;
      longValue = (longValue >> bitOffset) & (long)(Math.Pow(2.0, bitCount) - 1);

      if (measurementFormatType == MeasurementFormatType.GroupMessage)
      {
        if (groupMask != 0)
          longValue &= groupMask;
        if (longValue != 0)
          longValue = 1;
      }
      return longValue;
    }

    /// <summary>
    /// This is the only path that stores a new last value in m_RuntimeInfo.
    /// </summary>
    public void UpdateData(ChannelValueEventArgs e)
    {
        m_RuntimeInfo.UpdateData(e);
    }
    #endregion
  }
}
