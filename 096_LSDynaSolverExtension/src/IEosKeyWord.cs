using Melmedex.EngineeringData.Material;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Interface representing an LS-Dyna equation of state key word.
    /// </summary>
    public interface IEosKeyWord : IKeyWord
    {
        /// <summary>
        /// Gets the behawvior of the equation of state.
        /// </summary>
        string Behavior { get; }

        /// <summary>
        /// Creation of the equation of state.
        /// </summary>
        /// <param name="material">The Melmedex Engineering Data material.</param>
        IEosKeyWord Create(IMaterial material);
    }
}
