// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial interface IDataReferenceSet
    {
        /// <summary>The number of references in the set.</summary>
        int Count { get; }
    }
}
