#pragma warning disable 1591

using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ModelDataObjectEntityProperties
    {
        public const string Caption = "Caption";
        public const string coordinate = "coordinate";
        public const string GeometrySelected = "GeometrySelected";
        public const string GeometryAttached = "GeometryAttached";
        public const string ModelHash = "ModelHash";
        public const string StableHash = "StableHash";
        public const string SystemName = "SystemName";
        public const string GeomUpdate = "GeomUpdate";
        public const string GeomUsedUpdate = "GeomUsedUpdate";
        public const string ProjectName = "ProjectName";
        public const string AQDBDatabaseFilesWritten = "AQDBDatabaseFilesWritten";
        public const string DuplicateFiles = "DuplicateFiles";
        public const string LeaveHashes = "LeaveHashes";
        public const string RemoveList = "RemoveList";
        public const string LivestateProcessedRemoveList = "LivestateProcessedRemoveList";
        public const string PhysicsType = "PhysicsType";
        public const string AnalysisType = "AnalysisType";
        public const string SolverType = "SolverType";
        public const string ImportFile = "ImportFile";
        public const string ModelDesignPoint = "ModelDesignPoint";
    }
}

#pragma warning restore 1591
