// Stand-in of the host's mapping-system interop (see README): the mapping engine is not rebuilt.
namespace Melmedex.Common.Interop.MappingWrapper
{
    /// <summary>The files a mapping system is given.</summary>
    public enum FileInfoKey
    {
        TARGET_FILE_RESULTS
    }
}
