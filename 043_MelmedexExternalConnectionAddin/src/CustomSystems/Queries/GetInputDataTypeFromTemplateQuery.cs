using Melmedex.ExternalConnectionAddin.CustomSystems.Utilities;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    /// <summary>
    ///  This query obtains the input data type consumed by the componenent represented by the
    ///  supplied container.
    /// </summary>
    [Query("GetInputDataTypeFromTemplate",
        Namespace="GenericTransfer")]
    public partial class GetInputDataTypeFromTemplateQuery : IQuery
    {
        #region Query Arguments
        /// <summary>
        ///  The component container's reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container = default;

        /// <summary>
        ///  The input type in question
        /// </summary>
        [Parameter]
        public string InputType = default;

        // Return Values
        /// <summary>
        ///  The input type consumed by the component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<string> DataType = default;
        #endregion

        #region Query Implementation

        /// <summary>
        /// Resolves the data type through the master component's template, so every container
        /// sharing that master reports the same type.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            DataReference masterComponentRef = ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(Container);
            DataReference templateRef = null;
            using (context.ContainerReadLock(masterComponentRef.Container))
            {
                // A template reference is assumed to exist; a null here fails at the Name access
                // below.
                templateRef = (DataReference)context.Project.GetProperty(masterComponentRef, "Template");
            }
            string templateName = templateRef.Name;
            // If no template info matches the template name, the supplied input type is returned
            // unchanged as the data type.
            string dataType = InputType;
            foreach (ComponentTemplateInformation templateInfo in Utilities.Utilities.componentTemplateInfo)
            {
                if (templateInfo.Name.Equals(templateName))
                {
                    // A matching template must list InputType, otherwise the dictionary indexer
                    // throws. Only the first template with the same name is used.
                    dataType = templateInfo.InputAndDataTypes[InputType];
                    break;
                }
            }
            Output.SetIfNotNull(DataType, dataType);
        }
        #endregion
    }
}
