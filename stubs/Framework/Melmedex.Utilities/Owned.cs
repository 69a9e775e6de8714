// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>Names a thing after its owner type, e.g. "Owner.Full.Name:Thing".</summary>
    public static partial class Owned
    {
        public static string By<T>(string name) { return typeof(T).FullName + ":" + name; }
    }
}
