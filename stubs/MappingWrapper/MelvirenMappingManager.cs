// Stand-in of the host's mapping-system interop (see README): the mapping engine is not rebuilt.
using System;

namespace Melmedex.Common.Interop.MappingWrapper
{
    /// <summary>Creates mapping systems; the mapping engine is not here, so creation fails.</summary>
    public partial class MelvirenMappingManager
    {
        public IMelvirenMappingSystem CreateSystem()
        {
            throw new NotSupportedException("The mapping engine is not available.");
        }
    }
}
