/*
 * Builds a log file holding exactly one test record parsed from a byte buffer, and reads the order
 * and serial numbers out of two Modbus responses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
	public class TestLogFileV2 : TestLogFile
	{
		public IM0V2 IM0DataOfSentron3WA { get; set; }

		public TestLogFileV2(byte[] content, TestType testType, Device device, bool isBreakerTripped = false, IProperty bssAvailable = null)
		{
			this.TestRecords = new List<TestRecord>();
			var testRecord = new TestRecord(content, testType, device, isBreakerTripped, bssAvailable);
			this.TestRecords.Add(testRecord);

			// When the result evaluation is Error, the record's breaker parameters are replaced by
			// an empty set.
			if (testRecord.TestResultData.ResultStructure.ResultEvaluation == TestResultStructure.ResultEvaluationType.Error)
			{
				testRecord.BreakerParameters = new TestBreakerParameters();
			}
		}

		public class IM0V2 : IM0
		{
			public IM0V2(IModbusResponse orderNumber, IModbusResponse serialNumber)
			{
				// Takes the 4 bytes at indices 7 to 10 of each response and decodes them as ASCII.
				this.OrderNumber = Encoding.ASCII.GetString(orderNumber.ResponseData.Skip(7).Take(4).ToArray());
				this.SerialNumber = Encoding.ASCII.GetString(serialNumber.ResponseData.Skip(7).Take(4).ToArray());
			}
		}
	}
}
