// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Utilities
{
    /// <summary>One shared instance of a class per process; the class may derive from it and keep its constructor private.</summary>
    public abstract partial class Singleton<T> where T : class
    {
        private static readonly Lazy<T> instance = new Lazy<T>(() => (T)Activator.CreateInstance(typeof(T), true));

        public static T Instance { get { return instance.Value; } }
    }
}
