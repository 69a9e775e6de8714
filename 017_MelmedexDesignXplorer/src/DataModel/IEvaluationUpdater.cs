namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// Interface defining the behavior required for updating a data object(s).
    /// </summary>
    public interface IEvaluationUpdater
    {
        /// <summary>
        /// Updates the data object(s).
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="model">The model of the cached data.</param>
        /// <param name="entity">The entity.</param>
        /// <param name="propsModified">The props modified.</param>
        void Update(IFullContext context, DataReference model, DataReference entity, List<string> propsModified);
    }

}
