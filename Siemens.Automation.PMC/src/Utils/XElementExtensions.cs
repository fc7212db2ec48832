using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Xml.Linq;

namespace Siemens.Automation.PMC.Utils
{
    public static class XElementExtensions
    {
        public static IEnumerable<XElement> GetElements(this XElement element, XName name)
        {
            return element.Elements(name);
        }

        /// <summary>
        /// Reads the element as the XML serializer would write a T under the element's name.
        /// </summary>
        public static T ToType<T>(this XElement element)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T), new System.Xml.Serialization.XmlRootAttribute(element.Name.LocalName) { Namespace = element.Name.NamespaceName });
            using (var reader = element.CreateReader())
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Removes the element from its parent; a missing element is left alone.
        /// </summary>
        public static void RemoveSafe(this XElement element)
        {
            if (element != null && element.Parent != null)
            {
                element.Remove();
            }
        }

        public static XElement GetElement(this XDocument document, XName name)
        {
            return document?.Element(name);
        }

        public static XElement GetElement(this XElement element, XName name)
        {
            return element?.Element(name);
        }

        public static string GetValue(this XElement element)
        {
            return element?.Value;
        }

        /// <summary>
        /// A missing element gives default(T).
        /// </summary>
        public static T GetValue<T>(this XElement element)
        {
            return ConvertTo(element?.Value, default(T));
        }

        public static bool HasAttribute(this XElement element, XName name)
        {
            return element.Attribute(name) != null;
        }

        public static string GetAttributeValue(this XElement element, XName name)
        {
            return element.Attribute(name)?.Value;
        }

        public static T GetAttributeValue<T>(this XElement element, XName name, T defaultValue)
        {
            return ConvertTo(element?.Attribute(name)?.Value, defaultValue);
        }

        /// <summary>
        /// The attribute's values separated by the separator; a missing attribute gives the default.
        /// </summary>
        public static string[] GetAttributeValueArray(this XElement element, XName name, char separator, string[] defaultValue)
        {
            return GetAttributeValueArray<string>(element, name, separator, defaultValue);
        }

        public static T[] GetAttributeValueArray<T>(this XElement element, XName name, char separator, T[] defaultValue)
        {
            string value = element.Attribute(name)?.Value;
            if (value == null)
            {
                return defaultValue;
            }
            return Array.ConvertAll(value.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries), x => ConvertTo(x, default(T)));
        }

        private static T ConvertTo<T>(string value, T defaultValue)
        {
            if (value == null || (value.Length == 0 && typeof(T) != typeof(string)))
            {
                return defaultValue;
            }
            if (typeof(T) == typeof(IPAddress))
            {
                return (T)(object)IPAddress.Parse(value);
            }
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, value);
        }
    }
}
