using System.Collections.Generic;

using Melmedex.Core.Units;

namespace MechanicalTools
{
    /// <summary>
    /// Table of one variable against another. Values returns pairs keyed by the independent
    /// variable, so each independent value appears once.
    /// </summary>
    public interface IVariation
    {
        /// <summary>
        /// Influencing variable (usually time, frequency or temperature).
        /// </summary>
        string IndependentName { get; }

        /// <summary>
        /// Variable whose value depends on the influencing variable.
        /// </summary>
        string DependentName { get; }

        /// <summary>
        /// Dictionary, where Key = influencing variable value.
        /// Dependent value = dependent variable value corresponding to the influencing variable value.
        /// </summary>
        /// <returns></returns>
        Dictionary<Quantity, Quantity> Values();
    }
}
