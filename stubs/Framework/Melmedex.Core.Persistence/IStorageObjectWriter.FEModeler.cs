// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectWriter
    {
        /// <summary>Adds a child object of that name and sub-name.</summary>
        IStorageObjectWriter CreateSubObject(string name, string subName);
    }
}
