/*
 * String helpers for joining and for case-insensitive enum parsing.
 */
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Utilities
{
    public static class StringExtensions
    {
        public static string Join(this IEnumerable<string> strings, string separator)
        {
            return String.Join(separator, strings);
        }

        /// <summary>
        /// Throws when the text names no member of T; the overload that takes a default avoids
        /// this.
        /// </summary>
        public static T ToEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Returns the default for null, empty or unparsable text. Numeric text such as "5" still
        /// parses even when no member has that value.
        /// </summary>
        public static TEnum ToEnum<TEnum>(this string value, TEnum defaultValue)
            where TEnum : struct
        {
            if (String.IsNullOrEmpty(value))
                return defaultValue;

            TEnum result;
            if (!Enum.TryParse(value, true, out result))
                return defaultValue;

            return result;
        }
    }
}
