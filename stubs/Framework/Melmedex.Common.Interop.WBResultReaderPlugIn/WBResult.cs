// Stand-in of the host framework's result-reader plug-in COM enum WBResult (a result kind a reader can hold).
// No caller names a member, so none is declared.
namespace Melmedex.Common.Interop.WBResultReaderPlugIn
{
    public enum WBResult
    {
    }
}
