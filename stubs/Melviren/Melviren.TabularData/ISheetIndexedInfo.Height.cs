// Stand-in of the host's Melviren.TabularData interop type (not in the code base); the member part 022 calls.
namespace Melviren.TabularData
{
    public partial interface ISheetIndexedInfo
    {
        /// <summary>The number of rows.</summary>
        int Height { get; }
    }
}
