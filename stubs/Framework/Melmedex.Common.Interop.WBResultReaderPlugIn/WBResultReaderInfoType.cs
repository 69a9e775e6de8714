// Stand-in of the host framework's result-reader plug-in COM enum WBResultReaderInfoType (an item of reader information).
// No caller names a member, so none is declared.
namespace Melmedex.Common.Interop.WBResultReaderPlugIn
{
    public enum WBResultReaderInfoType
    {
    }
}
