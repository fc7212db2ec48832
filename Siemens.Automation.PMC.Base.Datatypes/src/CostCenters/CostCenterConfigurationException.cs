/*
 * An exception for faulty cost center configuration that adds no state of its own, so every
 * constructor and the serialization override just pass their arguments on to PMCException.
 */
using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Base.Datatypes.CostCenters
{
	[Serializable]
	public class CostCenterConfigurationException : PMCException
	{
		public CostCenterConfigurationException()
		{

		}

		public CostCenterConfigurationException(string message)
			: base(message)
		{
		}

		public CostCenterConfigurationException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Runtime serialization calls this constructor to rebuild a stored instance, because
		/// Exception implements ISerializable.
		/// </summary>
		public CostCenterConfigurationException(SerializationInfo serializationInfo, StreamingContext context) :
			base(serializationInfo, context) {
		}

		public override void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
		{
			base.GetObjectData(serializationInfo, context);
		}
	}
}
