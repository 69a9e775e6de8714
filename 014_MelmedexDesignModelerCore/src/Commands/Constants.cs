namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Constants that identify the data transfer values between geometry 
    /// systems (DesignModeler, CAD Import, SpaceClaim, Secondary1) 
    /// and Simulation Add On.
    /// </summary>
    public class UpstreamDataTransferTypes
    {
        /// <summary>
        /// The value is the same as DataTransferTypes.Geometry, so either constant matches the same
        /// transfer data.
        /// </summary>
        public const string Geometry = "Geometry";

        /// <summary>
        /// Both turbo geometry identifiers share one string, so an object type and a container type
        /// cannot be told apart by value alone.
        /// </summary>
        public const string TurboGeometryObjectType = "TurboGeometry";
        public const string TurboGeometryContainerType = "TurboGeometry";

        // IE uses these for identifying data
        public const string TurboGeometryTransferDataType = "BGCaseFile";
        public const string FemParasolidGeometry = "ParasolidGeometry";
        public const string IcDataTransferDataType = "ICEData";
        public const string PrirezaDataTransferDataType = "PrirezaCADObject";

        // ModelBuilder
        public const string SimulationPMDBTransferDataType = "SimulationModelGeneratedPMDB";

        /// <summary>
        /// The object type and the transfer data type are separate strings; keep them apart when
        /// matching results data.
        /// </summary>
        public const string SimulationResultsObjectType = "MechanicalResults";
        public const string SimulationResultsTransferDataType = "SimulationResultsStlZip";
    }

    /// <summary>
    /// Constants that identify the data transfer values between geometry 
    /// systems (DesignModeler, CAD Import, SpaceClaim, Secondary1) 
    /// and Geometry Manager(SpaceClaim based product).
    /// </summary>
    public class DataTransferTypes
    {
        public const string Geometry = "Geometry";
        public const string ANFGeometry = "ANFGeometry";
        public const string STEPGeometry = "STEPGeometry";
        public const string IceModelGeometry = "IceModelGeometry";
        public const string BladeProfileGeometry = "BladeProfileGeometry";
        public const string ThroughflowGeometry = "ThroughflowGeometry";
        public const string SATGeometry = "SATGeometry";
        /// <summary>
        /// The constant name and its value differ; consumers match on the string "Modeler", not on
        /// the name.
        /// </summary>
        public const string ModMeshGeometry = "Modeler";
    }
}

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Names of the Geometry cell's data: its properties and the types of data references it holds.
    /// </summary>
    public static class Constants
    {
        public static class Property
        {
            public const string Data = "Data";
            public const string GeometryFilePath = "GeometryFilePath";
            public const string IsDMRunningInBatchMode = "IsDMRunningInBatchMode";
            public const string IsDataUpToDate = "IsDataUpToDate";
            public const string IsGeomCellUpdating = "IsGeomCellUpdating";
            public const string IsRunning = "IsRunning";
            public const string NumDownstreamContainersRemainingForUpdate = "NumDownstreamContainersRemainingForUpdate";
        }

        public static class Common
        {
            public static class DataReferenceTypes
            {
                public const string TransferData = "TransferData";
            }
        }
    }

    /// <summary>
    /// Names of the Geometry entity and its properties.
    /// </summary>
    public static class DesignModelerConstants
    {
        public static class Datanames
        {
            public const string AreParametersOutOfDate = "AreParametersOutOfDate";
            public const string Geometry = "Geometry";
            public const string GeometryFilePath = "GeometryFilePath";
            public const string GeometryFileReference = "GeomFileReference";
            public const string Guid = "Guid";
            public const string IsRunning = "IsRunning";
            public const string ObjectState = "ObjectState";
            public const string ObjectStateAtLastSave = "ObjectStateAtLastSave";
            public const string TemporaryPlugInName = "TemporaryPlugInName";
            public const string downConnectionsRefreshedInCurrentSession = "downConnectionsRefreshedInCurrentSession";
        }
    }
}
