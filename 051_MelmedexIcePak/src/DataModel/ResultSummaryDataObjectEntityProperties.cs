using System;
using System.Diagnostics.CodeAnalysis;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.IcePak.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public static class ResultSummaryDataObjectEntityProperties
    {
        public const string SolutionID = "SolutionID";
        public const string Time = "Time";
        public const string Object = "Object";
        public const string Section = "Section";
        public const string Sides = "Sides";
        public const string Value = "Value";
        public const string Min = "Min";
        public const string Max = "Max";
        public const string Mean = "Mean";
        public const string Stdev = "Stdev";
        public const string Total = "Total";
        public const string AreaRVolume = "AreaRVolume";
        public const string Mesh = "Mesh";
    }
}
