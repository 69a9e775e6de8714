// Stand-in of the outside model-assembly library Melviren.ModelConverter.RemoteLib, written from its callers.
using System;
using System.Collections.Generic;
using Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly;

namespace Melviren.ModelConverter.RemoteLib
{
    /// <summary>The files an assembly combines; crosses the editor's remoting boundary.</summary>
    [Serializable]
    public class ModelAssemblyFileOptions
    {
        public List<BaseModelAssemblyFile> AssemblyFileOptions { get; set; }
        public List<string> WarningMessages { get; set; } = new List<string>();
    }

    [Serializable]
    public class AssemblyOptions
    {
        public string TargetUnitSystem { get; set; }
        public bool Preview { get; set; }
        public bool GroupObjectsBySource { get; set; }
        public string OutputPmdbFilePath { get; set; }
        public string OutputMeshFilePath { get; set; }
        public bool AssembleGeometry { get; set; }
        public bool AssembleMesh { get; set; }
    }

    [Serializable]
    public class ModelAssemblyOutput
    {
        public List<string> Messages { get; set; } = new List<string>();
        /// <summary>Whether the assembly made a geometry (part manager) database, and a mesh.</summary>
        public bool HasPartManager { get; set; }
        public bool HasAssemblyMesh { get; set; }
    }

    public enum ModelAssemblyInputSourceType
    {
        ACMO,
        Mechdb,
        Atp,
        ExternalMechanicalPhysics,
        ExternalModel,
        Mechanical
    }
}

namespace Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly
{
    [Serializable]
    public abstract class BaseModelAssemblyFile
    {
        protected BaseModelAssemblyFile(string name, string geometryHash)
        {
            Name = name;
            GeometryHash = geometryHash;
        }

        public string Name { get; set; }
        public string GeometryHash { get; set; }
        public string TransferDirectory { get; set; }
        public Dictionary<string, object> TransformProperties { get; set; }
        public int NumberOfCopies { get; set; }
        public bool TransformOriginal { get; set; }
        public AddinMeshRenumberingType MeshIdRenumbering { get; set; }
        public int NodeOffset { get; set; }
        public int ElementOffset { get; set; }
        public int LastAssemblyVersion { get; set; }
        public string FilePath { get; set; }
        public string FileIdentifier { get; set; }
        /// <summary>The upstream cell the file comes from.</summary>
        public string Source { get; set; }
        public string CADSource { get; set; }
        public WBUnitSystemType UnitSystem { get; set; }
        public ModelAssemblyInputSourceType SourceType { get; set; }
        /// <summary>What changed upstream since the file was last assembled; null: assemble it all.</summary>
        public UnconsumedModelAssemblyChanges UnconsumedChanges { get; set; }
    }
}

