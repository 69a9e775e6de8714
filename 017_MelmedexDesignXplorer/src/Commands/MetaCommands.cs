/*
 * Defines the axis identifiers for charts and the fixed strings that name data tables,
 * evaluations, name prefixes and cell templates. Other code refers to entities by these values
 * instead of repeating literal text.
 */
namespace Melmedex.DesignXplorer.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Commands;

    /// <summary>
    /// Each axis is a distinct sequential value from 1 to 6, not a bit flag. For example, ZAxis (3)
    /// is bitwise equal to XAxis | YAxis, so axes cannot be combined with |.
    /// </summary>
    public enum ChartAxes
    {
        XAxis = 0x0001,
        YAxis = 0x0002,
        ZAxis = 0x0003,
        XTopAxis = 0x0004,
        YRightAxis = 0x0005,
        SweepAxis = 0x0006,
        /// <summary>
        /// The short names are aliases with the same values as the long ones, so X == XAxis and
        /// ExtraY == YRightAxis. Converting one of these values to text may give either name, so
        /// compare axes by value.
        /// </summary>
        X = XAxis, Y = YAxis, Z = ZAxis, Sweep = SweepAxis, ExtraX = XTopAxis, ExtraY = YRightAxis
    }


    /// <summary>
    /// These are const fields, so their values are copied into calling assemblies at compile time.
    /// Changing a value means recompiling every caller.
    /// </summary>
    public static class EntityNames
    {
        public const string DesignPointsTable = "DesignPoints";
        public const string CorrelationMatrixTable = "CorrelationMatrix";
        public const string MainEvaluation = "MainEvaluation";
        public const string ChartEvaluation = "ChartEvaluation";
        public const string MinDesignPointsTable = "MinDesignPoints";
        public const string MaxDesignPointsTable = "MaxDesignPoints";
        public const string ResponsePointsTable = "ResponsePoints";
        public const string DeterminationMatrixTable = "DeterminationMatrix";
        public const string VerificationPointsTable = "VerificationPoints";
        public const string RawDataTable = "RawDataTable";
        public const string MajorInputParametersTable = "MajorInputParametersTable";
        public const string MinorInputParametersTable = "MinorInputParametersTable";
        public const string ParameterStatisticsPrefix = "Statistics";
        public const string GoodnessOfFitPrefix = "GoodnessOfFit";

        #region Template Names
        /// <summary>
        /// Names of the cell templates.
        /// </summary>
        public const string DXDOECellTemplateName = "DXDOECellTemplate";
        public const string DXDOECellForSixSigmaTemplateName = "DXDOECellForSixSigmaTemplate";
        public const string DXResponseSurfaceCellForSixSigmaTemplateName = "DXResponseSurfaceCellForSixSigmaTemplate";
        public const string DXResponseSurfaceCellTemplateName = "DXResponseSurfaceCellTemplate";
        public const string DXOptimizationCellTemplate_GDOName = "DXOptimizationCellTemplate_GDO";
        public const string DXDemoDOECellTemplateName = "DXDemoDOECellTemplate";
        public const string DXCorrelationCellTemplateName = "DXCorrelationCellTemplate";
        public const string DXDirectOptimizationCellTemplateName = "DXDirectOptimizationCellTemplate";
        public const string DXSixSigmaCellTemplateName = "DXSixSigmaCellTemplate";
        public const string DXROMComponentTemplateName = "DXROMComponentTemplate";
        public const string DXDOECellForRomBuilderTemplateName = "DXDOECellForRomBuilderTemplate";
        public const string DXRomBuilderCellTemplateName = "DXRomBuilderCellTemplate";
        #endregion

    }

}
