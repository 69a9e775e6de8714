namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>The names the GUI compares entity types and table names with (each member's name is the type's or table's).</summary>
    public static partial class DXFrameworkExtensions
    {
        /// <summary>Whether the container failed to load (Addin.ContainerFailedToLoad, called on the container).</summary>
        public static bool ContainerFailedToLoad(this Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            return Melmedex.DesignXplorer.Commands.Addin.ContainerFailedToLoad(container);
        }

        public enum ModelType { DOEModel, ResponseSurfaceModel, OptimizationModel, CorrelationModel, SixSigmaModel, ROModel }

        public enum TableType { DesignPoints, ResponsePoints, VerificationPoints, RawDataTable }

        public enum ObjectType { ResponsePoint, GoodnessOfFit, MinMaxSearch, ParameterRelationship, CandidatesChart, ConvergenceCurvesChart, DesignPointReportSetting }

        public enum ChartTypes { Candidates, CandidatesChart, ConvergenceCriteriaChart, ConvergenceCurvesChart, HistoryChart, ParameterRelationshipChart, StatisticsChart }

        public enum EvaluationKeyWord { MainEvaluation, _ParametricTable }

        public enum SubsetType { DesignPointsStatus }

        public enum ParameterType { InputParameter, OutputParameter, OptimizationCriterion, ParameterRelationship, ROMVariable }
    }
}
