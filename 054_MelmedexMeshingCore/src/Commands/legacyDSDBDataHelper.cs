using Melviren.Meshing.RemoteItf;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// One analysis of a legacy database (as the editor split it), with what the import makes of it.
    /// </summary>
    public class legacyDSDBDataHelper : LegacyDSDBData
    {
    }
}
