// Stand-in of the outside model-assembly library Melviren.ModelConverter.RemoteLib, written from its callers
// (the Simulation add-in's model assembler, 063).
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;

namespace Melviren.ModelConverter.RemoteLib
{
    /// <summary>The unit system a model is assembled in.</summary>
    public enum WBUnitSystemType
    {
        WBUST_Undefined,
        WBUST_StandardMKS,
        WBUST_StandardCGS,
        WBUST_StandardNMM,
        WBUST_StandardNMMtons,
        WBUST_StandardNMMdats,
        WBUST_StandardBFT,
        WBUST_StandardBIN,
        WBUST_StandardUMKS,
        WBUST_ConsistentMKS,
        WBUST_ConsistentCGS,
        WBUST_ConsistentNMM,
        WBUST_ConsistentBFT,
        WBUST_ConsistentBIN,
        WBUST_ConsistentUMKS
    }
}

namespace Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly
{
    /// <summary>How an assembled copy's node and element ids are kept apart from the others'.</summary>
    public enum AddinMeshRenumberingType
    {
        None,
        IncreaseNodeAndElementIds,
        RenumberMeshFromQuery,
        NodeElementId,
        Tet,
        Renumber,
        RenumberMesh,
        Retain,
        RENUMBERING_GEOMETRY,
        RENUMBERING_NODES
    }

    /// <summary>
    /// What changed upstream since a file was last assembled or converted, and the options it was assembled and
    /// converted with then: the file is assembled or converted again only where something differs.
    /// </summary>
    [Serializable]
    public class UnconsumedModelAssemblyChanges
    {
        public bool GeometryModified { get; set; }
        public bool MeshModified { get; set; }
        public bool DatabaseModified { get; set; }
        public Dictionary<uint, int> PartsSuppressed { get; set; }
        public BaseModelAssemblyFile LastAssemblyOptions { get; set; }
        public MeshFileOption LastConversionOptions { get; set; }

        public bool NeedToAssembleGeometry(BaseModelAssemblyFile fileOption)
        {
            return GeometryModified || DatabaseModified || (PartsSuppressed != null && PartsSuppressed.Count > 0)
                || LastAssemblyOptions == null || !SameAssemblyOptions(LastAssemblyOptions, fileOption);
        }

        public bool NeedToAssembleMesh(BaseModelAssemblyFile fileOption, bool geometryChangesCount = true)
        {
            return MeshModified || DatabaseModified || LastAssemblyOptions == null
                || !SameAssemblyOptions(LastAssemblyOptions, fileOption) || (geometryChangesCount && GeometryModified);
        }

        public bool NeedToConvert(MeshFileOption fileOption, int analysisType)
        {
            if (MeshModified || GeometryModified || LastConversionOptions == null)
                return true;
            var last = LastConversionOptions;
            return last.UnitSystem != fileOption.UnitSystem || last.ProcessModelData != fileOption.ProcessModelData
                || last.ProcessMesh200FromCdb != fileOption.ProcessMesh200FromCdb || last.ProcessThicknessData != fileOption.ProcessThicknessData
                || last.ProcessElementComponents != fileOption.ProcessElementComponents || last.ElementComponentKey != fileOption.ElementComponentKey
                || last.ProcessNodalComponents != fileOption.ProcessNodalComponents || last.NodalComponentKey != fileOption.NodalComponentKey
                || last.ProcessFaceComponents != fileOption.ProcessFaceComponents || last.FaceComponentKey != fileOption.FaceComponentKey
                || !SameDictionary(last.TransformProperties, fileOption.TransformProperties);
        }

        private static bool SameAssemblyOptions(BaseModelAssemblyFile last, BaseModelAssemblyFile current)
        {
            return last.NumberOfCopies == current.NumberOfCopies && last.TransformOriginal == current.TransformOriginal
                && last.MeshIdRenumbering == current.MeshIdRenumbering && last.NodeOffset == current.NodeOffset
                && last.ElementOffset == current.ElementOffset && SameDictionary(last.TransformProperties, current.TransformProperties);
        }

        private static bool SameDictionary(Dictionary<string, object> a, Dictionary<string, object> b)
        {
            if (a == null || b == null)
                return a == b;
            return a.Count == b.Count && a.All(pair => b.TryGetValue(pair.Key, out object value) && Equals(pair.Value, value));
        }
    }
}

namespace Melviren.ModelConverter.RemoteLib.AddinWorkflow
{
    using Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly;

    public enum MeshImportIdHandling
    {
        ExistingIds,
        NewIds
    }

    public enum MeshImportBodyGrouping
    {
        Blank,
        Region,
        RegionShellRealConstant
    }

    public enum MeshImportPartGrouping
    {
        Blank
    }

    /// <summary>An upstream mesh file converted into a geometry and mesh before assembly.</summary>
    [Serializable]
    public class MeshFileOption
    {
        public string Id { get; set; }
        public string FilePath { get; set; }
        public string ComponentId { get; set; }
        public string FileIdentifier { get; set; }
        public string FilePersistanceId { get; set; }
        public string PersistanceId { get; set; }
        public Dictionary<string, object> TransformProperties { get; set; }
        public MeshImportIdHandling IdHandling { get; set; }
        public MeshImportBodyGrouping MeshBodyGrouping { get; set; }
        public MeshImportPartGrouping MeshPartGrouping { get; set; }
        public bool GenerateSdtComponents { get; set; }
        public bool CreateGeometryWithoutExteriorCells { get; set; }
        public string UnitSystem { get; set; }
        public AddinMeshRenumberingType MeshIdRenumbering { get; set; }
        public int NodeOffset { get; set; }
        public int ElementOffset { get; set; }
        public bool ProcessModelData { get; set; }
        public bool ProcessMesh200FromCdb { get; set; }
        public bool ProcessThicknessData { get; set; }
        public bool ProcessElementComponents { get; set; }
        public string ElementComponentKey { get; set; }
        public bool ProcessNodalComponents { get; set; }
        public string NodalComponentKey { get; set; }
        public bool ProcessFaceComponents { get; set; }
        public string FaceComponentKey { get; set; }
        public string Source { get; set; }
        public ModelAssemblyInputSourceType InputSourceType { get; set; }
        public Dictionary<string, string> SupportFiles { get; set; }
        public string OutputMeshFilePath { get; set; }
        public string OutputPmdbFilePath { get; set; }
        /// <summary>Whether the file is converted in this update (set by the add-in from its unconsumed changes).</summary>
        public bool Convert { get; set; }
        public UnconsumedModelAssemblyChanges UnconsumedChanges { get; set; }
    }
}
