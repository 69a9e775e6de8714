/*
 * Typed shortcuts for reading from SerializationInfo. The overloads that take a default return it
 * whenever the read throws, for example when the name was never stored or the stored value cannot
 * be cast.
 */
using System.Runtime.Serialization;

namespace Melmedex.ACT.Core.Utilities
{
    public static class SerializationInfoExtensions
    {
        /// <summary>
        /// Throws, like the underlying GetValue, when the name is absent or the cast fails.
        /// </summary>
        public static T GetValue<T>(this SerializationInfo info, string name)
        {
            return (T)info.GetValue(name, typeof(T));
        }
    
        public static T GetValue<T>(this SerializationInfo info, string name, T defaultValue)
        {
            try
            {
                return (T)info.GetValue(name, typeof(T));
            }
            catch
            {
                return defaultValue;
            }
        }

        public static int GetInt32(this SerializationInfo info, string name, int defaultValue)
        {
            try
            {
                return info.GetInt32(name);
            }
            catch
            {
                return defaultValue;
            }
        }

        public static bool GetBoolean(this SerializationInfo info, string name, bool defaultValue)
        {
            try
            {
                return info.GetBoolean(name);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static string GetString(this SerializationInfo info, string name, string defaultValue)
        {
            try
            {
                return info.GetString(name);
            }
            catch
            {
                return defaultValue;
            }
        }
    }
}
