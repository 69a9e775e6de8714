// Stand-in of the outside model-assembly library Melviren.ModelConverter.RemoteLib, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly;

namespace Melviren.ModelConverter.RemoteLib
{
    /// <summary>An upstream mesh given as one mechanical database file, with its copies' transform.</summary>
    [Serializable]
    public class MechdbFileOption : BaseModelAssemblyFile
    {
        public MechdbFileOption(string name, string geometryHash, string mechdbFilePath, string sourceName,
            Dictionary<string, object> transformProperties, int numberOfCopies, bool transformOriginal,
            AddinMeshRenumberingType renumberType, int offset) : base(name, geometryHash)
        {
            MechdbFilePath = mechdbFilePath;
            SourceName = sourceName;
            TransformProperties = transformProperties;
            NumberOfCopies = numberOfCopies;
            TransformOriginal = transformOriginal;
            RenumberType = renumberType;
            Offset = offset;
        }

        public string MechdbFilePath { get; set; }
        public string SourceName { get; set; }
        public AddinMeshRenumberingType RenumberType { get { return MeshIdRenumbering; } set { MeshIdRenumbering = value; } }
        /// <summary>The 9th constructor argument (063 passes the last assembly version there).</summary>
        public int Offset { get { return LastAssemblyVersion; } set { LastAssemblyVersion = value; } }
    }

    /// <summary>An upstream mesh given (as older versions wrote it) as a geometry database and a mesh file.</summary>
    [Serializable]
    public class PmdbAcmoFileOption : BaseModelAssemblyFile
    {
        /// <summary>The source is the upstream cell's container (054) or the name of the simulation type it comes from (063).</summary>
        public PmdbAcmoFileOption(string name, string geometryHash, string pmdbFilePath, string acmoFilePath, string geometryName,
            object sourceContainer, Dictionary<string, object> transformProperties, int numberOfCopies,
            bool transformOriginal, AddinMeshRenumberingType renumberType, ModelAssemblyInputSourceType sourceType,
            int nodeOffset, int elementOffset) : base(name, geometryHash)
        {
            PmdbFilePath = pmdbFilePath;
            AcmoFilePath = acmoFilePath;
            GeometryName = geometryName;
            SourceContainerName = sourceContainer is DataContainerReference container ? container.Name : sourceContainer as string;
            TransformProperties = transformProperties;
            NumberOfCopies = numberOfCopies;
            TransformOriginal = transformOriginal;
            RenumberType = renumberType;
            SourceType = sourceType;
            NodeOffset = nodeOffset;
            ElementOffset = elementOffset;
        }

        /// <summary>A file option without id offsets (the ids are kept).</summary>
        public PmdbAcmoFileOption(string name, string geometryHash, string pmdbFilePath, string acmoFilePath, string geometryName,
            object sourceContainer, Dictionary<string, object> transformProperties, int numberOfCopies,
            bool transformOriginal, AddinMeshRenumberingType renumberType, ModelAssemblyInputSourceType sourceType)
            : this(name, geometryHash, pmdbFilePath, acmoFilePath, geometryName, sourceContainer, transformProperties, numberOfCopies,
                transformOriginal, renumberType, sourceType, 0, 0)
        {
        }

        public string PmdbFilePath { get; set; }
        public string AcmoFilePath { get; set; }
        public string GeometryName { get; set; }
        public string SourceContainerName { get; set; }
        public AddinMeshRenumberingType RenumberType { get { return MeshIdRenumbering; } set { MeshIdRenumbering = value; } }
    }
}
