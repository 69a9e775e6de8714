namespace LSDynaSolverExtension.FEM
{
    /// <summary>
    /// Equation of State. This usually defines the thermodynamic equation of state for a medium
    /// </summary>
    public abstract class EquationOfState : DatabaseEntity
    {

        /// <summary>
        /// Protected so only concrete equation-of-state types can be created.
        /// </summary>
        protected EquationOfState()
        {
        }

    }
}
