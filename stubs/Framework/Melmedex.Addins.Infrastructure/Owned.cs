// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure
{
    /// <summary>Names that an add-in owns: the owner's type name, a colon, the name.</summary>
    public static partial class Owned
    {
        public static string By<T>(string name)
        {
            return typeof(T).FullName + ":" + name;
        }
    }
}
