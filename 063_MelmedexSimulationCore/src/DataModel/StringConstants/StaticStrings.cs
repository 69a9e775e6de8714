/*
 * Shared names for the Mechanical application, its geometry container and results, plus pairs of
 * file type keys and file display names. Most file entries come as a FileType key and a Files
 * display label, with trailing comments listing extensions. The labels contain spaces and are
 * compared as exact text.
 */
using System;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class StaticStrings
    {
        public const string Mechanical = "Mechanical";
        /// <summary>
        /// Container type written as addin namespace, colon, then container name, the same form as
        /// SimulationStringConstants.szSimulationSetupContainerType.
        /// </summary>
        public const string GeometryContainer = "Melmedex.DesignModeler.Core.Addin:Geometry";
        public const string SimulationResults = "SimulationResults";
        /// <summary>
        /// Same text as DataEntityInternal.TopologyOptimization.
        /// </summary>
        public const string TopologyOptimization = "Topology Optimization (MELMEDEX)";

        public const string MeshDatabaseFiles = "Mesh Database File";

        public const string MechanicalFileType = "MechanicalFileType";
        public const string MechanicalDatabaseFiles = "Mechanical Database File"; //Extentions .mechdb, .dsdb

        public const string LegacyMeshDatabaseFiles = "Importable Mesh File";

        public const string LegacyMechanicalFileType = "LegacyMechanicalFileType";
        public const string LegacyMechanicalDatabaseFiles = "Importable Mechanical File"; //Extentions .cmdb

        public const string MechanicalTransferFileType = "MechanicalTransferFileType";
        public const string MechanicalDataTransferFiles = "Mechanical Data Transfer File"; //Extentions .intermediate

        public const string ExternalLoadFileType = "ExternalLoadFileType";
        public const string ExternalLoadFiles = "External Load File"; //Extentions .xml

        public const string DesignAssessmentFiles = "Design Assessment Attribute Definition File";
        public const string PolyflowMeshFiles = "POLYFLOW Mesh File";
        /// <summary>
        /// Key for POLYFLOW mesh files. Its value "PolyflowMsh" differs in casing and spelling from
        /// PolyflowMeshFiles and MeshTypes.PolyflowMesh.
        /// </summary>
        public const string POLYFLOWMeshFileType = "PolyflowMsh"; //Extentions .msh

        public const string ImportedCFX_MeshFileType = "Imported CFX Mesh File Type";

        public const string ImporetedICEM_CFD_MeshFileType = "Imported ICEM CFD Mesh File Type";
        public const string ImporetedICEM_CFD_MeshFiles = "Imported ICEM CFD Mesh File"; //Extentions .cfx, .msh

        public const string ImportedFLUENT_MeshFileType = "Imported FLUENT Mesh File Type";
        public const string ImportedFLUENT_MeshFiles = "Imported FLUENT Mesh File"; //Extentions .cas

        public const string ImportedPOLYFLOW_MeshFiles = "Imported POLYFLOW Mesh File"; //Extentions .msh

        /// <summary>
        /// Key and type strings for design assessment and external model output files. The values
        /// differ from the constant names, so lookups must use the values.
        /// </summary>
        public const string SimulationDesignAssessmentFiles = "SimulationDesignAssessmentFilesKey";
        public const string DesignAssessmentFilesType = "DesignAssessmentDefintionFileType";
        public const string ExternalModelOuputXmlFileType = "External Model output File Type";

        public const string MultiphysicsDisplayDialog = "MultiphysicsDisplayDialog";
    }
}
