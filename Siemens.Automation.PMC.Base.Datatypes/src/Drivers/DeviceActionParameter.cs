/*
 * Carries one named parameter for a device action: a name, an untyped value and a flag for whether
 * the parameter must be supplied. All three fields are plain mutable state, set by a constructor
 * or through the properties, with no validation.
 */
namespace Siemens.Automation.PMC.Base.Datatypes.Drivers
{
    public class DeviceActionParameter
    {
        #region variables

        private bool mandatory;
        private string name;
        private object value;

        #endregion variables

        #region constructors

        /// <summary>
        /// Leaves name and value null and mandatory false until the properties are set.
        /// </summary>
        public DeviceActionParameter()
        {
        }

        public DeviceActionParameter(string name, object value, bool mandatory)
        {
            this.name = name;
            this.value = value;
            this.mandatory = mandatory;
        }

        /// <summary>
        /// Delegates to the three-argument constructor, so a parameter built this way is optional
        /// (mandatory false).
        /// </summary>
        public DeviceActionParameter(string name, object value)
            : this(name, value, false)
        {
        }

        #endregion constructors

        #region destructors

        ~DeviceActionParameter()
        {
        }

        public virtual void Dispose()
        {
        }

        #endregion destructors

        #region attributes

        public bool Mandatory
        {
            get
            {
                return this.mandatory;
            }
            set
            {
                this.mandatory = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Stored as object, so a value type is boxed on set and must be cast back by the caller on
        /// get.
        /// </summary>
        public object Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        #endregion attributes
    }
}
