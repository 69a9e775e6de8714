// Stand-in of the host framework's result-reader plug-in COM enum WBResultSetInfoType (an item of result set information).
// No caller names a member, so none is declared.
namespace Melmedex.Common.Interop.WBResultReaderPlugIn
{
    public enum WBResultSetInfoType
    {
    }
}
