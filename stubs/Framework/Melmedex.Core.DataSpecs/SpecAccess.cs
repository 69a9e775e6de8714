// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public enum SpecAccess
    {
        ReadWrite,
        Read,
        ReadOnly,
        Write,
        ReadOnlyExclusive,
        DisplayOnly,
        Advanced,
        Basic,
        View,
        READ_ONLY,
        None,
        Private,
        Internal,
        ReadOnlyExposed,
        Modifiable,
        ReadOnlyModifiable,
        Public,
        PropertyGrid,
        ReadWriteUser,
        ReadSystem,
        WriteDisplay,
        Default
    }
}
