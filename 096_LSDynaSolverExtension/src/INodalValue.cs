using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Wrapper for node values within text file.
    /// </summary>
    public interface INodalValue
    {
        /// <summary>
        /// Retrieval of double value from a string if error, NAN is returned.
        /// </summary>
        /// <param name="valueString">The string.</param>
        /// <returns>The double value, Nan if error.</returns>
        double GetValue(string valueString);

        /// <summary>
        /// Intializes the variable and potential temporal mapping.
        /// </summary>
        /// <param name="strings">The string value s array from text file.</param>
        void Init(List<string> strings);
    }
}
