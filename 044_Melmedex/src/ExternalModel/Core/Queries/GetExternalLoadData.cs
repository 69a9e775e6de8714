namespace Melmedex.ExternalModel.Core.Queries
{
    using System;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;

    /// <summary>
    /// Query to return the reference to the container's ExternalLoadData 
    /// data entity.
    /// </summary>
    [Query("GetExternalModelData",
    Namespace = "ExternalModel")]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "GetExternalModelData")]
    public class GetExternalLoadData : IQuery
    {
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A reference to the requested ExternalLoadData data entity.
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalModelData")]
        public Output<DataReference> LoadData;

        /// <summary>
        /// Implements the command toward the controller.
        /// </summary>
        /// <param name="context"> The interface from which the command can access
        /// a variety of commonly used operations and resources.
        /// </param>
        public void Execute(IQueryContext context)
        {
            // Only the first entity of type ExternalModelData is used; if the container holds
            // several, the rest are ignored, and their order comes from the helper.
            foreach (DataReference load in ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalModelData"))
            {
                // The return right after Set keeps the loop from reaching the throw below once a
                // match is found.
                this.LoadData.Set(load);
                return;
            }

            // Reached only when the helper yields nothing, so an empty container is an error
            // rather than an unset output.
            throw new ArgumentException(Message.Format("{0} does not contain the required entity type {1}.", this.Container.Name, "ExternalModelData"));
        }
    }
}
