using System;
using System.CodeDom.Compiler;

namespace Melmedex.DesignModeler.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class GeometryDataObjectEntityProperties
    {
        public const string _geometryFileRelativePath    = "_geometryFileRelativePath";
        public const string _geometryTeamcenterConnection= "_geometryTeamcenterConnection";
        public const string _geometryPlugInName          = "_geometryPlugInName";
        public const string GeomFileReference            = "GeomFileReference";
        public const string GeomRepositoryFileReference  = "GeomRepositoryFileReference";
        public const string GeometryImportAttachFileViaTemp = "GeometryImportAttachFileViaTemp";
        public const string Guid                         = "Guid";
        public const string ObjectState                  = "ObjectState";
        public const string ObjectStateAtLastSave        = "ObjectStateAtLastSave";
        public const string IsGeneratingModel            = "IsGeneratingModel";
        public const string ParameterExist               = "ParameterExist";
        public const string UpstreamConnections          = "UpstreamConnections";
        public const string ImportedFeatures             = "ImportedFeatures";
        public const string IsSpaceClaimGeometry         = "IsSpaceClaimGeometry";
        public const string IsModelerModeEnabled         = "IsModelerModeEnabled";
        public const string trackNonParametricChange     = "trackNonParametricChange";
        public const string DesignPointAGDBFileStalenessStatus  = "DesignPointAGDBFileStalenessStatus";
        public const string previousDesignPointDataRefForDesignPointChangedEvent = "previousDesignPointDataRefForDesignPointChangedEvent";
        public const string AreParametersOutOfDate       = "AreParametersOutOfDate";
        public const string FilePathInDM                 = "FilePathInDM";
        public const string FilePathAfterRepair          = "FilePathAfterRepair";
        public const string IsFileRepaired               = "IsFileRepaired";
        public const string CadSourceType                = "CadSourceType";
    }
}
