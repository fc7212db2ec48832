/*
 * Exception in the PMCException family that carries the name of an action parameter, given at
 * construction and exposed read-only through Param.
 */
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;

namespace Siemens.Automation.PMC.Powerconfig.Base.Strategies
{
    public class ActionParameterNotFoundException : PMCException
    {
        private string _param;

        public ActionParameterNotFoundException(string param)
        {
            _param = param;
        }

        public string Param
        {
            get { return _param; }
        }
    }
}
