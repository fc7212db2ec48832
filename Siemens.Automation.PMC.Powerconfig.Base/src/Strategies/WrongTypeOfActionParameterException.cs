/*
 * PMCException raised with the type provided for an action parameter and the type that was
 * expected; both are set once in the constructor and read back through ProvidedType and
 * ExpectedType.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    public class WrongTypeOfActionParameterException : PMCException
    {
        private Type _providedType;
        private Type _expectedType;

        public WrongTypeOfActionParameterException(Type providedType, Type expectedType)
        {
            _providedType = providedType;
            _expectedType = expectedType;
        }

        public Type ProvidedType
        {
            get { return _providedType; }
        }

        public Type ExpectedType
        {
            get { return _expectedType; }
        }
    }
}
