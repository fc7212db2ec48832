/*
 * A condition that always holds: it references no parameters, and Evaluate returns true for any
 * device.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal class ParameterDependencyTrue : ParameterDependencyIfExpression
    {

        public ParameterDependencyTrue(IParameterDependencyItem item)
            : base(item)
        {
        }

        /// <summary>
        /// An empty sequence, so this condition adds no references.
        /// </summary>
        internal override IEnumerable<string> GetReferencedNames()
        {
            yield break;
        }

        internal override bool Evaluate(IDeviceParameterDependenciesFacade device)
        {
            return true;
        }
    }
}
