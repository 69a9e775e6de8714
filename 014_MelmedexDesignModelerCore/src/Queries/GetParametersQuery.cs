namespace Melmedex.DesignModeler.Core.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    /// <summary>
    /// Queries parameters associated with Geometry Container
    /// </summary>
    [Query("DesignModelerParameterQuery", Namespace = "DesignModeler", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", nameof(Addin.GetParameters))]
    public class GetParametersQuery : IQuery
    {
        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference QueryContainer;

        /// <summary>
        /// Optional supplied parameter name
        /// </summary>
        [Parameter(IsOptional = true)]
        public string paramName = null;

        /// <summary>
        /// Dictionary of associated parameters
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<Dictionary<string, DataReference>> Output;

        /// <summary>
        /// performs the query
        /// </summary>
        /// <param name="context">Environment context used to perform the query</param>
        public void Execute(IQueryContext context)
        {
            // Keyed by the adapter's ParameterName, so each name maps to one adapter and lookups
            // by name need no further search.
            Dictionary<string, DataReference> paramDict = new Dictionary<string, DataReference>();
            // Only data references of type "ParameterAdapter" are considered; a container with
            // none yields an empty dictionary rather than null.
            IEnumerable<DataReference> parameters = ProjectSchematicHelper.GetDataReferencesByType(context, QueryContainer, "ParameterAdapter");
            
            foreach(DataReference adapter in parameters)
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so two adapters with
                // the same ParameterName make the query fail instead of keeping one; a null
                // ParameterName throws ArgumentNullException.
                string adapterParamName = DataModelHelper.GetProperty<string>(context, adapter, "ParameterName");
                // A null paramName returns every adapter; otherwise the match is exact and
                // case-sensitive, so at most one entry is returned.
                if(paramName == null || adapterParamName == paramName)
                    paramDict.Add(adapterParamName, adapter);
            }
            Output.Set(paramDict);
        }
    }
}
