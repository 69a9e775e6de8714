namespace LSDynaSolverExtension
{
    /// <summary>
    /// Delegate to solve LS DYNA process.
    /// </summary>
    /// <returns>True if success, false otherwise.</returns>
    public delegate bool SolveDelegate();
}
