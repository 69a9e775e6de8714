#pragma warning restore 1591, 0108, 0114, 0105, 1572, 1573

namespace Melmedex.AQWA.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SetupDataObjectEntityProperties
    {
        public const string Caption = "Caption";

        public const string coordinate = "coordinate";

        public const string ResultType = "ResultType";

        public const string FileReference = "FileReference";

        public const string StableHash = "StableHash";

        public const string StaticOnly = "StaticOnly";

        public const string CopiedFromHash = "CopiedFromHash";

        public const string SourceHash = "SourceHash";

        public const string PhysicsType = "PhysicsType";

        public const string AnalysisType = "AnalysisType";

        public const string SolverType = "SolverType";
    }
}

namespace Melmedex.AQWA.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class SolutionDataObjectEntityProperties
    {
        public const string Caption = "Caption";

        public const string coordinate = "coordinate";

        public const string FileReference = "FileReference";

        public const string StableHash = "StableHash";

        public const string PhysicsType = "PhysicsType";

        public const string AnalysisType = "AnalysisType";

        public const string SolverType = "SolverType";
    }
}
