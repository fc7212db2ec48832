/*
 * Holds a dependency item's name, its parent dependencies, the tag, read-only tag and tag group
 * rules parsed from its XML element, and a lazily created stack of context strings. Evaluate
 * applies the three rule kinds to the device in a fixed order, and a subclass extends it with its
 * own dependencies. AddReferences collects the names read by the tag rules and by the subclass's
 * GetReferencedNames and registers each distinct name through the abstract overload, so a subclass
 * calls it only after its own members are set.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    [DebuggerDisplay("{Name}")]
    internal abstract class ParameterDependencyItemBase : IParameterDependencyItem
    {
        /// <summary>
        /// Created lazily on the first push; GetContext returns "" when nothing was pushed.
        /// </summary>
        Stack<string> m_ContextStack;
        public ParameterDependencies ParameterDependencies { get; private set; }
        public string Name { get; set; }
        public string NamePattern { get; set; }
        internal ParameterDependencyTag[] Tags { get; set; }
        internal ParameterDependencyTag[] TagsReadOnly { get; set; }
        internal ParameterDependencyTagGroup[] TagGroups { get; set; }

        protected ParameterDependencyItemBase(ParameterDependencies parameterDependencies, string namePattern, string name, XElement element)
        {
            this.ParameterDependencies = parameterDependencies;
            this.NamePattern = namePattern;
            this.Name = name;
            // The three arrays are built here and never left null, so Evaluate and AddReferences
            // loop over them without null checks; each child element becomes one rule owned by
            // this item.
            this.Tags = element.GetElements(Devices.ParameterDependencies.Namespace + "Tag").Select(x => new ParameterDependencyTag(this, Devices.Tags.TagsType.Tags, x)).ToArray();
            // Read-only tags use the same ParameterDependencyTag class and differ only by
            // TagsType.ReadOnlyTags.
            this.TagsReadOnly = element.GetElements(Devices.ParameterDependencies.Namespace + "TagReadOnly").Select(x => new ParameterDependencyTag(this, Devices.Tags.TagsType.ReadOnlyTags, x)).ToArray();
            this.TagGroups = element.GetElements(Devices.ParameterDependencies.Namespace + "TagGroup").Select(x => new ParameterDependencyTagGroup(this, x)).ToArray();
        }

        void IParameterDependencyItem.PushContext(string value)
        {
            if (m_ContextStack == null)
                m_ContextStack = new Stack<string>();
            m_ContextStack.Push(value);
        }

        /// <summary>
        /// Peek leaves the value in place: after pushing "A" then "B", this returns "B" until one
        /// PopContext, then "A".
        /// </summary>
        string IParameterDependencyItem.GetContext()
        {
            if (m_ContextStack != null && m_ContextStack.Count > 0)
                return m_ContextStack.Peek();
            return "";
        }

        /// <summary>
        /// A PopContext before any push does nothing, since the stack is still null.
        /// </summary>
        void IParameterDependencyItem.PopContext()
        {
            // Pop on an empty stack throws InvalidOperationException, so every PopContext must
            // match a PushContext.
            if (m_ContextStack != null)
                m_ContextStack.Pop();
        }

        public virtual void Evaluate(IDeviceParameterDependenciesFacade device, List<string> changedProperties)
        {
            // Tags run first, then read-only tags, then tag groups.
            foreach(ParameterDependencyTag t in this.Tags)
            {
                t.Evaluate(device);
            }
            foreach(ParameterDependencyTag t in this.TagsReadOnly)
            {
                t.Evaluate(device);
            }
            foreach(ParameterDependencyTagGroup t in this.TagGroups)
            {
                t.Evaluate(device);
            }
        }

        /// <summary>
        /// Called once for each distinct name collected by AddReferences().
        /// </summary>
        protected abstract void AddReferences(string name);


        protected abstract IEnumerable<string> GetReferencedNames();

        protected void AddReferences()
        {
            // Duplicates are removed per group and again below, so each name is registered once
            // through the abstract overload.
            List<string> allReferences = new List<string>(64);
            allReferences.AddRange(Tags.SelectMany(x => x.GetReferencedNames()).Distinct());
            allReferences.AddRange(TagsReadOnly.SelectMany(x => x.GetReferencedNames()).Distinct());
            allReferences.AddRange(TagGroups.SelectMany(x => x.GetReferencedNames()).Distinct());
            // The subclass's names come last, and Distinct keeps each name's first place: a tag
            // and a subclass both yielding "X" register "X" once.
            allReferences.AddRange(GetReferencedNames());
            foreach (string reference in allReferences.Distinct())
            {
                this.AddReferences(reference);
            }
        }
    }
}
