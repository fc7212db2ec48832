using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils
{
    public static class TypeExtensions
    {
        /// <summary>
        /// The base classes of type, nearest first, up to object.
        /// </summary>
        public static IEnumerable<Type> GetBaseTypes(this Type type)
        {
            for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                yield return baseType;
            }
        }
    }
}
