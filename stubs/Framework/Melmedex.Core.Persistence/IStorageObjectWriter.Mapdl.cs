// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence
{
    /// <summary>One saved object being migrated: its sub-name and its named string values.</summary>
    public partial interface IStorageObjectWriter
    {
        string SubName { get; }
        Melmedex.Utilities.MethodResult<string> TryReadString(string name);
    }
}
