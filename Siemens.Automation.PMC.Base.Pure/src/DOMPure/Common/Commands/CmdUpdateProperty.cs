/*
 * Sets a named property of a configurable element to a new value as an undoable command, with the
 * value to restore on undo supplied by the caller. Execute and UnExecute both write through
 * PropertyAccessor.SetValue, Execute with the new value and UnExecute with the old one. ToString
 * renders the change for logs.
 */
using System;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
    public class CmdUpdateProperty : CommandBase
    {
        private static ResourceText typeName = new ResourceText("CmdUpdatePropertyTypeName");

        public static CmdUpdateProperty Create(ProjectBase project,
                                               ConfigurableElement element,
                                               string propertyName,
                                               object propertyNewValue,
                                               object propertyOldValue,
                                               object navigationObject)
        {
            return new CmdUpdateProperty(element, propertyName, propertyNewValue, propertyOldValue, navigationObject);
        }

        protected string propertyName;
        protected object propertyNewValue;
        /// <summary>
        /// The old value is never read from the element. Undo writes back exactly what the caller
        /// passed, even if the element held something else when Execute ran.
        /// </summary>
        protected object propertyOldValue;
        protected ConfigurableElement element;

        protected CmdUpdateProperty(ConfigurableElement element,
                                    string propertyName,
                                    object propertyNewValue,
                                    object propertyOldValue,
                                    object navigationObject)
            : base(navigationObject)
        {
            if (element == null) throw new ArgumentNullException("element");
            // A null or empty name raises ArgumentOutOfRangeException rather than
            // ArgumentNullException. A null old value is accepted; only the new value must be
            // non-null.
            if (propertyName == null || propertyName == String.Empty) throw new ArgumentOutOfRangeException("propertyName");
            if (propertyNewValue == null) throw new ArgumentNullException("propertyNewValue");

            this.element = element;
            this.propertyName = propertyName;
            this.propertyNewValue = propertyNewValue;
            this.propertyOldValue = propertyOldValue;
        }

        #region ICommand Members

        public override ResourceText TypeName
        {
            get
            {
                return typeName;
            }
        }
     
        protected override void Execute()
        {
            // The constructor never checks that propertyName names a real property of the element.
            // The name is resolved only when PropertyAccessor.SetValue runs here.
            PropertyAccessor.SetValue(Element, PropertyName, PropertyNewValue);
        }

        protected override void UnExecute()
        {
            PropertyAccessor.SetValue(Element, PropertyName, PropertyOldValue);
        }

        /// <summary>
        /// Returns string representation for debugging and logging
        /// </summary>
        /// <returns>String representation of command</returns>
        public override string ToString()
        {
            // Example: name "Name", old value null and new value "M1" give "Update Property:Name
            // of Element:<element> (-->M1)", because C# concatenation turns null into an empty
            // string.
            return "Update Property:" + this.PropertyName + " of Element:" + element.ToString() + " (" + this.PropertyOldValue + "-->" + this.PropertyNewValue + ")";
        }

        #endregion

        #region Attributes
        /// <summary>
        /// Gets the property name.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return this.propertyName;
            }
        }

        /// <summary>
        /// Gets the new property value.
        /// </summary>
        public object PropertyNewValue
        {
            get
            {
                return this.propertyNewValue;
            }
        }

        /// <summary>
        /// Gets the old property value.
        /// </summary>
        public object PropertyOldValue
        {
            get
            {
                return this.propertyOldValue;
            }
        }

        public ConfigurableElement Element
        {
            get { return element; }
        }
        #endregion
    }
}
