using System;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Attribute to denote the properties which makes the <see cref="ProjectBase"/>  dirty when changed.
    /// </summary>
    public class MakesTheObjectDirtyAttribute: Attribute
    {
        public MakesTheObjectDirtyAttribute()
            : base()
        {
        }

    }

    /// <summary>
    /// Attribute to denote whether to the property changed event should be fired for this field <br/>
    /// of the object when the value is aggregated with the other fields.
    /// </summary>
    [AttributeUsage( AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class ShouldFireProperyChanged : Attribute
    {
        public ShouldFireProperyChanged()
            : base()
        {
        }
    }

    /// <summary>
    /// Attribute to denote the behaviour when a field is cloned.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class CloneBehaviourAttribute : Attribute
    {
        /// <summary>
        /// Tells field-by-field cloning what to do with this field.
        /// </summary>
        public readonly CloneBehaviourEnum Behaviour;

        public CloneBehaviourAttribute(CloneBehaviourEnum behaviour)
            : base()
        {
            Behaviour = behaviour;
        }
    }

}
