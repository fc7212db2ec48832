/*
 * Stores one captured breaker parameter as a data point id plus its value in 16-bit words, the
 * form that is serialized to XML, and converts between that word array and raw bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business.Properties.SnGTestDataModel;
namespace Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests {
  public class TestDataReportParameter {
    public ushort DataPointId { get; set; }
    [XmlArray]
    public ushort[] ModbusData { get; set; }

    [XmlIgnore]
    public byte[] ModbusDataByteArray {
      get {
        // A null word array yields an empty byte array.
        if (ModbusData == null) { return new byte[0]; }
        byte[] buffer = new byte[ModbusData.Length * 2];
        for (int i = 0; i < ModbusData.Length; i++) {
          // BitConverter uses machine byte order. On a little-endian machine, the word 0x1234
          // becomes the bytes 0x34 then 0x12.
          byte[] intermediate = BitConverter.GetBytes(ModbusData[i]);
          buffer[i * 2] = intermediate[0];
          buffer[i * 2 + 1] = intermediate[1];
        }
        return buffer;
      }
      
    }

    public TestDataReportParameter() { }

    public TestDataReportParameter(ushort dataPointId, byte[] data) {
      DataPointId = dataPointId;
      // Rounds up, so 5 bytes give 3 words. The loop stops before a trailing odd byte, which is
      // then paired with a zero high byte: {1,2,3} gives words from (1,2) and (3,0).
      ModbusData = new ushort[data.Length / 2 + data.Length % 2];
      int i = 0;
      for (; i < data.Length - 1; i += 2) {
        ModbusData[i/2] = BitConverter.ToUInt16(data, i);
      }
      if (i < data.Length) {
        ModbusData[i/2] = BitConverter.ToUInt16(new byte[] { data[i], 0}, 0);
      }      
    }

    public TestDataReportParameter(TestBreakerParameter parameter) {
      DataPointId = parameter.DataPointId;
      // The simulation backend will return an empty array, when source id's of fail parameters are queried
      if (parameter.Data.Any()) {
        // ModbusData is therefore never left null by this constructor.
        ModbusData = parameter.GetModbusData();
      } else {
        ModbusData = new ushort[0];
      }
    }
  }
}
