// Stand-in of the host's mapping-system interop (see README): the mapping engine is not rebuilt.
using Melmedex.Common.Interop.MelvirenCoreObjects;

namespace Melmedex.Common.Interop.MappingWrapper
{
    /// <summary>A mapping system over data files; collections are indexed from 1.</summary>
    public partial interface IMelvirenMappingSystem
    {
        void set_FileInfo(FileInfoKey key, string value);
        IMelvirenIntColl get_FieldIdentifiers(string filePath, ref IMelvirenBSTRColl fieldIdentifiers);
        bool get_IsMaster(string fieldIdentifier);
        void get_VariablesForMeshId(int meshId, ref IMelvirenBSTRColl names, ref IMelvirenIntColl transferTypes, ref IMelvirenIntColl variableTypes);
        FileFormatTypes get_FileFormatForMeshId(int meshId);
    }
}
