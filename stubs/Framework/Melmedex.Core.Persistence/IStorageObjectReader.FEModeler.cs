// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectReader
    {
        /// <summary>The named value; it must be there.</summary>
        string ReadString(string key);
    }
}
