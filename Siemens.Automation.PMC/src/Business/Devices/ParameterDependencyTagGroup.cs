/*
 * Groups Tag and TagReadOnly child elements under a shared condition. When the group condition is
 * null or true, each device collection first loses every tag name of the group, then gets back
 * only the tags whose own condition holds. When the group condition is false, all of the group's
 * names are removed from both collections. GetReferencedNames merges the names from both tag lists
 * and the group condition.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Utils;

    internal class ParameterDependencyTagGroup
    {
        internal ParameterDependencyTag[] Tags { get; set; }

        internal ParameterDependencyTag[] TagsReadOnly { get; set; }

        internal ParameterDependencyIfExpression If { get; set; }

        internal ParameterDependencyTagGroup(IParameterDependencyItem item, XElement element)
        {
            Tags = element.GetElements(ParameterDependencies.Namespace + "Tag").Select(x => new ParameterDependencyTag(item, Siemens.Automation.PMC.Business.Devices.Tags.TagsType.Tags, x)).ToArray();
            TagsReadOnly = element.GetElements(ParameterDependencies.Namespace + "TagReadOnly").Select(x => new ParameterDependencyTag(item, Siemens.Automation.PMC.Business.Devices.Tags.TagsType.ReadOnlyTags, x)).ToArray();
            If = ParameterDependencyIfExpression.Create(item, element).First();
        }

        internal void Evaluate(IDeviceParameterDependenciesFacade device)
        {
            // A null If is treated as always true.
            if (If == null || If.Evaluate(device))
            {
                EvaluateTags(device, device.Tags, Tags);
                EvaluateTags(device, device.ReadOnlyTags, TagsReadOnly);
            }
            else
            {
                // Names are split on "|" the same way ParameterDependencyTag does, e.g. a tag
                // named "A|B" removes both A and B.
                device.Tags.Remove(Tags.SelectMany(x => x.Name.Split('|')).ToArray());
                device.ReadOnlyTags.Remove(TagsReadOnly.SelectMany(x => x.Name.Split('|')).ToArray());
            }
        }

        internal IEnumerable<string> GetReferencedNames()
        {
            // Distinct applies within each of the three sources separately, so a name can still
            // appear more than once in the result.
            foreach (var item in Tags.SelectMany(x => x.GetReferencedNames()).Distinct())
            {
                yield return item;
            }

            foreach (var item in TagsReadOnly.SelectMany(x => x.GetReferencedNames()).Distinct())
            {
                yield return item;
            }

            foreach (var item in If.GetReferencedNames())
            {
                yield return item;
            }
        }

        /// <summary>
        /// Removing first and then re-adding makes the outcome depend only on the current
        /// conditions, so a tag whose condition has turned false disappears. Each surviving tag
        /// calls Update on the collection chosen by its own TagsType. The constructor builds each
        /// array with the matching type.
        /// </summary>
        private void EvaluateTags(IDeviceParameterDependenciesFacade device, Tags deviceTags, ParameterDependencyTag[] parameterDependencyTags)
        {
            deviceTags.Remove(parameterDependencyTags.SelectMany(x => x.Name.Split('|')).ToArray());
            // A tag's condition is evaluated here and again inside tag.Evaluate, so Update
            // receives that second result.
            foreach (var tag in parameterDependencyTags.Where(x => x.If.Evaluate(device)))
            {
                tag.Evaluate(device);
            }
        }
    }
}
