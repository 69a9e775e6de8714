namespace Melmedex.DesignXplorer.OptimizationEngine
{
    using Melmedex.DesignXplorer.API.Optimization;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Utils;
    using Melviren.ComponentSystem;

    /// <summary>
    /// A goal or constraint of an optimization, as the engine holds it: its parameter, objective and
    /// constraint with their values and importance, and the convergence history of the run. Its members
    /// are not in the code base: written from the calls of 017.
    /// </summary>
    public interface IDXGoal
    {
        string ID { get; }
        string Caption { get; set; }
        IParameterItf Parameter { get; }
        enumGoalType Goal { get; set; }
        enumGoalType Objective { get; set; }
        enumConstraintType Constraint { get; set; }
        enumConstraintHandlingType ConstraintHandling { get; set; }
        enumAllowedContinuousValues AllowedValuesType { get; set; }
        double GoalValue { get; set; }
        double DesiredValue { get; set; }
        double ConstraintFirstValue { get; set; }
        double ConstraintSecondValue { get; set; }
        double InitialValue { get; set; }
        double LowerBound { get; set; }
        double UpperBound { get; set; }
        double GridInterval { get; set; }
        enumImportanceId Importance { get; set; }
        enumImportanceId GoalImportance { get; set; }
        enumImportanceId ConstraintImportance { get; set; }
        bool Target { get; set; }
        bool TradeOff { get; set; }
        bool IsSolved { get; }
        bool IsConsistent { get; }
        bool HasValidRange { get; }
        IDXSettings CustomObjectiveProperties { get; set; }
        IDXSettings CustomConstraintProperties { get; set; }
        IListCpp ConvergenceSteps { get; }
        IListCpp ConvergenceValues { get; }
        IListCpp ConvergenceGoalValues { get; }
        IListCpp ConvergenceConstraintFirstValues { get; }
        IListCpp ConvergenceConstraintSecondValues { get; }
        IListCpp ConvergenceLowerBoundValues { get; }
        IListCpp ConvergenceUpperBoundValues { get; }
        IListCpp ConvergenceCandidatesSteps { get; }
        IListCpp ConvergenceCandidatesValues { get; }
        IListCpp ConvergenceResponseSurfaceSteps { get; }
        IListCpp ConvergenceResponseSurfaceValues { get; }
    }
}
