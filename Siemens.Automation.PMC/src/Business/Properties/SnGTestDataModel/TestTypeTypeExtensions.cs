/*
 * Reads and writes a test type as a 2-byte unsigned value and lists all defined test types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
	public static class TestTypeTypeExtensions
	{
		public static IEnumerable<byte> GetBinary(this TestTypeType testType)
		{
			return BitConverter.GetBytes((ushort)testType);
		}

		public static TestTypeType Parse(byte[] content, int offset)
		{
			ushort type = BitConverter.ToUInt16(content, offset);
			// Any value above 8 becomes Reserved, so 9 gives Reserved, while 0 to 8 are cast as
			// they are.
			if (type > 8 )
				return TestTypeType.Reserved;
			return (TestTypeType) type;
		}

		public static IEnumerable EnumerateTestTypeType()
		{
			return Enum.GetValues(typeof (TestTypeType)).Cast<TestTypeType>();
		}

		public static int GetSize()
		{
			// Size in bytes of the enum's underlying type.
			return Marshal.SizeOf(Enum.GetUnderlyingType(typeof (TestTypeType)));
		}
	}
}
