namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Utilities;

    /// <summary>
    /// Define the list of sampling method candidates.
    /// </summary>
    public interface IMethodWrapper
    {
        /// <summary>
        /// Get the currently active design of experiment method.
        /// </summary>
        /// <returns>
        /// DataReference of the active method.
        /// </returns>
        DataReference GetMethod();

        /// <summary>
        /// Get methods of this optimization candidate.
        /// </summary>
        /// <returns>
        /// the candidate methodsS.
        /// </returns>
        List<Pair<string, string>> GetMethodsList();
    }

}
