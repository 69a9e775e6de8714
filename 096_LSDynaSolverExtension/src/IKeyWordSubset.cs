using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Interface for retrieval of LS-Dyna Keywords.
    /// </summary>
    public interface IKeyWordSubset
    {
        /// <summary>
        /// Subset receiving the various types and names of subset keywords.
        /// </summary>
        /// <returns>A list of tuples Type,String,int. The int represent the index in the list.</returns>
        List<Tuple<Type, string, int>> GetDefinition();

        /// <summary>
        /// Subset receiving the various types and names of subset keywords.
        /// </summary>
        /// <returns>A list of tuples Func,String,int.</returns>
        List<Tuple<Func<object>, string, int>> GetDefinition2();
    }
}
