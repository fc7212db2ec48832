/*
 * Models a meter test result as the shared 4-byte state and result word followed by one float,
 * CurrentL1, and writes it back out in that same 8-byte layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
	public class MeterTestResultStructure : TestResultStructure
	{
		public override TestTypeType TestType
		{
			get { return TestTypeType.MeterTest; }
		}

		public float CurrentL1 { get; set; }

		public MeterTestResultStructure()
			: this(new byte[9], 0)
		{
			
		}

		public MeterTestResultStructure(byte[] content, int offset = 0)
			: base(content)
		{
			// The base GetSize is 4, so the float is read from bytes 4 to 7, right after the state
			// word.
			CurrentL1 = BitConverter.ToSingle(content, (int) base.GetSize());
		}

	    public MeterTestResultStructure(TestResultStructure resultStructure) : base(resultStructure)
	    {
	    }

	    public override ushort GetSize()
		{
			// The 4-byte state word plus the 4-byte float gives 8.
			return (ushort)(base.GetSize() + 4);
		}

		public override IEnumerable<byte> GetBinary()
		{
			return base.GetBinary().Concat(BitConverter.GetBytes(CurrentL1));
		}
	}
}
