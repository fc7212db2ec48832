/*
 * Measuring points, including subclasses of MeasuringPointBase, get MPBaseProjectionElement; every
 * other element gets a plain ProjectionElement.
 */
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

namespace Siemens.Automation.PMC.Base.DOM.Framework.Tree
{
    public class ProjectionElementFactory
    {

        public static ProjectionElement CreateProjectionElement(ConfigurableElement configElement)
        {
            if (configElement is MeasuringPointBase)
            {
                return new MPBaseProjectionElement(configElement);
            }
            return new ProjectionElement(configElement);
        }
    }
}
