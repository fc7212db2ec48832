/*
 * Describes where a value lives and how to reach it. It holds a Modbus address, preselector
 * address and id, and a register window of Count registers with data set and offset. It also holds
 * a byte count, a source id, HTTP read and write URLs and a property path, and the Modbus
 * functions it supports.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Protocols
{
  public interface IAddress
  {
    int ModbusAddress { get; }

    ushort PreSelectorAddress { get; }
    ushort PreSelectorId { get; }
    ushort RegisterAddress { get; set; }
    ushort Count { get; set; }
    ushort DataSet { get; set; }
    ushort Offset { get; set; }

    ushort ByteCount { get; }

    int SourceId { get; }

    string HttpReadUrl { get; }
    string HttpWriteUrl { get; }
    string HttpPropertyPath { get; }

    ModbusFunctionCodesStruct SupportedModbusFunctions { get; }

    /// <summary>
    /// Returns a bool for a register array, not an IComparable-style ordering int.
    /// </summary>
    bool CompareTo(ushort[] toBeCompared);
  }
}
