// Stand-in of the host's mapping-system interop (see README): the mapping engine is not rebuilt.
namespace Melmedex.Common.Interop.MappingWrapper
{
    /// <summary>The formats of the data files a mapping system reads.</summary>
    public enum FileFormatTypes
    {
        XML_FORMAT
    }
}
