namespace Melmedex.ExternalLoad.Core.Queries
{
    using System;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.DataModel;
    using ExternalLoad;
    using Locale = Melmedex.Core.Locale;


    /// <summary>
    /// Query to return the reference to the container's ExternalDataOutput 
    /// data entity.
    /// </summary>
    [Query("GetExternalLoadOutput", Namespace = "ExternalLoad", Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "GetExternalLoadOutput")]
    public class GetExternalLoadOutput : IQuery
    {

        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A reference to the requested ExternalLoadData data entity.
        /// </summary>
        [Parameter(IsReturnValue=true, EntityType="ExternalDataOutput")]
        public Output<Melmedex.Core.DataModel.DataReference> Output;

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="context">The query context in which the query is being executed.</param>    
        public void Execute(IQueryContext context)
        {
            // The entity type string must match the EntityType declared on the Output parameter
            // and the name in the error message below.
            foreach (DataReference entity in ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalDataOutput"))
            {
                // Only the first match is returned; any further ExternalDataOutput entities in the
                // container are ignored, and the order depends on what GetDataReferencesByType
                // yields.
                Output.Set(entity);
                return;
            }

            // Reached only when the lookup yields nothing, so a container without an
            // ExternalDataOutput entity fails the query instead of leaving Output unset.
            throw new ArgumentException(Locale.Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "ExternalDataOutput"));
        }        
    }
}
