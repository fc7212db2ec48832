using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.Properties.SnGTestDataModel
{
	/// <summary>
	/// The type specific part of a test result. Every structure starts with the 32 bit state and
	/// result word, whose lowest byte is the evaluation.
	/// </summary>
	public abstract class TestResultStructure
	{
		public enum ResultEvaluationType
		{
			Pass,
			Fail,
			Error,
			Aborted,
			Reserved
		}

		public abstract TestTypeType TestType { get; }

		public uint StateAndResult { get; set; }

		public virtual ResultEvaluationType ResultEvaluation
		{
			get
			{
				// 1 pass, 2 fail, 3 error, 4 aborted; other values are reserved.
				switch (StateAndResult & 0xFF)
				{
					case 1:
						return ResultEvaluationType.Pass;
					case 2:
						return ResultEvaluationType.Fail;
					case 3:
						return ResultEvaluationType.Error;
					case 4:
						return ResultEvaluationType.Aborted;
					default:
						return ResultEvaluationType.Reserved;
				}
			}
		}

		public ResultEvaluationType ResultEvaluationMemoryTest { get; protected set; }

		public ResultEvaluationType ResultEvaluationTransducerTest { get; protected set; }

		public ResultEvaluationType ResultEvaluationOptionPlugTest { get; protected set; }

		public ResultEvaluationType ResultEvaluationMeasuringCircuitTest { get; protected set; }

		public bool HasError
		{
			get { return ResultEvaluation == ResultEvaluationType.Error; }
		}

		protected TestResultStructure()
		{
		}

		protected TestResultStructure(byte[] content)
		{
			StateAndResult = BitConverter.ToUInt32(content, 0);
		}

		protected TestResultStructure(TestResultStructure resultStructure)
		{
			if (resultStructure != null)
			{
				StateAndResult = resultStructure.StateAndResult;
			}
		}

		public virtual ushort GetSize()
		{
			return 4;
		}

		public virtual IEnumerable<byte> GetBinary()
		{
			return BitConverter.GetBytes(StateAndResult);
		}
	}

	/// <summary>
	/// Stands for an invalid or reserved test type; it carries no data of its own.
	/// </summary>
	public class InvalidTestResultStructure : TestResultStructure
	{
		private readonly TestTypeType m_TestType;

		public InvalidTestResultStructure(TestTypeType testType)
		{
			m_TestType = testType;
		}

		public override TestTypeType TestType
		{
			get { return m_TestType; }
		}

		public override ResultEvaluationType ResultEvaluation
		{
			get { return m_TestType == TestTypeType.Invalid ? ResultEvaluationType.Error : ResultEvaluationType.Reserved; }
		}

		public override ushort GetSize()
		{
			return 0;
		}

		public override IEnumerable<byte> GetBinary()
		{
			return Enumerable.Empty<byte>();
		}
	}

	/// <summary>
	/// Transformer test: current and the resistances of the Rogowski coil and the energy
	/// transformer, then the wake-up time, each a float after the base data.
	/// </summary>
	public class TransformerTestResultStructure : TestResultStructure
	{
		public override TestTypeType TestType
		{
			get { return TestTypeType.TransformerTest; }
		}

		public float CurrentL1 { get; set; }

		public float ResistanceRogowskiCoil { get; set; }

		public float ResistanceEnergyTransformer { get; set; }

		public float WakeupTime { get; set; }

		public TransformerTestResultStructure(byte[] content, int offset = 0)
			: base(content)
		{
			int position = 4;
			CurrentL1 = BitConverter.ToSingle(content, position);
			ResistanceRogowskiCoil = BitConverter.ToSingle(content, position + 4);
			ResistanceEnergyTransformer = BitConverter.ToSingle(content, position + 8);
			WakeupTime = BitConverter.ToSingle(content, position + 12);
		}

		public TransformerTestResultStructure(TestResultStructure resultStructure) : base(resultStructure)
		{
		}

		public override ushort GetSize()
		{
			return (ushort)(base.GetSize() + 16);
		}

		public override IEnumerable<byte> GetBinary()
		{
			return base.GetBinary()
				.Concat(BitConverter.GetBytes(CurrentL1))
				.Concat(BitConverter.GetBytes(ResistanceRogowskiCoil))
				.Concat(BitConverter.GetBytes(ResistanceEnergyTransformer))
				.Concat(BitConverter.GetBytes(WakeupTime));
		}
	}
}
