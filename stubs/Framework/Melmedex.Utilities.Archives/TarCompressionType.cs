// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Archives
{
    public enum TarCompressionType
    {
        None,
        GZip
    }
}
