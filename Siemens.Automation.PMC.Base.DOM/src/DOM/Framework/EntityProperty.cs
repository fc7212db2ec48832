using System;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// Defines metadata required for a property
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class EntityProperty : System.Attribute
    {
        /// <summary>
        /// logger used for log4net logging
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// unique ID of the property
        /// </summary>
        protected EntityPropertyEnum propertyId;

        /// <summary>
        /// the control type of the property
        /// </summary>
        protected ControlTypeEnum ctrlType;

        /// <summary>
        /// true if property should be shown in a properties dialog
        /// </summary>
        protected bool visible;

        /// <summary>
        /// Defines the set of attributes required for this property
        /// </summary>
        /// <param name="id">the unique ID of the property</param>
        /// <param name="bVisible">true if the property should be shown in a properties dialog</param>
        /// <param name="propertyCtrlType">the control type of the property</param>
        public EntityProperty(EntityPropertyEnum id, bool bVisible, ControlTypeEnum propertyCtrlType)
        {
            this.propertyId = id;
            this.ctrlType = propertyCtrlType;
            this.visible = bVisible;
        }

        /// <summary>
        /// Gets the property identifier
        /// </summary>
        public EntityPropertyEnum ID
        {
            get { return propertyId; }
        }

        /// <summary>
        /// should this property be shown in a user interface dialog?
        /// </summary>
        public bool Visible
        {
            get { return visible; }
        }

        /// <summary>
        /// Control type of this property
        /// </summary>
        public ControlTypeEnum CtrlType
        {
            get { return ctrlType; }
        }


        /// <summary>
        /// Returns the name of the C# property that was annotated with the specified ConfigurationProperty ID
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static string PropertyName(ConfigurableElement target, EntityPropertyEnum id)
        {
            // Only public properties are searched; the first match by id wins, so ids must be
            // unique per type.
            System.Type type = target.GetType();
            foreach (PropertyInfo info in type.GetProperties())
            {
                foreach (Attribute attr in info.GetCustomAttributes(typeof(EntityProperty), true))
                {
                    if (((EntityProperty)attr).ID == id)
                    {
                        return info.Name;
                    }
                }
            }
            // Null if no property carries the id; the id-based accessors below then pass null on
            // as the name.
            return null;
        }

        /// <summary>
        /// Gets the Property control type
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public static ControlTypeEnum PropertyCtrlType(ConfigurableElement target, EntityPropertyEnum id)
        {
            System.Type type = target.GetType();
            foreach (PropertyInfo info in type.GetProperties())
            {
                foreach (Attribute attr in info.GetCustomAttributes(typeof(EntityProperty), true))
                {
                    if (((EntityProperty)attr).ID == id)
                    {
                        return ((EntityProperty)attr).CtrlType;
                    }
                }
            }
            // The default control type is returned when no property matches, which cannot be told
            // apart from a real match with that value.
            return default(ControlTypeEnum);
        }

        /// <summary>
        /// get Id of given <paramref name="propertyName"/>
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        public static EntityPropertyEnum PropertyID(ConfigurableElement target, string propertyName)
        {
            EntityPropertyEnum returnId = default(EntityPropertyEnum);
            System.Type type = target.GetType();
            // A missing property name leaves info null and returns the default; several attributes
            // would let the last one win, though AllowMultiple is false.
            PropertyInfo info = type.GetProperty(propertyName);
            if (info == null)
                return returnId;
            foreach (Attribute attr in info.GetCustomAttributes(typeof(EntityProperty), true))
            {
                returnId = ((EntityProperty)attr).ID;
            }
            return returnId;
        }
        /// <summary>
        /// Sets a <paramref name="value"/> for a given <paramref name="propertyName"/>
        /// </summary>
        /// <param name="target">an instance of an object</param>
        /// <param name="propertyName">the unique name of the property to be set</param>
        /// <param name="value">the value to be set</param>
        public static void SetValue(object target, string propertyName, object value)
        {
            try
            {
                PropertyAccessor.SetValue(target, propertyName, value);
            }
            catch (Exception ex)
            {
                // All failures are logged at info level and swallowed, so callers cannot tell
                // whether the value was set.
                logger.Info(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sets a <paramref name="value"/> for a given <paramref name="id"/>
        /// </summary>
        /// <param name="target">an instance of an object</param>
        /// <param name="id">the unique ID of the property to be set</param>
        /// <param name="value">the value to be set</param>
        public static void SetValue(object target, EntityPropertyEnum id, object value)
        {
            try
            {
                // The cast throws for a target that is not a ConfigurableElement; this is caught
                // and only logged.
                PropertyAccessor.SetValue(target, PropertyName((ConfigurableElement)target, id), value);
            }
            catch (Exception ex)
            {
                logger.Info(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Gets the value of a property on a given device
        /// </summary>
        /// <param name="target">an instance of an object</param>
        /// <param name="propertyName">the unique name of the property</param>
        /// <returns>the value as object</returns>
        public static object GetValue(object target, string propertyName)
        {
            object returnvalue = null;
            try
            {
                returnvalue = PropertyAccessor.GetValue(target, propertyName);
            }
            catch (Exception ex)
            {
                // On any failure null is returned, the same as for a property whose value is null.
                logger.Info(ex.Message.ToString());
            }
            return returnvalue;
        }

        /// <summary>
        /// Gets the value of a property on a given device
        /// </summary>
        /// <param name="target">an instance of an object</param>
        /// <param name="id">the unique ID of the property</param>
        /// <returns>the value as object</returns>
        public static object GetValue(object target, EntityPropertyEnum id)
        {
            object returnvalue = null;
            try
            {
                // An unknown id or a non-ConfigurableElement target ends here as null, not as an
                // exception.
                returnvalue = PropertyAccessor.GetValue(target, PropertyName((ConfigurableElement)target, id));
            }
            catch (Exception ex)
            {
                logger.Info(ex.Message.ToString());
            }
            return returnvalue;
        }
    }
}
