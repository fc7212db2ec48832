using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
	/// <summary>
	/// A test log read from a test device: its identification (IM0, little endian), then the
	/// test records up to the end of the data.
	/// </summary>
	public class TestLogFile
	{
		public IM0 IM0DataOfTD { get; set; }

		public List<TestRecord> TestRecords { get; set; }

		protected TestLogFile()
		{
			IM0DataOfTD = new IM0();
			TestRecords = new List<TestRecord>();
		}

		public TestLogFile(byte[] rawData)
		{
			try
			{
				IM0DataOfTD = new IM0(rawData, 0, Endianess.LittleEndian);
				TestRecords = new List<TestRecord>();
				int offset = IM0.Size;
				while (offset + TestResultData.GetMinimumSize() + 2 <= rawData.Length)
				{
					TestRecord record = new TestRecord(rawData, offset);
					TestRecords.Add(record);
					offset += record.GetSize();
				}
			}
			catch (CorruptedTdTestLogFileException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new CorruptedTdTestLogFileException("Exception while parsing TestLogFile", ex);
			}
		}

		public static byte[] ReadTestFileData(string fileName)
		{
			return File.ReadAllBytes(fileName);
		}

		public IEnumerable<byte> GetBinary()
		{
			IEnumerable<byte> result = IM0DataOfTD.GetBinary(Endianess.LittleEndian);
			foreach (TestRecord record in TestRecords)
			{
				result = result.Concat(record.GetBinary());
			}
			return result;
		}

		/// <summary>
		/// Identification and maintenance data 0: manufacturer, order and serial number,
		/// revisions and profile, 54 bytes. The byte order applies to the 16 bit numbers only.
		/// </summary>
		public class IM0 : IEquatable<IM0>
		{
			public const int Size = 54;

			public ushort ManufacturerID { get; set; }

			public string OrderNumber { get; set; }

			public string SerialNumber { get; set; }

			public ushort HardwareRevision { get; set; }

			public byte[] SoftwareRevision { get; set; }

			public ushort RevisionCounter { get; set; }

			public ushort ProfileID { get; set; }

			public ushort ProfileSpecificType { get; set; }

			public byte[] IMVersion { get; set; }

			public ushort IMSupported { get; set; }

			public IM0()
			{
				OrderNumber = string.Empty;
				SerialNumber = string.Empty;
				SoftwareRevision = new byte[4];
				IMVersion = new byte[2];
			}

			public IM0(byte[] content, int offset, Endianess endianess)
			{
				ManufacturerID = ToUInt16(content, offset, endianess);
				OrderNumber = Encoding.ASCII.GetString(content, offset + 2, 20).TrimEnd(' ', '\0');
				SerialNumber = Encoding.ASCII.GetString(content, offset + 22, 16).TrimEnd(' ', '\0');
				HardwareRevision = ToUInt16(content, offset + 38, endianess);
				SoftwareRevision = content.Skip(offset + 40).Take(4).ToArray();
				RevisionCounter = ToUInt16(content, offset + 44, endianess);
				ProfileID = ToUInt16(content, offset + 46, endianess);
				ProfileSpecificType = ToUInt16(content, offset + 48, endianess);
				IMVersion = content.Skip(offset + 50).Take(2).ToArray();
				IMSupported = ToUInt16(content, offset + 52, endianess);
			}

			public IEnumerable<byte> GetBinary(Endianess endianess)
			{
				return GetBytes(ManufacturerID, endianess)
					.Concat(ToText(OrderNumber, 20))
					.Concat(ToText(SerialNumber, 16))
					.Concat(GetBytes(HardwareRevision, endianess))
					.Concat(SoftwareRevision)
					.Concat(GetBytes(RevisionCounter, endianess))
					.Concat(GetBytes(ProfileID, endianess))
					.Concat(GetBytes(ProfileSpecificType, endianess))
					.Concat(IMVersion)
					.Concat(GetBytes(IMSupported, endianess));
			}

			private static ushort ToUInt16(byte[] content, int offset, Endianess endianess)
			{
				return endianess == Endianess.BigEndian
					? (ushort)((content[offset] << 8) | content[offset + 1])
					: (ushort)(content[offset] | (content[offset + 1] << 8));
			}

			private static byte[] GetBytes(ushort value, Endianess endianess)
			{
				return endianess == Endianess.BigEndian
					? new[] { (byte)(value >> 8), (byte)value }
					: new[] { (byte)value, (byte)(value >> 8) };
			}

			private static byte[] ToText(string text, int length)
			{
				return Encoding.ASCII.GetBytes((text ?? string.Empty).PadRight(length).Substring(0, length));
			}

			public bool Equals(IM0 other)
			{
				return other != null && GetBinary(Endianess.LittleEndian).SequenceEqual(other.GetBinary(Endianess.LittleEndian));
			}

			public override bool Equals(object obj)
			{
				return Equals(obj as IM0);
			}

			public override int GetHashCode()
			{
				return (OrderNumber ?? string.Empty).GetHashCode() ^ (SerialNumber ?? string.Empty).GetHashCode();
			}

			public override string ToString()
			{
				return string.Format("{0} {1}", OrderNumber, SerialNumber);
			}
		}

		/// <summary>
		/// Thrown when a test log or one of its parts cannot be parsed.
		/// </summary>
		public class CorruptedTdTestLogFileException : Exception
		{
			public CorruptedTdTestLogFileException(string message, Exception innerException)
				: base(message, innerException)
			{
			}
		}
	}
}
