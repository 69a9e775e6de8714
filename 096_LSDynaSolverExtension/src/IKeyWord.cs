using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// A key word class for LS DYNA.
    /// </summary>
    public interface IKeyWord : IKeyWordSubset
    {
        /// <summary>
        /// Gets the key word names.
        /// </summary>
        List<string> Names { get; }

        /// <summary>
        /// The key word option list.
        /// </summary>
        List<string> Options { get; set; }
    }
}
