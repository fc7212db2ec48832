using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Controls.Cockpits.Sentron3WABreakerTests;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
	/// <summary>
	/// A trip test: the tripping time as a float after the base data.
	/// </summary>
	public abstract class TripTestResultStructure : TestResultStructure
	{
		public float TrippingTime { get; set; }

		protected TripTestResultStructure()
		{
		}

		protected TripTestResultStructure(byte[] content, int offset = 0)
			: base(content)
		{
			TrippingTime = BitConverter.ToSingle(content, 4);
		}

		protected TripTestResultStructure(TestResultStructure resultStructure) : base(resultStructure)
		{
			TripTestResultStructure tripTest = resultStructure as TripTestResultStructure;
			if (tripTest != null)
			{
				TrippingTime = tripTest.TrippingTime;
			}
		}

		public override ushort GetSize()
		{
			return (ushort)(base.GetSize() + 4);
		}

		public override IEnumerable<byte> GetBinary()
		{
			return base.GetBinary().Concat(BitConverter.GetBytes(TrippingTime));
		}
	}

	public class LTripTestResultStructure : TripTestResultStructure
	{
		public override TestTypeType TestType { get { return TestTypeType.LTest; } }

		public LTripTestResultStructure(byte[] content, int offset = 0) : base(content, offset) { }

		public LTripTestResultStructure(TestResultStructure resultStructure) : base(resultStructure) { }
	}

	public class STripTestResultStructure : TripTestResultStructure
	{
		public override TestTypeType TestType { get { return TestTypeType.STest; } }

		public STripTestResultStructure(byte[] content, int offset = 0) : base(content, offset) { }

		public STripTestResultStructure(TestResultStructure resultStructure) : base(resultStructure) { }
	}

	public class ITripTestResultStructure : TripTestResultStructure
	{
		public override TestTypeType TestType { get { return TestTypeType.ITest; } }

		public ITripTestResultStructure(byte[] content, int offset = 0) : base(content, offset) { }

		public ITripTestResultStructure(TestResultStructure resultStructure) : base(resultStructure) { }
	}

	public class NTripTestResultStructure : TripTestResultStructure
	{
		public override TestTypeType TestType { get { return TestTypeType.NTest; } }

		public NTripTestResultStructure(byte[] content, int offset = 0) : base(content, offset) { }

		public NTripTestResultStructure(TestResultStructure resultStructure) : base(resultStructure) { }
	}

	public class GTripTestResultStructure : TripTestResultStructure
	{
		public override TestTypeType TestType { get { return TestTypeType.GTest; } }

		public GTripTestResultStructure(byte[] content, int offset = 0) : base(content, offset) { }

		public GTripTestResultStructure(TestResultStructure resultStructure) : base(resultStructure) { }
	}

	/// <summary>
	/// 3WA self test without trip. The response carries the function code and byte count in its first
	/// two bytes and the action/alarm bit field (the ETU error flags) after it; the factory's findings
	/// give the partial results.
	/// </summary>
	public class SelfTestWithoutTripResultStructure : TripTestResultStructure
	{
		public override TestTypeType TestType { get { return TestTypeType.SelfTestWithoutTrip; } }

		public SelfTestWithoutTripResultStructure(byte[] content, int offset = 0) : base(content, offset) { }

		public SelfTestWithoutTripResultStructure(byte[] content, Sentron3WABreakerTestResult result)
		{
			StateAndResult = content.Length >= 6 ? BitConverter.ToUInt32(content, 2) : 0u;
			ResultEvaluationMemoryTest = result.Memory_Test ? ResultEvaluationType.Fail : ResultEvaluationType.Pass;
			ResultEvaluationTransducerTest = result.Transducer_Test ? ResultEvaluationType.Fail : ResultEvaluationType.Pass;
			ResultEvaluationOptionPlugTest = result.Option_plug_Test ? ResultEvaluationType.Fail : ResultEvaluationType.Pass;
			ResultEvaluationMeasuringCircuitTest = result.Measuring_circuit_Test ? ResultEvaluationType.Fail : ResultEvaluationType.Pass;
		}

		/// <summary>
		/// Passes when none of the partial tests failed.
		/// </summary>
		public override ResultEvaluationType ResultEvaluation
		{
			get
			{
				bool failed = ResultEvaluationMemoryTest == ResultEvaluationType.Fail
					|| ResultEvaluationTransducerTest == ResultEvaluationType.Fail
					|| ResultEvaluationOptionPlugTest == ResultEvaluationType.Fail
					|| ResultEvaluationMeasuringCircuitTest == ResultEvaluationType.Fail;
				return failed ? ResultEvaluationType.Fail : ResultEvaluationType.Pass;
			}
		}
	}

	/// <summary>
	/// 3WA self test with trip: as without trip, and the breaker must have tripped.
	/// </summary>
	public class SelfTestWithTripResultStructure : SelfTestWithoutTripResultStructure
	{
		private readonly bool m_IsBreakerTripped = true;

		public override TestTypeType TestType { get { return TestTypeType.SelfTestWithTrip; } }

		public SelfTestWithTripResultStructure(byte[] content, int offset = 0) : base(content, offset) { }

		public SelfTestWithTripResultStructure(byte[] content, Sentron3WABreakerTestResult result, bool isBreakerTripped)
			: base(content, result)
		{
			m_IsBreakerTripped = isBreakerTripped;
		}

		public override ResultEvaluationType ResultEvaluation
		{
			get { return m_IsBreakerTripped ? base.ResultEvaluation : ResultEvaluationType.Fail; }
		}
	}
}
