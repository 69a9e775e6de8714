using System.Diagnostics.CodeAnalysis;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.IcePak.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public static class ResultsDataObjectEntityProperties
    {
        public const string SolutionID = "SolutionID";
        public const string RestartID = "RestartID";
        public const string RestartType = "RestartType";
        public const string SetupContainer = "SetupContainer";
        public const string CaseFile = "CaseFile";
        public const string DataFile = "DataFile";
        public const string LoadFiles = "LoadFiles";
        public const string SummaryFile = "SummaryFile";
        public const string ResultSummary = "ResultSummary";
        public const string State = "State";
        public const string JobName = "JobName";
    }
}
