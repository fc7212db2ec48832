using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Reads and writes a value reached by a dotted member path from an object, e.g.
    /// "Handle.Communication.ModbusAddress" from a device. The path is followed from the segment at
    /// startIndex on.
    /// </summary>
    internal static class PathInvoker
    {
        public static object GetPath(object target, string path, int startIndex = 0)
        {
            object current = target;
            foreach (string member in path.Split('.').Skip(startIndex))
            {
                if (current == null)
                {
                    return null;
                }
                current = GetProperty(current, member).GetValue(current, null);
            }
            return current;
        }

        /// <summary>
        /// The value (usually the text of the dependency description) is converted to the type of
        /// the last member.
        /// </summary>
        public static void SetPath(object target, string path, object value, int startIndex = 0)
        {
            string[] members = path.Split('.').Skip(startIndex).ToArray();
            object owner = members.Length == 1 ? target : GetPath(target, string.Join(".", members.Take(members.Length - 1)), 0);
            PropertyInfo property = GetProperty(owner, members.Last());
            property.SetValue(owner, ConvertTo(value, property.PropertyType), null);
        }

        private static PropertyInfo GetProperty(object owner, string name)
        {
            Type type = owner.GetType();
            PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                                    ?? type.GetInterfaces().Select(x => x.GetProperty(name)).FirstOrDefault(x => x != null);
            if (property == null)
            {
                throw new MissingMemberException(type.FullName, name);
            }
            return property;
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text);
        }
    }
}
