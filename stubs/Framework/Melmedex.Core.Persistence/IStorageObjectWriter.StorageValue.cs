// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectWriter
    {
        /// <summary>Adds a child object of that name (and sub-name) and gives it for writing.</summary>
        IStorageObjectWriter CreateSubObject(string name, string subName);
        IStorageObjectWriter CreateSubObject(string name);

        /// <summary>Removes the child objects of that name and sub-name.</summary>
        void DeleteSubObject(string name, string subName);
    }

    /// <summary>A named value of a stored object.</summary>
    public class StorageValue
    {
        public StorageValue(string name, string value) { Name = name; Value = value; }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }
}
