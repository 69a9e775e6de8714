/*
 * Reads and writes properties and invokes methods by name through reflection, including non-public
 * members. Lookups start at the object's runtime type and climb the base-type chain until they
 * find a match. The object-level wrappers throw ArgumentNullException for a null object and
 * ArgumentOutOfRangeException for a member that is not found, so the internal entry points either
 * succeed or throw.
 */
using System;
using System.Reflection;

namespace Melmedex.DesignXplorer.RomViewer.Utils
{
    internal static class ReflectionHelper
    {
        private static PropertyInfo GetPropertyInfoFromType(Type type, string propertyName)
        {
            PropertyInfo propInfo;
            // Each pass searches one type, then moves to its base type. The loop stops at the
            // first match or after the root type, whose BaseType is null. Each level has to be
            // searched on its own because reflection does not return private members declared on
            // base types.
            do
            {
                propInfo = type.GetProperty(propertyName,
                    BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                type = type.BaseType;
            } while (propInfo == null && type != null);

            return propInfo;
        }

        private static PropertyInfo GetPropertyInfoFromObject(object obj, string propertyName)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));

            var type = obj.GetType();
            var propInfo = GetPropertyInfoFromType(type, propertyName);
            if (propInfo == null)
                throw new ArgumentOutOfRangeException(nameof(propertyName),
                    $@"Could not find property {propertyName} in type {type.FullName}");
            return propInfo;
        }

        /// <summary>
        /// Searches public and non-public instance methods, plus any methods the given flags select,
        /// from the type up its base chain. Returns null when no match is found.
        /// </summary>
        public static MethodInfo GetMethodInfoFromType(Type type, string methodName, BindingFlags flags)
        {
            MethodInfo methodInfo;
            do
            {
                // Looking up by name alone throws AmbiguousMatchException when a searched type
                // declares overloads with that name.
                methodInfo = type.GetMethod(methodName,
                    flags | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                type = type.BaseType;
            } while (methodInfo == null && type != null);

            return methodInfo;
        }

        private static MethodInfo GetMethodInfoFromObject(object obj, string methodName, BindingFlags flags)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));

            var type = obj.GetType();
            var methodInfo = GetMethodInfoFromType(type, methodName, flags);
            if (methodInfo == null)
                throw new ArgumentOutOfRangeException(nameof(methodName),
                    $@"Could not find method {methodName} in type {type.FullName}");
            return methodInfo;
        }

        internal static object GetPropertyValue(object obj, string propertyName)
        {
            var propInfo = GetPropertyInfoFromObject(obj, propertyName);
            // Passes null as the index arguments, so only non-indexed properties can be read.
            return propInfo.GetValue(obj, null);
        }

        internal static void SetPropertyValue(object obj, string propertyName, object val)
        {
            var propInfo = GetPropertyInfoFromObject(obj, propertyName);
            // The value must be assignable to the property's type, otherwise reflection throws
            // ArgumentException.
            propInfo.SetValue(obj, val, null);
        }

        internal static object CallMethod(object obj, string methodName, BindingFlags flags, object[] parameters)
        {
            var methodInfo = GetMethodInfoFromObject(obj, methodName, flags);
            // The parameters must match the method's signature in count and type. Exceptions
            // thrown inside the method arrive wrapped in TargetInvocationException.
            return methodInfo.Invoke(obj, parameters);
        }
    }
}
