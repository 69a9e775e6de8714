namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Base of the configuration wrappers.
    /// </summary>
    public abstract class Configuration : Common.RomObject
    {
        protected Configuration(nint ptr) : base(ptr)
        {
        }

        /// <summary>
        /// Creates a sub-configuration through the given native entry point and wraps it.
        /// </summary>
        protected T BuildAsMember<T>(RetCall<nint> configure) where T : Configuration
        {
            return GetObjectWrapper<T>(DoCallRet(configure));
        }
    }
}
