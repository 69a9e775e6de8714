using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// Contains extension methods for use with attributes.
    /// </summary>
    public static class AttributeExtensions
    {
        /// <summary>
        /// Determines if the attribute is present.
        /// </summary>
        /// <typeparam name="T">Type derived from Attribute to use in the lookup</typeparam>
        /// <param name="member">The member to extend.</param>
        /// <returns><c>True</c> if the attribute is present, <c>False</c> otherwise.</returns>
        public static bool HasAttribute<T>(this MemberInfo member) where T : Attribute
        {
            // Searches only attributes declared directly on the member.
            return member.HasAttribute<T>(false);
        }

        /// <summary>
        /// Determines if the attribute is present.
        /// </summary>
        /// <typeparam name="T">Type derived from Attribute to use in the lookup</typeparam>
        /// <param name="member">The member to extend.</param>
        /// <param name="inherit">if set to <c>true</c> the custom attribute also searches for the attribute in the base.</param>
        /// <returns><c>True</c> if the attribute is present, <c>False</c> otherwise.</returns>
        public static bool HasAttribute<T>(this MemberInfo member, bool inherit) where T : Attribute
        {
            // True if at least one attribute of type T, or of a type derived from T, is present.
            return member.GetSingleAttribute<T>(inherit) != null;
        }

        /// <summary>
        /// Gets an attribute.
        /// </summary>
        /// <typeparam name="T">Type derived from Attribute to use in the lookup</typeparam>
        /// <param name="member">The member to extend.</param>
        /// <returns>The first attribute of the type, or <c>null</c> if none is present.</returns>
        public static T GetSingleAttribute<T>(this MemberInfo member) where T : Attribute
        {
            // Ignores inherited attributes.
            return member.GetSingleAttribute<T>(false);
        }

        /// <summary>
        /// Gets an attribute.
        /// </summary>
        /// <typeparam name="T">Type derived from Attribute to use in the lookup</typeparam>
        /// <param name="member">The member to extend.</param>
        /// <param name="inherit">if set to <c>true</c> [inherit].</param>
        /// <returns>
        ///   The first attribute of the type, or <c>null</c> if none is present.
        /// </returns>
        public static T GetSingleAttribute<T>(this MemberInfo member, bool inherit) where T : Attribute
        {
            // Returns the first match among all custom attributes, in reflection order. When
            // AllowMultiple is set, which one comes back is not fixed by this code.
            return (T)member.GetCustomAttributes(inherit).FirstOrDefault(attr => attr is T);
        }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <typeparam name="T">Type derived from Attribute to use in the lookup</typeparam>
        /// <param name="member">The member to extend.</param>
        /// <returns>The attributes of the type.</returns>
        public static IEnumerable<T> GetAttributes<T>(this MemberInfo member) where T : Attribute
        {
            // Ignores inherited attributes.
            return member.GetAttributes<T>(false);
        }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <typeparam name="T">Type derived from Attribute to use in the lookup</typeparam>
        /// <param name="member">The member to extend.</param>
        /// <param name="inherit">if set to <c>true</c> [inherit].</param>
        /// <returns>The attributes of the type.</returns>
        public static IEnumerable<T> GetAttributes<T>(this MemberInfo member, bool inherit) where T : Attribute
        {
            // Lazy. Includes attributes whose type derives from T, for example
            // XmlTagCallbackAttribute when T is XmlChildrenTagsAttribute.
            return member.GetCustomAttributes(inherit).OfType<T>();
        }


        /// <summary>
        /// Determines if the attribute is present...
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="member">The member.</param>
        /// <returns>
        ///   <c>True</c> if the attribute is present, <c>False</c> otherwise.
        /// </returns>
        public static bool HasAttribute<T>(this Type member) where T : Attribute
        {
            // Type overloads. These are chosen over the MemberInfo ones for Type arguments,
            // because Type is the more specific type.
            return member.HasAttribute<T>(false);
        }

        /// <summary>
        /// Determines if the attribute is present...
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="member">The member.</param>
        /// <param name="inherit">if set to <c>true</c> [inherit].</param>
        /// <returns>
        ///   <c>True</c> if the attribute is present, <c>False</c> otherwise.
        /// </returns>
        public static bool HasAttribute<T>(this Type member, bool inherit) where T : Attribute
        {
            // True if any attribute assignable to T is found.
            return member.GetSingleAttribute<T>(inherit) != null;
        }

        /// <summary>
        /// Gets the single attribute.
        /// </summary>
        /// <typeparam name="T">Type derived from Attribute to use in the lookup</typeparam>
        /// <param name="member">The member.</param>
        /// <returns>The first attribute of the type, or <c>null</c> if none is present.</returns>
        public static T GetSingleAttribute<T>(this Type member) where T : Attribute
        {
            // Searches only the type itself, not its base classes.
            return member.GetSingleAttribute<T>(false);
        }

        /// <summary>
        /// Gets the single attribute.
        /// </summary>
        /// <typeparam name="T">Type derived from Attribute to use in the lookup</typeparam>
        /// <param name="member">The member.</param>
        /// <param name="inherit">if set to <c>true</c> [inherit].</param>
        /// <returns>The first attribute of the type, or <c>null</c> if none is present.</returns>
        public static T GetSingleAttribute<T>(this Type member, bool inherit) where T : Attribute
        {
            // Same first-match rule as the MemberInfo version.
            return (T)member.GetCustomAttributes(inherit).FirstOrDefault(attr => attr is T);
        }


        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="member">The member.</param>
        /// <returns>The attributes of the type.</returns>
        public static IEnumerable<T> GetAttributes<T>(this Type member) where T : Attribute
        {
            // Ignores attributes inherited from base classes.
            return member.GetAttributes<T>(false);
        }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <typeparam name="T">Type derived from Attribute to use in the lookup</typeparam>
        /// <param name="member">The member to extend.</param>
        /// <param name="inherit">if set to <c>true</c> [inherit].</param>
        /// <returns>The attributes of the type.</returns>
        public static IEnumerable<T> GetAttributes<T>(this Type member, bool inherit) where T : Attribute
        {
            // Lazy sequence that keeps subclasses of T.
            return member.GetCustomAttributes(inherit).OfType<T>();
        }
    }
}
