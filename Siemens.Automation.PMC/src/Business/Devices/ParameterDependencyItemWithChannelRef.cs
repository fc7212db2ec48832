/*
 * A dependency item that also owns channel references and re-evaluates them with knowledge of the
 * previous value. The constructor builds the refs from ChannelRef children. It then registers each
 * distinct name they refer to with the owning ParameterDependencies as an old-value reference,
 * through the overridden AddReferences. Evaluate runs the base evaluation, clears the unit of the
 * channel the old value pointed to, and then evaluates every ref.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Utils;

    internal class ParameterDependencyItemWithChannelRef
        : ParameterDependencyItem, IWithOldValueEvaluatableParameterDependencyItem
    {
        internal ParameterDependencyChannelRef[] ChannelRefs { get; set; }

        public ParameterDependencyItemWithChannelRef(ParameterDependencies parameterDependencies, string namePattern, string name, XElement element)
            : base(parameterDependencies, namePattern, name, element)
        {
            ChannelRefs = ParameterDependencyChannelRef.Create(this, element.GetElements(ParameterDependencies.Namespace + "ChannelRef")).ToArray();
            this.AddReferencedChannels();
        }

        protected override void AddReferences(string name)
        {
            // Overrides the base registration so that names go to the old-value references of
            // ParameterDependencies.
            this.ParameterDependencies.AddWithOldValueEvaluatableReference(name, this);
        }

        private IEnumerable<string> GetReferencedChannelNames()
        {
            var names = new List<string>();
            foreach (ParameterDependencyChannelRef channelRef in this.ChannelRefs)
            {
                foreach (string name in channelRef.GetReferencedNames())
                {
                    names.Add(name);
                }
            }

            // Distinct prevents the same name from being registered twice when several refs share
            // it.
            return names.Distinct();
        }

        private void AddReferencedChannels()
        {
            foreach (string name in this.GetReferencedChannelNames())
            {
                this.AddReferences(name);
            }
        }

        public void Evaluate(IDeviceParameterDependenciesFacade device, List<string> changedProperties, string oldValue)
        {
            base.Evaluate(device, changedProperties);
            var evaluatedChannelrefs = new HashSet<string>();
            foreach (var channelRef in ChannelRefs)
            {
                // Each distinct name pattern is cleared only once. Without the set, a later ref
                // with the same name would clear the unit again after an earlier ref had already
                // been evaluated.
                if (!evaluatedChannelrefs.Contains(channelRef.Name))
                {
                    RemoveOldChannelUnit(device, channelRef.Name, oldValue);
                    evaluatedChannelrefs.Add(channelRef.Name);
                }

                channelRef.Evaluate(device);
            }
        }

        private void RemoveOldChannelUnit(IDeviceParameterDependenciesFacade device, string channelName, string oldValue)
        {
            // The name pattern is filled with the old value to find the channel that was referred
            // to before the change.
            channelName = channelName.FormatString(oldValue);
            var parameterSetItem = device.GetParameterSetItem(channelName);
            // Items that are missing or are not channels are left alone.
            if (parameterSetItem != null && parameterSetItem is Business.Properties.IChannel)
                ((Business.Properties.IChannel)parameterSetItem).Unit = string.Empty;
        }
    }
}
