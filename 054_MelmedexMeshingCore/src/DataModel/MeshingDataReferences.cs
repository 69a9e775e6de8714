using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// The geometry attach type.
    /// </summary>
    public enum GeometryAttachType
    {
        Unknown,
        TwoDimensional,
        ThreeDimensional
    }

    /// <summary>
    /// An interface for starting a query for properties of data-model entities.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class GeneralMeshEntityProperties
    {
        public const string TransferFile = "TransferFile";
    }

    /// <summary>
    /// An interface for starting a query for properties of data-model entities.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class LegacyDataBaseResumeDataEntityProperties
    {
        public const string NameDictionary = "NameDictionary";
        public const string createdMasterSystems = "createdMasterSystems";
        public const string createdSlaveSystems = "createdSlaveSystems";
        public const string processedContainers = "processedContainers";
    }

    /// <summary>
    /// An interface for starting a query for properties of data-model entities.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class MeshingGeneratedMeshOutputProviderEntityProperties
    {
        public const string VersionNumber = "VersionNumber";
        public const string PMDBFile = "PMDBFile";
        public const string ACMOFile = "ACMOFile";
        public const string Mechdb = "Mechdb";
        public const string UnitSystem = "UnitSystem";
    }

    /// <summary>
    /// Interface that specifies an object sholding file references.
    /// </summary>
    interface IFileReferenceHolder
    {
        /// <summary>
        /// Get an array of all file references.
        /// </summary>
        /// <returns>The array of file references.</returns>
        List<DataReference> GetFileReferences();

        /// <summary>
        /// Whether the file should be deleted.
        /// </summary>
        bool ShouldDeleteFiles();
    }

    /// <summary>
    /// An interface for starting a query for properties of data-model entities.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ContainerConnectionsEntityProperties
    {
        public const string Connections = "Connections";
    }

}
