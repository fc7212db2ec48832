using System;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Business.Devices
{
  /// <summary>
  /// Eventargs to signal new measurement values from device
  /// </summary>
  public class ChannelValueEventArgs : EventArgs, ICloneable
  {
    #region Members
    private DataTransfer m_DataTransfer;
    #endregion
    #region Properties
    /// <summary>
    /// Returns a reference to the channel, the new value belongs to
    /// </summary>
    public IRuntimeInfo Channel { get; set; }

    /// <summary>
    /// Returns the state of the channel value. 
    /// </summary>
    public DataTransfer DataTransfer
    {
      get
      {
        return m_DataTransfer;
      }
      set
      {
        m_DataTransfer = value;
        // Changing DataTransfer also overwrites the bit-related state. Set DataTransferBitRelated
        // afterwards if it has to differ.
        DataTransferBitRelated = value;
      }
    }
    // Only for bit related measurements, because there the DataTransfer is set to Invalid, if freeze is active.
    public DataTransfer DataTransferBitRelated{ get; set; }

    /// <summary>
    /// Contains the scaled value.
    /// </summary>
    public double Value { get; set; }


    /// <summary>
    /// Returns the time the measurement was taken.
    /// </summary>
    public DateTime Timestamp { get; set; }

    #endregion
    #region Constructors

    public ChannelValueEventArgs()
    {
    }

    public ChannelValueEventArgs( IRuntimeInfo channel, DataTransfer dataTransfer )
    {
      // NaN marks that this state carries no measured value. The time is taken in UTC.
      Value = Double.NaN;
      Timestamp = DateTime.UtcNow;
      Channel = channel;
      DataTransfer = dataTransfer;
    }

    public ChannelValueEventArgs( double value, DateTime timestamp, IRuntimeInfo channel, DataTransfer dataTransfer )
    {
      this.Value = value;
      this.Timestamp = timestamp;
      this.Channel = channel;
      // Both fields are set directly, which gives the same result as the DataTransfer setter.
      m_DataTransfer = dataTransfer;
      this.DataTransferBitRelated = dataTransfer;
    }
    #endregion
    #region Methods
    /// <summary>
    /// The copy takes both states from m_DataTransfer, so a separately set DataTransferBitRelated
    /// is lost, and RawData is not copied. Channel is shared by reference.
    /// </summary>
    public object Clone()
    {
      return new ChannelValueEventArgs( this.Value, this.Timestamp, this.Channel, this.m_DataTransfer );
    }

    public ushort[] RawData { get; set; }
    #endregion
  }
}
