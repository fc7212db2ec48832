/*
 * Marks public properties with an id, a visibility flag and a control type, and offers static
 * helpers that find a marked property by reflection and then read or write it. Lookups by id scan
 * the target's public properties and their EntityProperty attributes, and reads and writes then go
 * through PropertyAccessor by property name. The id-based SetValue and GetValue chain onto
 * PropertyName, so they work only on ConfigurableElement targets. Every read and write catches any
 * exception and logs only its message at Info level, so the caller never sees a failure.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// AllowMultiple is false, so each property carries at most one id.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class EntityProperty : Attribute
    {
        private static readonly log4net.ILog logger =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        protected EntityPropertyEnum propertyId;
        protected ControlTypeEnum ctrlType;
        protected bool visible;

        
        public EntityProperty(EntityPropertyEnum id, bool bVisible, ControlTypeEnum propertyCtrlType)
        {
            propertyId = id;
            ctrlType = propertyCtrlType;
            visible = bVisible;
        }

        public EntityPropertyEnum ID
        {
            get { return propertyId; }
        }

        public bool Visible
        {
            get { return visible; }
        }

        public ControlTypeEnum CtrlType
        {
            get { return ctrlType; }
        }

        /// <summary>
        /// Eventuell für XML-Serialize/Deserialize wichtig.
        /// </summary>
        /// <param name="target">Objekt</param>
        /// <param name="id">ID des Property</param>
        /// <returns>Name des Property</returns>
        public static string PropertyName (ConfigurableElement target, EntityPropertyEnum id)
        {
            // The first property in GetProperties order whose attribute has the id wins. The
            // result is null when no property carries that id.
            Type type = target.GetType();
            foreach (PropertyInfo prop_info in type.GetProperties())
            {
                foreach (EntityProperty prop in prop_info.GetCustomAttributes (typeof (EntityProperty), true))
                {
                    if (((EntityProperty)prop).ID == id)
                        return prop_info.Name;
                }
            }
            return null;
        }

        public static ControlTypeEnum PropertyCtrlType(ConfigurableElement target, EntityPropertyEnum id)
        {
            // This is the same scan as PropertyName. An id that no property carries falls back to
            // the string box control type.
            Type type = target.GetType();
            foreach (PropertyInfo prop_info in type.GetProperties())
            {
                foreach (EntityProperty prop in prop_info.GetCustomAttributes(typeof(EntityProperty), true))
                {
                    if (((EntityProperty)prop).ID == id)
                        return ((EntityProperty)prop).CtrlType;
                }
            }
            return ControlTypeEnum.PropertyWinStringBox;
        }

        public static EntityPropertyEnum PropertyID(ConfigurableElement target, string propertyName)
        {
            EntityPropertyEnum ret = EntityPropertyEnum.NotDefined;
            Type type = target.GetType();
            // A missing propertyName leaves prop_info null, and NotDefined is returned.
            // If several attributes match, the last one wins.
            PropertyInfo prop_info = type.GetProperty(propertyName);
            if (prop_info == null)
                return ret;
            foreach (EntityProperty prop in prop_info.GetCustomAttributes(typeof(EntityProperty), true))
            {
                ret = ((EntityProperty)prop).ID;
            }
            return ret;
        }

        /// <summary>
        /// Setzt den Wert einer Eigenschaft
        /// </summary>
        /// <param name="target">Objekt, dem die Methode zugeordnet virtuell ist</param>
        /// <param name="propertyName">Name der Eigenschaft</param>
        /// <param name="value">der zu setzeende Wert des Objekts</param>
        public static void SetValue(object target, string propertyName, object value)
        {
            // Any exception from PropertyAccessor is logged at Info level and swallowed, so the
            // caller cannot tell that the write failed.
            try
            {
                PropertyAccessor.SetValue(target, propertyName, value);
            } catch (Exception e)
            {
                logger.Info(e.Message.ToString()); 
            }
        }

        public static void SetValue(object target, EntityPropertyEnum id, object value)
        {
            try
            {
                // The cast throws for a target that is not a ConfigurableElement. That exception
                // also ends in the catch below, so no write happens and nothing is reported.
                PropertyAccessor.SetValue(target, PropertyName((ConfigurableElement)target, id), value);
            }
            catch (Exception e)
            {
                logger.Info(e.Message.ToString());
            }
        }


        /// <summary>
        /// Liefert den Wert einer Eigenschaft
        /// </summary>
        /// <param name="target">Objekt, dem die Methode zugeordnet virtuell ist</param>
        /// <param name="propertyName">Name der Eigenschaft</param>
        /// <returns>der Wert der Eigenschaft oder null</returns>
        public static object GetValue(object target, string propertyName)
        {
            // The result stays null when the read throws, so a null result can mean either a null
            // value or a failed read.
            object retval = null;
            try
            {
                retval = PropertyAccessor.GetValue(target, propertyName);
            } catch (Exception e)
            {
                logger.Info(e.Message.ToString()); 
            }
            return retval;
        }

        public static object GetValue(object target, EntityPropertyEnum id)
        {
            object retval = null;
            try
            {
                // As in the id-based SetValue, a wrong target type or a failing read yields null
                // after logging.
                retval = PropertyAccessor.GetValue(target, PropertyName((ConfigurableElement)target, id));
            }
            catch (Exception e)
            {
                logger.Info(e.Message.ToString());
            }
            return retval;
        }
        
    }


}
