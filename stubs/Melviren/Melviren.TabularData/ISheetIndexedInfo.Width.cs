// Stand-in of the host's Melviren.TabularData interop type (not in the code base); the member part 017 calls.
namespace Melviren.TabularData
{
    public partial interface ISheetIndexedInfo
    {
        /// <summary>The number of columns.</summary>
        int Width { get; }
    }
}
