/*
 * A dependency item that registers each referenced name with its owning ParameterDependencies as a
 * simple evaluatable reference, pointing back to this item.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Xml.Linq;

    internal class SimplyEvaluatableParameterDependencyItem : ParameterDependencyItem, ISimplyEvaluatableParameterDependencyItem
    {
        public SimplyEvaluatableParameterDependencyItem(ParameterDependencies parameterDependencies , string namePattern , string name , XElement element ) : base(parameterDependencies, namePattern, name, element)
        {
        }

        /// <summary>
        /// Hands each name, paired with this item, to the owner's simple-evaluatable reference
        /// registry.
        /// </summary>
        protected override void AddReferences(string name)
        {
            ParameterDependencies.AddSimpleEvaluatableReference(name, this);
        }
    }
}
