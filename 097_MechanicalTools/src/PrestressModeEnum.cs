
namespace MechanicalTools
{
    /// <summary>
    /// Represents yPrestressMode options
    /// </summary>
    public enum PrestressModeEnum : int
    {
        /// <summary>
        /// Explicit values must keep matching the prestress mode option; None is 2, not 0.
        /// </summary>
        MaterialState = 0,
        Displacements = 1,
        None = 2      
    }
}
