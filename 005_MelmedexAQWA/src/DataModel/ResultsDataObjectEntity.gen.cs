#pragma warning disable 1591

using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class ResultsDataObjectEntityProperties
    {
        public const string Caption = "Caption";
        public const string FileReference = "FileReference";
        public const string StableHash = "StableHash";
        public const string PhysicsType = "PhysicsType";
        public const string AnalysisType = "AnalysisType";
        public const string SolverType = "SolverType";
    }
}

#pragma warning restore 1591
