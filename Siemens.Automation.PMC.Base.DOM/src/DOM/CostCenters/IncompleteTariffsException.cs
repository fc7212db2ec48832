using System;

namespace Siemens.Automation.PMC.Base.DOM.CostCenters
{
    /// <summary>
    /// Thrown when the tariffs do not give one tariff for a point in time.
    /// </summary>
    [Serializable]
    public class IncompleteTariffsException : Siemens.Automation.PMC.Base.Datatypes.Exceptions.PMCException
    {
        public IncompleteTariffsException()
            : base()
        {
        }

        public IncompleteTariffsException(string message)
            : base(message)
        {
        }

        public IncompleteTariffsException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public IncompleteTariffsException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context)
            : base(serializationInfo, context)
        {
        }
    }
}
