// Stand-in of the host's Melviren.TabularData interop type (not in the code base); the member part 017 calls.
namespace Melviren.TabularData
{
    public partial interface ISheetInfo
    {
        /// <summary>The sheet's description, as written above its data.</summary>
        string Description { get; }
    }
}
