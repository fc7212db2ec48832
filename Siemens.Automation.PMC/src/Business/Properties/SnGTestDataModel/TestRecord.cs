using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
	/// <summary>
	/// One record of a test log: the test result, then the breaker parameters the test ran with.
	/// On the wire: a 2 byte record length (the bytes after it), the result data and the
	/// parameters filling the rest of the record.
	/// </summary>
	public class TestRecord
	{
		public TestResultData TestResultData { get; set; }

		public TestBreakerParameters BreakerParameters { get; set; }

		public TestRecord()
		{
			TestResultData = new TestResultData();
			BreakerParameters = new TestBreakerParameters();
		}

		public TestRecord(byte[] content, int offset = 0)
		{
			ushort length = BitConverter.ToUInt16(content, offset);
			offset += 2;
			int end = offset + length;
			TestResultData = new TestResultData(content.Take(end).ToArray(), offset);
			offset += TestResultData.GetSize();
			BreakerParameters = offset < end
				? new TestBreakerParameters(end, content, offset)
				: new TestBreakerParameters();
		}

		/// <summary>
		/// A 3WA self test: the result from the device response and the breaker's current
		/// parameters.
		/// </summary>
		public TestRecord(byte[] content, TestType testType, Device device, bool isBreakerTripped = false, IProperty bssAvailable = null)
		{
			TestResultData = new TestResultData(content, testType, isBreakerTripped, bssAvailable);
			BreakerParameters = new TestBreakerParameters(device);
		}

		public int GetSize()
		{
			return 2 + TestResultData.GetSize() + BreakerParameters.GetSize();
		}

		public IEnumerable<byte> GetBinary()
		{
			return BitConverter.GetBytes((ushort)(GetSize() - 2))
				.Concat(TestResultData.GetBinary())
				.Concat(BreakerParameters.GetBinary());
		}
	}
}
