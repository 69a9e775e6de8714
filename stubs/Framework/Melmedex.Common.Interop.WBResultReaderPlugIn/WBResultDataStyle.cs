// Stand-in of the host framework's result-reader plug-in COM enum WBResultDataStyle (the data style of a result).
// No caller names a member, so none is declared.
namespace Melmedex.Common.Interop.WBResultReaderPlugIn
{
    public enum WBResultDataStyle
    {
    }
}
