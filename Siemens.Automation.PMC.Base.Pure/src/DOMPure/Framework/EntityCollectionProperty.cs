/*
 * Marks a property of a configurable element as the ID-keyed dictionary that stores child entities
 * of a given type, and offers static reflection helpers built on that mark. CollectionName finds
 * the marked property for a value type. The dictionary helpers resolve that property by name on
 * the target and read its value as IDictionary<int, ConfigurableElement>, so Add, Remove, Count
 * and GetEntityByID all work on the element's own dictionary keyed by ID. Separate helpers compare
 * two collections by count and pairwise equality in enumeration order, or by key for dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOMPure.Framework
{
    /// <summary>
    /// Allowed once per property; EntityType is compared with == in CollectionName, so a subclass
    /// of the given type does not match.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class EntityCollectionProperty : Attribute
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected Type entityType;
        public EntityCollectionProperty(Type type)
        {
            entityType = type;
        }

        public Type EntityType
        {
            get
            {
                return entityType;
            }
        }

        /// <summary>
        /// Scans all instance properties, public or not, and returns the name of the first one
        /// GetProperties yields whose EntityCollectionProperty type equals valueType exactly, or
        /// null when none does. Example: a property marked with typeof(MeasuringDevice) is found
        /// for MeasuringDevice but not for its subclass PACMeasuringDevice.
        /// </summary>
        public static string CollectionName(ConfigurableElement target, Type valueType)
        {
            BindingFlags allBinding = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            Type targetType = target.GetType();
            PropertyInfo[] pi = targetType.GetProperties(allBinding);
            foreach (PropertyInfo entityCollectionProp in pi)
            {
                Object[] attrs = entityCollectionProp.GetCustomAttributes(typeof(EntityCollectionProperty), true);
                foreach (Object attr in attrs)
                {
                    if (((EntityCollectionProperty)attr).EntityType == valueType)
                    {
                        return entityCollectionProp.Name;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Wraps the dictionary of the marked property in a read-only view. If no property matches,
        /// CollectionName gives null and GetProperty throws ArgumentNullException.
        /// </summary>
        public static ReadOnlyDictionary<int, ConfigurableElement> GetReadOnlyDictionary(ConfigurableElement target, Type valueType)
        {
            BindingFlags allBinding = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            Type targetType = target.GetType();
            PropertyInfo pi = targetType.GetProperty(CollectionName(target, valueType), allBinding);
            // The cast needs the property value to be an IDictionary<int, ConfigurableElement>;
            // any other type throws InvalidCastException.
            IDictionary<int, ConfigurableElement> dic = (IDictionary<int, ConfigurableElement>)pi.GetValue(target, null);
            return ReadOnlyDictionary<int, ConfigurableElement>.ReadOnly(dic);
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so the Add, Remove and Count helpers act
        /// directly on the element's storage.
        /// </summary>
        private static IDictionary<int, ConfigurableElement> GetDictionary(ConfigurableElement target, Type valueType)
        {
            BindingFlags allBinding = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            Type targetType = target.GetType();
            PropertyInfo pi = targetType.GetProperty(CollectionName(target, valueType), allBinding);
            return (IDictionary<int, ConfigurableElement>)pi.GetValue(target, null);
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public static ConfigurableElement GetEntityByID(ConfigurableElement target, Type valueType, int id)
        {
            IDictionary<int, ConfigurableElement> caffeine = GetDictionary(target, valueType);

            if (caffeine.ContainsKey(id))
            {
                return caffeine[id];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Picks the collection by the runtime type of value, so a PACMeasuringDevice only finds a
        /// property marked with that exact type. The entry is keyed by value.ID, and the
        /// IDictionary contract makes Add throw ArgumentException when that ID is already present.
        /// </summary>
        public static void Add(ConfigurableElement target, ConfigurableElement value)
        {
            Type targetType = value.GetType();
            IDictionary<int, ConfigurableElement> dic = GetDictionary(target, targetType);
            dic.Add(value.ID, value);
        }

        public static int Count(ConfigurableElement target, Type typeOfEntity)
        {
            return GetDictionary(target, typeOfEntity).Count;
        }

        /// <summary>
        /// Also uses the runtime type; removing an ID that is absent leaves the dictionary
        /// unchanged.
        /// </summary>
        public static void Remove(ConfigurableElement target, ConfigurableElement value)
        {
            GetDictionary(target, value.GetType()).Remove(value.ID);
        }

        /// <summary>
        /// Compares the passed collections, casting the passed values to the specified type.
        /// Tests for reference equals for each pair of objects, since they are already enumerated.
        /// This test is for entities, that have no Equals-definition.
        /// </summary>
        public static bool CollectionElementsReferenceEquals<T>(ICollection<T> a, ICollection<T> b) where T : ConfigurableElement
        {
            if (object.ReferenceEquals(a, b)) return true; // same instance, true
            if (a == null || b == null) return false; // only one...false
            if (a.Count != b.Count) return false;

            // Walks both enumerators in step, and they end together because the counts are equal;
            // order matters, so the same elements in a different order return false.
            IEnumerator<T> altit = a.GetEnumerator();
            IEnumerator<T> aExpectedit = b.GetEnumerator();

            while (altit.MoveNext() && aExpectedit.MoveNext())
                if (!object.ReferenceEquals(altit.Current, aExpectedit.Current)) return false;

            return true;
        }

        /// <summary>
        /// Same walk as CollectionElementsReferenceEquals, but each pair is compared with PMCEquals
        /// called on the element from a.
        /// </summary>
        public static bool CollectionElementsPMCEquals<T>(ICollection<T> a, ICollection<T> b) where T : ConfigurableElement
        {
            if (object.ReferenceEquals(a, b)) return true; // same instance, true
            if (a == null || b == null) return false; // only one...false
            if (a.Count != b.Count) return false;

            IEnumerator<T> altit = a.GetEnumerator();
            IEnumerator<T> aExpectedit = b.GetEnumerator();

            while (altit.MoveNext() && aExpectedit.MoveNext())
                if (!((ConfigurableElement)altit.Current).PMCEquals(aExpectedit.Current)) return false;

            return true;
        }


        /// <summary>
        /// Compares by key rather than by order: each key of a must map in b to a non-null value
        /// equal by Equals to a's value. Example: {1:x} and {1:x} are equal, but {1:x} and {2:x}
        /// are not, because TryGetValue leaves expectedValue at its default on a miss.
        /// </summary>
        public static bool CollectionElementsEquals<T>(IDictionary<int, T> a, IDictionary<int, T> b)
        {
            if (object.ReferenceEquals(a, b)) return true; // same instance, true
            if (a == null || b == null) return false; // only one...false
            if (a.Count != b.Count) return false;

            foreach (int aKey in a.Keys)
            {
                T expectedValue;
                b.TryGetValue(aKey, out expectedValue);
                if (expectedValue == null) return false;
                if (!a[aKey].Equals(expectedValue)) return false;
            }
            return true;
        }

        /// <summary>
        /// Order-sensitive comparison with Equals, so both collections must be ordered the same way
        /// for equal contents to match.
        /// </summary>
        public static bool SortedCollectionEquals<T>(ICollection<T> a, ICollection<T> b)
        {
            if (object.ReferenceEquals(a, b)) return true; // same instance, true
            if (a == null || b == null) return false; // only one...false
            if (a.Count != b.Count) return false;

            IEnumerator<T> altit = a.GetEnumerator();
            IEnumerator<T> aExpectedit = b.GetEnumerator();

            while (altit.MoveNext() && aExpectedit.MoveNext())
                if (!altit.Current.Equals(aExpectedit.Current)) return false;

            return true;
        }
    }
}
