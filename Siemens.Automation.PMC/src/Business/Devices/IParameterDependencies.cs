/*
 * Defines dependency items that hold a name, a name pattern, their dependencies and a context
 * accessed through get, push and pop. Items are evaluated against a device facade, either with the
 * changed property names alone or with the previous value as well.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties.TagExpressions;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IParameterDependencyItem
    {
        string Name { get; }
        string NamePattern { get; }

        ParameterDependencies ParameterDependencies { get; }

        string GetContext();
        void PopContext();
        void PushContext(string value);
    }

    internal interface ISimplyEvaluatableParameterDependencyItem : IParameterDependencyItem
    {
        void Evaluate(IDeviceParameterDependenciesFacade device, List<string> changedProperties);
    }

    internal interface IWithOldValueEvaluatableParameterDependencyItem : IParameterDependencyItem
    {
        /// <summary>
        /// This variant is used where evaluation also needs the old value alongside the changed
        /// property names.
        /// </summary>
        void Evaluate(IDeviceParameterDependenciesFacade device, List<string> changedProperties, string oldValue);
    }
}
