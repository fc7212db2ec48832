using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    /// <summary>
    /// List of common operations done on the collections of entities in project.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class EntityCollectionProperty : Attribute
    {
        /// <summary>
        /// Type of entities contained in the collection
        /// </summary>
        protected Type entityType;

        #region constructors
        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="type">Entity type.</param>
        public EntityCollectionProperty(Type type)
            : base()
        {
            entityType = type;
        }
        #endregion

        #region properties
        /// <summary>
        /// type of entities contained in the collection
        /// </summary>
        public Type EntityType
        {
            get
            {
                return entityType;
            }
        }
        #endregion

        #region public static methods
        /// <summary>
        /// Get the Name of the property
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="valueType">The property type.</param>
        /// <returns>Name of the property</returns>
        public static string CollectionName(ConfigurableElement target, Type valueType)
        {
            // Searches public and non-public instance properties, inherited ones included, so a
            // collection declared on a base class or kept private is still found.
            BindingFlags bindingFlags =
                             BindingFlags.NonPublic |
                             BindingFlags.Instance |
                             BindingFlags.Public |
                             BindingFlags.FlattenHierarchy;

            Type objectType = target.GetType();
            PropertyInfo[] propInfo = objectType.GetProperties(bindingFlags);
            // The first property whose attribute names exactly valueType wins; a subclass of that
            // type does not match, so each entity type needs its own marked property.
            foreach (PropertyInfo prop in propInfo)
            {
                Object[] attrs = prop.GetCustomAttributes(typeof(EntityCollectionProperty), true);
                foreach (EntityCollectionProperty collectionProp in attrs)
                {
                    string name = prop.Name;

                    if (collectionProp.EntityType == valueType)
                    {
                        return name;
                    }
                }
            }
            // Returns null when no property is marked for valueType, and callers then pass null to
            // GetProperty.
            return null;
        }
        /// <summary>
        /// Get a readonly collection of the list of the entities with given type and profilematrix matrix id
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="valueType">The value type of the entities.</param>
        /// <returns>Collection of entities.</returns>
        public static ReadOnlyDictionary<int, ConfigurableElement> GetReadOnlyDictionary(ConfigurableElement target, Type valueType)
        {
            BindingFlags bindingFlags =
                               BindingFlags.NonPublic |
                               BindingFlags.Instance |
                               BindingFlags.Public |
                               BindingFlags.FlattenHierarchy;

            Type objectType = target.GetType();
            // The property is looked up by the name CollectionName returns, so the same
            // type-to-property mapping applies here.
            PropertyInfo info = objectType.GetProperty(CollectionName(target, valueType), bindingFlags);
            // Wraps the live dictionary rather than a copy, so callers see later additions and
            // removals but cannot change it themselves.
            return ReadOnlyDictionary<int, ConfigurableElement>.ReadOnly((IDictionary<int, ConfigurableElement>)info.GetValue(target, null));
        }
        /// <summary>
        /// Get the dictionary of elements with given valuetype.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="valueType">The value type of the entities.</param>
        /// <returns>Dictionary of entities.</returns>
        private static IDictionary<int, ConfigurableElement> GetDictionary(ConfigurableElement target, Type valueType)
        {
            BindingFlags bindingFlags =
                               BindingFlags.NonPublic |
                               BindingFlags.Instance |
                               BindingFlags.Public |
                               BindingFlags.FlattenHierarchy;

            Type objectType = target.GetType();
            PropertyInfo info = objectType.GetProperty(CollectionName(target, valueType), bindingFlags);
            // Returns the live dictionary itself, which is why this stays private: Add and Remove
            // below write through it.
            return (IDictionary<int, ConfigurableElement>)info.GetValue(target, null);
        }
        /// <summary>
        /// Get the entity for given profile value matrix id and integer id
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="valueType">The value type of the entities.</param>
        /// <param name="id">ID of the entity</param>
        /// <returns>Found entity</returns>
        public static ConfigurableElement GetEntityByID(ConfigurableElement target, Type valueType, int id)
        {
            // Lookup by ID only; the entity type just picks which dictionary is searched.
            IDictionary<int, ConfigurableElement> dictionary = GetDictionary(target, valueType);
            if (dictionary.ContainsKey(id))
            {
                return dictionary[id];
            }
            return null;
        }
        /// <summary>
        /// Adds an entity to the given list.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="value">Entity which has to be added.</param>
        public static void Add(ConfigurableElement target, ConfigurableElement value)
        {
            Type valueType = value.GetType();
            // Keyed by the entity's ID, so the ID must be assigned before the call; an ID already
            // present makes Dictionary.Add throw.
            GetDictionary(target, valueType).Add(value.ID, value);
        }
        /// <summary>
        /// Counts the entities with given matrix id and integer id belonging to the given type
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="typeOfEntity">Type of the entity.</param>
        /// <returns>Count of the entities</returns>
        public static int Count(ConfigurableElement target, Type typeOfEntity)
        {
            return GetDictionary(target, typeOfEntity).Count;
        }
        /// <summary>
        /// Removes an entity from the list
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="value">Entity to be removed</param>
        public static void Remove(ConfigurableElement target, ConfigurableElement value)
        {
            // Removing an ID that is not present does nothing and does not throw.
            GetDictionary(target, value.GetType()).Remove(value.ID);
        }
        /// <summary>
        /// Checks if the collections contain the same entities
        /// </summary>
        /// <typeparam name="T">Type of element.</typeparam>
        /// <param name="a">The first collection of the contained elements.</param>
        /// <param name="b">The second collection of the contained elements.</param>
        /// <returns>Is both collection contained the same elements or not.</returns>
        public static bool CollectionElementsReferenceEquals<T>(ICollection<T> a, ICollection<T> b)
            where T : ConfigurableElement
        {
            // Same reference, including both null, counts as equal.
            if (Object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            if (a.Count != b.Count)
            {
                return false;
            }

            // Compares position by position, so the same elements in a different order are not
            // equal; the equal counts checked above keep both enumerators in step.
            IEnumerator<T> enumerator1 = a.GetEnumerator();
            IEnumerator<T> enumerator2 = b.GetEnumerator();

            while (enumerator1.MoveNext() && enumerator2.MoveNext())
            {
                // Identity, not value: two equal copies of an entity make the collections differ.
                if (!Object.ReferenceEquals(enumerator1.Current, enumerator2.Current))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Checks if the collections contain the same entities
        /// </summary>
        /// <typeparam name="T">Type of element.</typeparam>
        /// <param name="a">The first collection of the contained elements.</param>
        /// <param name="b">The second collection of the contained elements.</param>
        /// <returns>Is both collection contained the same elements or not.</returns>
        public static bool CollectionElementsPMCEquals<T>(ICollection<T> a, ICollection<T> b)
            where T : ConfigurableElement
        {
            if (Object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            if (a.Count != b.Count)
            {
                return false;
            }

            IEnumerator<T> enumerator1 = a.GetEnumerator();
            IEnumerator<T> enumerator2 = b.GetEnumerator();

            while (enumerator1.MoveNext() && enumerator2.MoveNext())
            {
                // Value comparison through PMCEquals, called on the element from a; order still
                // matters.
                T target = (T)enumerator1.Current;
                if (!target.PMCEquals(enumerator2.Current))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Checks if the collections contain the same entities
        /// </summary>
        /// <typeparam name="T">Type of element.</typeparam>
        /// <param name="a">The first collection of the contained elements.</param>
        /// <param name="b">The second collection of the contained elements.</param>
        /// <returns>Is both collection contained the same elements or not.</returns>
        public static bool CollectionElementsEquals<T>(IDictionary<int, T> a, IDictionary<int, T> b)
        {
            if (Object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            if (a.Count != b.Count)
            {
                return false;
            }
            T entityInB;
            // Unlike the ordered checks, this matches entries by key, so order does not matter.
            foreach (int keyA in a.Keys)
            {
                // A key missing from b leaves entityInB at its default, so null also stands for
                // "absent"; a null value stored in b is treated the same way.
                b.TryGetValue(keyA, out entityInB);
                if (entityInB == null)
                {
                    return false;
                }
                // Calls Equals on a's value, which throws if that value is null.
                if (!a[keyA].Equals(entityInB))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Checks whether the lists are same and the elements in the lists are in same order or not
        /// </summary>
        /// <typeparam name="T">Object type.</typeparam>
        /// <param name="a">First list.</param>
        /// <param name="b">Second list.</param>
        /// <returns>Are both the lists same or not.</returns>
        public static bool SortedCollectionEquals<T>(ICollection<T> a, ICollection<T> b)
        {
            if (Object.ReferenceEquals(a, b))
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            if (a.Count != b.Count)
            {
                return false;
            }

            IEnumerator<T> enumerator1 = a.GetEnumerator();
            IEnumerator<T> enumerator2 = b.GetEnumerator();

            // Uses each element's own Equals, so elements in a must not be null.
            while (enumerator1.MoveNext() && enumerator2.MoveNext())
            {
                if (!enumerator1.Current.Equals(enumerator2.Current))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion


        #region private
        private static ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
