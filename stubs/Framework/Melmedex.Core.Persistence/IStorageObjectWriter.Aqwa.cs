// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectWriter : IStorageObjectReader
    {
        void WriteString(string key, string value);
    }
}
