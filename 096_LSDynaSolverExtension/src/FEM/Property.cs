namespace LSDynaSolverExtension.FEM
{
    /// <summary>
    /// Provides a generic class for dealing with properties.
    /// </summary>
    public abstract class Property : DatabaseEntity
    {
        /// <summary>
        /// Protected, so only derived sections can create it.
        /// </summary>
        protected Property()
        {
        }
    }
}
