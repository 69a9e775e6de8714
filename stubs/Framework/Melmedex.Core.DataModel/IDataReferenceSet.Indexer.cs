// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial interface IDataReferenceSet
    {
        /// <summary>The reference at a position of the set.</summary>
        DataReference this[int index] { get; }
    }
}
