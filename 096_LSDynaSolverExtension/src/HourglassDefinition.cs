namespace LSDynaSolverExtension
{
    /// <summary>
    /// Hourglass definition.
    /// </summary>
    public struct HourglassDefinition
    {
        /// <summary>
        /// The hourglass rank.
        /// </summary>
        public double Qm;

        /// <summary>
        /// The viscous coefficient.
        /// </summary>
        public double Q1;

        /// <summary>
        /// The quadratic coefficient.
        /// </summary>
        public double Q2;
    }
}
