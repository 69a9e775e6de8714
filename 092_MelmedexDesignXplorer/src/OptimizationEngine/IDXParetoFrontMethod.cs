namespace Melmedex.DesignXplorer.OptimizationEngine
{
    /// <summary>How the engine computes a Pareto front.</summary>
    public interface IDXParetoFrontMethod
    {
        /// <summary>Whether the fronts are computed (Done) or still to compute (Must).</summary>
        enumGenParetoFrontStatus GenParetoFrontStatus { get; }

        int NumParetoFronts { get; }

        /// <summary>When the fronts were last computed.</summary>
        long TimeStamp { get; }

        /// <summary>The (1-based) indices of the infeasible samples.</summary>
        Melmedex.DesignXplorer.Utils.IDXMatrix1D InfeasSampVec { get; }

        /// <summary>Fills the vector with the (1-based) sample indices of the front of that (1-based) rank.</summary>
        void GetParetoFrontByIdx(int index, Melmedex.DesignXplorer.Utils.IDXMatrix1D front);
    }

    /// <summary>The state of a Pareto front computation.</summary>
    public enum enumGenParetoFrontStatus
    {
        Must,
        Done,
        GenParetoFrontStatus_OK = Done,
    }
}
